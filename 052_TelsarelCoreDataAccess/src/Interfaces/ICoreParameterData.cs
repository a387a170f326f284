/*
 * Extends the change-tracking data contract with keyed data properties, the data model, device
 * imagery and ways to create another instance and extract parameter id/value pairs.
 */
namespace Telsarel.Core.DataAccess.Interfaces
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Media.Imaging;
    using DataModel;
    using Shared;

    public interface ICoreParameterData : ICoreData
    {
        IDictionary<string, CoreDataProperty> CoreDataProperties { get; }

        CoreDataModel DataModel { get; }

        Icon DeviceIcon { get; }

        BitmapSource CompanyLogo { get; }

        string TerminalConnectionBitmapName { get; }

        ICoreParameterData CreateInstance();

        /// <summary>
        /// The filter selects which parameters are extracted.
        /// </summary>
        ICoreParameterDataIdValue GetParameterDataIdAndValues(Shared.Filter readType);
    }
}
