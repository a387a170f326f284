namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping
{

    /// <summary>
    /// Basis für die Abbildung zwischen Gerätedaten in ICOS und den Nutzdaten am Bus.
    /// </summary>
    public abstract class CanOpenMapping
    {
        #region Properties

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        public uint Length { get; set; }

        /// <summary>
        /// Gets or sets the subIndex.
        /// </summary>
        /// <value>
        /// The subIndex.
        /// </value>
        public byte SubIndex { get; set; }

        /// <summary>
        /// Gets or sets the parameter identifier.
        /// </summary>
        /// <value>
        /// The parameter identifier.
        /// </value>
        public string ParameterId { get; set; }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        public ushort Index { get; set; }

        /// <summary>
        /// Gets or sets the mask.
        /// </summary>
        /// <value>
        /// The mask.
        /// </value>
        public uint Mask { get; set; }

        /// <summary>
        /// Gets or sets the AKA name.
        /// </summary>
        /// <value>
        /// The AKA name.
        /// </value>
        public string Aka { get; set; }

        /// <summary>
        /// Gets or sets the encoded data.
        /// </summary>
        /// <value>
        /// The encoded data.
        /// </value>
        public byte EncodedData { get; set; }
        #endregion Properties
    }
}
