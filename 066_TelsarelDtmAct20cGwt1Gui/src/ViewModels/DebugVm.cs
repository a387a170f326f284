/*
 * Holds communication statistics for each child, keyed by child address, for a debug view. DebugVm
 * receives debug event messages and finds or creates the ChildDebugVm for the message's address.
 * It then copies the message's values into that entry. Each copy raises property-changed for all
 * four statistics so bound controls refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;

namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
  internal class ChildDebugVm : ViewModelElement
  {
    public ChildDebugVm(byte address)
    {
      Address = address;
    }

    public byte Address { get; private set; }

    public int DurationOfLastCommmunicationRequest { get; private set; }

    public DateTime TimeStampOfLastCommunicationRequest { get; private set; }

    public ulong FailedRequests { get; private set; }

    public ulong FailedSdoRequests { get; private set; }

    /// <summary>
    /// Overwrites all four values from the info, then raises a change notification for each one.
    /// </summary>
    public void Update(ChildCommunicationInfo info)
    {
      DurationOfLastCommmunicationRequest = info.Duration;
      TimeStampOfLastCommunicationRequest = info.Timestamp;
      FailedRequests = info.FailedRequests;
      FailedSdoRequests = info.FailedSdoRequests;
      InvokePropertyChanged(nameof(DurationOfLastCommmunicationRequest));
      InvokePropertyChanged(nameof(TimeStampOfLastCommunicationRequest));
      InvokePropertyChanged(nameof(FailedRequests));
      InvokePropertyChanged(nameof(FailedSdoRequests));
    }
  }

  internal class DebugVm : ViewModelElement
  {
    public DebugVm()
    {
      ChildDtms = new ObservableCollection<ChildDebugVm>();
    }

    public ObservableCollection<ChildDebugVm> ChildDtms { get; protected set; }

    public void HandleDebugEventMessage(DebugEventMessage debugEventMessage)
    {
      // Messages without child communication info are ignored.
      if (debugEventMessage.ChildCommunicationInfo != null)
      {
        Update(debugEventMessage.ChildCommunicationInfo);
      }
    }

    private void Update(ChildCommunicationInfo childCommunicationInfo)
    {
      // Entries are matched by address, and the first message for an address creates the entry.
      // This way, entries added here are unique per address.
      var childDebugVm = ChildDtms.FirstOrDefault(vm => vm.Address == childCommunicationInfo.Address);
      if (childDebugVm == null)
      {
        childDebugVm = new ChildDebugVm(childCommunicationInfo.Address);
        ChildDtms.Add(childDebugVm);
      }

      childDebugVm.Update(childCommunicationInfo);
    }
  }
}
