// Stands in for the DTM-UI kit's icon resources (SydaRio.DtmManager.DtmUi.Resources.Icons.StatusIcons):
// small drawn 16x16 state icons in place of the kit's images.
using System.Drawing;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.Resources.Icons
{
    public static class StatusIcons
    {
        public static Bitmap InsecureValue => Draw(Color.Orange, "?");

        public static Bitmap InvalidValue => Draw(Color.Red, "!");

        public static Bitmap ValueIsChangedByUser => Draw(Color.RoyalBlue, "*");

        public static Bitmap DynamicValue => Draw(Color.SeaGreen, "~");

        /// <summary>The icon for a state; null (no icon) for the neutral states.</summary>
        public static Bitmap ForState(ParameterState state)
        {
            if (state >= ParameterState.InvalidValue) return InvalidValue;
            if (state >= ParameterState.InsecureValue) return InsecureValue;
            if (state >= ParameterState.ValueIsChangedByUser) return ValueIsChangedByUser;
            if (state >= ParameterState.DynamicValue) return DynamicValue;
            return null;
        }

        private static Bitmap Draw(Color color, string mark)
        {
            var bitmap = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(bitmap))
            using (var brush = new SolidBrush(color))
            using (var font = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold))
            {
                g.Clear(Color.Transparent);
                g.FillEllipse(brush, 1, 1, 14, 14);
                g.DrawString(mark, font, Brushes.White, 3, 1);
            }
            return bitmap;
        }
    }
}
