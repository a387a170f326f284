/*
 * Looks up, for a binding, the control view-model whose Id equals the converter parameter's text;
 * conversion runs one way only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using SydaRio.DtmManager.Gui.ViewModel;

namespace SydaRio.DtmManager.Gui.Controls
{
    /// <summary>
    /// Converter: value = lista kontrolek (wszystkie), parameter = Id kontrolki (tag), zwraca view-model dla Id.
    /// </summary>
    public sealed class ParameterIdToControlConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-string tag is compared by its ToString() text.
            var id = parameter == null ? (string)null : parameter.ToString();
            var list = value as ICollection<ControlViewModel>;
            if (list == null || id == null) return null;
            // With duplicate Ids, the first entry wins; no match gives null.
            return list.FirstOrDefault(it => it.Id == id);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any write-back from target to source throws.
            throw new NotSupportedException();
        }
    }
}
