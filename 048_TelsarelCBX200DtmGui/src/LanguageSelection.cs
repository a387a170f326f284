using System.Globalization;

namespace Telsarel.CBX200.Dtm.Gui
{
    /// <summary>
    /// Represents an item in the language selection list.
    /// </summary>
    public class LanguageSelection
    {
        public LanguageSelection(CultureInfo culture)
        {
            Culture = culture;
            // NativeName shows each language in its own script, so users can find theirs whatever
            // the current UI language. A null culture throws here.
            Label = culture.NativeName;
        }

        public CultureInfo Culture { get; private set; }

        public string Label { get; private set; }
    }
}
