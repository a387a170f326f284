using System.Collections.Generic;
using Fdt;
using Cynorix.Dtm;
using SydaRio.DtmManager;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.CBX200.Dtm.Shared;
using Telsarel.CBX200.Dtm.Shared.Messages;

namespace Telsarel.CBX200.Dtm.Gui.Configuration
{
  /// <summary>Der Konfigurationsdialog</summary>
  public class ConfigurationPageViewModel : PageViewModel
  {
    #region Nonpublic data

    /// <summary>Hiermit kann die benutzerspezifische Konfiguration gesperrt werden, falls die DTM `Online`ist</summary>
    private bool _allowUserConfiguration;

    /// <summary>Die Liste der zugänglichen COM Ports für das Weidmüller Programmierkabel</summary>
    private IList<string> _availableComPorts;

    /// <summary>Der Hinweis zum aktuellen Status in Bezug auf das Programmierkabel</summary>
    private string _comPortStatus;

    /// <summary>Hilfsvariable, um bei Verbindungsproblem ein Symbol auf der Button anzuzeigen</summary>
    private bool _errorIconVisibility;

    /// <summary>Zustand ob Online oder Offline</summary>
    private bool _isDtmOnline;

    /// <summary>Der Com Port, der aktuell für das Programmierkabel verwendet wird</summary>
    private string _selectedComPort;

    #endregion

    #region Public properties

    /// <summary>Hiermit kann die benutzerspezifische Konfiguration gesperrt werden, falls die DTM `Online` ist</summary>
    public bool AllowUserConfiguration
    {
      get { return _allowUserConfiguration; }
      set
      {
        _allowUserConfiguration = value;
        this.InvokePropertyChanged("AllowUserConfiguration");
      }
    }

    /// <summary>Die Liste der zugänglichen seriellen Schnittstellen für das Weidmüller Programmierkabel</summary>
    public IList<string> AvailableComPorts
    {
      get { return _availableComPorts; }
      set
      {
        // The list must not be null: UpdateComPortStatus reads its Count.
        _availableComPorts = value;
        UpdateComPortStatus();
        this.InvokePropertyChanged("AvailableComPorts");
      }
    }

    /// <summary>Liefert die serielle Schnittstelle für das Weidmüller Programmierkabel, wird im Xml-File der DTM gespeichert</summary>
    public TextBoxControlViewModel COMPortNumber
    {
      get { return GetControlById<TextBoxControlViewModel>("COMPortNumber"); }
    }

    /// <summary>Der aktuelle Status in Bezug auf das Programmierkabel</summary>
    public string ComPortStatus
    {
      get { return _comPortStatus; }
      set
      {
        _comPortStatus = value;
        this.InvokePropertyChanged("ComPortStatus");
      }
    }

    /// <summary>Hilfsvariable, um bei Verbindungsproblem ein Symbol auf der Button anzuzeigen</summary>
    public bool ErrorIconVisibility 
    {
      get { return _errorIconVisibility; }
      set 
      {
        _errorIconVisibility = value;
        this.InvokePropertyChanged("ErrorIconVisibility");
      }
    }

    /// <summary>Zustand ob Online oder Offline</summary>
    public bool IsDtmOnline
    {
      get { return _isDtmOnline; }
      set
      {
        // UpdateComPortStatus reads the port list, so that list must be set before the online
        // state changes.
        _isDtmOnline = value;
        UpdateComPortStatus();
        this.InvokePropertyChanged("IsDtmOnline");
      }
    }

    /// <summary>Der ausgewählte Com Port, der aktuell für das Programmierkabel verwendet wird</summary>
    public string SelectedPort
    {
      get { return _selectedComPort; }

      set
      {
        _selectedComPort = value;
        // A null selection leaves the saved COMPortNumber untouched, so an empty response does not
        // erase the stored port.
        if (value != null)
        {
          COMPortNumber.Value = value;
        }

        this.InvokePropertyChanged("SelectedPort");
      }
    }

    #endregion

    #region Public methods

    /// <summary>ControlLoaded</summary>
    public override void PageControlLoaded()
    {
      // The port list is requested before the communication state, because the online state
      // handler reads the port list.
      GetAvailableCbxComPorts();
      RefreshControlData(DataSource.FromDataSet);
      GetCommunicationState();

      base.PageControlLoaded();
    }

    #endregion

    #region Nonpublic methods

    /// <summary>
    /// Create the DTM data for this page.
    /// </summary>
    protected override void CreateControlData()
    {
      // The id must match the string used by GetControlById in COMPortNumber.
      ControlData.Add(new TextBoxControlViewModel("COMPortNumber", TextBoxType.Text));
    }

    /// <summary>
    /// Verarbeiten von fremden(DTM spezifischen) Events(z.B. wenn auf Online/Offline umgeschaltet wurde)
    /// </summary>
    /// <param name="eventMessages">Eingegangene Events</param>
    protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
    {
      foreach (DtmEventMessage dtmEventMessage in eventMessages)
      {
        // An online or offline event returns at once, so later messages in the same batch and the
        // base handler are skipped.
        if (dtmEventMessage is DtmGoOfflineEventData)
        {
          IsDtmOnline = false;
          return;
        }

        if (dtmEventMessage is DtmGoOnlineEventData)
        {
          IsDtmOnline = true;
          return;
        }

        if (dtmEventMessage is CbxComPortAvailabilityChanged)
        {
          AvailableComPorts = (dtmEventMessage as CbxComPortAvailabilityChanged).ComPorts;
          // After the list is replaced, the stored port is applied again so the selection follows
          // the saved value.
          SelectedPort = COMPortNumber.Value;
        }

        if (dtmEventMessage is SelectedComPortChanged)
        {
          COMPortNumber.UpdateValue((dtmEventMessage as SelectedComPortChanged).SelectedPort);
          SelectedPort = COMPortNumber.Value;
        }

        base.HandleDtmSpecificEvent(eventMessages);
      }
    }

    /// <summary>
    /// Verarbeitet empfangenen Nachrichten vom Core
    /// (d.h. Antworten auf Requests, die von GUI an Core geschickt wurden)
    /// </summary>
    /// <param name="dtmResponseMessage">Eingegangener Event</param>
    protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
    {
        if (dtmResponseMessage == null)
        {
          return;
        }

        if (dtmResponseMessage is GetAvailableComPortsResponse)
        {
          AvailableComPorts = (dtmResponseMessage as GetAvailableComPortsResponse).ComPortEntries;
          SelectedPort = (dtmResponseMessage as GetAvailableComPortsResponse).SelectedComPort;
          return;
        }

        if (dtmResponseMessage is GetDtmCommunicationStateResponse)
        {
          IsDtmOnline = (dtmResponseMessage as GetDtmCommunicationStateResponse).IsDtmOnline;
          return;
        }

        if (dtmResponseMessage is GetControlDataResponse)
        {
          // The base call loads the control data first; only then does COMPortNumber hold the
          // value to show as the selection.
          base.ProcessMessage(dtmResponseMessage);
          SelectedPort = COMPortNumber.Value;
          return;
        }

      base.ProcessMessage(dtmResponseMessage);
    }

    /// <summary>Request the available COM ports</summary>
    private void GetAvailableCbxComPorts()
    {
      GetAvailableComPortsRequest dtmRequestMessage = new GetAvailableComPortsRequest(GetInvokeId());

      SendRequestMessages(new FdtList<DtmRequestMessage>(dtmRequestMessage));
    }

    /// <summary>Request, the DTM is online</summary>
    private void GetCommunicationState()
    {
      GetDtmCommunicationStateRequest communicationStateRequestMessage = new GetDtmCommunicationStateRequest(GetInvokeId());

      SendRequestMessages(new FdtList<DtmRequestMessage>(communicationStateRequestMessage));
    }

    /// <summary>
    /// Aktualisierung der Anzeige abhängig von der Anzahl der aktuell angeschlossenen Programmierkabeln und
    /// von Online/offline Zustand 
    /// </summary>
    private void UpdateComPortStatus()
    {
      // Offline, the port may be edited; online, the choice is locked. Per state there are three
      // cases: 0 ports, more than 1, exactly 1.
      if (!_isDtmOnline)
      {
        AllowUserConfiguration = true;

        if (_availableComPorts.Count == 0)
        {
          ComPortStatus = CBX200TextResources.NoCbx200CableConnectedOffline;
          // Only the no-cable case shows the error icon; several cables show a hint without it.
          ErrorIconVisibility = true;
        }

        else if (AvailableComPorts.Count > 1)
        {
          ComPortStatus = CBX200TextResources.MultipleCbx200CableConnectedOffline;
          ErrorIconVisibility = false;
        }

        else
        {
          // Exactly one cable: no hint and no icon.
          ComPortStatus = string.Empty;
          ErrorIconVisibility = false;
        }
      }

      else
      {
        AllowUserConfiguration = false;

        if (_availableComPorts.Count == 0)
        {
          ComPortStatus = CBX200TextResources.NoCbx200CableConnectedOnline;
          ErrorIconVisibility = true;
        }

        else if (AvailableComPorts.Count > 1)
        {
          ComPortStatus = CBX200TextResources.MultipleCbx200CableConnectedOnline;
          ErrorIconVisibility = false;
        }

        else
        {
          ComPortStatus = string.Empty;
          ErrorIconVisibility = false;
        }
      }
    }
    #endregion
  }
}
