using System.Collections.Generic;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess
{
    /// <summary>
    /// Structure to hold comparison data for device (Online) and instance dataset (Offline).
    /// </summary>
    public class ComparisonData : CoreData
    {
        /// <summary>
        /// Backing field for IsDifferent, changed only through OnPropertyChanged so listeners are
        /// notified.
        /// </summary>
        private bool _isDifferent;

        /// <summary>
        /// Public field, not a property, so replacing the list raises no change notification; only
        /// IsDifferent notifies.
        /// </summary>
        public List<ComparisonDetail> ComparisonDetails;

        /// <summary>
        /// Constructor for ComparisonData.
        /// </summary>
        public ComparisonData()
        {
            // Starts empty so callers can add details without a null check.
            ComparisonDetails = new List<ComparisonDetail>();
        }

        public bool IsDifferent
        {
            get
            {
                return _isDifferent;
            }

            set
            {
                OnPropertyChanged(ref _isDifferent, value);
            }
        }
    }
}
