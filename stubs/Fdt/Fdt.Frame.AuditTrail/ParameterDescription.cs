// Stand-in for Fdt.Frame.AuditTrail.ParameterDescription, a class of the FDT 2 standard (only what the parts call).
namespace Fdt.Frame.AuditTrail
{
    public class ParameterDescription
    {
        public ParameterDescription(string name, string value, string unit)
        {
            Name = name;
            Value = value;
            Unit = unit;
        }

        public string Unit { get; private set; }
        public string Value { get; private set; }
        public string Name { get; private set; }
        public string Descriptor { get; set; }
    }
}
