namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public abstract class ParameterDefinition
    {
        protected ParameterDefinition()
        {
            // Parameters are visible unless a definition turns this off. All other flags default
            // to false. Device-internal parameters are defined without label and description; the
            // models wrap both in resource tokens, which take no null.
            this.Visible = true;
            this.Label = this.Description = string.Empty;
        }

        public string Id { get; set; }
        public string Label { get; set; }
        public string Unit { get; set; }
        public bool Editable { get; set; }
        public bool Readable { get; set; }
        public bool Writable { get; set; }
        public bool IsDynamic { get; set; }
        /// <summary>
        /// Decides whether the offline dataset includes this parameter. The online dataset includes
        /// every parameter regardless.
        /// </summary>
        public bool IsAvailableOffline { get; set; }
        public string Description { get; set; }
        public bool Visible { get; set; }

        public abstract ParameterType ParameterType { get; }
    }
}
