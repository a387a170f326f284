/*
 * Pairs a command-building delegate with the length of the response expected for it.
 */
namespace Telsarel.Act20mFrqAo.Dtm
{
    public class CommandInfo
    {
        public CustomDelegate Command;
        public uint ResponseLength;
    }
}
