namespace Cynorix.ClrExtension {
    /// <summary>
    /// Represents the method that handles the <see cref="IUiHostWindow.UiControlLoaded"/> event of the <see cref="IUiHostWindow"/> class.
    /// </summary>
    public delegate void UiControlLoadedEventHandler();
}
