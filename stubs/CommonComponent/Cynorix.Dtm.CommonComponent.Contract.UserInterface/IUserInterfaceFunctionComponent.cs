// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Frame;
using Fdt.UserInfo;

namespace Cynorix.Dtm.CommonComponent.Contract.UserInterface
{

    /// <summary>What the runtime gives a DTM user interface function: its function, operations, messaging and the frame's UI.</summary>
    public interface IUserInterfaceFunctionComponent
    {
        IUserInterfaceFunctionController Function { get; }

        IDtmOperationController DtmOperation { get; }

        /// <summary>The channel to the DTM business logic.</summary>
        IDtmUiMessaging DtmUiMessaging { get; }

        IFrameUi FrameUi { get; }

        /// <summary>The user logged in to the frame.</summary>
        UserInfo GetUserInfo();
    }
}
