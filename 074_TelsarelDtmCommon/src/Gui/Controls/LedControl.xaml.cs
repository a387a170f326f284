/*
 * Shows an LED state by playing a storyboard resource whose key is named after the state. Setting
 * the LedState dependency property runs LedStateChanged, which removes the storyboard that is
 * currently running, looks up the one for the new state and starts it. The active storyboard is
 * kept in a field so that the next change can stop it first.
 */
namespace Telsarel.Dtm.Common.Gui.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for LedControl.xaml
    /// </summary>
    public partial class LedControl : UserControl
    {
        #region Static Fields

        /// <summary>
        /// The metadata sets only a change callback, so the default is the enum's zero value, Off,
        /// and the callback runs only when the effective value changes; setting Off again on a new
        /// control starts no storyboard.
        /// </summary>
        public static readonly DependencyProperty LedStateProperty = DependencyProperty.Register(
            "LedState", 
            typeof(LedStatus), 
            typeof(LedControl), 
            new PropertyMetadata(LedStateChanged));

        #endregion

        #region Enums

        public enum LedStatus
        {
            Off, 

            PermanentRed, 

            PermanentGreen, 

            RedBlinking, 

            RedGreenBlinking, 

            RedFlashing, 

            PermanentYellow
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds the storyboard started by the last state change, so it can be removed before a
        /// different one begins.
        /// </summary>
        private Storyboard activeStoryboard;

        #endregion

        #region Constructors and Destructors

        public LedControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        public LedStatus LedState
        {
            get
            {
                return (LedStatus)GetValue(LedStateProperty);
            }

            set
            {
                SetValue(LedStateProperty, value);
            }
        }

        #endregion

        #region Methods

        private static void LedStateChanged(
            DependencyObject dependencyObject, 
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var ledControl = (LedControl)dependencyObject;

            // Delete old animation
            if (ledControl.activeStoryboard != null)
            {
                // Remove stops the old animation and takes away its effect on the animated
                // targets, so two storyboards never drive the LED at once.
                ledControl.activeStoryboard.Remove();
                ledControl.activeStoryboard = null;
            }

            var newLedState = (LedStatus)dependencyPropertyChangedEventArgs.NewValue;

            // Read storyboard
            string storyBoardName = GetStoryBoardName(newLedState);
            // FindResource throws when no resource has the key, so every name returned by
            // GetStoryBoardName must exist in the control's resources.
            var storyboard = (Storyboard)ledControl.FindResource(storyBoardName);
            ledControl.activeStoryboard = storyboard;

            // Run storyboard
            storyboard.Begin();
        }

        /// <summary>
        /// Each state maps to a key equal to its member name; any value outside the enum, such as a
        /// cast from 42, falls back to "Off".
        /// </summary>
        private static string GetStoryBoardName(LedStatus newLedState)
        {
            switch (newLedState)
            {
                case LedStatus.Off:
                    return "Off";
                case LedStatus.PermanentRed:
                    return "PermanentRed";
                case LedStatus.PermanentGreen:
                    return "PermanentGreen";
                case LedStatus.RedBlinking:
                    return "RedBlinking";
                case LedStatus.RedGreenBlinking:
                    return "RedGreenBlinking";
                case LedStatus.RedFlashing:
                    return "RedFlashing";
                case LedStatus.PermanentYellow:
                    return "PermanentYellow";
                default:
                    return "Off";
            }
        }

        #endregion
    }
}
