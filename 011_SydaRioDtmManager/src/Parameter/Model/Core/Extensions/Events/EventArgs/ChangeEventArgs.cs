/*
 * Base for change event data; it carries only the path of the affected element, set once at
 * construction.
 */
using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.EventArgs
{
    public abstract class ChangeEventArgs : System.EventArgs
    {
        protected ChangeEventArgs(ElementPath path)
        {
            Path = path;
        }

        public ElementPath Path { get; private set; }
    }
}
