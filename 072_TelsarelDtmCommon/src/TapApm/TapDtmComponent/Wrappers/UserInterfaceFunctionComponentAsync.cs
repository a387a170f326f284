/*
 * Presents an IUserInterfaceFunctionComponent through IUserInterfaceFunctionComponentAsync. UI
 * messaging and frame UI become task-based wrappers, while the root path, function controller,
 * logger, type info and user info are forwarded from the stored component.
 */
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent.Wrappers
{
    internal class UserInterfaceFunctionComponentAsync : IUserInterfaceFunctionComponentAsync
    {
        private readonly Cynorix.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunctionComponent _userInterfaceFunctionComponent;

        public UserInterfaceFunctionComponentAsync(Cynorix.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            _userInterfaceFunctionComponent = userInterfaceFunctionComponent;
            // The lambdas read the component's DtmUiMessaging and FrameUi each time the wrappers
            // are used. Unlike FrameApplicationAsync.FrameUi, the FrameUi here returns the wrapper
            // even when the component has no UI.
            DtmUiMessaging = new DtmUiMessagingAsync(() => userInterfaceFunctionComponent.DtmUiMessaging);
            FrameUi = new FrameUiAsync(() => userInterfaceFunctionComponent.FrameUi);
        }

        public string DtmRootPath => _userInterfaceFunctionComponent.DtmRootPath;
        public IDtmUiMessagingAsync DtmUiMessaging { get; }
        public IFrameUiAsync FrameUi { get; }
        public Cynorix.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunctionController Function => _userInterfaceFunctionComponent.Function;
        public IDtmLogger Logger => _userInterfaceFunctionComponent.Logger;
        public TypeInfo GetDtmTypeInfo()
        {
            return _userInterfaceFunctionComponent.GetDtmTypeInfo();
        }

        public UserInfo GetUserInfo()
        {
            return _userInterfaceFunctionComponent.GetUserInfo();
        }
    }
}
