#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

#endregion

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Function type associated with context menu
    /// </summary>
    public enum DTMFunctionType
    {
        /// <summary>
        /// Context menu associated with the Functions node
        /// </summary>
        Functions,
        /// <summary>
        /// Context menu associated with the Standard Functions node
        /// </summary>
        StandardFunctions,
        /// <summary>
        /// Context menu associated with the Function node     
        /// </summary>
        Function,
        /// <summary>
        /// Context menu associated with the StandardFunction node     
        /// </summary>
        StandardFunction,
        /// <summary>
        /// Context menu associated with the Document node     
        /// </summary>
        Document
    }
}
