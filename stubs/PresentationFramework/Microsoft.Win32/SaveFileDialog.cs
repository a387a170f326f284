// Stand-in for WPF's Microsoft.Win32.SaveFileDialog (PresentationFramework, absent on Mono): asks where to save.
namespace Microsoft.Win32
{
    public sealed class SaveFileDialog : FileDialog
    {
    }
}
