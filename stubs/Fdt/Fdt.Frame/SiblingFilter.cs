// Stand-in for Fdt.Frame.SiblingFilter, which siblings an FDT 2 topology query gives (only what the parts call).
namespace Fdt.Frame
{
    public enum SiblingFilter
    {
        All,
        SameChannel,
    }
}
