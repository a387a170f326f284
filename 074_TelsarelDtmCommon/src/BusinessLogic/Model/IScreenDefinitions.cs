namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    using Gui.PresentationModel;

    /// <summary>
    /// Defines screen definitions for parameterizing user interface.
    /// </summary>
    public interface IScreenDefinitions
    {
        #region Properties

        /// <summary>
        /// Gets the screen definition for offline mode.
        /// </summary>
        ScreenDefinition OfflineScreenDefinition { get; }

        /// <summary>
        /// Gets the screen definition for online mode.
        /// </summary>
        ScreenDefinition OnlinScreenDefinition { get; }

        #endregion Properties
    }
}
