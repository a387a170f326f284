/*
 * Models station data for display as a list of rows, each row holding ten fixed device data cells
 * and a group name, and each cell holding text, format, type and state flags. Every setter routes
 * through the inherited OnPropertyChanged so bound views hear of changes. The constructors fill
 * every level with fresh objects: a new station has an empty list, a new row has ten non-null
 * cells and the group "Channel 0", and a new cell starts unavailable and not invalid.
 */
using System.Collections.Generic;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess
{
    public class CoreStationData : CoreNotifyPropertyChanged
    {
        /// <summary>
        /// Nothing in this class sets this flag, so it stays false until a caller sets
        /// StationDataAvailable.
        /// </summary>
        private bool _stationDataAvailable;

        private List<DeviceDataInfos> _stationDeviceDataInfo;
        /// <summary>
        /// Replacing the whole list raises a change for StationDeviceDataInfo, but adding or
        /// removing rows does not, since List&lt;T&gt; raises no change events of its own.
        /// </summary>
        public List<DeviceDataInfos> StationDeviceDataInfo
        {
            get
            {
                return _stationDeviceDataInfo;
            }
            set
            {
                OnPropertyChanged(ref _stationDeviceDataInfo, value, "StationDeviceDataInfo");
            }
        }

        public CoreStationData() : base()
        {
            // Goes through the setter, so the list is never null after construction.
            StationDeviceDataInfo = new List<DeviceDataInfos>();
        }
        public bool StationDataAvailable { get { return _stationDataAvailable; } set { OnPropertyChanged(ref _stationDataAvailable, value, "StationDataAvailable"); } }
    }

    /// <summary>
    /// One row whose cells are ten separately named properties, DevDataInfo1 to DevDataInfo10, not
    /// a collection; adding a column means another field, property and constructor line.
    /// </summary>
    public class DeviceDataInfos : CoreNotifyPropertyChanged
    {
        /// <summary>
        /// The row's own group name, separate from the Group each cell carries; setting one does
        /// not change the other.
        /// </summary>
        private string _group;

        private DeviceDataInfo _devDataInfo1;
        /// <summary>
        /// Each DevDataInfo setter raises a change under its own name string, which must match the
        /// property for bindings on that cell to update.
        /// </summary>
        public DeviceDataInfo DevDataInfo1
        {
            get
            {
                return _devDataInfo1;
            }
            set
            {
                OnPropertyChanged(ref _devDataInfo1, value, "DevDataInfo1");
            }
        }

        private DeviceDataInfo _devDataInfo2;
        public DeviceDataInfo DevDataInfo2
        {
            get
            {
                return _devDataInfo2;
            }
            set
            {
                OnPropertyChanged(ref _devDataInfo2, value, "DevDataInfo2");
            }
        }
        private DeviceDataInfo _devDataInfo3;
        public DeviceDataInfo DevDataInfo3
        {
            get
            {
                return _devDataInfo3;
            }
            set
            {
                OnPropertyChanged(ref _devDataInfo3, value, "DevDataInfo3");
            }
        }

        private DeviceDataInfo _devDataInfo4;
        public DeviceDataInfo DevDataInfo4
        {
            get
            {
                return _devDataInfo4;
            }
            set
            {
                OnPropertyChanged(ref _devDataInfo4, value, "DevDataInfo4");
            }
        }

        private DeviceDataInfo _devDataInfo5;
        public DeviceDataInfo DevDataInfo5
        {
            get
            {
                return _devDataInfo5;
            }
            set
            {
                OnPropertyChanged(ref _devDataInfo5, value, "DevDataInfo5");
            }
        }

        private DeviceDataInfo _devDataInfo6;
        public DeviceDataInfo DevDataInfo6
        {
            get
            {
                return _devDataInfo6;
            }
            set
            {
                OnPropertyChanged(ref _devDataInfo6, value, "DevDataInfo6");
            }
        }

        private DeviceDataInfo _devDataInfo7;
        public DeviceDataInfo DevDataInfo7
        {
            get
            {
                return _devDataInfo7;
            }
            set
            {
                OnPropertyChanged(ref _devDataInfo7, value, "DevDataInfo7");
            }
        }

        private DeviceDataInfo _devDataInfo8;
        public DeviceDataInfo DevDataInfo8
        {
            get
            {
                return _devDataInfo8;
            }
            set
            {
                OnPropertyChanged(ref _devDataInfo8, value, "DevDataInfo8");
            }
        }

        private DeviceDataInfo _devDataInfo9;
        public DeviceDataInfo DevDataInfo9
        {
            get
            {
                return _devDataInfo9;
            }
            set
            {
                OnPropertyChanged(ref _devDataInfo9, value, "DevDataInfo9");
            }
        }

        private DeviceDataInfo _devDataInfo10;
        public DeviceDataInfo DevDataInfo10
        {
            get
            {
                return _devDataInfo10;
            }
            set
            {
                OnPropertyChanged(ref _devDataInfo10, value, "DevDataInfo10");
            }
        }
        /// <summary>
        /// Creates all ten cells so none is null when a row is first bound or read.
        /// </summary>
        public DeviceDataInfos() : base()
        {
            DevDataInfo1 = new DeviceDataInfo();
            DevDataInfo2 = new DeviceDataInfo();
            DevDataInfo3 = new DeviceDataInfo();
            DevDataInfo4 = new DeviceDataInfo();
            DevDataInfo5 = new DeviceDataInfo();
            DevDataInfo6 = new DeviceDataInfo();
            DevDataInfo7 = new DeviceDataInfo();
            DevDataInfo8 = new DeviceDataInfo();
            DevDataInfo9 = new DeviceDataInfo();
            DevDataInfo10 = new DeviceDataInfo();

            // Every new row starts in group "Channel 0" until Group is set.
            Group = "Channel 0";
        }
        public string Group { get { return _group; } set { OnPropertyChanged(ref _group, value, "Group"); } }
    }

    /// <summary>
    /// A single cell: label, value and descriptor text, a format string, type and category info,
    /// and the Invalid and Availability flags.
    /// </summary>
    public class DeviceDataInfo : CoreNotifyPropertyChanged
    {
        private string _label;
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                OnPropertyChanged(ref _label, value, "Label");
            }
        }

        private string _value;
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                OnPropertyChanged(ref _value, value, "Value");
            }
        }

        private string _descriptor;
        public string Descriptor
        {
            get
            {
                return _descriptor;
            }
            set
            {
                OnPropertyChanged(ref _descriptor, value, "Descriptor");
            }
        }

        /// <summary>
        /// Invalid and Availability are independent; nothing in this class derives one from the
        /// other.
        /// </summary>
        private bool _invalid;
        public bool Invalid
        {
            get
            {
                return _invalid;
            }
            set
            {
                OnPropertyChanged(ref _invalid, value, "Invalid");
            }
        }

        private DataCategory _dataCategory;
        public DataCategory DataCategory
        {
            get
            {
                return _dataCategory;
            }
            set
            {
                OnPropertyChanged(ref _dataCategory, value, "DataCategory");
            }
        }

        /// <summary>
        /// Stored as free text; this class neither parses it nor applies it to Value.
        /// </summary>
        private string _dataFormat;
        public string DataFormat
        {
            get
            {
                return _dataFormat;
            }
            set
            {
                OnPropertyChanged(ref _dataFormat, value, "DataFormat");
            }
        }

        private Shared.DataTypeInfo _dataTypeInfo;
        public Shared.DataTypeInfo DataTypeInfo
        {
            get
            {
                return _dataTypeInfo;
            }
            set
            {
                OnPropertyChanged(ref _dataTypeInfo, value, "DataTypeInfo");
            }
        }

        private bool _availability;
        public bool Availability
        {
            get
            {
                return _availability;
            }
            set
            {
                OnPropertyChanged(ref _availability, value, "Availability");
            }
        }

        /// <summary>
        /// The cell's own group name, which the constructor leaves null.
        /// </summary>
        private string _group;
        public string Group
        {
            get
            {
                return _group;
            }
            set
            {
                OnPropertyChanged(ref _group, value, "Group");
            }
        }

        /// <summary>
        /// Sets both flags to false, matching the bool defaults, so a new cell is unavailable and
        /// not marked invalid.
        /// </summary>
        public DeviceDataInfo() :base()
        {
            Availability = false;
            Invalid = false;
        }
    }
}
