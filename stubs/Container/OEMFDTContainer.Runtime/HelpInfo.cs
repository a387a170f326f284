// Stands in for the container's HelpInfo: one documentation entry of a DTM type; HandleEvent opens it.
using System;
using System.Diagnostics;

namespace OEMFDTContainer.Runtime
{
    [Serializable]
    public class HelpInfo
    {
        public HelpInfo(string label, string path)
        {
            Label = label;
            Path = path;
        }

        public string Label { get; private set; }

        public string Path { get; private set; }

        public void HandleEvent(object sender, EventArgs e)
        {
            Run();
        }

        public void Run()
        {
            Process.Start(Path);
        }
    }
}
