// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): a text parameter stored as packed ASCII (upper case, 6 bits a character).
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class PackedAsciiControlViewModel : TextControlViewModel
    {
        public override void ApplyValueFromString(string value)
        {
            base.ApplyValueFromString(value == null ? null : value.ToUpperInvariant());
        }
    }
}
