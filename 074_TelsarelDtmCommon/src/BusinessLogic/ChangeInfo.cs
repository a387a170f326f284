using System.Collections.Generic;
using System.Linq;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// This class contains the general information about the current change behavior.
    /// </summary>
    public class ChangeInfo : IChangeInfo
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeInfo"/> class.
        /// </summary>
        public ChangeInfo()
        {
            IsActive = false;
            // The top of the stack is the most recent source; an empty stack means no change is
            // being traced.
            ChangeStack = new Stack<string>();
        }
        #endregion

        #region Interface Implementation
        /// <summary>
        /// Gets the stack, which shows the way from the original source to the current direct source of the change.
        /// </summary>
        /// <value>The stack containing each value of change.</value>
        public Stack<string> ChangeStack
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the parameter change currently is active.
        /// This is needed, because there are cross bindings, which have to be detected.
        /// </summary>
        public bool IsActive
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the level of dependency based on the change stack.
        /// </summary>
        public int DependencyLevel
        {
            get
            {
                // The number of sources on the stack; 0 when no change is in progress.
                return ChangeStack.Count;
            }
        }

        /// <summary>
        /// Gets the direct source of the actual change.
        /// </summary>
        public string DirectSourceOfChange
        {
            get
            {
                // Stack enumeration starts at the top, so this is the last pushed source; null
                // when the stack is empty.
                return ChangeStack.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the source of origin of the actual change.
        /// </summary>
        public string OriginalSourceOfChange
        {
            get
            {
                // The bottom of the stack is the first pushed source, where the change originated;
                // null when empty.
                return ChangeStack.LastOrDefault();
            }
        }
        #endregion
    }
}
