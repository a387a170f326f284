/*
 * Supplies the sorting UI in expert mode with one selected sorting page, an identification area
 * filled from the initialization response, and a custom ApplyOrder action. The page enables or
 * disables that action through UpdateCustomAction once the child list arrives. Invoking the action
 * calls the page's Apply, which sends the sort order.
 */
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.CBX200.Dtm.Gui.Controls;
using Telsarel.CBX200.Dtm.Shared;
using Telsarel.CBX200.Dtm.Shared.Messages;

namespace Telsarel.CBX200.Dtm.Gui.Sorting
{
    public class SortingUiViewModel : DtmUiViewModel
    {
        #region __Private Fields__

        private readonly IdentificationAreaVm _identificationAreaVm = new IdentificationAreaVm();

        #endregion __Private Fields__




        #region __C'tor/D'tor__

        public SortingUiViewModel()
            : base(OperationMode.Expert)
        {
        }

        #endregion __C'tor/D'tor__




        #region __Properties__
        public IIdentificationAreaVm IdentificationAreaVm
        {
            get { return this._identificationAreaVm; }
        }
        #endregion __Properties__




        #region __Methods__

        public override void HandleApply()
        {
            // Applies the changes of whichever page node is selected.
            PageSelector.SelectedNode.PageViewModel.ApplyAllChanges(true);
        }

        protected override void CreatePageViewModels()
        {
            PageSelector.Nodes.Add(new PageSelectorItemViewModel(C("SortingUi"), typeof(SortingPage), new Sorting.SortingPageViewModel()) { IsSelected = true });
        }

        protected override void InitializeStandardActions()
        {
            base.InitializeStandardActions();

            // Set after the base setup so that the base defaults do not replace it.
            StandardActions.ApplyState = null;
        }

        protected override void InitializeCustomActions()
        {
            // Starts enabled; SortingPageViewModel updates it from the child count when it
            // processes the list response.
            CustomActions.AddActionItem((int)SortingActions.ApplyOrder,
                                        C(CBX200TextResources.Apply),
                                        true                               //is enabled
                                       );
            CustomActions.SetDescriptor((int)SortingActions.ApplyOrder, "Apply changes");

            base.InitializeCustomActions();
        }

        protected override void HandleInitializeDtmUiResponse(InitializeDtmUiResponse initializeDtmUiResponse)
        {
            // The response must be an ExtendedInitializeDtmUiResponse; any other type makes the
            // cast throw InvalidCastException.
            var response = (ExtendedInitializeDtmUiResponse)initializeDtmUiResponse;
            this._identificationAreaVm.UpdateData(response.IdentificationData);
        }

        public void UpdateCustomAction(bool enable)
        {
            CustomActions.SetEnabled((int)SortingActions.ApplyOrder, enable);
        }

        public override void HandleCustomAction(int actionId)
        {
            // Other action ids are ignored. If the selected page is not a SortingPageViewModel,
            // the as cast gives null and the call throws NullReferenceException;
            // CreatePageViewModels adds only that page.
            if (actionId == (int)SortingActions.ApplyOrder)
                (PageSelector.SelectedNode.PageViewModel as Sorting.SortingPageViewModel).Apply(true);
        }

        #endregion __Methods__
    }
}
