using System.Collections.Generic;

namespace Telsarel.Dtm.Common.Gui.PresentationModel
{
    /// <summary>
    /// This class is the base class for groups and parameters which are part of a user interface.
    /// </summary>
    public class ScreenItem
    {
        /// <summary>
        /// This property defines the special presentation type name for displaying 2 parameters as combination.
        /// </summary>
        public const string ParameterPair = "ParameterPair";

        /// <summary>
        /// This property defines the special presentation type name for displaying a <see cref="ScreenGroup"/>
        /// which contains a table of parameter pairs.
        /// </summary>
        public const string ParameterPairTable = "ParameterPairTable";

        /// <summary>
        /// Only groups may have a list of child elements, the leaves of the group composite tree.
        /// </summary>
        public IEnumerable<ScreenItem> Children { get; set; }

        /// <summary>
        /// This is the ID of a parameter. Only parameter screen items have valid ID's but not groups.
        /// </summary>
        public string ParameterId { get; set; }

        /// <summary>
        /// The GroupLabel property defines the label which is displayed in the navigation tree within the user interface.
        /// </summary>
        public string GroupLabel { get; set; }

        /// <summary>
        /// This property defines a unique ID of the group passed to the user interface function.
        /// </summary>
        public string GroupId { get; set; }

        /// <summary>
        /// The SpecialPresentationType defines a special presentation form for one screen item which may represent
        /// a single parameter or a group of parameters.
        /// </summary>
        public string SpecialPresentationType { get; set; }
    }
}
