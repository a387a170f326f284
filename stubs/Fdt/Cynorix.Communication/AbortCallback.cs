// Stand-in for the FDT 2 standard's AbortCallback delegate: a communication channel reports an abort.
namespace Cynorix.Communication
{
    public delegate void AbortCallback(AbortMessage abortMessage);
}
