using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionMapping
{
    /// <summary>
    /// Read mappers sit in a chain: the next mapper goes to the base class, so subclasses only
    /// decide how received bytes become a parameter value.
    /// </summary>
    abstract class ReadMapper : CanOpenReadResponseMapperBase
    {
        #region abstract methods
        /// <summary>
        /// Each concrete mapper writes the read bytes into the mapped parameter through the given
        /// access.
        /// </summary>
        protected abstract void SetParameterValue(byte[] value, CanOpenParameterMappingBase parameterMapping, IParameterAccess parameterAccess);
        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadMapper"/> class.
        /// </summary>
        /// <param name="busMappingJob">The bus mapping job.</param>
        /// <param name="nextMapper">The next mapper.</param>
        protected ReadMapper(CanOpenBusMappingJob busMappingJob, ICanOpenTransactionResponseMapper nextMapper)
            : base(busMappingJob, nextMapper)
        {
        }

        #endregion constructors
    }
}
