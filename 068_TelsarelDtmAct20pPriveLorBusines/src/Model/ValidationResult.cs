using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model
{
    /// <summary>
    /// Value type returned by every validation; a default instance has IsValid false.
    /// </summary>
    public struct ValidationResult
    {
        /// <summary>
        /// These two fields are never read or written; the values live in the auto-property backing
        /// fields.
        /// </summary>
        private bool isValid;
        private ResourceToken validationError;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationResult"/> struct.
        /// </summary>
        public ValidationResult(bool valid, ResourceToken validationMessage)
            : this()
        {
            // calling the property with the parameter value
            IsValid = valid;
            // The chained this() call is needed because a struct constructor must assign all
            // fields before using properties.
            ValidationError = validationMessage;
        }

        public bool IsValid { get; set; }

        public ResourceToken ValidationError { get; set; }
    }
}
