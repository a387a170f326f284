/*
 * Base for parameter requests, holding only the target parameter's identifier.
 */
namespace SydaRio.DtmManager.Communication
{
    public abstract class ParameterRequest
    {
        public string ParameterId { get; set; }
    }
}
