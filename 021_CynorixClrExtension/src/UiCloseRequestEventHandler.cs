using Cynorix.Dtm.Ui;

namespace Cynorix.ClrExtension {
    /// <summary>
    /// Represents a method that handles the CloseRequest event to an <see cref="IUiFunction">IUiFunction/IUiFunction</see>.
    /// </summary>
    public delegate void UiCloseRequestEventHandler();
}
