/*
 * Builds and updates the view model for a bit-enumerated parameter control. CreateViewModel copies
 * the layout attributes, optional label lines, a validator and one entry per bit enumerator from
 * the XML layout. MapControlData later layers data sent by the DTM on top of what the base
 * parameter mapper sets.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Act20cParameterUI.DtmIntegration.XmlEntities;

namespace Act20cParameterUI.DtmIntegration.Mapping
{
    internal class BitEnumeratedControlDataMapper
        : ParameterControlDataMapper<FdtBitEnumeratedControlInfo, ControlDataInfo, BitEnumeratedControlViewModel>
    {
        public override BitEnumeratedControlViewModel CreateViewModel(FdtBitEnumeratedControlInfo fdtBitEnumeratedControlInfo)
        {
            BitEnumeratedControlViewModel viewModel = new BitEnumeratedControlViewModel();
            MapLayoutAttributes(viewModel, fdtBitEnumeratedControlInfo);

            if (fdtBitEnumeratedControlInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = fdtBitEnumeratedControlInfo.OverwriteLabelLines.LabelLines;
            }

            viewModel.Validator = CreateValidator(fdtBitEnumeratedControlInfo.Validator);

            // The list is sized to the enumerator count, so BitEnumeratorList and its
            // BitEnumerators array must be present, since neither is tested for null.
            var bitEnumerators = new List<BitEnumeratorViewModel>(fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators.Length);

            foreach (var bitEnumeratorInfo in fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators)
            {
                BitEnumeratorViewModel viewModelBitEnumerator = new BitEnumeratorViewModel() { Label = bitEnumeratorInfo.Label, Tooltip = bitEnumeratorInfo.Tooltip, Value = bitEnumeratorInfo.Value };
                bitEnumerators.Add(viewModelBitEnumerator);
            }

            viewModel.SetBitEnumerators(bitEnumerators);

            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, BitEnumeratedControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // The inconsistent flag and the validator are replaced only when the data supplies
            // them, so a missing value keeps whatever the layout or an earlier update set.
            if (controlDataInfo.InconsistentFlag != null)
            {
                viewModel.SemanticError = controlDataInfo.InconsistentFlag;
            }

            var validator = CreateValidator(controlDataInfo.Validator);
            if (validator != null)
            {
                viewModel.Validator = validator;
            }
        }
    }
}
