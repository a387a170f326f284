/*
 * Presents an IDtmInfoBuilderRemoteable as a plain IDtmInfoBuilder, mirroring
 * DtmInfoBuilderMarshaller. Init forwards its plain arguments through the base
 * InvokeSynchronousVoid to the marshaller's Init. StaticFunctions wraps the remoteable result in a
 * proxy, and Dispose calls the marshaller directly.
 */
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Parameter;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Fdt.Frame;

namespace AppDomainExtension
{
    /// <summary>
    /// See 4.3.3.2
    /// </summary>
    internal class DtmInfoBuilderProxy : DtmInformationProxy, IDtmInfoBuilder
    {
        #region Constructors
        internal DtmInfoBuilderProxy(IDtmInfoBuilderRemoteable marshaller)
            : base(marshaller)
        {
        }

        #endregion

        #region IDtmInfoBuilder
        #region version 1.0
        #region MAJOR CHANGE - apply
        public void Init(string dtmRootPath,
                        string dtmInitData,
                        ITrace trace)
        {
            InvokeSynchronousVoid(((IDtmInfoBuilderRemoteable) Marshaller).Init,
                                dtmRootPath,
                                dtmInitData,
                                trace);
        }

		#endregion
        #region MINOR CHANGE NEW METHOD

        public IStaticFunctionInformation StaticFunctions
        {
            get
            {
                // Read once into a local so that the null test and the wrapped value come from the
                // same call.
                var staticFunctionInformationRemoteable = ((IDtmInfoBuilderRemoteable) Marshaller).StaticFunctions;
                return staticFunctionInformationRemoteable != null
                    ? new StaticFunctionInformationProxy(staticFunctionInformationRemoteable)
                    : null;
            }
        }
		
		/// <summary>
		/// Disposal goes straight to the marshaller without the InvokeSynchronousVoid helper used
		/// by Init.
		/// </summary>
		public void Dispose()
		{
		    ((IDtmInfoBuilderRemoteable) Marshaller).Dispose();
		}
		#endregion
		#endregion
		#endregion
	}
}
