using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.DataAccess;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    /// <summary>
    /// Custom configuration access shared by device and instance configuration.
    /// </summary>
    public interface ICustomConfigurationAsync
    {
        /// <summary>
        /// Free substituted parameters and deactivated block parameters for write.
        /// </summary>
        /// <param name="accessibleDataItemIds">List of parameter IDs which should be released.</param>
        Task EnableParametersAsync(FdtList<IdReference> accessibleDataItemIds);
        /// <summary>
        /// Returns the description of all data items, including those normally hidden.
        /// </summary>
        Task<DataInfo> GetAllDataInfoAsync();
    }
}
