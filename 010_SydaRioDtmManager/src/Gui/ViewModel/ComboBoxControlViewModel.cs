using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SydaRio.DtmManager.DtmUiMessages;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// This is the view model for the <see cref="System.Windows.Controls.ComboBox"/> control.
    /// </summary>
    public class ComboBoxControlViewModel : TypedParameterControlViewModel<ComboBoxItemViewModel>
    {
        #region Member Variables

        /// <summary>
        /// The list items that are shown in the control.
        /// </summary>
        private ReadOnlyCollection<ComboBoxItemViewModel> _items;

        /// <summary>
        /// The selected value. This <i>HAS</i> to be connected to the <see cref="TypedParameterControlViewModel{V}.Value"/> property.
        /// </summary>
        private ComboBoxItemViewModel _selectedValue;

        /// <summary>
        /// Flag indicating whether we're currently editing or not, used to disbale value update while editing.
        /// </summary>
        private bool _editing;

        /// <summary>
        /// Flag indicating whether property changes of the list items are handled.
        /// </summary>
        private bool _handleItemEvents = true;

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor.
        /// </summary>
        public ComboBoxControlViewModel()
            : this( string.Empty )
        {
        }

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public ComboBoxControlViewModel( string id )
            : this( id, SynchronizationStrategy.SynchronizeOnEdited )
        {
            // The chained constructor already set these; the repeat leaves the same empty item
            // list.
            Id = id;
            _items = new ReadOnlyCollection<ComboBoxItemViewModel>( new List<ComboBoxItemViewModel>() );
        }

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="synchronizationStrategy">The strategy used when synchronizing with the target.</param>
        public ComboBoxControlViewModel( string id, SynchronizationStrategy synchronizationStrategy )
            : base( synchronizationStrategy )
        {
            // Starts with an empty, not null, item list so item loops work before the first
            // update.
            Id = id;
            _items = new ReadOnlyCollection<ComboBoxItemViewModel>( new List<ComboBoxItemViewModel>() );
        }

        #endregion

        #region Properties

        /// <summary>
        /// The list items that are shown in the control.
        /// </summary>
        public ReadOnlyCollection<ComboBoxItemViewModel> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// The selected value which is connected to the <see cref="TypedParameterControlViewModel{V}.Value"/> property.
        /// </summary>
        ///
        public ComboBoxItemViewModel SelectedValue
        {
            // Reads Value, not the backing field, so both always report the same selection.
            get { return Value; }
            set
            {
                // Null selections are ignored, so the selection cannot be cleared through this
                // setter.
                if (value == null)
                {
                    return;
                }

                // Value is set first so bindings reading SelectedValue during the change see the
                // new item.
                Value = value;
                SetProperty( ref _selectedValue, value, PropertyNames.SelectedValue );
                // Update list item states
                SynchronizeItemStates();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Updates the control with the given list items.
        /// </summary>
        /// <param name="items">The new list items.</param>
        public void SetItems( IList<ComboBoxItemViewModel> items )
        {
            // Handlers are taken off the old items before the list is replaced so old items no
            // longer change the selection.
            DisconnectItemsEvents();

            if ( items != null )
            {
                // The input is copied, so later changes to the caller's list do not show up here.
                ReadOnlyCollection<ComboBoxItemViewModel> newItems = new ReadOnlyCollection<ComboBoxItemViewModel>( new List<ComboBoxItemViewModel>( items ) );
                SetProperty( ref _items, newItems, PropertyNames.Items );
            }
            else
            {
                // A null list is allowed and stored as null; the item loops in the event methods
                // skip it.
                SetProperty( ref _items, null, PropertyNames.Items );
            }

            ConnectItemsEvents();
        }

        /// <summary>
        /// Updates the control with the given data.
        /// </summary>
        /// <param name="parameterUiInfo">The message to update the control from.</param>
        ///
        public override void Update( ParameterUiInfo parameterUiInfo )
        {
            // A null message is ignored.
            if ( parameterUiInfo == null )
            {
                return;
            }

            base.Update( parameterUiInfo );

            // Items and selection are not replaced while the user edits, so the open list is not
            // reset under the user.
            if ( !_editing )
            {
                if ( parameterUiInfo.EnumEntries != null )
                {
                    // With enum entries, the serialized value is the index of the selected entry.
                    int valueIndex = parameterUiInfo.SerializedValue.Deserialize<int>();
                    List<ComboBoxItemViewModel> newItems =
                        parameterUiInfo.EnumEntries.Select( enumEntry => new ComboBoxItemViewModel { Value = enumEntry.Index, Caption = enumEntry.Caption, Tag = enumEntry.Tag } ).ToList();
                    SetItems( newItems );

                    // When no entry matches, the selection is set to null.
                    ComboBoxItemViewModel selectedValue = newItems.FirstOrDefault( it => it.Value == valueIndex );
                    UpdateSelectedValue( selectedValue );
                }
                else if ( parameterUiInfo.DistinctValues != null )
                {
                    // With distinct values, the selection is found by comparing serialized values,
                    // and the original value is kept as Tag for sending back.
                    int? valueIndex = null;
                    List<ComboBoxItemViewModel> newItems = new List<ComboBoxItemViewModel>();
                    foreach ( DistinctValueUiInfo distinctValue in parameterUiInfo.DistinctValues )
                    {
                        ComboBoxItemViewModel item = new ComboBoxItemViewModel { Caption = distinctValue.Caption, Value = distinctValue.Index, Tag = distinctValue.SerializedValue };
                        newItems.Add( item );
                        if ( distinctValue.SerializedValue == parameterUiInfo.SerializedValue )
                        {
                            valueIndex = distinctValue.Index;
                        }
                    }

                    SetItems( newItems );

                    // When no distinct value matches, the previous selection stays in Value
                    // although the item list was replaced.
                    if ( valueIndex.HasValue )
                    {
                        ComboBoxItemViewModel selectedValue = newItems.FirstOrDefault( it => it.Value == valueIndex.Value );
                        UpdateSelectedValue( selectedValue );
                    }
                }
            }
        }

        /// <summary>
        /// Creates the parameter value of the control in a UI message.
        /// </summary>
        /// <returns>The parameter value message.</returns>
        ///
        public override ParameterUiInfo GetParameterValue()
        {
            // Without a selection -1 is sent as the index.
            int value = ( Value != null ) ? Value.Value : -1;
            // A tag holds the original serialized value for distinct-value lists; it is sent
            // instead of the index.
            SerializedValue tag = ( Value != null ) ? Value.Tag as SerializedValue : null;

            ParameterUiInfo valueMessage = new ParameterUiInfo();
            if ( tag != null )
            {
                valueMessage.SerializedValue.CopyFrom( tag );
            }
            else
            {
                valueMessage.SerializedValue.Serialize( value );
            }

            return valueMessage;
        }

        /// <summary>
        /// Event handler called when editing of this control was has been started, just sets the <see name="_editing"/> to <code>true</code>.
        /// </summary>
        protected override void OnEditStarted()
        {
            // Set before the base call so updates raised by it already see the editing state.
            _editing = true;
            base.OnEditStarted();
        }

        /// <summary>
        /// Event handler called when editing of this control was has been finished, just sets the <see name="_editing"/> to <code>false</code>.
        /// </summary>
        protected override void OnEditFinished()
        {
            // Cleared after the base call so updates raised during it are still held back.
            base.OnEditFinished();
            _editing = false;
        }

        /// <summary>
        /// Updates the currently selected value, sets the <see cref="TypedParameterControlViewModel{V}.Value"/> property of this
        /// control and furthermore the <see cref="SelectedValue"/> property, which is connected with the view buy UI Binding.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        private void UpdateSelectedValue( ComboBoxItemViewModel newValue )
        {
            // Unlike SelectedValue, this path also accepts null, clearing the selection.
            UpdateValue( newValue );
            // These two property stets have to be here, because UpdateValue set's the value of the <see cref="TypedParameterControlViewModel{V}.Value"/> property.
            SetProperty( ref _selectedValue, newValue, PropertyNames.SelectedValue );
            // Item states follow the new selection.
            SynchronizeItemStates();
        }

        /// <summary>
        /// Synchronizes the item states after the selected value was changed.
        /// </summary>
        private void SynchronizeItemStates()
        {
            // Item events are muted so setting IsSelected does not feed back into SelectedValue;
            // the finally restores them even on failure.
            _handleItemEvents = false;
            try
            {
                foreach ( var item in _items )
                {
                    // Compares by reference, so only the exact selected instance is marked.
                    if ( ReferenceEquals( item, SelectedValue ) )
                    {
                        item.IsSelected = true;
                    }
                    else
                    {
                        item.IsSelected = false;
                    }
                }
            }
            finally
            {
                _handleItemEvents = true;
            }
        }

        /// <summary>
        /// Disconnects the list item property changed event.
        /// </summary>
        private void DisconnectItemsEvents()
        {
            if ( _items != null )
            {
                foreach ( var item in _items )
                {
                    item.PropertyChanged -= HandleItemPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Connects the list item property changed event.
        /// </summary>
        private void ConnectItemsEvents()
        {
            if ( _items != null )
            {
                foreach ( var item in _items )
                {
                    item.PropertyChanged += HandleItemPropertyChanged;
                }
            }
        }

        /// <summary>
        /// The handler of the <see cref="System.ComponentModel.INotifyPropertyChanged.PropertyChanged"/> event for the list items, we're using it to catch updates
        /// of the  <see cref="ComboBoxItemViewModel.IsSelected"/> property to synchronize the selected value and the item states.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="args">The event args.</param>
        private void HandleItemPropertyChanged( object sender, PropertyChangedEventArgs args )
        {
            // Only items becoming selected change the selection; deselecting an item alone does
            // nothing.
            if ( _handleItemEvents && args.PropertyName == "IsSelected" )
            {
                var item = sender as ComboBoxItemViewModel;
                if ( item != null && item.IsSelected )
                {
                    SelectedValue = item;
                }
            }
        }

        #endregion

        #region Inner Classes

        /// <summary>
        /// Names used in property change notifications so bindings and raises use the same text.
        /// </summary>
        public static class PropertyNames
        {
            /// <summary>
            /// The list items.
            /// </summary>
            public const string Items = "Items";

            /// <summary>
            /// The selected item.
            /// </summary>
            public const string SelectedValue = "SelectedValue";
        }

        #endregion
    }
}
