/*
 * Holds the outcome of a comparison: an IsDifferent flag that raises a change notification when
 * set, and a list of detail rows that the constructor creates empty.
 */
using System.Collections.Generic;

namespace Telsarel.Core.DataAccess
{
    public class ComparisonData : CoreData
    {
        private bool _isDifferent;

        public List<ComparisonDetail> ComparisonDetails;

        public ComparisonData()
            : base()
        {
            ComparisonDetails = new List<ComparisonDetail>();
        }

        /// <summary>
        /// Gets or sets if the comparison is different
        /// </summary>
        public bool IsDifferent { get { return _isDifferent; } set { OnPropertyChanged(ref _isDifferent, value, "IsDifferent"); } }
    }
}
