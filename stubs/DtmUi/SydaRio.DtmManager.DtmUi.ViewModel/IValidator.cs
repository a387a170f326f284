// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): checks a value entered as text.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public interface IValidator
    {
        bool IsValid(string parameterValue);

        /// <summary>Text of the last failed check.</summary>
        string ErrorMessage { get; }
    }
}
