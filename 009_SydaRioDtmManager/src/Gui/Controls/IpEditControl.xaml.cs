/*
 * Edits a four-part dotted address in the four text boxes Field1 to Field4, separated by Dot1 to
 * Dot3, with the IpAddress dependency property as the shared value. Setting IpAddress splits it
 * into the boxes through ReadValueProperty, and OnLostFocus joins the boxes back into it through
 * WriteValueProperty. Typed and pasted text is accepted only if the box would then hold a number
 * from 0 to 255 of at most three characters. Arrow keys at a box edge move focus to the
 * neighbouring box. ApplyStyle copies selected setters from the implicit TextBoxBase style and
 * pushes Background and Foreground down to the inner parts.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace SydaRio.DtmManager.Gui.Controls
{
    /// <summary>
    /// Interaction logic for IpEditControl.xaml
    /// </summary>
    public partial class IpEditControl : UserControl
    {
        /// <summary>
        /// No default value is given, so the property starts as null, which ReadValueProperty
        /// treats as an empty string.
        /// </summary>
        private static readonly DependencyProperty IpAddressProperty = DependencyProperty.Register(
            "IpAddress",
            typeof(string),
            typeof(IpEditControl),
            new FrameworkPropertyMetadata(IpAddressPropertyChangedCallback));

        /// <summary>
        /// The change callback is empty, so setting this property only stores the string.
        /// </summary>
        private static readonly DependencyProperty ToolTipProperty = DependencyProperty.Register(
            "ToolTip",
            typeof(string),
            typeof(IpEditControl),
            new FrameworkPropertyMetadata(ToolTipPropertyChangedCallback));

        /// <summary>
        /// Guards ApplyStyle against re-entry: assigning Style inside it raises OnStyleChanged,
        /// which calls ApplyStyle again.
        /// </summary>
        private bool _isApplyingStyle;

        static IpEditControl()
        {
        }

        private static void ToolTipPropertyChangedCallback(DependencyObject source,
            DependencyPropertyChangedEventArgs args)
        {

        }

        /// <summary>
        /// Runs after any style change so that a newly assigned style also gets the TextBoxBase
        /// setters merged into it.
        /// </summary>
        protected override void OnStyleChanged(Style oldStyle, Style newStyle)
        {
            base.OnStyleChanged(oldStyle, newStyle);
            ApplyStyle();
        }

        private static void IpAddressPropertyChangedCallback(DependencyObject source,
            DependencyPropertyChangedEventArgs args)
        {
            var ipEditControl = source as IpEditControl;
            if (ipEditControl == null)
            {
                return;
            }

            // The callback is static, so it must reach the instance through the sender to refill
            // the four boxes.
            ipEditControl.ReadValueProperty();
        }

        public IpEditControl()
        {
            InitializeComponent();

            // Field1 to Field4 only exist after InitializeComponent, so the paste handlers must be
            // attached after it.
            DataObject.AddPastingHandler(Field1, OnPaste);
            DataObject.AddPastingHandler(Field2, OnPaste);
            DataObject.AddPastingHandler(Field3, OnPaste);
            DataObject.AddPastingHandler(Field4, OnPaste);

            ApplyStyle();
        }

        /// <summary>
        /// Builds a new style based on the current one, or an empty style for this type, and adds
        /// the setters from the implicit TextBoxBase style. Because the new style's own setters
        /// override its BasedOn style, these TextBoxBase values win over the previous style's
        /// values for the same properties. Each run wraps the current style one level deeper.
        /// </summary>
        private void ApplyStyle()
        {
            if (_isApplyingStyle)
            {
                return;
            }
            _isApplyingStyle = true;

            try
            {
                // The implicit style for TextBoxBase is the closest we can come to a DefaultStyleKey for
                // the TextBoxes that are based on this class.
                if (FindResource(typeof (TextBoxBase)) is Style textBoxStyle)
                {
                    // Create final style from base style container
                    var style = Style == null ? new Style(GetType()) : new Style(GetType(), Style);

                    // Only merge setters, which correspond to property changes (not triggers changes)
                    foreach (var setterBase in textBoxStyle.Setters)
                    {
                        if (setterBase is Setter)
                        {
                            var setter = (Setter) setterBase;

                            // Only add properties which we want to be styled
                            if (ReferenceEquals(setter.Property, BorderBrushProperty) ||
                                ReferenceEquals(setter.Property, BorderThicknessProperty) ||
                                ReferenceEquals(setter.Property, MinWidthProperty) ||
                                ReferenceEquals(setter.Property, MinHeightProperty) ||
                                ReferenceEquals(setter.Property, BackgroundProperty) ||
                                ReferenceEquals(setter.Property, ForegroundProperty))
                            {
                                // The new style starts with no setters of its own, so this check
                                // only skips a property that was already added earlier in this
                                // loop.
                                if (style.Setters.FirstOrDefault(it =>
                                        it is Setter && ReferenceEquals(((Setter) it).Property, setter.Property)) ==
                                    null)
                                {
                                    style.Setters.Add(setter);
                                }
                            }
                        }
                    }

                    // post style to control
                    Style = style;

                    // apply background and foreground from user defined properties
                    Field1.Background = Background;
                    Field2.Background = Background;
                    Field3.Background = Background;
                    Field4.Background = Background;

                    Field1.Foreground = Foreground;
                    Field2.Foreground = Foreground;
                    Field3.Foreground = Foreground;
                    Field4.Foreground = Foreground;

                    // The values are copied as they are when this method runs, so this code passes
                    // later Background or Foreground changes down only on the next style change.
                    Dot1.Background = Background;
                    Dot2.Background = Background;
                    Dot3.Background = Background;

                    Dot1.Foreground = Foreground;
                    Dot2.Foreground = Foreground;
                    Dot3.Foreground = Foreground;
                }
            }
            finally
            {
                // Clears the guard even if an exception is thrown, so later style changes can
                // still merge.
                _isApplyingStyle = false;
            }
        }

        public string IpAddress
        {
            get { return (string) GetValue(IpAddressProperty); }
            set { SetValue(IpAddressProperty, value); }
        }

        public string ToolTip
        {
            get { return (string) GetValue(ToolTipProperty); }
            set { SetValue(ToolTipProperty, value); }
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs args)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            // Passing true lets text in other convertible formats count as text.
            var isDataSupported = args.SourceDataObject.GetDataPresent(DataFormats.Text, true);
            if (isDataSupported)
            {
                var input = args.SourceDataObject.GetData(DataFormats.Text) as string;
                isDataSupported = ValidateInputText(textBox, input);
            }
            if (!isDataSupported)
            {
                // Cancelling alone stops the paste; Handled also keeps other pasting handlers from
                // acting on it.
                args.CancelCommand();
                args.Handled = true;
            }
        }

        #region Validate User Input

        /// <summary>
        /// Marking the event handled discards the character before it reaches the box.
        /// </summary>
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs args)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            var input = args.Text;
            var isValid = ValidateInputText(textBox, input);
            args.Handled = !isValid;
        }

        /// <summary>
        /// Simulates the edit on a copy of the text. For example, text "25" with the caret at 2 and
        /// input "6" gives "256", which byte parsing rejects, while input "5" gives "255", which
        /// passes.
        /// </summary>
        private static bool ValidateInputText(TextBox textBox, string input)
        {
            // apply user change to a temporary string
            var inputText = textBox.Text;
            var caretIndex = textBox.SelectionStart;
            var selectionLength = textBox.SelectionLength;
            if (selectionLength != 0)
            {
                // Selected text is removed first because typing replaces the selection.
                inputText = inputText.Remove(caretIndex, selectionLength);
            }
            inputText = inputText.Insert(caretIndex, input);

            // check if the numbers are within the range
            var isDigit = byte.TryParse(inputText,
                NumberStyles.Integer,
                CultureInfo.CurrentUICulture,
                out var value);
            // Byte parsing accepts "0001" as 1, so the length check is what limits a box to three
            // characters.
            var isLenth = inputText.Length <= 3;

            return isDigit && isLenth;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs args)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            // we have an object reference, not an struct copy
            if ((args.Key == Key.Right) && (textBox.SelectionStart == textBox.Text.Length))
            {
                // Each test uses the sender, not the box just focused, so one key press moves
                // across only one box.
                if (ReferenceEquals(textBox, Field1))
                {
                    FocusTextBox(Field2);
                    args.Handled = true;
                }
                if (ReferenceEquals(textBox, Field2))
                {
                    FocusTextBox(Field3);
                    args.Handled = true;
                }
                if (ReferenceEquals(textBox, Field3))
                {
                    FocusTextBox(Field4);
                    args.Handled = true;
                }
            }
            if ((args.Key == Key.Left) && (textBox.SelectionStart == 0))
            {
                if (ReferenceEquals(textBox, Field4))
                {
                    FocusTextBox(Field3);
                    args.Handled = true;
                }
                if (ReferenceEquals(textBox, Field3))
                {
                    FocusTextBox(Field2);
                    args.Handled = true;
                }
                if (ReferenceEquals(textBox, Field2))
                {
                    FocusTextBox(Field1);
                    args.Handled = true;
                }
            }

            args.Handled = false;
        }

        /// <summary>
        /// The caret is set to 0 even when moving left, so the caret lands at the start of the
        /// previous box. Focus is queued on the dispatcher at Input priority so that it runs after
        /// the current key event has finished.
        /// </summary>
        private void FocusTextBox(TextBox textBox)
        {
            textBox.CaretIndex = 0;

            Dispatcher.BeginInvoke(
                DispatcherPriority.Input,
                (Action)(() =>
                {
                    textBox.Focus();
                }));
        }

        private void OnTextChanged(object sender, TextChangedEventArgs args)
        {
            // Stops the TextChanged event from bubbling to handlers outside the control that skip
            // handled events.
            args.Handled = true;
        }

        private void OnGotFocus(object sender, RoutedEventArgs args)
        {
        }

        private void OnLostFocus(object sender, RoutedEventArgs args)
        {
            // Leaving any box writes the whole address, and the change callback then re-splits it
            // into the boxes.
            WriteValueProperty();
        }

        private void WriteValueProperty()
        {
            // The boxes are joined exactly as they are: "192", "168", "" and "1" give
            // "192.168..1", which still splits into four parts, so the empty box stays empty.
            IpAddress = string.Format(CultureInfo.InvariantCulture,
                "{0}.{1}.{2}.{3}",
                Field1.Text,
                Field2.Text,
                Field3.Text,
                Field4.Text);
        }

        /// <summary>
        /// Any count of parts other than four resets all the boxes to "0". For example, "10.0.0"
        /// gives three parts and shows 0.0.0.0. The parts are not checked, so "abc.1.2.3" is shown
        /// as it is.
        /// </summary>
        private void ReadValueProperty()
        {
            var defaultValues = new[] { "0", "0", "0", "0" };
            var userValues = (IpAddress ?? string.Empty).Split('.');
            if (userValues.Length != 4)
            {
                userValues = defaultValues;
            }

            Field1.Text = userValues[0];
            Field2.Text = userValues[1];
            Field3.Text = userValues[2];
            Field4.Text = userValues[3];
        }

        #endregion
    }
}
