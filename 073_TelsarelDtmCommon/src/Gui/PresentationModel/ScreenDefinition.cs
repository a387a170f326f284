namespace Telsarel.Dtm.Common.Gui.PresentationModel
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// An element of the managed systems information page
    /// </summary>
    public class ScreenDefinition : ScreenGroup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenDefinition"/> class.
        /// </summary>
        /// <param name="screenId">The screen id.</param>
        /// <param name="screenLabel">The screen label.</param>
        public ScreenDefinition(string screenId, string screenLabel)
            : base(screenId, screenLabel)
        {
        }

        /// <summary>
        /// Returns a list of all parameter ids contained in this instance.
        /// </summary>
        /// <returns>A List of parameter ids represented as strings.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Time consuming operation.")]
        public IEnumerable<string> GetContainedParameterIds()
        {
            // Duplicates are collected first and removed once at the end.
            ICollection<string> result = new List<string>();

            foreach (ScreenItem item in Children)
            {
                AddContainedParameters(item, result);
            }

            // Distinct keeps the first occurrence of each id, so the order follows a depth-first
            // walk.
            return result.Distinct();
        }

        /// <summary>
        /// Adds the contained parameters.
        /// </summary>
        /// <param name="screenItem">The screen item.</param>
        /// <param name="parameters">The parameters.</param>
        private static void AddContainedParameters(ScreenItem screenItem, ICollection<string> parameters)
        {
            // An item with non-null Children counts as a group and contributes no id of its own;
            // an empty child list contributes nothing.
            if (screenItem.Children != null)
            {
                foreach (ScreenItem children in screenItem.Children)
                {
                    AddContainedParameters(children, parameters);
                }
            }
            else
            {
                // A leaf adds its ParameterId as it is, even when that is null.
                parameters.Add(screenItem.ParameterId);
            }
        }
    }
}
