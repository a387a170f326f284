/*
 * Two public classes that declare no members.
 */
namespace SydaRio.DtmManager.Parameter.Model.Parameters.Views
{
    public class ArrayView
    {
    }

    public class CollectionView
    {
    }
}
