// Stand-in for Cynorix.Communication.AbortMessage, a class of the FDT 2 standard (only what the parts call).
namespace Cynorix.Communication
{
    public class AbortMessage
    {
        public string Message { get; set; }
    }
}
