// Stand-in for Cynorix.Datatypes.LimitState, an enum of the FDT 2 standard (only what the parts call).
namespace Cynorix.Datatypes
{
    public enum LimitState
    {
        NoLimit,
        NotLimited
    }
}
