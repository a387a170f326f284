namespace SydaRio.DtmManager.Communication.Modbus.TransactionMapping.ReadResponseMapping
{
    using System;
    using System.Globalization;

    /// <summary>
    /// This class defines a composition containing the response
    /// and its corresponding transactionId.
    /// </summary>
    /// <typeparam name="TResponseDataType">
    /// The type of the specific transaction response.
    /// </typeparam>
    internal sealed class ModbusReadResponseData<TResponseDataType>
        where TResponseDataType : class
    {
        /// <summary>
        /// Both values are required: an empty Id is rejected as well as a null one, so later Id
        /// matches never see a blank key.
        /// </summary>
        public ModbusReadResponseData(string transactionId, TResponseDataType responseData)
        {
            if (string.IsNullOrEmpty(transactionId))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "transactionId can't be null or empty."), "transactionId");
            }

            if (responseData == null)
            {
                throw new ArgumentNullException("responseData");
            }

            // Both setters are private, so the pair is fixed once built.
            this.TransactionId = transactionId;
            this.ResponseData = responseData;
        }

        public string TransactionId { get; private set; }

        public TResponseDataType ResponseData { get; private set; }
    }
}
