/*
 * Holds the outcome of an operation as an immutable success flag and error description, both fixed
 * at construction.
 */
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class OperationResult
    {
        public OperationResult(bool success, string errorDescription)
        {
            this.Success = success;
            this.ErrorDescription = errorDescription;
        }

        public bool Success { get; }
        public string ErrorDescription { get; }
    }
}
