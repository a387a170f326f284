/*
 * Wraps a real IDtmInfoBuilder so it can be used through IDtmInfoBuilderRemoteable. Init receives
 * carrier-wrapped arguments and hands them, with the real Init, to the base InvokeSynchronousVoid.
 * StaticFunctions wraps its result in a new marshaller, and Dispose is passed straight through.
 */
using AppDomainExtension.Carriers.Parameter;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;

namespace AppDomainExtension
{
    /// <summary>
    /// See 4.2.2.6
    /// </summary>
    internal class DtmInfoBuilderMarshaller : DtmInformationMarshaller, IDtmInfoBuilderRemoteable
    {
        #region Constructors
        /// <summary>
        /// See 4.2.2.6.1
        /// </summary>
        internal DtmInfoBuilderMarshaller(IDtmInfoBuilder realObject)
            : base(realObject)
        {
        }
        #endregion
        #region IDtmInfoBuilder
        #region version 1.1
        #region MAJOR CHANGE - apply when changing
        public void Init(ParameterCarrier<string> dtmRootPath,
                         ParameterCarrier<string> dtmInitData,
                         ITraceRemoteable trace)
        {
            InvokeSynchronousVoid(((IDtmInfoBuilder) RealObject).Init, dtmRootPath, dtmInitData, trace);
        }

        #endregion
        #region MINOR CHANGENEW METHOD
        public IStaticFunctionInformationRemoteable StaticFunctions
        {
            // Null stays null; otherwise every read creates a new
            // StaticFunctionInformationMarshaller around the real object's value, which is read
            // twice.
            get { return ((IDtmInfoBuilder) RealObject).StaticFunctions!=null?new StaticFunctionInformationMarshaller(((IDtmInfoBuilder) RealObject).StaticFunctions):null; }
        }

	    public void Dispose()
	    {
	        ((IDtmInfoBuilder) RealObject).Dispose();
	    }
		#endregion
		#endregion
		#endregion
    }
}
