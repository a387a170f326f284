namespace SydaRio.DtmManager.Parameter.Types.Core
{
    /// <summary>
    /// Ids of the format properties of numerical parameters (the values of PropertyIds).
    /// </summary>
    public enum NumericalValuePropertyId : ushort
    {
        DisplayFormat = PropertyIds.DisplayFormat,
        EditFormat = PropertyIds.EditFormat
    }
}
