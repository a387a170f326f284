using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Common.Resources;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// Provides static functions.
    /// </summary>
    public static class HelperFunctions
    {
        /// <summary>
        /// Binds a resource value.
        /// </summary>
        /// <param name="constantValue">The constant.</param>
        /// <returns>
        /// A Resource token that links a resource entry.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "C", Justification = "Same as dtmManager lib.")]
        public static SydaRio.DtmManager.Globalization.ResourceToken C(string constantValue)
        {
            // The token refers to the resource entry by this constant; resolving it is left to
            // ResourceToken.
            return new ResourceToken(constantValue);
        }

        /// <summary>
        /// Gets the selected value of an enumeration parameter.
        /// </summary>
        /// <param name="enumerationParameter">The enumeration parameter.</param>
        /// <returns>The value that represents the selected entry.</returns>
        public static int GetSelectedValue(OnlineValueParameter enumerationParameter)
        {
            // Only enumeration parameters have a selected entry; any other type, or null, throws
            // ArgumentException.
            var parameter = enumerationParameter as EnumerationOnlineParameter;
            if(parameter != null)
            {
                return parameter.SelectedEntry.Value;
            }

            throw new ArgumentException("Parameter 'enumerationParameter' must be of type EnumerationOnlineParameter.", "enumerationParameter");
        }
	}
}
