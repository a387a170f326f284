/*
 * A WPF control that edits a dotted four-part address through an IpEditTextView placed in the
 * template part "PART_ContentHost". The IpAddress dependency property binds two-way by default and
 * updates its source on lost focus. Setting it splits the string and pushes the four fields into
 * the view. Edits to the view's Fields collection are joined with dots and written back to the
 * property, and a flag stops that write-back while the property is pushing fields. Until a
 * template supplies the host, the view does not exist and the forwarding handlers either do
 * nothing or fall back to the base class.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using System.Globalization;

namespace SydaRio.DtmManager.Gui.Controls
{
	public class IpEditControl : TextControlBaseProperties
    {
        #region private fields

        /// <summary>
        /// Template part that shows the view's parent decorator; its content is cleared when the
        /// template is applied again.
        /// </summary>
        private ContentPresenter _contentHost;
        /// <summary>
        /// Created once on the first successful template attach and reused after that, so its
        /// Fields subscription is made only once.
        /// </summary>
        private IpEditTextView _textView;
        /// <summary>
        /// True except while HandleIpAddressChanged pushes fields into the view; it is reset in a
        /// finally block so an exception there cannot leave write-back disabled.
        /// </summary>
        private bool _handleFieldsChanged;
        
        #endregion

        #region dependency properties

        static readonly DependencyProperty IpAddressProperty;

        static IpEditControl()
        {
            // Two-way binding with a LostFocus trigger means a bound source sees the address only
            // when focus leaves, not on every keystroke.
            var metaData = new FrameworkPropertyMetadata(IpAddressPropertyChangedCallback)
            {
                BindsTwoWayByDefault = true,
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                DefaultValue = "0.0.0.0"
            };

            // The validate callback rejects null and any string IsValidIpAddress refuses, and WPF
            // then throws ArgumentException from SetValue.
            IpAddressProperty = DependencyProperty.Register(
                "IpAddress", typeof(string), typeof(IpEditControl), metaData,
                IpAddressValueChangedCallback);

            // Points the default style key at this type so the theme style that supplies the
            // template with PART_ContentHost is found.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(IpEditControl),
                new FrameworkPropertyMetadata(typeof(IpEditControl)));
        }

        private static bool IpAddressValueChangedCallback(object value)
        {
            if (value == null)
            {
                return false;
            }

            string s = value.ToString();

            return IsValidIpAddress(s);
        }

        internal static bool IsValidIpAddress(string s)
        {
            bool result = true;

            string[] fields = s.Split('.');

            if (fields.Length != 4)
            {
                result = false;
            }
            else
            {
                foreach (string field in fields)
                {
                    byte res;

                    // Empty parts are skipped, which lets half-typed addresses such as "192.168.."
                    // be valid property values.
                    if (field != string.Empty)
                    {
                        if (!byte.TryParse(field, NumberStyles.Integer, CultureInfo.InvariantCulture, out res))
                        {
                            result = false;
                        }
                    }
                }
            }

            return result;
        }

        #endregion

        #region ctor
        
        public IpEditControl()
        {
            _handleFieldsChanged = true;

            // If the view does not exist yet, the CanExecute handlers leave CanExecute at its
            // default of false, which disables these commands.
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, 
                HandleCut, HandleCanCut));

            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, 
                HandleCopy, HandleCanCopy));
            
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, 
                HandlePaste, HandleCanPaste));
            
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll,
                HandleSelectAll, HandleCanSelectAll));
        }

        #endregion

        #region public properties

        public string IpAddress
        {
            get
            {
                return (string)GetValue(IpAddressProperty);
            }
            set
            {
                SetValue(IpAddressProperty, value);
            }
        }

        #endregion

        #region dependency property callbacks

        /// <summary>
        /// Static callback registered in the metadata; it forwards only when the changed object is
        /// an IpEditControl.
        /// </summary>
        private static void IpAddressPropertyChangedCallback(DependencyObject source, 
            DependencyPropertyChangedEventArgs args)
        {
            if(!(source is IpEditControl ipEditor))
            {
                return;
            }
            
            ipEditor.HandleIpAddressChanged();
        }

        #endregion

        #region private properties

        private void HandleIpAddressChanged()
        {
            string[] emptyFields = new string[] { "", "", "", "" };
            string[] fields = IpAddress != null ? IpAddress.Split('.') : new string[] { };

            if (fields.Length != 4)
            {
                fields = emptyFields;
            }
            
            if (_textView != null)
            {
                try
                {
                    // Turning the flag off stops the view's CollectionChanged events from
                    // rebuilding IpAddress and setting it again in the middle of this update.
                    _handleFieldsChanged = false;
                    _textView.UpdateFields(fields);
                }
                finally
                {
                    _handleFieldsChanged = true;
                }
            }
        }

        #endregion

        #region event handling
        
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            AttachToVisualTree();
        }

        /// <summary>
        /// Runs on every template application. It detaches the old host, finds the new one, creates
        /// and configures the view once, and then syncs the fields.
        /// </summary>
        private void AttachToVisualTree()
        {
            if (_contentHost != null)
            {
                _contentHost.Content = null;
                _contentHost = null;
            }

            _contentHost = GetTemplateChild("PART_ContentHost") as ContentPresenter;

            if (_contentHost == null)
            {
                // With no host part, the view stays unplaced and unchanged, and keyboard and
                // command handlers may still reach an existing view.
                return;
            }

            if (_textView == null)
            {
                _textView = new IpEditTextView(this);
                _textView.Fields.CollectionChanged += HandleFieldsChanged;

                _textView.Background = new SolidColorBrush(Colors.Transparent);
                // Font, flow direction and foreground are copied once here, and OnPropertyChanged
                // keeps them in sync after that.
                _textView.FontFamily = FontFamily;
                _textView.FontStyle = FontStyle;
                _textView.FontWeight = FontWeight;
                _textView.FontStretch = FontStretch;
                _textView.FontSize = FontSize;
                _textView.FlowDirection = FlowDirection;
                _textView.Foreground = Foreground;
                _textView.FocusVisualStyle = FocusVisualStyle;

                _textView.Focusable = true;
                
                var adorner = new AdornerDecorator();
                adorner.Child = _textView;
            }

            _contentHost.Content = _textView.Parent;
            // Property changes made before the view existed found _textView null, so the current
            // address is pushed here.
            HandleIpAddressChanged();
        }

        /// <summary>
        /// Rebuilds the address by joining fields with dots, with null fields treated as empty. For
        /// example, fields "192","168","","1" give "192.168..1".
        /// </summary>
        private void HandleFieldsChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (!_handleFieldsChanged)
            {
                return;
            }

            var sb = new StringBuilder();

            for (var i = 0; i < _textView.Fields.Count; i++)
            {
                string field = _textView.Fields[i];

                if (string.IsNullOrEmpty(field))
                {
                    field = "";
                }

                sb.Append(field);

                if (i < _textView.Fields.Count - 1)
                {
                    sb.Append(".");
                }
            }       

            // If the value changes, the property callback runs HandleIpAddressChanged, which
            // pushes the same fields back with the flag off so no loop follows.
            IpAddress = sb.ToString();
        }

        /// <summary>
        /// Only these seven properties are mirrored to the view; changes that arrive before the
        /// view exists are covered by the copies made at creation.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);

            if (_textView == null)
            {
                return;
            }

            if (args.Property == FontFamilyProperty ||
                args.Property == FontStyleProperty ||
                args.Property == FontWeightProperty ||
                args.Property == FontStretchProperty ||
                args.Property == FontSizeProperty ||
                args.Property == FlowDirectionProperty ||
                args.Property == ForegroundProperty)
            {
                _textView.SetValue(args.Property, args.NewValue);
            }
        }


        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            if (_textView != null)
            {
                _textView.UpdateCaret();
            }
        }

        /// <summary>
        /// Once the view exists it handles all preview key presses, and the base handler is not
        /// called.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (_textView != null)
            {
                _textView.ProcessPreviewKeyDown(e);
            }
            else
            {
                base.OnPreviewKeyDown(e);
            }
        }

        /// <summary>
        /// While read-only, or before the view exists, typed text goes to the base handler and does
        /// not reach the fields.
        /// </summary>
        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            if (_textView != null && !IsReadOnly)
            {
                _textView.ProcessTextInput(e);
            }
            else
            {
                base.OnTextInput(e);
            }
        }


        /// <summary>
        /// This runs whether or not the control is read-only. When the control is editable,
        /// OnLostFocus below can also call ProcessLostKeyboardFocus for the same focus change.
        /// </summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            if (_textView != null)
            {
                _textView.ProcessLostKeyboardFocus();
            }

            base.OnLostKeyboardFocus(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            if (_textView != null && !IsReadOnly)
            {
                _textView.ProcessLostKeyboardFocus();
            }

            base.OnLostFocus(e);
        }

        /// <summary>
        /// Caret, selection and read-only changes from the base class all refresh the view through
        /// UpdateCaret.
        /// </summary>
        protected override void HandleCaretBrushChanged()
        {
            if (_textView != null)
            {
                _textView.UpdateCaret();
            }
        }

        protected override void HandleIsReadOnlyCaretVisibleChanged()
        {
            if (_textView != null)
            {
                _textView.UpdateCaret();
            }
        }

        protected override void HandleIsReadOnlyChanged()
        {
            if (_textView != null)
            {
                _textView.UpdateCaret();
            }
        }

        protected override void HandleSelectionBrushChanged()
        {
            if (_textView != null)
            {
                _textView.UpdateCaret();
            }
        }

        protected override void HandleSelectionOpacityChanged()
        {
            if (_textView != null)
            {
                _textView.UpdateCaret();
            }
        }

        #endregion

        #region routed command handling

        /// <summary>
        /// The view decides availability, so clipboard state and selection are judged per field by
        /// the view.
        /// </summary>
        private void HandleCanPaste(object sender, CanExecuteRoutedEventArgs args)
        {
            if (_textView != null)
            {
                args.CanExecute = _textView.CanPaste();
            }
        }

        private void HandleCanCopy(object sender, CanExecuteRoutedEventArgs args)
        {
            if (_textView != null)
            {
                args.CanExecute = _textView.CanCopy();
            }
        }

        private void HandleCanCut(object sender, CanExecuteRoutedEventArgs args)
        {
            if (_textView != null)
            {
                args.CanExecute = _textView.CanCut();
            }
        }

        private void HandleCanSelectAll(object sender, CanExecuteRoutedEventArgs args)
        {
            if (_textView != null)
            {
                args.CanExecute = _textView.CanSelectAll();
            }
        }

        /// <summary>
        /// Executed handlers forward to the view and do nothing if it has not been created.
        /// </summary>
        private void HandlePaste(object sender, ExecutedRoutedEventArgs args)
        {
            if (_textView != null)
            {
                _textView.Paste();
            }
        }

        private void HandleCut(object sender, ExecutedRoutedEventArgs args)
        {
            if (_textView != null)
            {
                _textView.Cut();
            }
        }

        private void HandleCopy(object sender, ExecutedRoutedEventArgs args)
        {
            if (_textView != null)
            {
                _textView.Copy();
            }
        }

        private void HandleSelectAll(object sender, ExecutedRoutedEventArgs args)
        {
            if (_textView != null)
            {
                _textView.SelectAll();
            }
        }

        #endregion

    }
}
