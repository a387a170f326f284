// Stands in for the container's IEnvironmentWindowEx: a frame window that also takes a .NET user control.
namespace OEMFDTContainer.Runtime
{
    public interface IEnvironmentWindowEx : IEnvironmentWindow
    {
        void AddControl(object userControl);
    }
}
