/*
 * Adapts a real IDtmInformation to IDtmInformationRemoteable, where arguments and results travel
 * as carriers. Synchronous calls go through the base InvokeSynchronous with the real method. The
 * supported-types query is split into a Begin call and an End call. Begin takes progress and
 * callback holders and returns a CalleAsyncResultCarrier, and End must be given that carrier to
 * obtain the FdtList of TypeInfo. MarshallerBase holds the wrapped object as RealObject.
 */
using System;
using System.Drawing;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using Fdt;
using Cynorix.Dtm;

namespace AppDomainExtension
{
    /// <summary>
    /// See 4.2.2.4
    /// </summary>
    internal class DtmInformationMarshaller : MarshallerBase<IDtmInformation>, IDtmInformationRemoteable
    {
        #region Constructors
        internal DtmInformationMarshaller(IDtmInformation realObject)
		: base(realObject)
        {
        }
        #endregion

        #region IDtmInformation

        /// <summary>
        /// No cast is needed here because the base class is typed on IDtmInformation, unlike the
        /// derived builder marshaller, which casts to IDtmInfoBuilder.
        /// </summary>
        public ParameterCarrier<DtmInfo> GetDtmInfo()
        {
            return InvokeSynchronous(RealObject.GetDtmInfo);
        }
		#region version 1.0
		#region MAJOR CHANGE - apply when version was changed
		public CalleAsyncResultCarrier BeginGetSupportedTypes(CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<Object> asyncState)
		{
			return InvokeBegin(RealObject.BeginGetSupportedTypes, progress, callback, asyncState);
		}

		public ParameterCarrier<FdtList<TypeInfo>> EndGetSupportedTypes(CalleAsyncResultCarrier asyncResult)
		{
			return InvokeEnd(RealObject.EndGetSupportedTypes, asyncResult);
		}
		#endregion
        #region MINOR CHANGE - NEW METHOD

        public ParameterCarrier<FdtList<DeviceIdentInfo>> GetDeviceIdentInfo(ParameterCarrier<Guid> typeId, ParameterCarrier<BusCategory> busCategory)
        {
            return InvokeSynchronous(RealObject.GetDeviceIdentInfo,typeId,busCategory);
        }

        public ParameterCarrier<Icon> GetFdtIcon(ParameterCarrier<string> id)
        {
            return InvokeSynchronous(RealObject.GetFdtIcon, id);
        }

        public ParameterCarrier<Bitmap> GetFdtBitmap(ParameterCarrier<string> id)
        {
            return InvokeSynchronous(RealObject.GetFdtBitmap, id);
        }
		#endregion
		#endregion
		#endregion
	}
}
