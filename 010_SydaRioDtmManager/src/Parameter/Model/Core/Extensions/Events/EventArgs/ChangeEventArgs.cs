using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs
{
    /// <summary>
    /// Class which carrys event data concerning a change on the element tree of a data model.
    /// </summary>
    public abstract class ChangeEventArgs : System.EventArgs
    {
        /// <summary>
        /// Constructs ChangeEventArgs which carry event data about a change to
        /// an argument of an element tree.
        /// </summary>
        /// <param name="path">The Path of the changed element.</param>
        protected ChangeEventArgs(ElementPath path)
        {
            // The path may be null, as it is for Clear, or may be the parent of the affected
            // element, as it is for inserts.
            Path = path;
        }

        /// <summary>
        /// Gets the ElementPath of the changed element.
        /// </summary>
        public ElementPath Path { get; private set; }
    }
}
