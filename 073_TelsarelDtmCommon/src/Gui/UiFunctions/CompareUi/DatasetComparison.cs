namespace Telsarel.Dtm.Common.Gui.UiFunctions.CompareUi
{
    /// <summary>
    /// Denotes a single data set comparison difference.
    /// </summary>
    public class DatasetComparison
    {
        /// <summary>
        /// Gets or sets the group label.
        /// </summary>
        public string GroupLabel { get; set; }

        /// <summary>
        /// Gets or sets the detail label.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the descriptor.
        /// </summary>
        public string Descriptor { get; set; }

        /// <summary>
        /// Gets or sets the value in instance data set.
        /// </summary>
        public string ValueInInstanceDataSet { get; set; }

        /// <summary>
        /// Gets or sets the reference value.
        /// </summary>
        public string ValueInReference { get; set; }
    }
}
