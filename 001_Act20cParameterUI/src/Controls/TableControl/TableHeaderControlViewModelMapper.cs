/*
 * Builds a TableHeaderControlViewModel from its parsed XML layout entry. It first applies the
 * shared layout attributes through the base mapper and then copies the four label texts.
 */
namespace Act20cParameterUI.Controls.TableControl
{
    using Act20cParameterUI.DtmIntegration.Mapping;
    using Act20cParameterUI.DtmIntegration.XmlEntities;

    internal class TableHeaderControlViewModelMapper : ViewModelControlMapper<TableHeaderControlXmlEntity, ControlDataInfo, TableHeaderControlViewModel>
    {
        public override TableHeaderControlViewModel CreateViewModel(TableHeaderControlXmlEntity layoutInfo)
        {
            TableHeaderControlViewModel viewModel = new TableHeaderControlViewModel();

            this.MapLayoutAttributes(viewModel, layoutInfo);

            // Texts are copied as read, null included; the control shows them all together later,
            // when AttachViewModelElement calls UpdateProperty(null).
            viewModel.LabelRight = layoutInfo.LabelRight;
            viewModel.LabelRightAnnex = layoutInfo.LabelRightAnnex;
            viewModel.LabelLeft = layoutInfo.LabelLeft;
            viewModel.LabelLeftAnnex = layoutInfo.LabelLeftAnnex;

            return viewModel;
        }
    }
}
