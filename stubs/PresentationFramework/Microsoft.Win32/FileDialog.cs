// Stand-in for WPF's Microsoft.Win32.FileDialog (PresentationFramework, absent on Mono): the file the user picks.
namespace Microsoft.Win32
{
    public abstract class FileDialog : CommonDialog
    {
        public string FileName { get; set; }

        public string Filter { get; set; }

        public string DefaultExt { get; set; }
    }
}
