namespace Telsarel.Dtm.Common.Gui.PresentationModel
{
    /// <summary>
    /// Screen Parameter
    /// </summary>
    public class ScreenParameter : ScreenItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenParameter"/> class.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        public ScreenParameter(string parameterId)
        {
            // Children stays null, which is what marks this item as a leaf parameter.
            ParameterId = parameterId;
        }
    }
}
