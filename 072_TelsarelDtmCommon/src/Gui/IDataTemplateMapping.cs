namespace Telsarel.Dtm.Common.Gui
{
    /// <summary>
    /// Interface for mapping of View to ViewModel types.
    /// </summary>
    public interface IDataTemplateMapping
    {
        /// <summary>
        /// Gets the name of the template.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>Name of the template</returns>
        string GetTemplateName(object viewModel);
    }
}
