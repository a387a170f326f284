namespace SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy
{
    /// <summary>
    /// Holds ValueSource Ids. ValueSource is a rule information that is derived from the
    /// DTM Designer.
    /// This type holds standard ValueSource (<see cref="DefaultValue"/>).
    /// Additional ValueSources are supported (<see cref="CreateCustom(System.String)"/>).
    /// </summary>
    public class ValueSource
    {
        #region Public Methods

        /// <summary>
        /// The unspecified ValueSource.
        /// </summary>
        public static ValueSource Unspecified = new ValueSource("Unspecified");

        /// <summary>
        /// The default ValueSource.
        /// Default value indicates that the value should be used where Initial behavior is expected.
        /// </summary>
        public static ValueSource DefaultValue = new ValueSource("DefaultValue");

        /// <summary>
        /// Set if value was read from device.
        /// </summary>
        public static ValueSource PhysicalDevice = new ValueSource("PhysicalDevice");

        /// <summary>
        /// Set if value was written by the user via UserInterface
        /// </summary>
        public static ValueSource UserInterface = new ValueSource("UserInterface");

        /// <summary>
        /// Set if value was loaded from Device data (FDT <see cref="Fdt.Automation.IDataBag"/>)
        /// </summary>
        public static ValueSource DeviceDataInterface = new ValueSource("DeviceDataInterface");

        /// <summary>
        /// Set if value was loaded from Instance data (FDT <see cref="Fdt.Automation.IDataBag"/>)
        /// </summary>
        public static ValueSource InstanceDataInterface = new ValueSource("InstanceDataInterface");

        /// <summary>
        /// Creates a new <see cref="ValueSource"/> with the given id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ValueSource CreateCustom(string id)
        {            
            // Instances are not reused. Equality goes by Id, so CreateCustom("UserInterface")
            // equals UserInterface.
            return new ValueSource(id);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so instances come only from the static fields or CreateCustom.
        /// </summary>
        private ValueSource(string id)
        {
            // Equals and GetHashCode dereference Id, so a null id from CreateCustom makes them
            // throw NullReferenceException.
            this.Id = id;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The id of this ValueSource
        /// </summary>
        public string Id { get; private set; }

        #endregion

        #region Overrides
        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            var valueSource = obj as ValueSource;
            if (valueSource == null)
            {
                return false;
            }
            // String.Equals compares ordinally and case-sensitively, so "userinterface" does not
            // equal UserInterface.
            return Id.Equals(valueSource.Id);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes Id so that sources equal by Equals land in the same dictionary bucket.
            return Id.GetHashCode();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator ==(ValueSource a, ValueSource b)
        {
            // If both are null, or both are same instance, return true.            
            if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
            {
                // ReferenceEquals is used because == here would call this operator recursively.
                return true;
            }

            // If one is null, but not both, return false.            
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                // Only reached with both non-null, so a.Equals(b) cannot be called on null.
                return false;
            }

            // Return true if the fields match:
            return a.Equals(b);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool operator !=(ValueSource a, ValueSource b)
        {
            return !(a == b);
        }

        #endregion

        #region ToString
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return Id;
        }

        #endregion
    }
}
