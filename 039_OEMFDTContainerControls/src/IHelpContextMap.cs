namespace OEMFDTContainer.Controls
{ 
	/// <summary>
    /// Maps visual controls to a specific help context.
    /// </summary>
    /// <remarks>
    /// Contexts identifiers are inserted in tool tip text surrounded by '¥'.
    /// Context string are qualified decimal numbers (not hexadecimal) used
    /// by <tt>ApiHelp.Open</tt> and <tt>HelpProvider.SetHelpKeyword</tt>.
    /// </remarks>
    public interface IHelpContextMap
    {
        /// <summary>
        /// Maps the visual controls to the given help context Id.
        /// </summary>
        /// <remarks>
        /// Control are identified by name and may have different help
        /// context identifiers. I.e. "Panel" maybe only in one dialog
        /// in which it is used exactly once. "SymbolicContextId" maybe
        /// used more than once in different dialogs or the same dialog,
        /// to map different controls.
        /// </remarks>
        string GetContextId(string objectType);
        /// <summary>
        /// Sets HelpContextId for the given symbolic dialog name
        /// </summary>
        void SetContextId(string objectType, string contextID);
    }
}
