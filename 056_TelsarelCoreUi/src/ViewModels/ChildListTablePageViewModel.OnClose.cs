using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Ui.ViewModels
{
    /// <summary>
    /// Closing the address table hands the children's addresses as the table shows them to the DTM, which
    /// sets each one that changed.
    /// </summary>
    public partial class ChildListTablePageViewModel
    {
        private FdtList<DtmResponseMessage> ExecuteOnClose(DtmOperationContext context, DtmOperationCancellationToken token)
        {
            // Rows whose address failed validation keep the address the DTM has.
            var addresses = TopologyData.CoreTopologyDataInfo.Where(c => !c.HasError).ToDictionary(c => c.SystemTag, c => c.DeviceAddress);

            return UserInterfaceFunctionComponent.DtmUiMessaging.SendTopics(new FdtList<DtmRequestMessage>
            {
                new CoreRequestMessage(Topics.SetChildDtmAddressTopic, UserInterfaceFunctionComponent) { Payload = addresses }
            }).Result;
        }
    }
}
