using System.Collections.ObjectModel;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;

namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
  /// <summary>
  /// Replaces the collection with two child entries, at addresses 2 and 3, whose statistics keep
  /// default values.
  /// </summary>
  internal class DesignTimeDebugVm : DebugVm
  {
    public DesignTimeDebugVm()
    {
      ChildDtms = new ObservableCollection<ChildDebugVm>
      {
        new ChildDebugVm(2),
        new ChildDebugVm(3)
      };
    }
  }
}
