namespace Telsarel.Dtm.Common.Gui.PresentationModel
{
    /// <summary>
    /// This class represents a user interface screen group which contains further screen groups and/or screen parameters.
    /// </summary>
    public class ScreenGroup : ScreenItem
    {
        /// <summary>
        /// The constructor which defines a label for a group and passes an group ID.
        /// </summary>
        /// <param name="groupId">The group ID passed to the user interface function.</param>
        /// <param name="groupLabel">The group label displayed in the user interface.</param>
        public ScreenGroup(string groupId, string groupLabel)
        {
            // The label may be null when only an ID is given.
            GroupId = groupId;
            GroupLabel = groupLabel;
        }

        /// <summary>
        /// The constructor which passes a group ID without a label.
        /// </summary>
        /// <param name="groupId">The group ID passed to the user interface function.</param>
        public ScreenGroup(string groupId) : this(groupId, null)
        {
        }
    }
}
