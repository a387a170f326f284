namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    /// <summary>
    /// An operation to set a parameter's value.
    /// </summary>
    public interface ISetValueOperation : Common.IOperationWithPath
    {
        /// <summary>
        /// The value the element should be set to.
        /// </summary>
        object NewValue { get; set; }
    }
}
