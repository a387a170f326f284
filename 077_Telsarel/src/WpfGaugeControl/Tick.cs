/*
 * A labelled major tick at a pixel position.
 */
namespace WpfGaugeControl
{
    public class Tick
    {
        public string Label { get; set; }

        public double Position { get; set; }
    }
}
