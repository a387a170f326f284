/*
 * Component contract given to a user interface function: root path, UI messaging, frame UI,
 * function controller and logger, with methods that return type and user info.
 */
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent
{
    public interface IUserInterfaceFunctionComponentAsync  
    {
        string DtmRootPath { get; }
        IDtmUiMessagingAsync DtmUiMessaging { get; }
        IFrameUiAsync FrameUi { get; }
        IUserInterfaceFunctionController Function { get; }
        IDtmLogger Logger { get; }
        TypeInfo GetDtmTypeInfo();
        UserInfo GetUserInfo();
    }
}
