using System;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// This interface is used to create <see cref="IUiMessageHandler"/> instances.
    /// </summary>
    public interface IUiMessageHandlerFactory
    {
        /// <summary>
        /// Creates the ui message handler.
        /// </summary>
        /// <param name="functionId">The function id.</param>
        /// <param name="invokeId">The invocation id.</param>
        /// <returns>A new instance of <see cref="IUiMessageHandler"/></returns>
        IUiMessageHandler CreateUiMessageHandler(int functionId, Guid invokeId);
    }
}
