/*
 * Defines CollectionType, a public enum whose three members carry explicit values 0 to 2, so casts
 * to or from int keep the same numbers even if members are reordered.
 */
#region Namespaces

using System.Windows;
using System.Windows.Threading;
using Cynorix.Dtm;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Act20pPriveLor.Gui.Calibration;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using static Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Definitions;
using Telsarel.Dtm.Act20pPriveLor.Shared.Messages;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Act20pPriveLor.Shared.Resources;

#endregion Namespaces

namespace Telsarel.Dtm.Act20pPriveLor.Gui.ViewModel
{
    public enum CollectionType
    {
        UShort = 0,
        UInt = 1,
        Float = 2
    }
}
