// Stand-in for the container's runtime factory. The DB adapter names it only to find the container's
// runtime assembly, whose types (e.g. FdtImageId) its stored catalogue bitmaps carry.
namespace OEMFDTContainer.Runtime
{
    public static class RuntimeFactory
    {
    }
}
