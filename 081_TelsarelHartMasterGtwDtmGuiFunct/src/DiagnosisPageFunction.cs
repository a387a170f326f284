using Telsarel.Core.Ui.Functions;

namespace Telsarel.HartMasterGtw.Dtm.Gui.Functions
{
    /// <summary>
    /// Passes its own type as the base type argument; renaming must update both.
    /// </summary>
    public class DiagnosisPageFunction : CoreDiagnosisPageFunction<DiagnosisPageFunction>
    {
        public DiagnosisPageFunction() : base()
        {
        }
    }
}
