using System;
using Cynorix.Dtm.Functions;

namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Contains arguments passed to the DTMFunctionMenuClicked Event.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class DTMFunctionMenuClickedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Constructs the DTMFunctionMenuClickedEventArgs instance.
        /// </summary>
        /// <param name="applId">
        /// The Application ID or null for a standard function (which has no application ID).</param>
        /// <param name="funcItem">The item of menu interest.</param>
        /// <param name="help">The user help for the menu content.</param>
        /// <param name="xmlData">Usually null, but used for embedded content.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "3#")]
        public DTMFunctionMenuClickedEventArgs(string applId, FunctionItem funcItem, string help, string xmlData)
        {
            // The checks run in order and the first match wins, so an item matching more than one
            // test takes the earlier result.
            if (funcItem is DocumentFunction)
            {
                this.Type = DTMFunctionType.Document;
            }
            else if (funcItem is FunctionGroup)
            {
                this.Type = DTMFunctionType.Functions;
            }
            else if (funcItem is ExecutableFunction && ((ExecutableFunction)funcItem).ApplicationId != null)
            {
                // An ExecutableFunction counts as a standard function only with a non-null
                // ApplicationId. Without one, or for any other item including a null funcItem, the
                // type falls back to Function.
                this.Type = DTMFunctionType.StandardFunction;
            }
            else
            {
                this.Type = DTMFunctionType.Function;
            }

            // applId is stored as passed and is not taken from the item's ApplicationId, so the
            // two can differ.
            this.ApplId = applId;
            this.FunctionItem = funcItem;
            // Help and XmlData are not checked and may be null.
            this.Help = help;
            this.XmlData = xmlData;
        }

        /// <summary>
        /// Gets the type of the FunctionItem of menu interest.
        /// </summary>
        /// <remarks>The type will always be one of Document, Functions, StandardFunction or Function.</remarks>
        public DTMFunctionType Type { get; private set; }

        /// <summary>
        /// Gets the FDT application ID for executing a standard FDT function,
        /// or null if the FunctionItem is not one of these.
        /// </summary>
        public string ApplId { get; private set; }

        /// <summary>
        /// Gets the FunctionItem of menu interest.
        /// </summary>
        /// <remarks>If this item is a standard FDT function that can be executed,
        /// the ApplId property contains the FDT application ID.</remarks>
        public FunctionItem FunctionItem { get; private set; }

        /// <summary>
        /// Gets the user help (in HTML format) for the content of the menu,
        /// or null if no help is defined for the content.
        /// </summary>
        public string Help { get; private set; }

        /// <summary>
        /// Gets the XML data used instead of calling Execute when the menu
        /// implements embedded content. Normally null.
        /// </summary>
        public string XmlData { get; private set; }
    }
}
