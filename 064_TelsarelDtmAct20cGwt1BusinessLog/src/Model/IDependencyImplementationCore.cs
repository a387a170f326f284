using SydaRio.DtmManager.Parameter.Model.Parameters;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Model
{
    /// <summary>
    /// Defines the functions to be implemented by the dependency core.
    /// </summary>
    internal interface IDependencyImplementationCore
    {
        /// <summary>
        /// Calculates the visible state of the <see cref="IPv4Address"/> parameter.
        /// </summary>
        /// <param name="iPv4AddressAssignmentMode">
        /// The current IPv4 address assignment mode parameter value.
        /// </param>
        /// <returns>
        /// The Result of this operation. The Value property of the Result is the actual visible state for the
        /// <see cref="IPv4Address"/> parameter.
        /// </returns>
        Result<bool> Update_IPv4Address_Visible(IPv4AddressAssignmentModes iPv4AddressAssignmentMode);

        /// <summary>
        /// Calculates the value of the <see cref="IPv4Address"/> parameter.
        /// </summary>
        /// <param name="iPv4AddressAssignmentMode">
        /// The current IPv4 address assignment mode parameter value.
        /// </param>
        /// <param name="activeIPv4Address">
        /// The current active IPv4 address parameter value.
        /// </param>
        /// <param name="changeInfo">
        /// The change info containing information about the changes to be made. It might be altered by this
        /// operation in order to force Editors or Connectors to retrieve updated state and value informations.
        /// </param>
        /// <returns>
        /// The Result of this operation. The Value property of the Result is the actual value for the
        /// <see cref="IPv4Address"/> parameter.
        /// </returns>
        Result<string> Update_IPv4Address_Value(IPv4AddressAssignmentModes iPv4AddressAssignmentMode, string activeIPv4Address, IChangeInfo changeInfo);

        /// <summary>
        /// Calculates the visible state of the <see cref="IPv4SubnetMask"/> parameter.
        /// </summary>
        /// <param name="iPv4AddressAssignmentMode">
        /// The current IPv4 address assignment mode parameter value.
        /// </param>
        /// <returns>
        /// The Result of this operation. The Value property of the Result is the actual visible state for the
        /// <see cref="IPv4SubnetMask"/> parameter.
        /// </returns>
        Result<bool> Update_IPv4SubnetMask_Visible(IPv4AddressAssignmentModes iPv4AddressAssignmentMode);

        /// <summary>
        /// Calculates the value of the <see cref="IPv4SubnetMask"/> parameter.
        /// </summary>
        /// <param name="iPv4AddressAssignmentMode">
        /// The current IPv4 address assignment mode parameter value.
        /// </param>
        /// <param name="changeInfo">
        /// The change info containing information about the changes to be made. It might be altered by this
        /// operation in order to force Editors or Connectors to retrieve updated state and value informations.
        /// </param>
        /// <returns>
        /// The Result of this operation. The Value property of the Result is the actual value for the
        /// <see cref="IPv4SubnetMask"/> parameter.
        /// </returns>
        Result<string> Update_IPv4SubnetMask_Value(IPv4AddressAssignmentModes iPv4AddressAssignmentMode, IChangeInfo changeInfo);

        /// <summary>
        /// Calculates the visible state of the <see cref="IPv4DefaultGateway"/> parameter.
        /// </summary>
        /// <param name="iPv4AddressAssignmentMode">
        /// The current IPv4 address assignment mode parameter value.
        /// </param>
        /// <returns>
        /// The Result of this operation. The Value property of the Result is the actual visible state for the
        /// <see cref="IPv4DefaultGateway"/> parameter.
        /// </returns>
        Result<bool> Update_IPv4DefaultGateway_Visible(IPv4AddressAssignmentModes iPv4AddressAssignmentMode);

        /// <summary>
        /// Calculates the value of the <see cref="IPv4DefaultGateway"/> parameter.
        /// </summary>
        /// <param name="iPv4AddressAssignmentMode">
        /// The current IPv4 address assignment mode parameter value.
        /// </param>
        /// <param name="changeInfo">
        /// The change info containing information about the changes to be made. It might be altered by this
        /// operation in order to force Editors or Connectors to retrieve updated state and value informations.
        /// </param>
        /// <returns>
        /// The Result of this operation. The Value property of the Result is the actual value for the
        /// <see cref="IPv4DefaultGateway"/> parameter.
        /// </returns>
        Result<string> Update_IPv4DefaultGateway_Value(IPv4AddressAssignmentModes iPv4AddressAssignmentMode, IChangeInfo changeInfo);

        /// <summary>
        /// Calculates the visible state of the <see cref="ActiveIPv4Address"/> parameter.
        /// </summary>
        /// <param name="iPv4AddressAssignmentMode">
        /// The current IPv4 address assignment mode parameter value.
        /// </param>
        /// <returns>
        /// The Result of this operation. The Value property of the Result is the actual visible state for the
        /// <see cref="ActiveIPv4Address"/> parameter.
        /// </returns>
        Result<bool> Update_ActiveIPv4Address_Visible(IPv4AddressAssignmentModes iPv4AddressAssignmentMode);

        /// <summary>
        /// Calculates the value of the <see cref="ActiveIPv4Address"/> parameter.
        /// </summary>
        /// <param name="iPv4AddressAssignmentMode">
        /// The current IPv4 address assignment mode parameter value.
        /// </param>
        /// <param name="iPv4Address">
        /// The current IPv4 address parameter value.
        /// </param>
        /// <param name="changeInfo">
        /// The change info containing information about the changes to be made. It might be altered by this
        /// operation in order to force Editors or Connectors to retrieve updated state and value informations.
        /// </param>
        /// <returns>
        /// The Result of this operation. The Value property of the Result is the actual value for the
        /// <see cref="ActiveIPv4Address"/> parameter.
        /// </returns>
        Result<string> Update_ActiveIPv4Address_Value(IPv4AddressAssignmentModes iPv4AddressAssignmentMode, string iPv4Address, IChangeInfo changeInfo);

        /// <summary>
        /// Calculates the visible state of the <see cref="ActiveIPv4SubnetMask"/> parameter.
        /// </summary>
        /// <param name="iPv4AddressAssignmentMode">
        /// The current IPv4 address assignment mode parameter value.
        /// </param>
        /// <returns>
        /// The Result of this operation. The Value property of the Result is the actual visible state for the
        /// <see cref="ActiveIPv4SubnetMask"/> parameter.
        /// </returns>
        Result<bool> Update_ActiveIPv4SubnetMask_Visible(IPv4AddressAssignmentModes iPv4AddressAssignmentMode);

        /// <summary>
        /// Calculates the visible state of the <see cref="ActiveIPv4DefaultGateway"/> parameter.
        /// </summary>
        /// <param name="iPv4AddressAssignmentMode">
        /// The current IPv4 address assignment mode parameter value.
        /// </param>
        /// <returns>
        /// The Result of this operation. The Value property of the Result is the actual visible state for the
        /// <see cref="ActiveIPv4DefaultGateway"/> parameter.
        /// </returns>
        Result<bool> Update_ActiveIPv4DefaultGateway_Visible(IPv4AddressAssignmentModes iPv4AddressAssignmentMode);
    }
}
