namespace Telsarel.Dtm.Common.Gui.PresentationModel
{
    /// <summary>
    /// Screen Group
    /// </summary>
    public class ScreenGroup : ScreenItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenGroup"/> class.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        /// <param name="groupLabel">The group label.</param>
        public ScreenGroup(string groupId, string groupLabel)
        {
            // The group's own id and label go into the GroupId and GroupLabel members inherited
            // from ScreenItem.
            GroupId = groupId;
            GroupLabel = groupLabel;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenGroup"/> class.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        public ScreenGroup(string groupId)
            : this(groupId, null)
        {
        }
    }
}
