/*
 * Parses FDT catalogue XML into an XmlDocument, first wrapping a fragment that lacks an XML
 * declaration in an FDT root element with the FDT schema namespaces, and offers version detection
 * through GetFDTVersion. The constructor is internal, so code outside the assembly uses only the
 * static members. Deriving from MarshalByRefObject lets instances be used across application
 * domains.
 */
#define CODE_ANALYSIS
using System;
using System.Xml;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
#pragma warning disable 1591

    /// <summary>
    /// Helper class that will determine if an XML document is a Catalog and what version of FDT
    /// was used to create it.  The DTM type is expected in the DTMType.
    /// </summary>

  [System.Runtime.InteropServices.ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Naming",
        "CA1709:IdentifiersShouldBeCasedCorrectly",
        MessageId = "DTM",
        Justification =
            "Unfortunately, this is some published API that was originally written in .NET 1.1. " +
            "It cannot be changed anymore without breaking the API.")]
    public class DTMCatalogDataV1 : MarshalByRefObject
    {
        #region Constructor
        // hide the constructor

        internal DTMCatalogDataV1() { }
        #endregion
        #region DTMCatalog Info helpers that determine if it is a Catalog and the FDT version
        /// <summary>
        /// Only constructs an FDTVersionV1 from the XML text and DTM type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Naming",
            "CA1709:IdentifiersShouldBeCasedCorrectly",
            MessageId = "FDT",
            Justification =
                "Unfortunately, this is some published API that was originally written in .NET 1.1. " +
                "It cannot be changed anymore without breaking the API.")]
        public static FDTVersionV1 GetFDTVersion(String xml, DTMType type)
        {
            return new FDTVersionV1(xml, type);
        }
        #endregion DTMCatalog Info helpers

        /// <summary>
        /// Returns the text parsed as XML, wrapped first when needed. A non-block type is wrapped
        /// in DtmInfo, and a block type in BtmInfo with two extra namespace declarations. For
        /// example, "&lt;a/&gt;" with a non-block type becomes an FDT root declaring xmlns,
        /// xmlns:fdt and xmlns:fdtappid that contains &lt;DtmInfo&gt;&lt;a/&gt;&lt;/DtmInfo&gt;.
        /// Malformed text ends in XmlException from LoadXml, and a null string throws on
        /// StartsWith.
        /// </summary>
        internal static XmlDocument GetWellformedXml(String xml, DTMType type)
        {
            XmlDocument returnValue = new XmlDocument();
            // With no resolver, schemas and entities referenced by the text aren't fetched.
            returnValue.XmlResolver = null;
            // An ordinal, case-sensitive test at position 0, so leading whitespace before the
            // declaration counts as no declaration and the text gets wrapped.
            if (!xml.StartsWith("<?xml version=", StringComparison.Ordinal))
            {
                bool isBtm = type == DTMType.block;
                string targetName = isBtm == false ? "x-schema:DTMInformationSchema.xml"
                                        : "x-schema:BtmInformationSchema.xml";
                // The header stops inside the opening quote of its last attribute value. The block
                // branch closes that quote and opens another, and the final concatenation closes
                // whichever one is open.
                string header =
                     "<?xml version=\"1.0\"?>" +
                     "<FDT xmlns=\"" + targetName + "\"" +
                     " xmlns:fdt=\"" + "x-schema:FDTDataTypesSchema.xml" + "\"" +
                     " xmlns:fdtappid=\"" + "x-schema:FDTApplicationIdSchema.xml";

                string infoTag;
                if (isBtm)
                {
                    header += "\"" +
                        " xmlns:dtminfo=\"" + "x-schema:DTMInformationSchema.xml" + "\"" +
                        " xmlns:btm=\"" + "x-schema:BtmDataTypesSchema.xml";
                    infoTag = "BtmInfo";
                }
                else
                {
                    infoTag = "DtmInfo";
                }
                // The result parses only if the original text is well-formed element content,
                // since it is inserted unchanged between the info tags.
                xml = header + "\">" +
                    "<" + infoTag + ">"
                    + xml + "</" + infoTag + ">" +
                    "</FDT>";

            }
            returnValue.LoadXml(xml);
            return returnValue;
        }
       #pragma warning restore 1591
    }
}
