namespace lorveZa.Model.Device.Iodd
{
    /// <summary>
    /// Helper class that builds IntegrationTechnology instance with predefined values.
    /// </summary>
    public static class TechnologyInfo
    {
        /// <summary>
        /// Gets IODD integration technology.
        /// </summary>
        public static IntegrationTechnology Technology
        {
            get
            {
                // Each get builds a new instance, so callers may modify the result without
                // affecting other callers; compare by Id, not by reference.
                return new IntegrationTechnology
                {
                    Id = 2, 
                    Name = "IODD"
                };
            }
        }
    }
}
