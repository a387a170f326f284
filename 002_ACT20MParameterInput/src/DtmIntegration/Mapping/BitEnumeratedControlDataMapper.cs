/*
 * Turns bit-enumerated control layout info into a view model and later applies runtime control
 * data to it. CreateViewModel copies the layout attributes, optional label lines and a validator.
 * It also adds one BitEnumeratorViewModel per bit enumerator, in their original order.
 * MapControlData first runs the shared parameter mapping, then lets an inconsistency flag and a
 * new validator override what that mapping set.
 */
using ACT20MParameterInput.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;
using System.Collections.Generic;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    internal class BitEnumeratedControlDataMapper : ParameterControlDataMapper<FdtBitEnumeratedControlInfo, ControlDataInfo, BitEnumeratedControlViewModel>
    {
        public override BitEnumeratedControlViewModel CreateViewModel(FdtBitEnumeratedControlInfo fdtBitEnumeratedControlInfo)
        {
            var bitEnumeratedControlViewModel = new BitEnumeratedControlViewModel();

            MapLayoutAttributes(bitEnumeratedControlViewModel, fdtBitEnumeratedControlInfo);

            if (!object.ReferenceEquals(null, fdtBitEnumeratedControlInfo.OverwriteLabelLines))
            {
                bitEnumeratedControlViewModel.LabelLines = fdtBitEnumeratedControlInfo.OverwriteLabelLines.LabelLines;
            }

            // Assigned even when CreateValidator returns null, unlike MapControlData, which keeps
            // the current validator in that case.
            bitEnumeratedControlViewModel.Validator = CreateValidator(fdtBitEnumeratedControlInfo.Validator);

            // Capacity comes from the enumerator array length; a null BitEnumeratorList would
            // throw NullReferenceException here, so the layout info must carry one.
            List<BitEnumeratorViewModel> enumeratorViewModels = new List<BitEnumeratorViewModel>(fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators.Length);
            foreach (BitEnumeratorInfo bitEnumeratorInfo in fdtBitEnumeratedControlInfo.BitEnumeratorList.BitEnumerators)
            {
                BitEnumeratorViewModel bitEnumeratorViewModel = new BitEnumeratorViewModel
                {
                    Label = bitEnumeratorInfo.Label,
                    Tooltip = bitEnumeratorInfo.Tooltip,
                    Value = bitEnumeratorInfo.Value
                };

                enumeratorViewModels.Add(bitEnumeratorViewModel);
            }
            bitEnumeratedControlViewModel.SetBitEnumerators(enumeratorViewModels);

            return bitEnumeratedControlViewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, BitEnumeratedControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);
            // Runs after the base mapping, so a non-null InconsistentFlag replaces the
            // SemanticError that the base just copied from the control data's SemanticError.
            if (!object.ReferenceEquals(null, controlDataInfo.InconsistentFlag))
            {
                viewModel.SemanticError = controlDataInfo.InconsistentFlag;
            }

            IValidator validator = CreateValidator(controlDataInfo.Validator);
            if (!object.ReferenceEquals(null, validator))
            {
                viewModel.Validator = validator;
            }

        }
    }
}
