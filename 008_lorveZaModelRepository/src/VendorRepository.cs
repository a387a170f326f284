/*
 * Vendor folder carrying branding settings (colors, font colors, logo and header image paths),
 * download counters, the vendor's terms text with its update time, and a license.
 */
using System;
namespace lorveZa.Model.Repository
{
    public class VendorRepository : RepositoryFolderItem
    {
        public VendorRepository()
        {
            // Runs after the base constructor has created the empty Children list, so each new
            // vendor repository starts flagged as a vendor item.
            IsVendorItem = true;
        }
        public String UiColorDark { get; set; }

        public String UiColorLight { get; set; }

        public String VendorLogoPath { get; set; }

        public String LorveZaLogoStyle { get; set; }

        public String UiFontColorLight { get; set; }

        public String UiFontColorDark { get; set; }

        public String RepositoryNameFontColor { get; set; }

        public String HeaderMenuFontColor { get; set; }

        public String HeaderImagePath { get; set; }

        public long CurrentDownloads { get; set; }

        public long TotalDownLoads { get; set; }

        public String VendorGTC { get; set; }

        public DateTime? GTCUpdateTime { get; set; }

        public VendorLicense VendorLicense { get; set; }
    }
}
