using System;

namespace lorveZa.Model.Repository
{
    /// <summary>
    /// Billing terms for a vendor repository.
    /// </summary>
    public class VendorLicense
    {
        public Guid Id { get; set; }

        /// <summary>
        /// Downloads above AvailableDownloads are charged at ChargeRate.
        /// </summary>
        public decimal YearlyFee { get; set; }

        /// <summary>
        /// Includes bandwith. It increases after payment.
        /// </summary>
        public long AvailableDownloads { get; set; }

        /// <summary>
        /// Overstep-Rate for downloads that are greater than included bandwidth 
        /// </summary>
        public decimal ChargeRate { get; set; }
    }
}
