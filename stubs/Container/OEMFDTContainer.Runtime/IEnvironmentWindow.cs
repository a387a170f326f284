// Stands in for the container's IEnvironmentWindow: a frame window that hosts a DTM user interface.
namespace OEMFDTContainer.Runtime
{
    public interface IEnvironmentWindow
    {
        bool Sizable { get; set; }

        object AddActiveXControl(string progId);

        void CloseWindow();

        void Resize(int height, int width);
    }
}
