using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Resources;
using Resources = OEMFDTContainer.Runtime.Resources.CommChannelContainerResources;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    ///   This class holds FDT version information.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Interoperability", "CA1408:DoNotUseAutoDualClassInterfaceType", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "FDT", Justification = "Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
    public class FDTVersionV1 : IComparable, IComparable<FDTVersionV1>
    {
        private int m_major;
        private int m_minor;
        private int m_release;
        private int m_build;

        /// <summary>
        ///   Creates a new instance of the type <see cref="FDTVersionV1" />.
        /// </summary>
        /// <param name="major">The major version number.</param>
        /// <param name="minor">The minor version number.</param>
        /// <param name="release">The release version number.</param>
        /// <param name="build">The build version number.</param>
        public FDTVersionV1(int major, int minor, int release, int build)
        {
            // Goes through Init so that the already-initialized check applies here too; a freshly
            // built instance is all zeros, so this call does not throw.
            Init(major, minor, release, build);
        }

        /// <summary>
        ///   Creates a new instance of the type <see cref="FDTVersionV1" />.
        /// </summary>
        public FDTVersionV1()
        {
        }

        /// <summary>
        ///   Creates a new instance of the type <see cref="FDTVersionV1" />.
        /// </summary>
        /// <param name="xml">The XML data containing version information.</param>
        /// <param name="type">The type of XML data.</param>
        protected internal FDTVersionV1(string xml, DTMType type)
        {
            RetrieveVersion(xml, type);
        }

        /// <summary>
        ///   The FDT version used in all communication and DTM capabilities with DTM type FDT 1.2.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Fdt", Justification = "Suppression is OK here, Fdt is no Hungarian notation.")]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Suppression is OK here, this members is considered to be immutable.")]
        public static readonly FDTVersion FdtVersion12 = new FDTVersion(1, 2, 0, 0);

        /// <summary>
        ///   The FDT version used in all communication and DTM capabilities with DTM type FDT 1.2.1.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Fdt", Justification = "Suppression is OK here, Fdt is no Hungarian notation.")]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Suppression is OK here, this members is considered to be immutable.")]
        public static readonly FDTVersion FdtVersion121 = new FDTVersion(1, 2, 1, 0);

        /// <summary>
        ///   Gets the major version number.
        /// </summary>
        /// <value>The major version number.</value>
        public int Major
        {
            get { return m_major; }
        }

        /// <summary>
        ///   Gets the minor version number.
        /// </summary>
        /// <value>The minor version number.</value>
        public int Minor
        {
            get { return m_minor; }
        }

        /// <summary>
        ///   Gets the release version number.
        /// </summary>
        /// <value>The release version number.</value>
        public int Release
        {
            get { return m_release; }
        }

        /// <summary>
        ///   Gets the build version number.
        /// </summary>
        /// <value>The build version number.</value>
        public int Build
        {
            get { return m_build; }
        }

        /// <summary>
        /// Parses a given FDT version number in format #.#.#.#.
        /// </summary>
        /// <param name="fdtVersion">Input string - version number in format #.#.#.#.</param>
        /// <returns>The parsed <see cref="OEMFDTContainer.Runtime.FDTVersion"/>.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "fdt", Justification = "Suppression is OK here, fdt is no Hungarian notation.")]
        public static FDTVersion Parse(string fdtVersion)
        {
            // A null or empty string is treated as FDT 1.2 rather than as an error.
            if (string.IsNullOrEmpty(fdtVersion))
                return FdtVersion12;

            char[] separator = { '.' };
            // The split is limited to four parts, so any extra dots stay inside the build text,
            // and int.Parse then throws on it; for example, "1.2.1.0.5" gives a build of "0.5".
            string[] version = fdtVersion.Split(separator, 4);

            // Split always returns at least one element, so the fallback to the whole string is
            // never taken in practice.
            int major = int.Parse((version.Length > 0) ? version[0] : fdtVersion,
                                  CultureInfo.InvariantCulture);
            int minor = (version.Length > 1) ? int.Parse(version[1], CultureInfo.InvariantCulture) : 2;
            int release = (version.Length > 2) ? int.Parse(version[2], CultureInfo.InvariantCulture) : 0;
            int build = (version.Length > 3) ? int.Parse(version[3], CultureInfo.InvariantCulture) : 0;

            // Each part is parsed with the invariant culture and throws FormatException or
            // OverflowException on non-numeric or out-of-range text.
            return new FDTVersion(major, minor, release, build);
        }

        /// <overloads>Defines an operator &lt;=.</overloads>
        /// <summary>
        ///   Defines an operator less than or equal.
        /// </summary>
        /// <param name="left">The version on the left side.</param>
        /// <param name="right">The version on the right side.</param>
        /// <returns>
        ///   True, if the left version is less than or equal
        ///   to the right one.
        /// </returns>
        /// <remarks>
        ///   Note the version <see langword="null"/> is lower than any valid version.
        /// </remarks>
        public static bool operator <=(FDTVersionV1 left, FDTVersionV1 right)
        {
            // Null is lower than every version, so a null left side is always less than or equal,
            // including when both sides are null.
            if (left == (FDTVersionV1)null)
                return true;
            
            if (right == (FDTVersionV1)null)
                return false;

            int major = left.Major;
            int rightMajor = right.Major;
            if (major < rightMajor)
                return true;
            if (major > rightMajor)
                return false;

            int minor = left.Minor;
            int rightMinor = right.Minor;
            if (minor < rightMinor)
                return true;
            if (minor > rightMinor)
                return false;

            int release = left.Release;
            int rightRelease = right.Release;
            if (release < rightRelease)
                return true;
            if (release > rightRelease)
                return false;

            return left.Build <= right.Build;
        }

        /// <overloads>Defines an operator &gt;=.</overloads>
        /// <summary>
        ///   Defines an operator greater than or equal.
        /// </summary>
        /// <param name="left">The version on the left side.</param>
        /// <param name="right">The version on the right side.</param>
        /// <returns>
        ///   True, if the left version is greater than
        ///   or equal to the right one.
        /// </returns>
        /// <remarks>
        ///   Note the version <see langword="null"/> is lower than any valid version.
        /// </remarks>
        public static bool operator >=(FDTVersionV1 left, FDTVersionV1 right)
        {
            // Null is lower than every version, so any left side is greater than or equal to null,
            // including null itself.
            if (right == (FDTVersionV1)null)
                return true;

            if (left == (FDTVersionV1)null)
                return false;

            // Parts are compared in the order major, minor, release, build, and the first
            // difference decides.
            int major = left.Major;
            int rightMajor = right.Major;
            if (major > rightMajor)
                return true;
            if (major < rightMajor)
                return false;

            int minor = left.Minor;
            int rightMinor = right.Minor;
            if (minor > rightMinor)
                return true;
            if (minor < rightMinor)
                return false;

            int release = left.Release;
            int rightRelease = right.Release;
            if (release > rightRelease)
                return true;
            if (release < rightRelease)
                return false;

            return left.Build >= right.Build;
        }

        /// <overloads>Defines an operator &lt;.</overloads>
        /// <summary>
        ///   Defines an operator less than.
        /// </summary>
        /// <param name="left">The version on the left side.</param>
        /// <param name="right">The version on the right side.</param>
        /// <returns>
        ///   True, if the left version is less than
        ///   the right one.
        /// </returns>
        /// <remarks>
        ///   Note the version <see langword="null"/> is lower than any valid version.
        /// </remarks>
        public static bool operator <(FDTVersionV1 left, FDTVersionV1 right)
        {
            // Nothing is less than null, so this returns false even when both sides are null.
            if (right == (FDTVersionV1)null)
                return false;

            // A null left side is below any non-null right side.
            if (left == (FDTVersionV1)null)
                return true;

            // The first differing part decides; equal versions return false.
            int major = left.Major;
            int rightMajor = right.Major;
            if (major < rightMajor)
                return true;
            if (major > rightMajor)
                return false;

            int minor = left.Minor;
            int rightMinor = right.Minor;
            if (minor < rightMinor)
                return true;
            if (minor > rightMinor)
                return false;

            int release = left.Release;
            int rightRelease = right.Release;
            if (release < rightRelease)
                return true;
            if (release > rightRelease)
                return false;

            return left.Build < right.Build;
        }

        /// <overloads>Defines an operator &gt;.</overloads>
        /// <summary>
        ///   Defines an operator greater than.
        /// </summary>
        /// <param name="left">The version on the left side.</param>
        /// <param name="right">The version on the right side.</param>
        /// <returns>
        ///   True, if the left version is greater than
        ///   the right one.
        /// </returns>
        /// <remarks>
        ///   Note the version <see langword="null"/> is lower than any valid version.
        /// </remarks>
        public static bool operator >(FDTVersionV1 left, FDTVersionV1 right)
        {
            // A null left side is never greater, not even greater than null.
            if (left == (FDTVersionV1)null)
                return false;

            // Any non-null version is greater than null.
            if (right == (FDTVersionV1)null)
                return true;

            // The first differing part decides; equal versions return false.
            int major = left.Major;
            int rightMajor = right.Major;
            if (major > rightMajor)
                return true;
            if (major < rightMajor)
                return false;

            int minor = left.Minor;
            int rightMinor = right.Minor;
            if (minor > rightMinor)
                return true;
            if (minor < rightMinor)
                return false;

            int release = left.Release;
            int rightRelease = right.Release;
            if (release > rightRelease)
                return true;
            if (release < rightRelease)
                return false;

            return left.Build > right.Build;
        }

        /// <overloads>Defines an operator ==.</overloads>
        /// <summary>
        ///   Defines an operator of equality.
        /// </summary>
        /// <param name="left">The version on the left side.</param>
        /// <param name="right">The version on the right side.</param>
        /// <returns>True, if the two versions are equal.</returns>
        /// <remarks>
        ///   Note that two <see langword="null"/> versions are equal in
        ///   deviation to default C# operator behavior.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Validating 'left' or 'right' before using them will cause a recursive call.")]
        public static bool operator ==(FDTVersionV1 left, FDTVersionV1 right)
        {
            // The casts to object avoid calling this operator recursively.
            bool leftIsNull = (object)left == null;
            bool rightIsNull = (object)right == null;
            if (leftIsNull != rightIsNull)
                return false;

            // Two nulls count as equal.
            if (leftIsNull)
                return true;

            return left.Major == right.Major &&
                   left.Minor == right.Minor &&
                   left.Release == right.Release &&
                   left.Build == right.Build;
        }

        /// <overloads>Defines an operator !=.</overloads>
        /// <summary>
        ///   Defines an operator of in-equality.
        /// </summary>
        /// <param name="left">The version on the left side.</param>
        /// <param name="right">The version on the right side.</param>
        /// <returns>True, if the two versions are not equal.</returns>
        /// <remarks>
        ///   Note that two <see langword="null"/> versions are equal in
        ///   deviation to default C# operator behavior.
        /// </remarks>
        public static bool operator !=(FDTVersionV1 left, FDTVersionV1 right)
        {
            // Inherits the null rules of ==, so two nulls are not unequal.
            return !(left == right);
        }

        /// <summary>
        ///   Initializes a new instance of the type <see cref="FDTVersionV1" />.
        /// </summary>
        /// <param name="major">The major version number.</param>
        /// <param name="minor">The minor version number.</param>
        /// <param name="release">The release version number.</param>
        /// <param name="build">The build version number.</param>
        /// <exception cref="System.InvalidOperationException">
        ///   If the instance is already initialized.
        /// </exception>
        public void Init(int major, int minor, int release, int build)
        {
            // Only an all-zero instance can be initialized, so after the first call Init throws
            // InvalidOperationException; initializing with 0,0,0,0 leaves the instance still open
            // for another Init.
            if (m_major != 0 || m_minor != 0 || m_release != 0 || m_build != 0)
            {
                throw new InvalidOperationException(Resources.InvalidOperationExceptionInstanceIsAlreadyInitialized);
            }

            m_major = major;
            m_minor = minor;
            m_release = release;
            m_build = build;
        }

        /// <summary>
        ///   Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns>
        ///   <see langword="true" /> if the specified object is equal to the current object;
        ///   otherwise, <see langword="false" />.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Any object that is not an FDTVersionV1 becomes null and compares unequal to this
            // instance, which is never null.
            return this == (obj as FDTVersionV1);
        }

        /// <summary>
        ///   Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        ///   A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Combines the four version parts, so equal versions give equal hash codes.
            unchecked
            {
                int hash = m_major;
                hash = (hash * 397) ^ m_minor;
                hash = (hash * 397) ^ m_release;
                hash = (hash * 397) ^ m_build;
                return hash;
            }
        }

        /// <summary>
        ///   Provides string representation of the version information.
        /// </summary>
        /// <returns>
        ///   The textual representation of the version information.
        /// </returns>
        public override string ToString()
        {
            return m_major + "." +
                   m_minor + "." +
                   m_release + "." +
                   m_build;
        }

        #region Implementation of IComparable

        /// <summary>
        ///   Compares the current instance with another object of the same type and returns an integer that indicates
        ///   whether the current instance precedes, follows, or occurs in the same position in the sort order as the 
        ///   other object.
        /// </summary>
        /// <returns>
        ///   A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="other" /> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="other" />. Greater than zero This instance follows <paramref name="other" /> in the sort order. 
        /// </returns>
        /// <param name="other">An object to compare with this instance. </param>
        public int CompareTo(FDTVersionV1 other)
        {
            // A null other makes this instance greater, so 1 is returned, in line with null being
            // lower than any version.
            if (this < other)
            {
                return -1;
            }
            if (this > other)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        ///   Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has these meanings:-Value Meaning Less than zero This instance precedes <paramref name="obj" /> in the sort order.
        /// Zero This instance occurs in the same position in the sort order as <paramref name="obj" />.  Greater than zero This instance follows <paramref name="obj" /> in the sort order. 
        /// </returns>
        /// <param name="obj">An object to compare with this instance. </param>
        public int CompareTo(object obj)
        {
            // A non-version argument becomes null and therefore always sorts below this instance,
            // giving 1.
            return CompareTo(obj as FDTVersionV1);
        }

        #endregion

        private void RetrieveVersion(string xml, DTMType type)
        {
            // The catalogue helper supplies the parsed document for the given DTM type; these
            // prefixes must match the namespaces it declares for the query below to find anything.
            XmlDocument document = DTMCatalogDataV1.GetWellformedXml(xml, type);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(document.NameTable);
            nsmgr.AddNamespace("ns", "x-schema:DTMProtocolsSchema.xml");
            nsmgr.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
            nsmgr.AddNamespace("info", "x-schema:DTMInformationSchema.xml");
            // The // search takes the first FDTVersion element anywhere in the document.
            XmlNode infoNode = document.SelectSingleNode("//info:FDTVersion", nsmgr);

            // The defaults are set before the lookup, so a document without FDTVersion yields
            // 1.2.0.0.
            m_major = 1;
            m_minor = 2;
            m_release = 0;
            m_build = 0;
            if (infoNode == null)
                return;

            XmlAttributeCollection xmlAttributeCollection = infoNode.Attributes;
            XmlAttribute attribute = xmlAttributeCollection["major"];
            // TryParse writes 0 into the field when the text is not a number, so an unreadable
            // attribute gives 0 rather than the default; for example, major="x" gives 0.2.0.0.
            if (attribute != null)
                int.TryParse(attribute.Value, out m_major);
            attribute = xmlAttributeCollection["minor"];
            if (attribute != null)
                int.TryParse(attribute.Value, out m_minor);
            attribute = xmlAttributeCollection["release"];
            if (attribute != null)
                int.TryParse(attribute.Value, out m_release);
            attribute = xmlAttributeCollection["build"];
            // An attribute that is present but unreadable is set to 0, while a missing attribute
            // keeps its default.
            if (attribute != null && attribute.Value != null)
                int.TryParse(attribute.Value, out m_build);
        }
    }
}
