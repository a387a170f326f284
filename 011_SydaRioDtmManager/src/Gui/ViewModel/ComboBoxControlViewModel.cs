/*
 * Keeps a drop-down parameter control's item list and selected item in step with incoming
 * parameter data and with each item's IsSelected flag. Update builds the items from enum entries,
 * matching the stored integer against entry indexes, or from distinct values, matching serialized
 * values; it then calls SetItems and UpdateSelectedValue. Selection flows both ways: a new
 * SelectedValue sets the matching item's flag and clears the others, and an item switching
 * IsSelected to true becomes SelectedValue. GetParameterValue writes back the selected item's
 * serialized tag, or its index when it has none.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SydaRio.DtmManager.DtmUiMessages;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// View model for a control displaying a drop down list.
    /// </summary>
    public class ComboBoxControlViewModel : TypedParameterControlViewModel<ComboBoxItemViewModel>
    {
        /// <summary>
        /// Replaced as a whole by SetItems rather than changed in place; SetItems(null) leaves it
        /// null.
        /// </summary>
        private ReadOnlyCollection<ComboBoxItemViewModel> _items;
        /// <summary>
        /// Only feeds change notification; the SelectedValue getter reads the base Value instead.
        /// </summary>
        private ComboBoxItemViewModel _selectedValue;
        /// <summary>
        /// False while SynchronizeItemStates rewrites IsSelected flags, so
        /// HandleItemPropertyChanged ignores those changes instead of feeding them back into
        /// SelectedValue.
        /// </summary>
        private bool _handleItemEvents = true;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ComboBoxControlViewModel"/> class.
        /// </summary>
        public ComboBoxControlViewModel()
        {
            _items = new ReadOnlyCollection<ComboBoxItemViewModel>(new List<ComboBoxItemViewModel>());
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ComboBoxControlViewModel"/> class.
        /// </summary>
        /// <param name="id">ID of the control.</param>
        public ComboBoxControlViewModel(string id)
            : this()
        {
            Id = id;
        }

        /// <summary>
        ///     Gets the list of items available to the user.
        /// </summary>
        public ReadOnlyCollection<ComboBoxItemViewModel> Items
        {
            get { return _items; }
        }

        /// <summary>
        ///     Gets or sets the selected value.
        /// </summary>
        public ComboBoxItemViewModel SelectedValue
        {
            get { return Value; }
            set
            {
                // Null is ignored, so this setter cannot clear the selection; UpdateSelectedValue
                // does accept null.
                if (value == null) return;

                Value = value;
                SetProperty(ref _selectedValue, value, PropertyNames.SelectedValue);

                SynchronizeItemStates();
            }
        }

        /// <summary>
        ///     Sets the list of items available to the user.
        /// </summary>
        /// <param name="items">The new items.</param>
        public void SetItems(IList<ComboBoxItemViewModel> items)
        {
            // Old items are unsubscribed first, so items that are no longer listed cannot change
            // the selection.
            DisconnectItemsEvents();

            if (items != null)
            {
                // Copies the caller's list, so later changes to that list do not reach Items.
                var newItems = new ReadOnlyCollection<ComboBoxItemViewModel>(new List<ComboBoxItemViewModel>(items));
                SetProperty(ref _items, newItems, PropertyNames.Items);
            }
            else
            {
                SetProperty(ref _items, null, PropertyNames.Items);
            }

            ConnectItemsEvents();
        }

        /// <inheritdoc/>
        public override void Update(ParameterUiInfo parameterUiInfo)
        {
            if (parameterUiInfo == null) return;

            base.Update(parameterUiInfo);

            if (parameterUiInfo.EnumEntries != null)
            {
                // The stored value is read as an enum index: 2 selects the item whose Value is 2,
                // and no match gives a null selection.
                var currentSelectedValue = parameterUiInfo.SerializedValue.Deserialize<int>();
                var items = parameterUiInfo.EnumEntries.Select(enumEntry => new ComboBoxItemViewModel
                {
                    Value = enumEntry.Index,
                    Caption = enumEntry.Caption,
                    Tag = enumEntry.Tag
                }).ToList();

                // Items are subscribed before the selection is applied, but the synchronization
                // that follows runs with item events switched off.
                SetItems(items);

                var selectedItem = items.FirstOrDefault(it => it.Value == currentSelectedValue);
                UpdateSelectedValue(selectedItem);
            }
            else if (parameterUiInfo.DistinctValues != null)
            {
                var items = new List<ComboBoxItemViewModel>();
                int? currentSelectedValue = null;
                foreach (var distinctValue in parameterUiInfo.DistinctValues)
                {
                    var comboBoxItem = new ComboBoxItemViewModel
                    {
                        Caption = distinctValue.Caption,
                        Value = distinctValue.Index,
                        Tag = distinctValue.SerializedValue
                    };
                    items.Add(comboBoxItem);

                    // The loop keeps going after a match, so if several distinct values match, the
                    // last one's index is used.
                    if (distinctValue.SerializedValue == parameterUiInfo.SerializedValue)
                    {
                        currentSelectedValue = distinctValue.Index;
                    }
                }

                SetItems(items);

                // With no match, UpdateSelectedValue is not called and Value keeps what it held
                // before.
                if (currentSelectedValue != null)
                {
                    // If indexes repeat, the first item with that index is chosen.
                    ComboBoxItemViewModel selectedItem = items.FirstOrDefault(it => it.Value == currentSelectedValue.Value);
                    UpdateSelectedValue(selectedItem);
                }
            }
        }

        /// <inheritdoc/>
        public override ParameterUiInfo GetParameterValue()
        {
            // With no selection, -1 is serialized as the parameter value.
            var index = Value != null ? Value.Value : -1;
            var tag = Value != null ? Value.Tag as SerializedValue : null;

            var result = new ParameterUiInfo();
            // Items built from distinct values carry their SerializedValue as Tag; an enum entry's
            // Tag is used only if it is a SerializedValue.
            if (tag != null)
            {
                result.SerializedValue.CopyFrom(tag);
            }
            else
            {
                result.SerializedValue.Serialize(index);
            }
            return result;
        }

        /// <summary>
        /// Used for updates from parameter data; unlike the SelectedValue setter it goes through
        /// UpdateValue and accepts null, which clears every item's flag.
        /// </summary>
        private void UpdateSelectedValue(ComboBoxItemViewModel newValue)
        {
            UpdateValue(newValue);
            SetProperty(ref _selectedValue, newValue, PropertyNames.SelectedValue);

            SynchronizeItemStates();
        }

        private void SynchronizeItemStates()
        {
            // The flag is restored in finally, so an exception in an item's setter does not leave
            // item events switched off.
            _handleItemEvents = false;
            try
            {
                foreach (var item in _items)
                {
                    if (item == SelectedValue)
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

        private void DisconnectItemsEvents()
        {
            if (_items != null)
            {
                foreach (var item in _items)
                {
                    item.PropertyChanged -= HandleItemPropertyChanged;
                }
            }
        }

        private void ConnectItemsEvents()
        {
            if (_items != null)
            {
                foreach (var item in _items)
                {
                    item.PropertyChanged += HandleItemPropertyChanged;
                }
            }
        }

        private void HandleItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only a change to true is acted on; an item being deselected does not clear
            // SelectedValue.
            if (_handleItemEvents && args.PropertyName == "IsSelected")
            {
                var itemVm = sender as ComboBoxItemViewModel;
                if (itemVm != null)
                {
                    if (itemVm.IsSelected == true)
                    {
                        SelectedValue = itemVm;
                    }
                }
            }
        }

        /// <summary>
        /// Declared new to hide the base class's PropertyNames with this control's own names.
        /// </summary>
        public static new class PropertyNames
        {
            public const string Items = "Items";
            public const string SelectedValue = "SelectedValue";
        }
    }
}
