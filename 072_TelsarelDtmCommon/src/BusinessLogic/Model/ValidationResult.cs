/*
 * Carries whether a value passed validation and, when it did not, the message to show.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Helper class to do validation rules
    /// </summary>
    public struct ValidationResult
    {
        private bool isValid;
        private string validationError;

        /// <summary>
        /// Chaining to this() zero-initializes the struct so the auto-properties can be assigned.
        /// </summary>
        public ValidationResult(bool valid, string validationMessage)
            : this()
        {
            IsValid = valid;
            ValidationError = validationMessage;
        }

        /// <summary>
        /// A default instance is invalid with a null message.
        /// </summary>
        public bool IsValid { get; set; }
        public string ValidationError { get; set; }
    }
}
