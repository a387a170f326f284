/*
 * Creates a UI message handler for a numeric function id.
 */
using SydaRio.DtmManager.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public interface IMessageHandlerFactory
    {
        UiMessageHandlerBase CreateMessageHandler(int functionId);
    }
}
