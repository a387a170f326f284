// Stand-in for Cynorix.Dtm.IO.SignalType, the FDT 2 direction of a process signal (only what the parts call).
namespace Cynorix.Dtm.IO
{
    public enum SignalType
    {
        Input,
        Output,
    }
}
