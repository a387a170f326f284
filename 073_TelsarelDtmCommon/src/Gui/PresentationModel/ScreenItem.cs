namespace Telsarel.Dtm.Common.Gui.PresentationModel
{
    using System.Collections.Generic;

    /// <summary>
    /// An element of the managed systems information screen
    /// </summary>
    public class ScreenItem
    {
        /// <summary>
        /// A special presentation type for a parameter as default value for a ScreenParameter.
        /// </summary>
        public const string ParameterPair = "ParameterPair";

        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        /// <value>
        /// The children.
        /// </value>
        public IEnumerable<ScreenItem> Children { get; set; }

        /// <summary>
        /// Gets or sets the parameter id. Is null for groups.
        /// </summary>
        /// <value>
        /// The parameter id.
        /// </value>
        public string ParameterId { get; set; }

        /// <summary>
        /// Gets or sets the label of the superordinate group.
        /// </summary>
        /// <value>
        /// The group label.
        /// </value>
        public string GroupLabel { get; set; }

        /// <summary>
        /// Gets or sets the id of the superordinate group.
        /// </summary>
        /// <value>
        /// The group id.
        /// </value>
        public string GroupId { get; set; }

        /// <summary>
        /// Gets or sets the type of the special presentation. 
        /// </summary>
        /// <value>
        /// The special presentation type.
        /// </value>
        public string SpecialPresentationType { get; set; }
    }
}
