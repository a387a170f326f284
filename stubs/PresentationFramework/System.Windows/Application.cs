// Stand-in for WPF's System.Windows.Application on Mono: DTM code reads Application.Current, which is null
// in a process that has created no WPF application (always so here, since WPF does not run on Mono).
namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
    }
}
