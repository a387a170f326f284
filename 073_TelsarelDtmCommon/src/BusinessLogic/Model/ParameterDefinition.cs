namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Shared shape of every parameter definition. ParameterType drives which typed Add method the
    /// extension methods call, and the cast there relies on the concrete subclass matching it.
    /// </summary>
    public abstract class ParameterDefinition
    {
        protected ParameterDefinition()
        {
            // Parameters are visible by default. The other bool flags start false, so a definition
            // is neither editable, readable, writable nor available offline unless set.
            this.Visible = true;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [editable].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [editable]; otherwise, <c>false</c>.
        /// </value>
        public bool Editable { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether [readable].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [readable]; otherwise, <c>false</c>.
        /// </value>
        public bool Readable { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether [writable].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [writable]; otherwise, <c>false</c>.
        /// </value>
        public bool Writable { get; set; }
       
        /// <summary>
        /// Gets or sets a value indicating whether this instance is dynamic.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is dynamic; otherwise, <c>false</c>.
        /// </value>
        public bool IsDynamic { get; set; }

       /// <summary>
        /// Gets or sets a value indicating whether this instance is available offline.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is available offline; otherwise, <c>false</c>.
        /// </value>
        public bool IsAvailableOffline { get; set; }
              
        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        /// <value>
        /// The type of the parameter.
        /// </value>
        public abstract ParameterType ParameterType { get; }

        /// <summary>
        /// Passed through C() into a resource token when the parameter is added, so it is a
        /// resource key rather than display text.
        /// </summary>
        public string Description { get; set; }

        public bool Visible { get; set; }
    }
}
