using System.Collections.Generic;
using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    /// <summary>
    /// Represents the method which updates a control viewmodel and sets returns the new viewmodel for the control.
    /// </summary>
    /// <param name="sourceParameterInfo">The source parameter information.</param>
    /// <param name="o">The prior viewconel for the control.</param>
    /// <returns></returns>
    public delegate object UpdateTargetAction(IDictionary<string, ParameterUiInfo> sourceParameterInfo, object o);
}
