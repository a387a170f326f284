using Cynorix.Dtm.Network;

namespace Telsarel.Datatypes.Cbx.Network
{
    /// <summary>
    /// Represents a CBX device address. A CBX device has a fixed device address of "1".
    /// </summary>
    public class CbxDeviceAddress : ProtocolDeviceAddress
    {
        #region ProtocolDeviceAddress members

        /// <summary>
        /// Returns "1".
        /// </summary>
        /// <returns>"1"</returns>
        protected override string TransformDeviceAddress()
        {
            // Every CBX device reports the same address, so the value is fixed and does not depend
            // on any state.
            return "1";
        }

        #endregion
    }
}
