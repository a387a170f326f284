namespace OEMFDTContainer.Controls.ButtonlessUi
{
    /// <summary>
    /// Constants related to the UI Controls.
    /// </summary>
    internal static class UiControlConstants
    {
        #region Constants
        /// <summary>
        /// The horizontal distance between action area buttons.
        /// </summary>
        public const int ActionAreaButtonDistance = 10;

        /// <summary>
        /// The height of a action area button
        /// </summary>
        public const int ActionAreaButtonHeight = 28;

        /// <summary>
        /// The width of a action area button
        /// </summary>
        public const int ActionAreaButtonWidth = 100;

        /// <summary>
        /// The width of the space separating drop down buttons and logo.
        /// </summary>
        public const int ActionAreaSeparationSpaceWidth = 30;
       

        /// <summary>
        /// The horizontal distance fom the border to the logo bytton.
        /// </summary>
        public const int ActionAreaLogoSpaceHorizontal = 10;

        /// <summary>
        /// The vertical distance fom the border to the logo bytton.
        /// </summary>
        public const int ActionAreaLogoSpaceVertical = 10;

        /// <summary>
        /// Verticat Adjust for text display
        /// </summary>
        public const int ActionAreaLogoTextWidthCorrection = 3;
        #endregion
    }
}
