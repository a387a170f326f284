// Stand-in for WPF's System.Windows.MessageBoxButton (PresentationFramework, absent on Mono): the buttons a message box shows.
namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
    }
}
