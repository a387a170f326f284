namespace SydaRio.DtmManager.Parameter.Types.Core
{
    /// <summary>
    /// Numeric keys for parameter properties. The numbers are stored, so changing one breaks
    /// existing data.
    /// </summary>
    public class PropertyIds
    {
        /// <summary>
        /// General root node, contains all additional properties for parameter implementations
        /// 
        /// Type: NamedElement
        /// </summary>
        public const ushort All = 0;

        /// <summary>
        /// Unique identifier
        /// 
        /// Type: string
        /// Storage Class: Static
        /// </summary>
        public const ushort Id = 65535;

        /// <summary>
        /// Informs if a parameter can be edited (read and writable).
        /// 
        /// Type: bool
        /// Storage Class: Dynamic
        /// </summary>
        public const ushort IsEditable = 1;

        /// <summary>
        /// Informs if a parameter can be read.
        /// 
        /// Type: bool
        /// Storage Class: Dynamic
        /// </summary>
        public const ushort IsReadable = 2;

        /// <summary>
        /// Informs if a parameter can be written.
        /// 
        /// Type: bool
        /// Storage Class: Dynamic
        /// </summary>
        public const ushort IsWriteable = 3;

        /// <summary>
        /// Label of the parameter
        /// 
        /// Type: string
        /// Storage Class: Static
        /// </summary>
        public const ushort Label = 4;

        /// <summary>
        /// Unit of the parameter
        /// 
        /// Type: string
        /// Storage Class: Static
        /// </summary>
        public const ushort Unit = 5;

        /// <summary>
        /// Format string that is used for value to string conversion.
        /// 
        /// Type: string
        /// Storage Class: Dynamic
        /// </summary>
        public const ushort DisplayFormat = 6;

        /// <summary>
        /// Informs if a parameter can only be written in an Engineering or HighService access level.
        /// 
        /// Type: bool
        /// Storage Class: Static
        /// </summary>
        public const ushort IsInsecure = 7;

        /// <summary>
        /// Informs if a parameter can be only read/written if the device supports it.
        /// If the read only property is set, the parameter can be read but not written.
        /// If one of the both properties (Readable or Writable) is not set the parameter can't be written.
        /// 
        /// Type: bool
        /// Storage Class: Dynamic
        /// </summary>
        public const ushort IsDynamic = 8;

        /// <summary>
        /// In general the IsValid property informs a client about the validation state of a given parameter.
        /// Parameter implementations that does not implement any validation can ignore the property.
        /// 
        /// Type: bool
        /// Storage Class: Static
        /// </summary>
        public const ushort IsValid = 9;

        /// <summary>
        /// The ErrorInfo property is a container for messages which can contain a short summary, a recommend action and next steps. 
        /// Parameter implementations that does not implement any validation can ignore the property.
        /// 
        /// Type: ErrorInfoType
        /// Storage Class: Dynamic
        /// </summary>
        public const ushort ErrorInfo = 10;

        /// <summary>
        /// Parameter implementations that does not implement any validation can ignore the property.
        /// 
        /// Type: string
        /// </summary>
        public const ushort ValidationError = 11;

        /// <summary>
        /// The UI should limit the number of input chars to this length.
        /// 
        /// Type: uint
        /// Storage Class: Static
        /// </summary>
        public const ushort MaximumLength = 12;

        /// <summary>
        /// Informal
        /// 
        /// Type: uint
        /// Storage Class: Static
        /// </summary>
        public const ushort MinimumLength = 13;

        /// <summary>
        /// Value of the parameter.
        /// Value of the given data type. Type: T, where T is specified concrete 
        /// parameter implementation type.
        /// Storage Class: Dynamic
        /// </summary>
        public const ushort Value = 14;

        /// <summary>
        /// Gets or sets the maximum value.
        /// The maximum value of the given data type. Type: T, where T is specified 
        /// concrete parameter implementation type.
        /// </summary>
        public const ushort MaximumValue = 15;

        /// <summary>
        /// Gets or sets the minimum value.
        /// The minimum value of the given data type. Type: T, where T is specified 
        /// concrete parameter implementation type.
        /// </summary>
        public const ushort MinimumValue = 16;

        /// <summary>
        /// The Entries property contains all the value and caption pairs when the parameter type is EnumeratedIntegerType.
        /// Type: EnumerationEntriesType
        /// </summary>
        public const ushort Entries = 17;

        /// <summary>
        /// The DefaultValue property contains the default value as specified by the offline DTM developer, 
        /// this can be usefull to implement an UI reset to default value button.
        /// Type: T, where T is specified concrete parameter implementation type.
        /// </summary>
        public const ushort DefaultValue = 18;

        /// <summary>
        /// The list of fixed value choices. Type: DistinctValuesType.
        /// </summary>
        public const ushort DistinctValues = 19;

        /// <summary>
        /// Informs if a parameter is visible or hidden at UI.
        /// Type: bool
        /// </summary>
        public const ushort Visible = 20;

        /// <summary>
        /// The description is an additional text that serves as an explanation of the parameter e.g. as tooltip in a client UI.
        /// Type: string
        /// </summary>
        public const ushort Description = 21;

        /// <summary>
        /// Format string that is used in edit mode for value to string conversion.
        /// Type: string
        /// </summary>
		public const ushort EditFormat = 22;

        /// <summary>
        /// Only holds constants, so it is never instantiated.
        /// </summary>
        private PropertyIds()
        {
        }
    }
}
