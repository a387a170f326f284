using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    /// <summary>
    /// Describes an operation that is to get a <see cref="StorageClass" /> of a <see cref="DataModel">DataModel's</see>
    /// element.
    /// </summary>
   public interface IGetStorageClassOperation : Common.IOperationWithPath
    {
        /// <summary>
        /// Gets the <see cref="Common.TypeInfo.StorageClass" /> you got.
        /// </summary>
        StorageClass StorageClass { get; set; }
    }
}
