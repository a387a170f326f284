/*
 * A read-only contract for an identification header with a primary and an extended area of three
 * text lines each, labels for every line except the primary first line, a device image and a
 * visibility flag. Bound views refresh through PropertyChanged.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace Telsarel.CBX200.Dtm.Gui.Controls
{
  public interface IIdentificationAreaVm : INotifyPropertyChanged
  {
    string PrimaryAreaFirstLine { get; }
    string PrimaryAreaSecondLine { get; }
    string PrimaryAreaSecondLineLabel { get; }
    string PrimaryAreaThirdLine { get; }
    string PrimaryAreaThirdLineLabel { get; }

    string ExtendedAreaFirstLine { get; }
    string ExtendedAreaFirstLineLabel { get; }
    string ExtendedAreaSecondLine { get; }
    string ExtendedAreaSecondLineLabel { get; }
    string ExtendedAreaThirdLine { get; }
    string ExtendedAreaThirdLineLabel { get; }
    ImageSource DeviceImage { get; }
    bool ShowIdentificationArea { get; }
  }
}
