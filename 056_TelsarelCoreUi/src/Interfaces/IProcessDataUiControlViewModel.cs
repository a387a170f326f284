namespace Telsarel.Core.Ui.Interfaces
{
    /// <summary>The view model of the control that shows one process value.</summary>
    public interface IProcessDataUiControlViewModel
    {
    }
}
