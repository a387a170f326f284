using System.Threading.Tasks;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// This interface handles with the online updates of the device when the device communication is active.
    /// </summary>
    public interface IOnlineDataUpdateServiceAsync
    {
        /// <summary>
        /// Task-based counterpart of the obsolete Start, BeginStop and EndStop members.
        /// </summary>
        Task StartAsync();

        Task StopAsync();
    }
}
