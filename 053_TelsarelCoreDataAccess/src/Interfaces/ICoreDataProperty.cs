using System.Collections.Generic;
using System.Reflection;
using Telsarel.Core.DataAccess.DataModel;

namespace Telsarel.Core.DataAccess.Interfaces
{
    /// <summary>
    ///     Represents a parameterData property.
    /// </summary>
    public interface ICoreDataProperty
    {
        /// <summary>
        ///     Gets or sets the core core data DataItem.
        /// </summary>
        CoreDataItem DataItem { get; set; }

        /// <summary>
        ///     Gets or sets the core data item dependencies.
        /// </summary>
        IEnumerable<CoreDataItemDependency> DataItemDependencies { get; set; }

        /// <summary>
        ///     Gets or sets the core enum info.
        /// </summary>
        CoreEnumInfo EnumInfo { get; set; }

        /// <summary>
        ///     Gets or sets the core protocol info.
        /// </summary>
        CoreProtocolInfo ProtocolInfo { get; set; }

        /// <summary>
        ///     Gets or sets the parameter panel name.
        /// </summary>
        string ParameterPanelName { get; set; }

        /// <summary>
        ///     Gets or sets the order.
        /// </summary>
        int Order { get; set; }

        /// <summary>
        ///     Gets or sets the property info.
        /// </summary>
        PropertyInfo Property { get; set; }

        /// <summary>
        ///     Gets or sets the value.
        /// </summary>
        string Value { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether is modified.
        /// </summary>
        bool IsModified { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether is uncertain.
        /// </summary>
        bool IsUncertain { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether has error.
        /// </summary>
        bool HasError { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether stored inside OfflineData? If false the value will be fetched from device /
        ///     connector during Upload/Download.
        /// </summary>
        bool AvailableInOfflineData { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether stored inside OnlineData? If false the value will be temporary created from
        ///     OfflineData and only for show mode in parameter panel. After accept mode this item would be removed from
        ///     ParameterData.
        /// </summary>
        bool AvailableInOnlineData { get; set; }

        /// <summary>
        /// Turns a text value into the typed value of the property, which the Property member
        /// gives; callers should not assume the returned type without checking it.
        /// </summary>
        object GetRawTypedValue(string value);
    }
}
