namespace Telsarel.Core.Ui.Interfaces
{
    /// <summary>The kind of a process value shown on the observe page.</summary>
    public enum ProcessDataTypes
    {
        Value,
        Alarm
    }
}
