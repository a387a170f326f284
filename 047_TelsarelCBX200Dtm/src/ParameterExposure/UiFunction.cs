namespace Telsarel.CBX200.Dtm.ParameterExposure
{
    using Telsarel.CBX200.Dtm.Shared;

    /// <summary>
    /// The DTM's UI functions by id: the COM port configuration and the arrangement (sorting) of the child DTMs.
    /// </summary>
    public enum UiFunction
    {
        Configuration = Constants.ConfigurationUiFunctionId,
        ArrangeDtms = Constants.ArrangeUiFunctionId
    }
}
