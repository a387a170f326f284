/*
 * Describes a change: its dependency level and its direct and original sources.
 */
namespace Telsarel.Dtm.Common.BusinessLogic
{
    public interface IChangeInfo
    {
        int DependencyLevel { get; }

        string DirectSourceOfChange { get; }

        string OriginalSourceOfChange { get; }
    }
}
