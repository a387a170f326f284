namespace Telsarel.Core.Ui.Interfaces
{
    /// <summary>
    /// How one process value is shown: its title, its kind and the updaters that turn parameter
    /// values into the main, detail, gauge and trend values.
    /// </summary>
    public interface IProcessDataUi
    {
        string Title { get; }

        Updater MainValueUpdater { get; }

        Updater DetailValueUpdater { get; }

        Updater GaugeValueUpdater { get; }

        Updater TrendDataUpdater { get; }

        ProcessDataTypes ProcessDataType { get; }
    }
}
