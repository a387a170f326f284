namespace OEMFDTContainer.Controls
{
    /// <summary>
    /// Encapsulates a static function of a DTM and its help.
    /// </summary>
    internal class DtmStandardFunctionTemplate
    {
        /// <summary>
        /// Id of this funtion.
        /// </summary>
        private string m_id;

        /// <summary>
        /// Caption of the function.
        /// </summary>
        private string m_caption;

        /// <summary>
        /// Help topic for this function.
        /// </summary>
        private string m_help;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmStandardFunctionTemplate"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="help">The help.</param>
        public DtmStandardFunctionTemplate(string id, string caption, string help)
        {
            // Values are stored as given, with no null or empty checks. There are no setters, so
            // an instance keeps these three strings for its whole lifetime.
            this.m_id = id;
            this.m_caption = caption;
            this.m_help = help;
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        public string Id
        {
            get { return this.m_id; }
        }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        public string Caption
        {
            get { return this.m_caption; }
        }

        /// <summary>
        /// Gets the help.
        /// </summary>
        public string Help
        {
            get { return this.m_help; }
        }
    }
}
