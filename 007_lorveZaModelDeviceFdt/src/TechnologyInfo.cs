/*
 * Technology builds a new IntegrationTechnology with Id 1 and Name FDT on every read, so callers
 * never share one instance.
 */
namespace lorveZa.Model.Device.Fdt
{
    public static class TechnologyInfo
    {
        public static IntegrationTechnology Technology
        {
            get
            {
                return new IntegrationTechnology()
                {
                    Id = 1,
                    Name = "FDT"
                };
            }
        }
    }
}
