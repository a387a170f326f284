/*
 * Extends the base UI connector by adding the device-specific function request and response to the
 * known message types it reports.
 */
using System;
using System.Collections.Generic;
using Telsarel.Dtm.Act20pPriveLor.Shared.Messages;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.ParameterExposure
{
    public class Act20pPriveLorUserInterfaceConnector : UserInterfaceConnector
    {
        public Act20pPriveLorUserInterfaceConnector(SydaRio.DtmManager.FdtIntegration.DeviceModelBase deviceModel, 
            IMessageHandlerFactory messageHandlerFactory, 
            ISyncService syncService, IEventAggregator eventAggregator)
            : base(deviceModel, messageHandlerFactory, eventAggregator)
        {
        }

        protected override List<Type> GetKnownMessageTypes()
        {
            // The base list is extended in place and returned, so the base's types stay and these
            // two follow them.
            var retVal = base.GetKnownMessageTypes();
            retVal.Add(typeof(Act20pPriveLorSpecificFunctionRequest));
            retVal.Add(typeof(Act20pPriveLorSpecificFunctionResponse));

            return retVal;
        }
    }
}
