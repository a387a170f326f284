namespace Telsarel.Dtm.Common.BusinessLogic
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Information about an ongoing change and its sources.
    /// </summary>
    public class ChangeInfo : IChangeInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeInfo"/> class.
        /// </summary>
        public ChangeInfo()
        {
            this.IsActive = false;
            // An empty stack means no source: both source properties return null and
            // DependencyLevel is 0.
            this.ChangeStack = new Stack<string>();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the change is active.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets the original source of the change (the bottom of the stack).
        /// </summary>
        public string OriginalSourceOfChange
        {
            get
            {
                // Stack enumeration runs from top to bottom, so the last element is the first
                // pushed; after pushing "A" then "B" this returns "A".
                return this.ChangeStack.LastOrDefault();
            }
        }

        /// <summary>
        /// Gets the direct source of the change (the top of the stack).
        /// </summary>
        public string DirectSourceOfChange
        {
            get
            {
                // Returns the most recently pushed entry; with "A" then "B" pushed this is "B".
                return this.ChangeStack.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets the dependency level.
        /// </summary>
        public int DependencyLevel
        {
            get
            {
                // Equals the number of pushed sources, e.g. 2 after "A" and "B".
                return this.ChangeStack.Count;
            }
        }

        /// <summary>
        /// Gets the change stack.
        /// </summary>
        public Stack<string> ChangeStack { get; private set; }
    }
}
