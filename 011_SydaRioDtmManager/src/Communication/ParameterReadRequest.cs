/*
 * Defines read and write request types that share a parameter identifier from an abstract base.
 */
namespace SydaRio.DtmManager.Communication
{
    public class ParameterReadRequest : ParameterRequest
    {
    }

    public abstract class ParameterRequest
    {
        public string ParameterId { get; set; }
    }

    public class ParameterWriteRequest : ParameterRequest
    {
    }
}
