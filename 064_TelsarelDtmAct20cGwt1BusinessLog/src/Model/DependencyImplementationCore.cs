/*
 * Derives the visibility and values of the IPv4 settings from the address assignment mode. The
 * configured address, subnet mask and default gateway are visible only in Static mode, and the
 * active ones only in DynamicDHCP mode. So for these two modes exactly one group shows, and for
 * any other mode neither does. In Static mode the two address value methods copy between the
 * configured and the active address, and every other case returns Result<string>.Empty.
 */
using System.Diagnostics.CodeAnalysis;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions.Enumerations;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Model
{
    /// <summary>
    /// Implements the visibility/value update methods of the generated wrapper for all dtm parameter.
    /// </summary>
    internal class DependencyImplementationCore : IDependencyImplementationCore
    {
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<bool> Update_IPv4Address_Visible(
            IPv4AddressAssignmentModes iPv4AddressAssignmentMode)
        {
            // Static is the only mode that shows the configured address; DynamicDHCP and any other
            // mode hide it.
            return iPv4AddressAssignmentMode == IPv4AddressAssignmentModes.Static;
        }

        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<string> Update_IPv4Address_Value(
            IPv4AddressAssignmentModes iPv4AddressAssignmentMode,
            string activeIPv4Address,
            IChangeInfo changeInfo)
        {
            // The configured address takes over the active address only when both checks hold: the
            // mode is Static and the change came straight from ActiveIPv4Address. A change whose
            // direct source is any other parameter falls through to Empty, even in Static mode.
            if ((iPv4AddressAssignmentMode == IPv4AddressAssignmentModes.Static))
            {
                // The source is matched by exact, case-sensitive string comparison against the
                // parameter id.
                if (changeInfo.DirectSourceOfChange == "ActiveIPv4Address")
                {
                    return activeIPv4Address;
                }
            }
            
            // Every non-Static mode and every non-matching source ends here.
            return Result<string>.Empty;
        }

        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<bool> Update_IPv4SubnetMask_Visible(
            IPv4AddressAssignmentModes iPv4AddressAssignmentMode)
        {
            // Uses the same Static-only rule as the configured address, so the mask shows and
            // hides together with it.
            return iPv4AddressAssignmentMode == IPv4AddressAssignmentModes.Static;
        }

        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<bool> Update_IPv4DefaultGateway_Visible(
            IPv4AddressAssignmentModes iPv4AddressAssignmentMode)
        {
            // Same Static-only rule, so the gateway shows and hides together with the configured
            // address and mask.
            return iPv4AddressAssignmentMode == IPv4AddressAssignmentModes.Static;
        }

        // The gateway's facade overrides both value updates and never calls these; Empty leaves the value as is.
        public Result<string> Update_IPv4SubnetMask_Value(IPv4AddressAssignmentModes iPv4AddressAssignmentMode, IChangeInfo changeInfo) => Result<string>.Empty;

        public Result<string> Update_IPv4DefaultGateway_Value(IPv4AddressAssignmentModes iPv4AddressAssignmentMode, IChangeInfo changeInfo) => Result<string>.Empty;

        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<bool> Update_ActiveIPv4Address_Visible(
            IPv4AddressAssignmentModes iPv4AddressAssignmentMode)
        {
            // The active values are the inverse group: only DynamicDHCP shows them, so in Static
            // mode the configured values show and these are hidden.
            return iPv4AddressAssignmentMode == IPv4AddressAssignmentModes.DynamicDHCP;
        }

        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<string> Update_ActiveIPv4Address_Value(
            IPv4AddressAssignmentModes iPv4AddressAssignmentMode,
            string iPv4Address,
            IChangeInfo changeInfo)
        {
            // Unlike Update_IPv4Address_Value, this ignores changeInfo, so in Static mode the
            // active address always mirrors the configured one, whatever triggered the update.
            // Together the two methods keep both addresses equal in Static mode, each following
            // the other only under its own condition.
            if ((iPv4AddressAssignmentMode == IPv4AddressAssignmentModes.Static))
            {
                return iPv4Address;
            }

            // In DynamicDHCP or any other mode no new active address is produced here.
            return Result<string>.Empty;
        }

        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<bool> Update_ActiveIPv4SubnetMask_Visible(
            IPv4AddressAssignmentModes iPv4AddressAssignmentMode)
        {
            // Shown only in DynamicDHCP mode, together with the active address.
            return iPv4AddressAssignmentMode == IPv4AddressAssignmentModes.DynamicDHCP;
        }

        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here. Generated interface.")]
        public Result<bool> Update_ActiveIPv4DefaultGateway_Visible(
            IPv4AddressAssignmentModes iPv4AddressAssignmentMode)
        {
            // Shown only in DynamicDHCP mode, together with the active address and mask.
            return iPv4AddressAssignmentMode == IPv4AddressAssignmentModes.DynamicDHCP;
        }

    }
}
