/*
 * Holds two string prefixes, one for a surrogate process starting and one for shutting it down.
 */
namespace Cynorix.ClrExtension.Common.Transporters
{
    static class IpcConstants
    {
        public const string SurrogateProcessStartedPrefix = "SurrogateProcessStarted_";
        
        public const string ShutdownSurrogateProcessPrefix = "ShutdownSurrogateProcess_";
    }
}
