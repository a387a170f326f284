/*
 * Exposes a data model's change event source through a single property.
 */
namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events
{
    public interface IDataModelEvents
    {
        IChangeEvents Events { get; }
    }
}
