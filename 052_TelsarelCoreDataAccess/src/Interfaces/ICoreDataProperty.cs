namespace Telsarel.Core.DataAccess.Interfaces
{
    using System.Collections.Generic;
    using System.Reflection;
    using DataModel;

    /// <summary>
    /// Interface wrapper for data property objects.
    /// </summary>
    public interface ICoreDataProperty
    {
        /// <summary>
        /// Dataitem information.
        /// </summary>
        CoreDataItem DataItem { get; set; }

        /// <summary>
        /// Other data items this property depends on. The list may be empty, and it is assigned as
        /// a whole.
        /// </summary>
        IEnumerable<CoreDataItemDependency> DataItemDependencies { get; set; }

        /// <summary>
        /// In case the data item contains an enumeration, this property contains additional information
        /// about the allowed values.
        /// </summary>
        CoreEnumInfo EnumInfo { get; set; }

        /// <summary>
        /// In case the data item contains a protocol, this property contains additional information
        /// about the allowed values.
        /// </summary>
        CoreProtocolInfo ProtocolInfo { get; set; }

        /// <summary>
        /// Name of parameter panel to which this property belongs.
        /// </summary>
        string ParameterPanelName { get; set; }

        /// <summary>
        /// Describes the order of the data item.
        /// </summary>
        int Order { get; set; }

        /// <summary>
        /// Combined dataitem with reflection information of the backend object.
        /// </summary>
        PropertyInfo Property { get; set; }

        /// <summary>
        /// Contains value of the actual dataitem.
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Indicates if the value property was modified.
        /// </summary>
        bool IsModified { get; set; }

        /// <summary>
        /// Indicates if the value shall be marked as an uncertain.
        /// </summary>
        bool IsUncertain { get; set; }

        /// <summary>
        /// Indicates if the value has an error or is invalid.
        /// </summary>
        bool HasError { get; set; }
    }
}
