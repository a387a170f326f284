using System;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events
{
    /// <summary>
    /// Changing events are raised before a change and Changed events after it.
    /// </summary>
    public interface IChangeEvents
    {
        /// <summary>
        /// Registers for value changing events
        /// </summary>
        event EventHandler<ValueChangingEventArgs> ValueChanging;

        /// <summary>
        /// Registers for value changing events
        /// </summary>
        event EventHandler<ValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// Registers for value structure events
        /// </summary>
        event EventHandler<StructureChangingEventArgs> StructureChanging;

        /// <summary>
        /// Registers for value structure events
        /// </summary>
        event EventHandler<StructureChangedEventArgs> StructureChanged;
    }
}
