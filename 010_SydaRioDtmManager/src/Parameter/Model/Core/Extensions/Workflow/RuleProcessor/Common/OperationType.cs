/*
 * Names the operation kinds, one for each method name of the data model's read and write access,
 * from IsValidPath to Clear.
 */
namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common
{
    public enum OperationType
    {
        IsValidPath,
        GetElementType,
        GetTag,
        GetStorageClass,
        GetTypeInfo,
        GetConstraints,
        GetValue,
        ForEachNode,
        ForEachValue,
        ForEachSubNodeAt,
        ForEachValueAt,
        CreateNode,
        CreateValue,
        Remove,
        SetValue,
        Clear,
    }
}
