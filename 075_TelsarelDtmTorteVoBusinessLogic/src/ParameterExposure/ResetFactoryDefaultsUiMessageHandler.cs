using System;
using System.Linq;
using Cynorix.Dtm;
using Fdt;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.ParameterExposure;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.TorteVo.Shared.Messages;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Restores the factory calibration: the device's values are read and its factory calibration
    /// values written into its calibration values (the write also rescales the alarm points).
    /// </summary>
    public class ResetFactoryDefaultsUiMessageHandler : OnlineUiMessageHandlerBase
    {
        private static readonly string[] CalibrationRanges = { "300V", "5A", "25mA", "12kOhm", "1k5Ohm", "750Ohm", "30V", "600mV", "150mV" };

        private readonly IDeviceCommunication _deviceCommunication;

        public ResetFactoryDefaultsUiMessageHandler(DeviceModelBase deviceModel, IDeviceCommunication deviceCommunication)
            : base(deviceModel)
        {
            _deviceCommunication = deviceCommunication;
        }

        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            return request is ResetFactoryDefaultsRequest ? Reset() : base.ProcessRequest(request, progressCallback);
        }

        private DtmResponseMessage Reset()
        {
            try
            {
                _deviceCommunication.ReadParametersFromDevice(DeviceModel.OnlineDataset.ParameterAccess.AllParameters.Select(parameter => parameter.Id).ToList());

                var workingCopy = DeviceModel.OnlineDataset.CreateWorkingCopy();
                foreach (var range in CalibrationRanges)
                {
                    var factoryValue = ((OnlineValueParameter)workingCopy.ParameterAccess.GetParameter("FactoryCalData" + range)).GetValue();
                    ((OnlineValueParameter)workingCopy.ParameterAccess.GetParameter("CalData" + range)).SetValue(factoryValue);
                }
                _deviceCommunication.HandleChangedParameters(CalibrationRanges.Select(range => "CalData" + range).ToList(), workingCopy, T("ResetFactoryCalibration"));
                return new ResetFactoryDefaultsResponse();
            }
            catch (Exception exception)
            {
                return new ErrorResponse(exception.Message);
            }
        }
    }
}
