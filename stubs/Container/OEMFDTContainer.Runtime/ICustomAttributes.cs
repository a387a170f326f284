// Stands in for the container's ICustomAttributes: named strings the frame stores with a project or DTM.
namespace OEMFDTContainer.Runtime
{
    public interface ICustomAttributes
    {
        bool Exists(string name);

        string this[string name] { get; set; }

        void Add(string name, string value, bool persistent);
    }
}
