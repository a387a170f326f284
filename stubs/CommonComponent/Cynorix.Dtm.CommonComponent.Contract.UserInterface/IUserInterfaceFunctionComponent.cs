// Stand-in for Cynorix.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunctionComponent, an interface of the DTM component runtime (only what the parts call).
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Frame;
using Fdt.Frame.Ui;
using Fdt;
using static Fdt.UserInfo;

namespace Cynorix.Dtm.CommonComponent.Contract.UserInterface
{
    public interface IUserInterfaceFunctionComponent
    {
        IDtmOperationController DtmOperation { get; }
        IDtmUiMessaging DtmUiMessaging { get; }
        IUserInterfaceFunctionController Function { get; }
        IDtmLogger Logger { get; }

        Fdt.Frame.Ui.IFrameUi FrameUi { get; }

        string DtmRootPath { get; }

        Cynorix.Dtm.TypeInfo GetDtmTypeInfo();

        Fdt.UserInfo GetUserInfo();
    }
}
