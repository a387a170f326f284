// Stand-in for WPF's System.Windows.MessageBoxImage (PresentationFramework, absent on Mono): the icon a message box shows.
namespace System.Windows
{
    public enum MessageBoxImage
    {
        None = 0,
        Error = 16,
        Question = 32,
        Warning = 48,
        Information = 64
    }
}
