namespace ACT20MParameterInput.DtmIntegration.XmlEntities
{
    using System.Xml.Serialization;
    using ACT20MParameterInput.PR3114Diagnose;
    using ACT20MParameterInput.PR3114Identification;
    using ACT20MParameterInput.PR3114Info;
    using ACT20MParameterInput.PR3114Observe;
    using ACT20MParameterInput.PR3114ParameterInput;
    using ACT20MParameterInput.PR3114ParameterOutput;
    using ACT20MParameterInput.PR3114SupplyInfo;

    /// <summary>
    /// Data structure for deserializing the <see cref="UiLayoutDescriptionInfo"/>.
    /// </summary>
    public class ApplicationAreaInfo
    {
        /// <summary>
        /// Gets or sets a value indicating whether the tool tip for an 
        /// icon of a ViewLayout should be displayed or not.
        /// </summary>
        [XmlAttribute(AttributeName = "enableIconTooltip")]
        public bool EnableIconTooltip { get; set; }

        /// <summary>
        /// Gets or sets the page array.
        /// </summary>
        [XmlElement(ElementName = "GenericView", Type = typeof(GenericViewInfo))]
        [XmlElement(ElementName = "PR3114Identification", Type = typeof(PR3114IdentificationXmlEntity))]
        [XmlElement(ElementName = "TabbedContainer", Type = typeof(TabbedViewInfo))]
        [XmlElement(ElementName = "PR3114ParameterInput", Type = typeof(PR3114ParamterInputXmlEntity))]
        [XmlElement(ElementName = "PR3114ParameterOutput", Type = typeof(PR3114ParamterOutputXmlEntity))]
        [XmlElement(ElementName = "PR3114Observe", Type = typeof(PR3114ObserveXmlEntity))]
        [XmlElement(ElementName = "PR3114Diagnose", Type = typeof(PR3114DiagnoseXmlEntity))]
        [XmlElement(ElementName = "PR3114Info", Type = typeof(PR3114InfoXmlEntity))]
        [XmlElement(ElementName = "PR3114SupplyInfo", Type=typeof(PR3114SupplyInfoXmlEntity))]  
        public ViewLayoutInfo[] ApplicationViews { get; set; }
    }

    /// <summary>
    /// Data structure for deserializing the <see cref="UiLayoutDescriptionInfo"/>.
    /// </summary>
    public class EntryInfo
    {
        /// <summary>
        /// Gets or sets the <see cref="ViewLayoutInfo.ViewId"/> assigned to the sub-Entry.
        /// </summary>
        [XmlAttribute(AttributeName = "assignedApplicationViewId")]
        public string AssignedApplicationViewId { get; set; }

        /// <summary>
        /// Gets or sets the array of sub-items.
        /// <br/>
        /// The array is initially empty.<br/>
        /// </summary>
        [XmlElement(Type = typeof(EntryInfo), ElementName = "Entry")]
        public EntryInfo[] Entries { get; set; }

        /// <summary>
        /// Gets or sets the label of the Entry.
        /// </summary>
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the tag of the Entry.
        /// </summary>
        [XmlAttribute(AttributeName = "tag")]
        public string Tag { get; set; }
    }

    /// <summary>
    /// Data structure for deserializing the <see cref="UiLayoutDescriptionInfo"/>.
    /// </summary>
    public class NavigationAreaInfo
    {
        /// <summary>
        /// Gets or sets the menu entries.
        /// <br/>
        /// The array is initially empty.<br/>
        /// One element representing one menu item, which can have sub-items defined in its
        /// own Entries field to create a tree view branch.
        /// </summary>
        [XmlElement(Type = typeof(EntryInfo), ElementName = "Entry")]
        public EntryInfo[] Entries { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the navigation area
        /// should be hidden or not. 
        /// </summary>
        [XmlAttribute(AttributeName = "hide")]
        public string Hide { get; set; }
    }

    /// <summary>
    /// Data structure. Provides the structure of the <code>UILayoutDescription.xml</code> file.
    /// </summary>
    [XmlRootAttribute(ElementName = "UILayoutDescription")]
    public class UiLayoutDescriptionInfo
    {
        /// <summary>
        /// Gets or sets the application area.<br/>
        /// Contains all <see cref="ViewLayoutInfo"/>.
        /// </summary>
        [XmlElement]
        public ApplicationAreaInfo ApplicationArea { get; set; }

        /// <summary>
        /// Gets or sets the navigation area.<br/>
        /// For tree view on the left side.
        /// </summary>
        [XmlElement]
        public NavigationAreaInfo NavigationArea { get; set; }
    }
}
