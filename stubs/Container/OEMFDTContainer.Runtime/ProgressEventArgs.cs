// Stands in for the container's ProgressEventArgs: progress of a long project, topology or catalogue operation.
using System;

namespace OEMFDTContainer.Runtime
{
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int progress, bool show)
        {
            Progress = progress;
            Show = show;
        }

        public int Progress { get; private set; }

        public bool Show { get; private set; }
    }
}
