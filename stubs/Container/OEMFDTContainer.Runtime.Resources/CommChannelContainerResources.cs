// Stand-in for the container's message resources: the messages the adapters take from it.
namespace OEMFDTContainer.Runtime.Resources
{
    public static class CommChannelContainerResources
    {
        public static string InvalidOperationExceptionInstanceIsAlreadyInitialized
        {
            get { return "The instance is already initialized."; }
        }

        public static string StrongTypingExceptingCannotGetValueBecauseItIsDbNull
        {
            get { return "The value cannot be read because it is DBNull."; }
        }
    }
}
