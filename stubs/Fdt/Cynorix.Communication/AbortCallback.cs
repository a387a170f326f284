// Stand-in for Cynorix.Communication.AbortCallback, the FDT 2 standard's notice that a connection was aborted.
namespace Cynorix.Communication
{
    public delegate void AbortCallback(AbortMessage abortMessage);
}
