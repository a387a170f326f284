// Stand-in for WPF's System.Windows.Media.Imaging.BitmapSource (run time on Mono only): a bitmap the
// data classes can hold; nothing draws it here.
namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource
    {
    }
}
