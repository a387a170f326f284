
namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// Helper Interface for non-generic methods
    /// </summary>
    public interface IDeviceConnection
    {
        /// <summary>
        /// Gets a <see cref="IBusMappings"/> that describes what parameter are mapped to the device and with which instruction.
        /// </summary>
        /// <remarks>
        /// See <see cref="CommunicationFunction{TRequest,TResponse}"/> for further description about communication service with the device.
        /// </remarks>
        IBusMappings? BusMappings { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="NullCommunicationService"/> is logging written data.
        /// This is usefull for protocol tests, where communication is mocked but management of identifierdata and online values is working.
        /// </summary>
        /// <value>
        /// <c>true</c> if [null communication logging]; otherwise, <c>false</c>.
        /// </value>
        bool NullCommunicationLogging { get; set; }
    }
}
