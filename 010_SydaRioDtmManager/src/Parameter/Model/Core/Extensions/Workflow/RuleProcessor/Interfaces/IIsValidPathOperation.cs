namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Interfaces
{
    /// <summary>
    /// Determines if a given path relative to the root <see
    /// cref="Fdt.Datatypes.Dataset"/> is a valid <see cref="Core.Common.ElementPath"/>
    /// to a <see cref="Core.Common.DataModelElement"/>.
    /// </summary>
   public interface IIsValidPathOperation : Common.IOperationWithPath
    {
        /// <summary>
        /// Gets the value which tells whether your path is valid.
        /// </summary>
        bool IsValid { get; set; }
    }
}
