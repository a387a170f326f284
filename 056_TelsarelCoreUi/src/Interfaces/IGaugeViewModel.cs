namespace Telsarel.Core.Ui.Interfaces
{
    /// <summary>The view model of a gauge that shows one process value.</summary>
    public interface IGaugeViewModel
    {
    }
}
