using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    /// <summary>
    /// Describes an operation that is to get a <see cref="TypeInfo" /> of a
    /// <see cref="DataModel">DataModel's</see> element.
    /// </summary>
    public interface IGetTypeInfoOperation : Common.IOperationWithPath
    {
        /// <summary>
        /// Gets the <see cref="TypeInfo" /> you got.
        /// </summary>
        /// <value>The <see cref="TypeInfo" />.</value>
        ITypeInfo TypeInfo { get; set; }
    }
}
