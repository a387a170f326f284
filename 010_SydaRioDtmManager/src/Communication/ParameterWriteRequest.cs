using Fdt.Frame.AuditTrail;

namespace SydaRio.DtmManager.Communication
{
    /// <summary>
    /// A request to write the parameter named by ParameterId.
    /// </summary>
    public class ParameterWriteRequest : ParameterRequest
    {
        //The original value of written parameter. The original value is used in the audit trail to log the change in the parameter value.
        public ParameterDescription ParameterOriginalValue
        {
            get; set;
        }
    }
}
