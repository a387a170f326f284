namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Typed definition whose T decides the ParameterType. T must be one of the types listed in
    /// LookUpTables.TypeMappings.
    /// </summary>
    public class ValueParameterDefinition<T> : ParameterDefinition
    {
        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        public T DefaultValue { get; set; }
        
        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        /// <value>
        /// The type of the parameter.
        /// </value>
        public override ParameterType ParameterType
        {
            get
            {
                // Recomputed on every read. It is not stored.
                return DetermineParameterType<T>();
            }
        }
        
        /// <summary>
        /// Determines the type of the parameter.
        /// </summary>
        /// <typeparam name="TInner">The c# type.</typeparam>
        /// <returns>The parameter type.</returns>
        private static ParameterType DetermineParameterType<TInner>()
        {
            var csharpType = typeof(TInner);
            // The dictionary indexer throws KeyNotFoundException when T has no entry, for example
            // a ValueParameterDefinition<short>, unless the table maps short.
            var parameterType = LookUpTables.TypeMappings[csharpType];
            return parameterType;
        }
    }
}
