/*
 * Label, position and extended-range flag for a single tick.
 */
namespace Telsarel.Core.Ui
{

    public class Tick
    {
        public string Label { get; set; }

        public float Position { get; set; }

        public bool IsExtendedRange { get; set; }
    }
}
