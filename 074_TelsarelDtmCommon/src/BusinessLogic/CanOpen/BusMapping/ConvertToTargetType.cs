namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping
{
    /// <summary>
    /// Delegat für die Zuordnung von Nutzdaten am Bus und ICOS-Daten.
    /// </summary>
    /// <param name="rawData">Nutzdaten</param>
    /// <typeparam name="TTargetType">ICOS-Daten</typeparam>
    /// <returns>ICOS-Daten</returns>
    public delegate TTargetType ConvertToTargetType<out TTargetType>(byte[] rawData);
}
