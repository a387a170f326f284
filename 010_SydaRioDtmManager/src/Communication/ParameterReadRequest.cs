/*
 * Marks a parameter request as a read of the parameter named by ParameterId.
 */
namespace SydaRio.DtmManager.Communication
{
    public class ParameterReadRequest : ParameterRequest
    {
        public ParameterReadRequest()
        {
        }
    }
}
