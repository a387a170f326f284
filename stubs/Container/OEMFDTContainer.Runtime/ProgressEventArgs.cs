// Stands in for the container's ProgressEventArgs: progress of a long project, topology or catalogue operation.
using System;

namespace OEMFDTContainer.Runtime
{
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int progress, bool show)
            : this(progress, show, null)
        {
        }

        public ProgressEventArgs(int progress, bool show, string message)
        {
            Progress = progress;
            Show = show;
            Message = message;
        }

        public string Message { get; private set; }

        public int Progress { get; private set; }

        public bool Show { get; private set; }
    }
}
