// Stand-in for Fdt.Transformers.SchemaTransformer, the common part of the Fdt.Transformers framework's schema transformers: XML look-ups that fail with FdtXmlTransformationException, and tracing (only what the parts call).
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace Fdt.Transformers
{
    public abstract class SchemaTransformer
    {
        private static readonly TraceSource Trace = new TraceSource("Fdt.Transformers");

        /// <summary>Gets the protocols (FDT 2 protocol ids) the transformer serves.</summary>
        public abstract Guid[] ProtocolId { get; }

        /// <summary>Gets or sets whether documents are written for FDT 1.2.0 frames.</summary>
        public bool Fdt120Compatibility { get; set; }

        /// <summary>Gives the attribute, or null when the element lacks it.</summary>
        protected static XAttribute GetAttributeWithCheck(XElement element, XName name)
        {
            if (element == null)
            {
                throw new FdtXmlTransformationException(string.Format("The element for attribute '{0}' is missing.", name));
            }

            return element.Attribute(name);
        }

        protected static XAttribute GetAttributeWithCheck(XElement element, XNamespace ns, string name)
        {
            return GetAttributeWithCheck(element, ns + name);
        }

        /// <summary>Gives the first child element of that name, or null when there is none.</summary>
        protected static XElement GetElementWithCheck(XElement parent, XNamespace ns, string name)
        {
            if (parent == null)
            {
                throw new FdtXmlTransformationException(string.Format("The parent of element '{0}' is missing.", name));
            }

            return parent.Element(ns + name);
        }

        protected static void CheckForNull(object value)
        {
            if (value == null)
            {
                throw new FdtXmlTransformationException("The provided object is null.");
            }
        }

        protected static Guid CreateGuidWithCheck(string value)
        {
            Guid result;
            if (!Guid.TryParse(value, out result))
            {
                throw new FdtXmlTransformationException(string.Format("'{0}' is not a valid GUID.", value));
            }

            return result;
        }

        /// <summary>Gives the document's fdt:CommunicationError element, or null.</summary>
        protected XElement GetErrorInformationFromXmlWithoutCheck(XElement root)
        {
            return root?.DescendantsAndSelf(Fdt121Schema.NsFdt + "CommunicationError").FirstOrDefault();
        }

        /// <summary>Gives the document's fdt:CommunicationError element; throws when it has none.</summary>
        protected XElement GetErrorInformationFromXmlWithCheck(XElement root)
        {
            var element = GetErrorInformationFromXmlWithoutCheck(root);
            if (element == null)
            {
                throw new FdtXmlTransformationException("The expected element 'CommunicationError' could not be found in the provided xml document.");
            }

            return element;
        }

        /// <summary>Reads an FDT binHex value (two hex digits a byte).</summary>
        protected static byte[] ConvertBinhexStringToArrayOfBytes(string binHexString)
        {
            if (binHexString == null || binHexString.Length % 2 != 0)
            {
                throw new FdtXmlTransformationException("Provided string is invalid. The number of chars has to be dividable by 2.");
            }

            var result = new byte[binHexString.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                try
                {
                    result[i] = Convert.ToByte(binHexString.Substring(i * 2, 2), 16);
                }
                catch (FormatException ex)
                {
                    throw new FdtXmlTransformationException("Provided string is invalid. See inner exception for details.", ex);
                }
            }

            return result;
        }

        /// <summary>Writes bytes as an FDT binHex value.</summary>
        protected static string ConvertArrayOfBytesToBinHexString(byte[] data)
        {
            CheckForNull(data);
            return string.Concat(data.Select(b => b.ToString("X2")));
        }

        protected void TraceEvent(TraceEventType eventType, string message)
        {
            Trace.TraceEvent(eventType, 0, GetType().Name + ": " + message);
        }
    }
}
