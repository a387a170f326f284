// Stands in for the container's ISessionReporter: the frame hands an error text and files to it for an error report.
namespace OEMFDTContainer.Runtime.Callbacks
{
    public interface ISessionReporter
    {
        bool Send(string errorText, string[] attachments);

        void SetInformations(string versionInfo, string fileInfo);
    }
}
