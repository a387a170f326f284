using SydaRio.DtmManager.DtmUiMessages;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// The view model for a check box control.
    /// </summary>
    public class CheckBoxControlViewModel : TypedParameterControlViewModel<bool>
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public CheckBoxControlViewModel()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public CheckBoxControlViewModel( string id )
            : this( id, SynchronizationStrategy.SynchronizeOnEdited )
        {
            // The base constructor chained to has already set these; setting them again gives the
            // same result.
            Id = id;
            UpdateValue( false );
        }

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="synchronizationStrategy">The strategy used when synchronizing with the target.</param>
        public CheckBoxControlViewModel( string id, SynchronizationStrategy synchronizationStrategy )
            : base( synchronizationStrategy )
        {
            // Starts unchecked until the first update arrives.
            Id = id;
            UpdateValue( false );
        }

        /// <summary>
        /// Updates the control from the message.
        /// </summary>
        /// <param name="parameterUiInfo">The message.</param>
        ///
        public override void Update( ParameterUiInfo parameterUiInfo )
        {
            // A null message is ignored and the current value kept.
            if ( parameterUiInfo == null )
            {
                return;
            }

            base.Update( parameterUiInfo );
            // The value is always read as bool; a message of another type fails in
            // deserialization.
            UpdateValue( parameterUiInfo.SerializedValue.Deserialize<bool>() );
        }

        /// <summary>
        /// Creates the parameter value of the control in a UI message.
        /// </summary>
        /// <returns>The parameter value message.</returns>
        ///
        public override ParameterUiInfo GetParameterValue()
        {
            // Only the value is sent; other message fields are left at their defaults.
            ParameterUiInfo valueMessage = new ParameterUiInfo();
            valueMessage.SerializedValue.Serialize( Value );
            return valueMessage;
        }
    }
}
