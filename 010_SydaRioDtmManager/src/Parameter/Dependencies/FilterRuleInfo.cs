using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    /// <summary>
    /// Holds information regarding a filter rule for the filtering described in this rule.
    /// </summary>
    internal class FilterRuleInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterRuleInfo" /> class.
        /// </summary>
        /// <param name="sourceParameterPath">The source parameter path. Determines for which parameter
        /// the filter rule will be triggered upon a read operation.</param>
        /// <param name="sourcePropertyId">The source property id. Determines for which property the filter rule
        /// will be triggered for a read operation.</param>
        /// <param name="filterAction">The filter action. Determines which code will be executed after the read operation took
        /// place and if it will be filtered.</param>
        /// <param name="state">The state. Can be used to hold state of some process, used in the operations.</param>
        public FilterRuleInfo(ElementPath sourceParameterPath, int sourcePropertyId, FilterAction filterAction, object state)
        {
            // The constructor stores the arguments without checking them; a null path, action or
            // state is kept as given.
            State = state;
            FilterAction = filterAction;
            // A source property id of 0 makes FilterRule apply this entry to every property of the
            // path.
            PropertyId = sourcePropertyId;
            // Passing PathFactory.WildcardPath() makes FilterRule apply this entry to every
            // parameter.
            ParameterPath = sourceParameterPath;            
        }

        /// <summary>
        /// Gets the parameter path.
        /// </summary>
        /// <value>The parameter path.</value>
        public ElementPath ParameterPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the property id.
        /// </summary>
        /// <value>The property id.</value>
        public int PropertyId
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the filter action.
        /// </summary>
        /// <value>The filter action.</value>
        public FilterAction FilterAction
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>The state.</value>
        public object State
        {
            get;
            private set;
        }
    }
}
