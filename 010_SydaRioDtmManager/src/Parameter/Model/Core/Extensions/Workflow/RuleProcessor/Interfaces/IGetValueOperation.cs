namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    /// <summary>
    /// Describes an operation that is to get a <see cref="object" /> of a
    /// <see cref="Common.DataModel">DataModel's</see> element.
    /// </summary>
    public interface IGetValueOperation : Common.IOperationWithPath
    {
        /// <summary>
        /// Gets the <see cref="object" /> you got.
        /// </summary>
        /// <value>The value.</value>
        object Value { get; set; }
    }
}
