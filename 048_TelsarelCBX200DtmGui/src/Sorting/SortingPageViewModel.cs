/*
 * Drives a page that lists the child DTMs and lets the user reorder them before sending the new
 * order back. Loading the page or a ChildListChanged event sends a GetAvailableChildDtms request.
 * The GetAvailableChildDtmResponse refills ChildDtmInfos, sets Enable and the owning view model's
 * apply action, and selects the first item. MoveUp and MoveDown shift the selected item, and Apply
 * sends the current order as a DtmSortOrderRequest.
 */
using SydaRio.DtmManager.Custom;
using SydaRio.DtmManager.Gui.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Telsarel.CBX200.Dtm.Shared.Messages;
using Telsarel.Dtm.Common.Gui;
using Cynorix.Dtm.Network;

namespace Telsarel.CBX200.Dtm.Gui.Sorting
{
    public class SortingPageViewModel : PageViewModel
    {
        #region __Private Fields__

        private int _selectedIndex;
        /// <summary>
        /// ProcessMessage refills this collection in place and the move commands reorder it in
        /// place, so views bound to it see each change through collection notifications.
        /// </summary>
        private ObservableCollection<CustomChildDtmInfo<ProtocolDeviceAddress>> childDtmInfos = new ObservableCollection<CustomChildDtmInfo<ProtocolDeviceAddress>>();
        private bool enable;

        #endregion __Private Fields__




        #region __C'tor/D'tor__

        public SortingPageViewModel()
        {
            // Both commands can always execute; MoveUp and MoveDown ignore an index that has no
            // neighbour in the move direction.
            this.MoveUpCommand = new MyCommand(MoveUp, () => true);
            this.MoveDownCommand = new MyCommand(MoveDown, () => true);
        }

        #endregion __C'tor/D'tor__




        #region __Properties__

        public ObservableCollection<CustomChildDtmInfo<ProtocolDeviceAddress>> ChildDtmInfos
        {
            get { return childDtmInfos; }
            set
            {
                childDtmInfos = value;
                InvokePropertyChanged("ChildDtmInfos");
            }
        }

        public bool Enable
        {
            get { return enable; }
            set
            {
                enable = value;
                InvokePropertyChanged("Enable");
            }
        }

        public MyCommand MoveDownCommand { get; private set; }

        public MyCommand MoveUpCommand { get; private set; }

        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                if (_selectedIndex == value)
                {
                    return;
                }
                _selectedIndex = value;
                InvokePropertyChanged("SelectedIndex");
            }
        }
        #endregion __Properties__
        /// <summary>
        /// ToList copies the order as it stands at the call, so later moves do not alter the
        /// request; the parameter is not read.
        /// </summary>
        public void Apply(object parameter)
        {
            DtmSortOrderRequest dtmSortOrderRequest = new DtmSortOrderRequest(GetInvokeId());
            dtmSortOrderRequest.SortedChildDtmInfos = ChildDtmInfos.ToList();

            SendRequestMessages(new Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage>(dtmSortOrderRequest));
        }

        public override void PageControlLoaded()
        {
            GetChildDtms();
            base.PageControlLoaded();
        }

        protected override void HandleDtmSpecificEvent(Fdt.FdtList<Cynorix.Dtm.DtmEventMessage> eventMessages)
        {
            // Stops at the first ChildListChanged, so a batch holding several of them sends only
            // one new request.
            foreach (var eventMessage in eventMessages)
            {
                if (eventMessage is ChildListChanged)
                {
                    GetChildDtms();
                    return;
                }
            }
        }

        protected override void ProcessMessage(Cynorix.Dtm.DtmResponseMessage dtmResponseMessage)
        {
            if (dtmResponseMessage == null)
            {
                return;
            }
            else if (dtmResponseMessage is GetAvailableChildDtmResponse)
            {
                // Clears and refills the existing collection instead of replacing it. With zero or
                // one child, Enable and the ApplyOrder action are false; three children give true.
                // DtmUiViewModel must be a SortingUiViewModel, or the cast throws
                // InvalidCastException.
                this.ChildDtmInfos.Clear();
                ((GetAvailableChildDtmResponse)dtmResponseMessage).ChildDtmInfos.ForEach(x => this.ChildDtmInfos.Add(x));
                this.Enable = ChildDtmInfos.Count > 1;
                ((SortingUiViewModel)this.DtmUiViewModel).UpdateCustomAction(this.Enable);
                // Selects the first item; if the index is already 0, no notification is raised.
                this.SelectedIndex = 0;
            }

            // Every response except DtmSortOrderResponse, including the child list response, also
            // goes to the base handler.
            if (!(dtmResponseMessage is DtmSortOrderResponse))
            {
                base.ProcessMessage(dtmResponseMessage);
            }
        }

        private void GetChildDtms()
        {
            var requestMessage = new GetAvailableChildDtms(GetInvokeId());
            SendRequestMessages(new Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage>(requestMessage));
        }

        private void MoveDown(object parameter)
        {
            int index = this.SelectedIndex;
            // Needs a successor. With three items, index 2 fails this test and nothing moves,
            // while index 1 is removed, reinserted at 2 and selected there.
            if (index >= 0 && index < this.childDtmInfos.Count - 1)
            {
                CustomChildDtmInfo<ProtocolDeviceAddress> temp = this.childDtmInfos[index];

                this.childDtmInfos.RemoveAt(index);
                this.childDtmInfos.Insert(index + 1, temp);
                this.SelectedIndex = index + 1;
            }
        }

        private void MoveUp(object parameter)
        {
            int index = this.SelectedIndex;
            // Needs a predecessor. Index 0 fails this test; with three items, index 2 is removed,
            // reinserted at 1 and selected there.
            if (index > 0 && index < this.childDtmInfos.Count)
            {
                CustomChildDtmInfo<ProtocolDeviceAddress> temp = this.childDtmInfos[index];

                this.childDtmInfos.RemoveAt(index);
                this.childDtmInfos.Insert(index - 1, temp);
                this.SelectedIndex = index - 1;
            }
        }
    }
}
