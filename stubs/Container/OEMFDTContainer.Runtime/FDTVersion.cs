// Stand-in for the container's FDT version: major, minor, release and build of an FDT standard.
namespace OEMFDTContainer.Runtime
{
    public class FDTVersion
    {
        public FDTVersion(int major, int minor, int release, int build)
        {
            Major = major;
            Minor = minor;
            Release = release;
            Build = build;
        }

        public int Major { get; private set; }
        public int Minor { get; private set; }
        public int Release { get; private set; }
        public int Build { get; private set; }
    }
}
