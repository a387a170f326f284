using System.Collections.Generic;
using System.Drawing;
using System.Windows.Media.Imaging;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.Interfaces
{
    /// <summary>
    /// ParameterData is the complete domain model which represents parameter, diagnostic and metaData inside DTM.
    /// </summary>
    public interface ICoreParameterData : ICoreData
    {
        /// <summary>
        ///     Gets the core data properties.
        /// </summary>
        IDictionary<string, CoreDataProperty> CoreDataProperties { get; }

        /// <summary>
        ///     Gets the core data model.
        /// </summary>
        CoreDataModel DataModel { get; }

        /// <summary>
        ///     Gets the device icon.
        /// </summary>
        Icon DeviceIcon { get; }

        /// <summary>
        ///     Gets the company logo.
        /// </summary>
        BitmapSource CompanyLogo { get; }

        /// <summary>
        /// Gets the name of the terminal connection bitmap.
        /// </summary>
        /// <value>
        /// The name of the terminal connection bitmap.
        /// </value>
        string TerminalConnectionBitmapName { get; }

        /// <summary>
        ///     Gets or sets the active device type.
        /// </summary>
        string ActiveDeviceType { get; set; }

        /// <summary>
        ///     Gets or sets the DTM communication time out.
        /// </summary>
        ushort DtmCommunicationTimeOut { get; set; }

        /// <summary>
        /// Gets or sets the number of times the DTM attempts to send the command to the channel in case of an error.
        /// </summary>
        ushort DtmCommunicationRetryCount { get; set; }

        /// <summary>
        ///     Creates new instance of the ParameterData object with same properties but not references!
        /// </summary>
        ICoreParameterData CreateInstance();

        /// <summary>
        /// Get the State Type and State Value for the passed readType
        /// Raise Exception in case of failure or some invalid operation,based on state
        /// </summary>
        ICoreParameterDataIdValue GetParameterDataIdAndValues(Filter readType = Filter.None);

        /// <summary>
        ///     Scale up passed payload to device scaling.
        /// </summary>
        /// <param name="payload">The payload.</param>
        object ScaleUp(object payload, string propertyId);

        /// <summary>
        ///     Scale down passed payload to profile scaling.
        /// </summary>
        /// <param name="payload">The payload.</param>
        object ScaleDown(object payload, string propertyId);
    }

    /// <summary>
    /// IParameterDataIdValue is there to pass the State Value and State Msg if exist to the writedata
    /// </summary>
    public interface ICoreParameterDataIdValue
    {
        /// <summary>
        /// Holds the state entries as key/value strings; the keys and what they mean are set by the
        /// implementation that fills them.
        /// </summary>
        IDictionary<string, string> ParameterDetails { get; set; }
    }

}
