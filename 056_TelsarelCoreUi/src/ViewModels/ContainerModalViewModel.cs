/*
 * Wraps a content view for display in a modal container and exposes its action buttons as two
 * filtered collection views for the container to bind to. The content view model's Apply, Cancel
 * and Help standard actions are rebuilt as labelled buttons using the container's own label texts,
 * and Cancel is shown with the close label. Both views hide any button whose visibility function
 * returns false. They are re-filtered when the content view model reports IsPageBusy changing to
 * false. The two commands pass the clicked button's id on to the function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Shared;
using System.Windows.Input;
using System.Windows.Data;
using System.ComponentModel;
using Cynorix.Dtm.Functions;
using Telsarel.Core.Ui.Properties;

namespace Telsarel.Core.Ui.ViewModels
{
    internal class ContainerModalViewModel : CoreNotifyPropertyChanged
    {
        private ICoreView _contentView;

        private readonly IUserInterfaceFunction _function;
        private IUserInterfaceFunctionComponent _userInterfaceFunctionComponent;

        public ContainerModalViewModel(ICoreView contentView, IUserInterfaceFunction function, IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            ContentView = contentView;

            _function = function;  
            _userInterfaceFunctionComponent = userInterfaceFunctionComponent;

            // The buttons are copied into a new list, so buttons added to the view model's list
            // afterwards never appear here.
            CustomActionsViewSource = CollectionViewSource.GetDefaultView(new List<CustomActionButton>(ContentView.ViewModel.CustomActionButtons));
            // The filter is evaluated only when the view is built or refreshed, not when a
            // button's visibility state changes on its own.
            CustomActionsViewSource.Filter = o => ((CustomActionButton)o).IsVisibleFunc();

            StandardActionsViewSource = CollectionViewSource.GetDefaultView(ContentView.ViewModel.StandardActionButtons.Select(b =>
            {
                switch (b.ActionId)
                {
                    case StandardActionId.Apply:
                        // The enum id is stored as an int so standard buttons share the same
                        // button type and id field as custom ones.
                        return new CustomActionButton(b.IsVisibleFunc, b.IsEnabledFunc, (int)StandardActionId.Apply, Resources.ApplyButtonLabel, "");
                    case StandardActionId.Cancel:
                        return new CustomActionButton(b.IsVisibleFunc, b.IsEnabledFunc, (int)StandardActionId.Cancel, Resources.CloseButtonLabel, "");
                    case StandardActionId.Help:
                        return new CustomActionButton(b.IsVisibleFunc, b.IsEnabledFunc, (int)StandardActionId.Help, Resources.HelpButtonLabel, "");
                    // Unknown action ids become null entries, which are dropped before they reach
                    // the view.
                    default:
                        return null;
                }
            }).Where(b => b != null));
            StandardActionsViewSource.Filter = o => ((CustomActionButton)o).IsVisibleFunc();

            CustomActionCommand = new RelayCommand(InvokeCustomAction);
            StandardActionCommand = new RelayCommand(InvokeStandardAction);

            ContentView.ViewModel.PropertyChanged += (sender, args) =>
            {
                // Refreshing only once the page stops being busy lets the visibility functions see
                // state loaded during the busy phase.
                if(args.PropertyName == "IsPageBusy" && !ContentView.ViewModel.IsPageBusy)
                {
                    CustomActionsViewSource.Refresh();
                    StandardActionsViewSource.Refresh();
                }
            };
        }

        public ICommand CustomActionCommand
        {
            get; private set;
        }

        public ICommand StandardActionCommand
        {
            get;
            private set;
        }

        private void InvokeCustomAction(object o)
        {
            // The command parameter must be a boxed int; any other value throws
            // InvalidCastException here.
            _function.InvokeCustomAction((int)o);
        }

        private void InvokeStandardAction(object o)
        {
            _function.InvokeStandardAction(Convert.ToString(o).ToEnum<StandardActionId>());
        }

        public ICollectionView CustomActionsViewSource { get; }
        public ICollectionView StandardActionsViewSource { get; }

        public ICoreView ContentView
        {
            get { return _contentView; }
            set { base.OnPropertyChanged(ref _contentView, value); }
        }
    }
}
