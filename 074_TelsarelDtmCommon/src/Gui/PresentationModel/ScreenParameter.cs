namespace Telsarel.Dtm.Common.Gui.PresentationModel
{
    /// <summary>
    /// This class represents a user interface screen parameter. It is a leaf of the group composite tree.
    /// </summary>
    public class ScreenParameter : ScreenItem
    {
        /// <summary>
        /// Constructor getting the parameter ID.
        /// </summary>
        public ScreenParameter(string parameterId)
        {
            // A parameter has no Children, which marks it as a leaf during view model mapping.
            ParameterId = parameterId;
        }
    }
}
