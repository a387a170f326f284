using System;
using System.Xml.Serialization;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
    /// <summary>
    ///     The coreFunctionItem.
    /// </summary>
    [Serializable]
    [XmlRoot("FunctionItem")]
    public class CoreFunctionItem
    {
        /// <summary>
        ///     Gets or sets a value indicating whether default.
        /// </summary>
        [XmlAttribute("Default")]
        public bool Default { get; set; }

        /// <summary>
        ///     Gets or sets the function id.
        /// </summary>
        [XmlAttribute("FunctionId")]
        public int FunctionId { get; set; }

        /// <summary>
        ///     Gets or sets the label.
        /// </summary>
        [XmlAttribute("Label")]
        public string Label { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether enabled offline.
        /// </summary>
        [XmlAttribute("EnabledOffline")]
        public bool EnabledOffline { get; set; }

        /// <summary>
        ///     Gets or sets the user account.
        /// </summary>
        [XmlAttribute("UserAccount")]
        public UserAccount UserAccount { get; set; }

        /// <summary>
        ///     Gets or sets the application id.
        /// </summary>
        [XmlAttribute("ApplicationId")]
        public string ApplicationId { get; set; }

        /// <summary>
        ///     Gets or sets the descriptor.
        /// </summary>
        [XmlAttribute("Descriptor")]
        public string Descriptor { get; set; }

        /// <summary>
        ///     Gets or sets the enabled.
        /// </summary>
        [XmlIgnore]
        public string Enabled { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this component is a user interface (UI) function,
        ///     which can be executed within the information display window.
        /// </summary>
        [XmlAttribute("IsUiFunction")]
        public bool IsUiFunction { get; set; }
    }
}
