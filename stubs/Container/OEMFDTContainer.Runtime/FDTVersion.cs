// Stand-in for the container's FDT version: major, minor, release and build of an FDT standard;
// FdtVersion12 and FdtVersion2 name the two generations a DTM is written for, compared in that order.
using System;

namespace OEMFDTContainer.Runtime
{
    public class FDTVersion : IComparable<FDTVersion>
    {
        public static readonly FDTVersion FdtVersion12 = new FDTVersion(1, 2, 0, 0);

        public static readonly FDTVersion FdtVersion2 = new FDTVersion(2, 0, 0, 0);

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

        public int CompareTo(FDTVersion other)
        {
            if (other == null)
            {
                return 1;
            }

            int result = Major.CompareTo(other.Major);
            if (result == 0) result = Minor.CompareTo(other.Minor);
            if (result == 0) result = Release.CompareTo(other.Release);
            if (result == 0) result = Build.CompareTo(other.Build);
            return result;
        }

        public static bool operator >=(FDTVersion left, FDTVersion right)
        {
            return left != null && left.CompareTo(right) >= 0;
        }

        public static bool operator <=(FDTVersion left, FDTVersion right)
        {
            return left == null || left.CompareTo(right) <= 0;
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", Major, Minor, Release, Build);
        }
    }
}
