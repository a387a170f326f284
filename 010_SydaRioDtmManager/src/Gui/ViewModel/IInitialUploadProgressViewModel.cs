/*
 * Receives initial upload progress as a whole-number percent.
 */
namespace SydaRio.DtmManager.Gui.ViewModel
{
    public interface IInitialUploadProgressViewModel
    {
        void ProcessProgress(int percent);
    }
}
