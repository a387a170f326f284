namespace Telsarel.CBX200.Dtm.Gui.Sorting
{
    /// <summary>
    /// Custom action ids of the sorting user interface.
    /// </summary>
    public enum SortingActions
    {
        ApplyOrder
    }
}
