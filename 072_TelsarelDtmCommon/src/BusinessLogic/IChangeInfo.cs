namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// This interface describes the origin of a change.
    /// </summary>
    public interface IChangeInfo
    {
        /// <summary>
        /// Gets the original source of the change.
        /// </summary>
        string OriginalSourceOfChange { get; }

        /// <summary>
        /// Gets the direct source of the change.
        /// </summary>
        string DirectSourceOfChange { get; }

        /// <summary>
        /// Gets the dependency level of the change.
        /// </summary>
        int DependencyLevel { get; }
    }
}
