// Stand-in for Fdt.Transformers.Fdt121Schema, the FDT 1.2.1 XML namespaces shared by every schema (only what the parts call).
using System.Xml.Linq;

namespace Fdt.Transformers
{
    public static class Fdt121Schema
    {
        public static readonly XNamespace NsFdt = "x-schema:FDTDataTypesSchema.xml";

        public static readonly XNamespace NsDtmParameter = "x-schema:DTMParameterSchema.xml";
    }
}
