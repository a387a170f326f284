namespace Telsarel.CBX200.Dtm.Gui.Controls
{
  /// <summary>
  /// The common identification area (Telsarel.Dtm.Common) offered under this part's interface, whose
  /// members it already holds.
  /// </summary>
  public class IdentificationAreaVm : Telsarel.Dtm.Common.Gui.Controls.IdentificationAreaVm, IIdentificationAreaVm
  {
  }
}
