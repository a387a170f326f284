namespace Telsarel.Core.Ui.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
    using Cynorix.Dtm.Functions;
    using Shared;
    using Unme.Common;
    using Interfaces;
    using Properties;

    /// <summary>
    /// Defines the <see cref="ContainerModalViewModel" />.
    /// </summary>
    internal class ContainerModalViewModel : CoreNotifyPropertyChanged
    {
        /// <summary>
        /// Defines the <see cref="_contentView" />.
        /// </summary>
        private ICoreView _contentView;

        /// <summary>
        /// Defines the <see cref="_function" />.
        /// </summary>
        private readonly IUserInterfaceFunction _function;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContainerModalViewModel"/> class.
        /// </summary>
        /// <param name="contentView">The contentView<see cref="ICoreView"/>.</param>
        /// <param name="function">The function<see cref="IUserInterfaceFunction"/>.</param>
        public ContainerModalViewModel(ICoreView contentView, IUserInterfaceFunction function)
        {
            ContentView = contentView;
            _function = function;

            // Custom buttons are copied into a fresh list, so buttons added to the page later will
            // not appear in the dialog.
            CustomActionsViewSource = CollectionViewSource.GetDefaultView(
                new System.Collections.Generic.List<CustomActionButton>(ContentView.ViewModel.CustomActionButtons));
            // Visibility is evaluated only when the view refreshes, not live.
            CustomActionsViewSource.Filter = o => ((CustomActionButton)o).IsVisibleFunc();

            // Standard actions are turned into labelled buttons, and missing labels fall back to
            // resource labels.
            StandardActionsViewSource = CollectionViewSource.GetDefaultView(ContentView.ViewModel.StandardActionButtons
                .Select(b =>
                {
                    switch (b.ActionId)
                    {
                        case StandardActionId.Apply:
                            return new CustomActionButton(b.IsVisibleFunc, b.IsEnabledFunc, (int)StandardActionId.Apply,
                                String.IsNullOrEmpty(b.Label) ? Resources.ApplyButtonLabel : b.Label, "");
                        case StandardActionId.Cancel:
                            return new CustomActionButton(b.IsVisibleFunc, b.IsEnabledFunc, (int)StandardActionId.Cancel,
                                String.IsNullOrEmpty(b.Label) ? Resources.CloseButtonLabel : b.Label, "");
                        case StandardActionId.Help:
                            return new CustomActionButton(b.IsVisibleFunc, b.IsEnabledFunc, (int)StandardActionId.Help,
                                Resources.HelpButtonLabel, "");
                        default:
                            // An unknown action id gives null, and that null entry is dropped before
                            // it reaches the view.
                            return null;
                    }
                }).Where(button => button != null));
            StandardActionsViewSource.Filter = o => ((CustomActionButton)o).IsVisibleFunc();

            CustomActionCommand = new RelayCommand(InvokeCustomAction);
            StandardActionCommand = new RelayCommand(InvokeStandardAction);

            // Both views are refreshed once the page stops being busy, so visibility follows the
            // freshly read data.
            ContentView.ViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(CoreViewModel.IsPageBusy) && ContentView.ViewModel.IsPageBusy == false)
                {
                    CustomActionsViewSource.Refresh();
                    StandardActionsViewSource.Refresh();
                }
            };
        }

        /// <summary>
        /// Gets the customActionCommand.
        /// </summary>
        public ICommand CustomActionCommand { get; private set; }

        /// <summary>
        /// Gets the standardActionCommand.
        /// </summary>
        public ICommand StandardActionCommand { get; private set; }

        /// <summary>
        /// The InvokeCustomAction.
        /// </summary>
        /// <param name="o">The o<see cref="object"/>.</param>
        private void InvokeCustomAction(object o)
        {
            // The command parameter must be a boxed int holding the action id.
            _function.InvokeCustomAction(((int) o));
        }

        /// <summary>
        /// The InvokeStandardAction.
        /// </summary>
        /// <param name="o">The o <see cref="object"/>.</param>
        private void InvokeStandardAction(object o)
        {
            // The parameter is converted to text and parsed as a StandardActionId name.
            _function.InvokeStandardAction(Convert.ToString(o).ToEnum<StandardActionId>());
        }

        /// <summary>
        /// Gets the CustomActionsViewSource.
        /// </summary>
        public ICollectionView CustomActionsViewSource { get; }

        /// <summary>
        /// Gets the StandardActionsViewSource.
        /// </summary>
        public ICollectionView StandardActionsViewSource { get; }

        /// <summary>
        /// Gets or sets the contentView.
        /// </summary>
        public ICoreView ContentView
        {
            get => _contentView;
            set => OnPropertyChanged(ref _contentView, value);
        }
    }
}
