/*
 * Backs an editable list of numbers whose entries are text items, exchanged with the parameter
 * layer as a serialized ushort[] or float[]. Update turns an incoming value into item view models
 * unless the user is editing, and GetParameterValue parses the items back and serializes them. The
 * number 61166 and an empty entry map onto each other in both directions. Each hooked item's
 * PropertyChanged revalidates the whole list through the Value setter, and _valueBeforeEditing
 * keeps a copy of the last synchronized list so ShouldSetToModifiedState can tell whether anything
 * really changed.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.ViewModel;
using Unme.Common;


namespace Telsarel.Dtm.Act20pPriveLor.Gui.ViewModel
{
    public class CollectionControlViewModel : ParameterControlViewModel
    {
        private const float FloatPricision = 0.000001f;
        /// <summary>
        /// Copy of the items taken when a value is synchronized while the control is not modified;
        /// its items are new objects, so edits to the live items never reach it.
        /// </summary>
        private readonly ObservableCollection<CollectionItemViewModel>
            _valueBeforeEditing;

        /// <summary>
        /// True between OnEditStarted and OnEditFinished; while set, Update ignores incoming
        /// values.
        /// </summary>
        private bool _editing;

        private ObservableCollection<CollectionItemViewModel> _value;

        /// <summary>
        /// The parameterless form uses an empty id and ushort items.
        /// </summary>
        public CollectionControlViewModel()
            : this(string.Empty, CollectionType.UShort)
        {
        }

        public CollectionControlViewModel(string id, CollectionType type)
            : this(id, type, SynchronizationStrategy.SynchronizeOnEdited)
        {
        }

        public CollectionControlViewModel(string id, CollectionType type,
            SynchronizationStrategy synchronizationStrategy)
            : this(id, new ObservableCollection<CollectionItemViewModel>(), type, synchronizationStrategy)
        {
        }

        public CollectionControlViewModel(string id, ObservableCollection<CollectionItemViewModel> value,
            CollectionType type)
            : this(id, value, type, SynchronizationStrategy.SynchronizeOnEdited)
        {
        }

        public CollectionControlViewModel(string id, ObservableCollection<CollectionItemViewModel> value,
            CollectionType type, SynchronizationStrategy synchronizationStrategy)
            : base(synchronizationStrategy)
        {
            // Both collections must exist before UpdateValue runs, because it clears and refills
            // the snapshot.
            _value = new ObservableCollection<CollectionItemViewModel>();
            _valueBeforeEditing = new ObservableCollection<CollectionItemViewModel>();
            Id = id;
            CollectionValueType = type;
            UpdateValue(value);
        }

        public CollectionType CollectionValueType { get; private set; }

        public ObservableCollection<CollectionItemViewModel> Value
        {
            get { return _value; }
            set
            {
                // The new list is stored even when it fails validation, so the user's text stays
                // visible; only the control state and the Edited sync state depend on the check.
                SetProperty(ref _value, value, "Value");

                if (IsInvalidInput(value))
                {
                    SetControlToInvalidState();
                    return;
                }

                SetControlToNormalState();
                SyncState = ControlSyncState.Edited;
            }
        }

        public override void Update(ParameterUiInfo parameterUiInfo)
        {
            if (parameterUiInfo == null)
            {
                return;
            }

            base.Update(parameterUiInfo);

            // Skipped while the user edits, so a refresh from the device or data set does not
            // overwrite typed text.
            if (_editing == false)
            {
                var collectionViewModelArray = new ObservableCollection<CollectionItemViewModel>();
                // If deserializing or converting fails, the empty catch is reached and the list
                // keeps its previous items.
                try
                {
                    switch (CollectionValueType)
                    {
                        case CollectionType.UShort:
                            // Each number becomes one item: 61166 becomes an empty cell, any other
                            // number its text.
                            var ushortArray = parameterUiInfo.SerializedValue.Deserialize<ushort[]>();
                            ConvertUShortTypeArrayToCollectionViewModelArray(ushortArray)
                                .ForEach(x => collectionViewModelArray.Add(x));
                            break;

                        case CollectionType.Float:
                            var floatArray = parameterUiInfo.SerializedValue.Deserialize<float[]>();
                            ConvertFloatTypeArrayToCollectionViewModelArray(floatArray)
                                .ForEach(x => collectionViewModelArray.Add(x));
                            break;
                    }

                    // Handlers are removed from the old items before the swap and attached to the
                    // new ones after it, so dropped items can no longer trigger revalidation.
                    DisconnectItemsEvents();
                    UpdateValue(collectionViewModelArray);
                    ConnectItemsEvents();
                }
                catch
                {
                }
            }
        }

        public override ParameterUiInfo GetParameterValue()
        {
            var parameterUiInfo = new ParameterUiInfo();
            // If any entry fails to parse, the exception is caught and the ParameterUiInfo is
            // returned with its serialized value as constructed.
            try
            {
                switch (CollectionValueType)
                {
                    case CollectionType.UShort:
                        // Empty entries are written as 61166; for example, the items "5" and ""
                        // give { 5, 61166 }.
                        var ushortArray = ConvertCollectionItemViewModelArrayToShortArray(Value, CurrentCulture);
                        parameterUiInfo.SerializedValue.Serialize(ushortArray);
                        break;

                    case CollectionType.Float:
                        // Empty entries are moved to the end before conversion, so "1", "", "2"
                        // gives { 1, 2, 61166 }.
                        var floatArray = ConvertCollectionItemViewModelArrayToFloatArray(Value, CurrentCulture);
                        parameterUiInfo.SerializedValue.Serialize(floatArray);
                        break;

                    default:
                        parameterUiInfo.SerializedValue.Serialize(Value);
                        break;
                }
            }
            catch (Exception)
            {
            }

            return parameterUiInfo;
        }

        public void UpdateValue(ObservableCollection<CollectionItemViewModel> newValue)
        {
            // While the control shows invalid input the call is ignored, so the user's text is not
            // replaced.
            if (ControlInInvalidState())
                return;
            SetProperty(ref _value, newValue, "Value");

            SyncState = ControlSyncState.Synchronized;
            // The snapshot is retaken only when the control is not modified, so the baseline for
            // an ongoing modification survives refreshes.
            if (Modified == false)
            {
                _valueBeforeEditing.Clear();
                _value.ForEach(
                    x => _valueBeforeEditing.Add(new CollectionItemViewModel {Value = x.Value, IsValid = x.IsValid}));
            }
        }

        /// <summary>
        /// Sets each item's IsValid and returns true if any non-empty entry fails to parse under
        /// CurrentCulture. Empty entries fail TryParse as well, so they fall in neither set and
        /// keep their previous IsValid. An exception, or a type other than UShort or Float, also
        /// returns true.
        /// </summary>
        protected bool IsInvalidInput(ObservableCollection<CollectionItemViewModel> collectionViewModelArray)
        {
            try
            {
                ushort shortValue;
                float floatValue;

                switch (CollectionValueType)
                {
                    case CollectionType.UShort:
                        // For example, "12", "", "x" marks the first item valid and the third
                        // invalid, leaves the second as it was, and returns true.
                        var resultShortEmpty =
                            collectionViewModelArray.Where(x => x.Value != string.Empty &&
                                                                ushort.TryParse(x.Value, NumberStyles.Integer,
                                                                    CurrentCulture, out shortValue) == false);
                        collectionViewModelArray.Where(
                            x => ushort.TryParse(x.Value, NumberStyles.Integer, CurrentCulture, out shortValue))
                            .ForEach(x => x.IsValid = true);
                        resultShortEmpty.ForEach(x => x.IsValid = false);
                        if (
                            resultShortEmpty.Any())
                            return true;
                        return false;

                    case CollectionType.Float:
                        var resultFloatEmpty = collectionViewModelArray.Where(x =>
                            x.Value != string.Empty &&
                            float.TryParse(x.Value, NumberStyles.Float, CurrentCulture, out floatValue) == false);
                        collectionViewModelArray.Where(
                            x => float.TryParse(x.Value, NumberStyles.Float, CurrentCulture, out floatValue))
                            .ForEach(x => x.IsValid = true);
                        resultFloatEmpty.ForEach(x => x.IsValid = false);
                        if (
                            resultFloatEmpty.Any())
                            return true;

                        return false;
                }
            }
            catch (Exception)
            {
            }

            return true;
        }

        protected override void OnEditStarted()
        {
            // The flag is set before the base call and cleared after it, so anything the base code
            // triggers still sees the control as editing.
            _editing = true;
            base.OnEditStarted();
        }

        protected override void OnEditFinished()
        {
            base.OnEditFinished();
            _editing = false;
        }

        protected override bool ShouldSetToModifiedState()
        {
            // Compares the live list with the snapshot taken in UpdateValue, and Modified is reset
            // from that result each time this runs.
            var noModificationInValue = AreEqual(_value, _valueBeforeEditing);

            if (noModificationInValue)
            {
                Modified = false;
            }
            else
            {
                Modified = true;
            }

            return Modified || (SyncState == ControlSyncState.Edited && noModificationInValue == false);
        }

        private void HandleItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                // Assigning Value to itself reruns validation and the sync state logic whenever an
                // item's text changes.
                Value = Value;
            }
        }

        private void DisconnectItemsEvents()
        {
            if (Value != null)
            {
                foreach (var item in Value)
                {
                    item.PropertyChanged -= HandleItemPropertyChanged;
                }
            }
        }

        private void ConnectItemsEvents()
        {
            if (Value != null)
            {
                foreach (var item in Value)
                {
                    item.PropertyChanged += HandleItemPropertyChanged;
                }
            }
        }

        private static System.Collections.Generic.List<CollectionItemViewModel>
            ConvertUShortTypeArrayToCollectionViewModelArray(ushort[] ushortTypeArray)
        {
            return ushortTypeArray.Select(item =>
            {
                // 61166 becomes an empty cell that still counts as valid.
                if (item == 61166)
                {
                    return new CollectionItemViewModel()
                    {
                        Value = "",
                        IsValid = true
                    };
                }
                return new CollectionItemViewModel()
                {
                    Value = item.ToString(),
                    IsValid = true
                };
            }).ToList();
        }

        private System.Collections.Generic.List<CollectionItemViewModel> ConvertFloatTypeArrayToCollectionViewModelArray(
            float[] floatTypeArray)
        {
            var list = floatTypeArray.Select(item =>
            {
                if (item == 61166)
                {
                    return new CollectionItemViewModel()
                    {
                        Value = "",
                        IsValid = true
                    };
                }
                // Formatted with DisplayFormat and CurrentCulture; GetParameterValue parses the
                // text back with CurrentCulture.
                return new CollectionItemViewModel()
                {
                    Value = item.ToString(DisplayFormat, CurrentCulture),
                    IsValid = true
                };
            }).ToList();

            // OrderBy is stable, so numbers keep their order and empty cells go last; for example,
            // 2, 61166, 3 becomes "2", "3", "".
            list = list.OrderBy(item => item.Value == "").ToList();

            return list;
        }


        private ushort[] ConvertCollectionItemViewModelArrayToShortArray(
            ObservableCollection<CollectionItemViewModel> collectionViewModelArray, IFormatProvider provider)
        {
            // A non-empty entry that ushort.Parse rejects throws, and GetParameterValue catches
            // the exception.
            return collectionViewModelArray.Select(x =>
                                                   x.Value != string.Empty ? ushort.Parse(x.Value) : ushort.Parse("61166"))
                .ToArray();
        }

        private float[] ConvertCollectionItemViewModelArrayToFloatArray(
            ObservableCollection<CollectionItemViewModel> collectionViewModelArray, IFormatProvider provider)
        {
            return collectionViewModelArray.OrderBy(item => item.Value == string.Empty)
                .ToList()
                .Select(x =>
                        x.Value != string.Empty
                            ? Convert.ToSingle(x.Value, CurrentCulture)
                            : Convert.ToSingle("61166", CurrentCulture))
                .ToArray();
        }
    }
}
