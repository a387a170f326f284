using SydaRio.DtmManager.Parameter.Model.Core.Common;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.References
{

    /// <summary>
    /// A delegate used to resolve indirection of a path to a path
    /// </summary>
    /// <param name="path">The possibly indirect path</param>
    /// <returns>The resolved path</returns>
    public delegate ElementPath IndirectionResolver(ElementPath path);


    /// <summary>
    /// A delegate used to resolve a path given a certain read access
    /// Used to enable polymorphism for paths resolved in different data models
    /// </summary>
    /// <param name="path">The path to resolve</param>
    /// <param name="readAccess">The data model readAccess on which to resolve path</param>
    /// <returns>The resolved path</returns>
    public delegate ElementPath PathResolver<TIdType>(ElementPath path, IReadAccess readAccess);
}
