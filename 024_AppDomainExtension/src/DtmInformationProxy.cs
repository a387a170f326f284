/*
 * Presents an IDtmInformationRemoteable as a plain IDtmInformation, as the counterpart of
 * DtmInformationMarshaller. Each synchronous method passes the marshaller's method and its plain
 * arguments to the base InvokeSynchronous. The supported-types query keeps the Begin/End pairing:
 * BeginGetSupportedTypes returns an IAsyncResult that the caller later hands to
 * EndGetSupportedTypes.
 */
using System;
using System.Drawing;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Proxy;
using Fdt;
using Cynorix.Dtm;

namespace AppDomainExtension
{
    /// <summary>
    /// See 4.3.3.3
    /// </summary>
    internal class DtmInformationProxy : ProxyBase<IDtmInformationRemoteable>, IDtmInformation
    {
        #region Constructors
        internal DtmInformationProxy(IDtmInformationRemoteable marshaller)
            : base(marshaller)
        {
        }
        #endregion

        #region IDtmInformation

        public DtmInfo GetDtmInfo()
        {
            return InvokeSynchronous<DtmInfo>(Marshaller.GetDtmInfo);
        }
		#region version 1.0
		#region MAJOR CHANGE - apply when version changed
		/// <summary>
		/// The plain ProgressCallback and AsyncCallback are passed to InvokeBegin together with the
		/// marshaller's Begin method, which takes holder types instead.
		/// </summary>
		public IAsyncResult BeginGetSupportedTypes(ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
			return InvokeBegin(Marshaller.BeginGetSupportedTypes, progress, callback, asyncState);
		}

		/// <summary>
		/// Must receive the IAsyncResult returned by BeginGetSupportedTypes on this proxy.
		/// </summary>
		public FdtList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult)
		{
			return InvokeEnd(Marshaller.EndGetSupportedTypes, asyncResult);
		}
		#endregion
        #region MINOR CHANGE - NEW METHOD

        public FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory)
        {
            return InvokeSynchronous(Marshaller.GetDeviceIdentInfo, typeId, busCategory); 
        }

        public Icon GetFdtIcon(string id)
        {
            return InvokeSynchronous(Marshaller.GetFdtIcon, id); 
        }

        public Bitmap GetFdtBitmap(string id)
        {
            return InvokeSynchronous(Marshaller.GetFdtBitmap, id); 
        }
		#endregion
		#endregion
		#endregion
	}
}
