namespace Telsarel.Dtm.Common.BusinessLogic
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Types.Online;

    /// <summary>
    /// The application agnostic set of operations
    /// </summary>
    public static class HelperFunctions
    {
        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// This methodcalls into the <see cref="ResourceToken"/> object's implicit operator implementation.
        /// </summary>
        /// <param name="constantValue">The input data to the <see cref="ResourceToken"/> object.</param>
        /// <returns>
        /// Initialized <see cref="ResourceToken"/> object
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "C", Justification = "Same as dtmManager lib.")]
        public static ResourceToken C(string constantValue)
        {
            // A new ResourceToken wrapping the given text is created on every call.
            return new ResourceToken(constantValue);
        }

        /// <summary>
        /// Gets the selected entry's value from the enumeration parameter.
        /// </summary>
        /// <param name="enumerationParameter">
        /// The enumeration parameter.
        /// </param>
        /// <returns>
        /// The value of the selected entry.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// If the passed parameter is not an instance of type <see cref="EnumerationOnlineParameter"/>.
        /// </exception>
        public static int GetSelectedValue(OnlineValueParameter enumerationParameter)
        {
            // The "as" cast yields null both for a null argument and for any other parameter type,
            // so both cases throw ArgumentException.
            var parameter = enumerationParameter as EnumerationOnlineParameter;
            if (parameter == null)
            {
                throw new ArgumentException("Parameter 'enumerationParameter' must be of type EnumerationOnlineParameter.", "enumerationParameter");
            }

            // The result is the Value of the selected entry, not an index into the entries.
            return parameter.SelectedEntry.Value;
        }
    }
}
