/*
 * Maps a view model object to the name of its data template.
 */
namespace Telsarel.Dtm.Common.Gui
{
    public interface IDataTemplateMapping
    {
        string GetTemplateName(object viewModel);
    }
}
