using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs
{
    /// <summary>
    /// Event data concerning a value change to the element tree.
    /// </summary>
    public class ValueChangedEventArgs : ChangeEventArgs {
        
        /// <summary>
        /// Constructs the event data concerning a value change using the given information.
        /// </summary>
        /// <param name="path">The path of the changed element.</param>
        /// <param name="oldValue">The value the element previously had.</param>
        /// <param name="newValue">The current value of the changed element.</param>
        /// <param name="source">the source of value change</param>
        public ValueChangedEventArgs(ElementPath path, object oldValue, object newValue, ValueSource source)
            : base(path) {
            
            OldValue = oldValue;
            NewValue = newValue;
        	// The source is only passed along as data here; DataModel ignores it when storing the
        	// value.
        	Source = source;
        }

        /// <summary>
        /// Gets the value the element had before the value change.
        /// </summary>
        public object OldValue { get; private set; }

        /// <summary>
        /// Gets the value the element has after the value change.
        /// </summary>
        public object NewValue { get; private set; }
        
        /// <summary>
        /// Gets value source.
        /// </summary>
        public ValueSource Source { get; private set; }
    }
}
