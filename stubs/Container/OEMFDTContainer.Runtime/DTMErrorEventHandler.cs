// Stands in for the container's DTMErrorEventHandler: a DTM reported an error message.
namespace OEMFDTContainer.Runtime
{
    public delegate void DTMErrorEventHandler(object sender, string dtmID, string message);
}
