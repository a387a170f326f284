using Cynorix.Communication.Modbus;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionCreation
{
    /// <summary>
    /// A base class for modbus transaction request data.
    /// The request data contain information recorded in modbus mapping, such as Starting address, type, length.
    /// The information can be used for creating transaction request.
    /// </summary>
    abstract class ReadRequestData : ModbusTransactionRequestData
    {
        #region public methods

        /// <summary>
        /// Quantity of request data.
        /// </summary>
        /// <returns>The quantity of bit.</returns>
        public ushort GetQuantity()
        {
            // Both ends are inclusive, so one address gives a quantity of 1; for registers the end
            // already includes multi-register mappings.
            ushort endAddress = GetEndAddress();
            ushort startAddress = GetStartAddress();

            return (ushort)(endAddress - startAddress + 1);
        }   
        #endregion
    }
}
