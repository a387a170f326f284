/*
 * Holds the text resources, parameter access and DTM core object that every page is built from,
 * and forwards UI update notices to UpdateUi subscribers.
 */
using ACT20CInterfacesLib;
using Jigfdt.Fdt100;
using Act20cParameterUI.DtmIntegration;
using Act20cParameterUI.FdtActiveX;

using System;

namespace Act20cParameterUI
{

  internal class DtmAccess
  {
    public TextResources TextResources { get; set; }

    public IParameterAccess DtmParameters { get; set; }

    public IDtm DtmCore { get; set; }

    public event EventHandler<UpdateUiEventArgs> UpdateUi;

    public void OnUpdateUi(UpdateUiArgs args)
    {
      if(UpdateUi != null)
      {
        UpdateUi(this, new UpdateUiEventArgs { UpdateUiArgs = args });
      }
    }
  }
}
