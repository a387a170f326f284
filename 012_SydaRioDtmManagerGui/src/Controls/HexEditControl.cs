/*
 * A WPF control that shows and edits an ObservableCollection of bytes, with address and ASCII
 * display settings, by delegating drawing, caret, input and clipboard work to an inner
 * HexEditTextView. The view is created only when the template supplies a ScrollViewer named
 * PART_ContentHost, so until then every property callback, command and input override finds
 * _textView null and does nothing beyond the base behaviour. Changes to the display properties go
 * through UpdateInfoProperties, BytesPerLine through HandleBytesPerLineChanged, and a new Bytes
 * collection through HandleBytesChanged. The view edits data by calling back into UpdateByte,
 * InsertByte(s) and RemoveByte(s), which change InternalBytes.
 */
namespace SydaRio.DtmManager.Gui.Controls
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;

    public class HexEditControl : TextControlBaseProperties
    {
        /// <summary>
        /// Not two-way by default. The callback runs only when the collection reference changes,
        /// not when items are added to or removed from the same collection.
        /// </summary>
        public static readonly DependencyProperty BytesProperty =
            DependencyProperty.Register("Bytes", typeof(ObservableCollection<byte>), typeof(HexEditControl),
                                        new FrameworkPropertyMetadata(BytesPropertyPropertyChangedCallback)
                                            {
                                                BindsTwoWayByDefault = false,
                                                DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                                            });

        /// <summary>
        /// Defaults to true. This and the other display properties below share one path: their
        /// callbacks call HandleInfoPropertiesChanged, which asks the view to reread them.
        /// </summary>
        public static readonly DependencyProperty ShowAddressProperty =
            DependencyProperty.Register("ShowAddress", typeof(bool), typeof(HexEditControl),
                                        new FrameworkPropertyMetadata(ShowAddressPropertyPropertyChangedCallback)
                                            {
                                                BindsTwoWayByDefault = false,
                                                DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                                                DefaultValue = true
                                            });

        public static readonly DependencyProperty ShowAsciiProperty =
            DependencyProperty.Register("ShowAscii", typeof(bool), typeof(HexEditControl),
                                        new FrameworkPropertyMetadata(ShowAsciiPropertyPropertyChangedCallback)
                                            {
                                                BindsTwoWayByDefault = false,
                                                DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                                                DefaultValue = true
                                            });

        /// <summary>
        /// Defaults to Courier New, while the ASCII family below defaults to null.
        /// </summary>
        public static readonly DependencyProperty AddressFontFamilyProperty =
            DependencyProperty.Register("AddressFontFamily", typeof(FontFamily), typeof(HexEditControl),
                                        new FrameworkPropertyMetadata(AddressFontFamilyPropertyPropertyChangedCallback)
                                            {
                                                BindsTwoWayByDefault = false,
                                                DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                                                DefaultValue = new FontFamily("Courier New")
                                            });

        public static readonly DependencyProperty AsciiFontFamilyProperty =
            DependencyProperty.Register("AsciiFontFamily", typeof(FontFamily), typeof(HexEditControl),
                                        new FrameworkPropertyMetadata(AsciiFontFamilyPropertyPropertyChangedCallback)
                                            {
                                                BindsTwoWayByDefault = false,
                                                DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                                                DefaultValue = null
                                            });

        /// <summary>
        /// Defaults to -1.0 rather than a usable point size. It is passed on through
        /// UpdateInfoProperties like the other display settings.
        /// </summary>
        public static readonly DependencyProperty AddressFontSizeProperty =
            DependencyProperty.Register("AddressFontSize", typeof(double), typeof(HexEditControl),
                                        new FrameworkPropertyMetadata(AddressFontSizePropertyChangedCallback)
                                            {
                                                BindsTwoWayByDefault = false,
                                                DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                                                DefaultValue = -1.0
                                            });

        public static readonly DependencyProperty AsciiFontSizeProperty =
            DependencyProperty.Register("AsciiFontSize", typeof(double), typeof(HexEditControl),
                                        new FrameworkPropertyMetadata(AsciiFontSizePropertyChangedCallback)
                                            {
                                                BindsTwoWayByDefault = false,
                                                DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                                                DefaultValue = -1.0
                                            });

        public static readonly DependencyProperty AddressForegroundProperty =
            DependencyProperty.Register("AddressForeground", typeof(Brush), typeof(HexEditControl),
                                        new FrameworkPropertyMetadata(AddressForegroundPropertyChangedCallback)
                                            {
                                                BindsTwoWayByDefault = false,
                                                DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                                                DefaultValue = null
                                            });

        public static readonly DependencyProperty AsciiForegroundProperty =
            DependencyProperty.Register("AsciiForeground", typeof(Brush), typeof(HexEditControl),
                                        new FrameworkPropertyMetadata(AsciiForegroundPropertyChangedCallback)
                                            {
                                                BindsTwoWayByDefault = false,
                                                DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                                                DefaultValue = null
                                            });

        /// <summary>
        /// Defaults to 16. No validation or coercion is registered, so any int, 0 included, reaches
        /// the view through HandleBytesPerLineChanged unchanged.
        /// </summary>
        public static readonly DependencyProperty BytesPerLineProperty =
            DependencyProperty.Register("BytesPerLine", typeof(int), typeof(HexEditControl),
                                        new FrameworkPropertyMetadata(BytesPerLinePropertyPropertyChangedCallback)
                                            {
                                                BindsTwoWayByDefault = false,
                                                DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                                                DefaultValue = 16,
                                            });

        /// <summary>
        /// The ScrollViewer taken from the current template. It is replaced each time a template is
        /// applied, and its ScrollChanged handler is moved along with it.
        /// </summary>
        private ScrollViewer _contentHost;

        /// <summary>
        /// Created at most once, on the first template pass that finds a content host, and reused
        /// by later template passes.
        /// </summary>
        private HexEditTextView _textView;

        /// <summary>
        /// Never null once the constructor has run. It holds either the same instance as Bytes, so
        /// edits show through the bound collection, or a private empty collection when Bytes is
        /// null.
        /// </summary>
        internal ObservableCollection<byte> InternalBytes { get; private set; }

        static HexEditControl()
        {
            // Points the default style key at this type so a theme style for HexEditControl, which
            // must supply PART_ContentHost, gets applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HexEditControl), new FrameworkPropertyMetadata(typeof(HexEditControl)));
        }

        public HexEditControl()
        {
            // Runs before any template exists, so it only sets InternalBytes to a non-null
            // collection; the view is still null and is not touched.
            HandleBytesPropertyChanged();

            // Routes the standard clipboard commands to this control, and from here on to the
            // view. Each CanExecute handler leaves CanExecute at its default of false while the
            // view is missing.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, HandleCut, HandleCanCut));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, HandleCopy, HandleCanCopy));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, HandlePaste, HandleCanPaste));
        }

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
                // Cut passes IsReadOnly so the view can decide whether the selection may be
                // removed; Copy and Paste take no flag here.
                _textView.Cut(IsReadOnly);
            }
        }

        private static void BytesPerLinePropertyPropertyChangedCallback(DependencyObject source,
                                                                        DependencyPropertyChangedEventArgs args)
        {
            var hexEditControl = source as HexEditControl;
            if (hexEditControl == null)
            {
                return;
            }

            // Only a view that already exists is told; a view created later reads BytesPerLine on
            // its own when it is built.
            hexEditControl.HandleBytesPerLinePropertyChanged();
        }

        private void HandleBytesPerLinePropertyChanged()
        {
            if (_textView != null)
            {
                _textView.HandleBytesPerLineChanged();
            }
        }

        private void HandleCopy(object sender, ExecutedRoutedEventArgs args)
        {
            if (_textView != null)
            {
                _textView.Copy();
            }
        }

        public ObservableCollection<byte> Bytes
        {
            get { return (ObservableCollection<byte>)GetValue(BytesProperty); }
            set { SetValue(BytesProperty, value); }
        }

        public bool ShowAddress
        {
            get { return (bool)GetValue(ShowAddressProperty); }
            set { SetValue(ShowAddressProperty, value); }
        }

        public bool ShowAscii
        {
            get { return (bool)GetValue(ShowAsciiProperty); }
            set { SetValue(ShowAsciiProperty, value); }
        }

        public FontFamily AddressFontFamily
        {
            get { return (FontFamily)GetValue(AddressFontFamilyProperty); }
            set { SetValue(AddressFontFamilyProperty, value); }
        }

        public FontFamily AsciiFontFamily
        {
            get { return (FontFamily)GetValue(AsciiFontFamilyProperty); }
            set { SetValue(AsciiFontFamilyProperty, value); }
        }

        public double AddressFontSize
        {
            get { return (double)GetValue(AddressFontSizeProperty); }
            set { SetValue(AddressFontSizeProperty, value); }
        }

        public double AsciiFontSize
        {
            get { return (double)GetValue(AsciiFontSizeProperty); }
            set { SetValue(AsciiFontSizeProperty, value); }
        }

        public Brush AddressForeground
        {
            get { return (Brush)GetValue(AddressForegroundProperty); }
            set { SetValue(AddressForegroundProperty, value); }
        }

        public Brush AsciiForeground
        {
            get { return (Brush)GetValue(AsciiForegroundProperty); }
            set { SetValue(AsciiForegroundProperty, value); }
        }

        public int BytesPerLine
        {
            get { return (int)GetValue(BytesPerLineProperty); }
            set { SetValue(BytesPerLineProperty, value); }
        }

        private static void BytesPropertyPropertyChangedCallback(DependencyObject source,
                                                                 DependencyPropertyChangedEventArgs args)
        {
            var hexEditControl = source as HexEditControl;
            if (hexEditControl == null)
            {
                return;
            }

            // A null collection is allowed here; HandleBytesPropertyChanged substitutes an empty
            // one.
            hexEditControl.HandleBytesPropertyChanged();
        }

        private static void AsciiForegroundPropertyChangedCallback(DependencyObject source,
                                                                   DependencyPropertyChangedEventArgs args)
        {
            var hexEditControl = source as HexEditControl;
            if (hexEditControl == null)
            {
                return;
            }

            // Each of these eight callbacks checks that the sender is a HexEditControl and then
            // takes the same refresh path, whichever property changed.
            hexEditControl.HandleInfoPropertiesChanged();
        }

        private static void AddressForegroundPropertyChangedCallback(DependencyObject source,
                                                                     DependencyPropertyChangedEventArgs args)
        {
            var hexEditControl = source as HexEditControl;
            if (hexEditControl == null)
            {
                return;
            }

            hexEditControl.HandleInfoPropertiesChanged();
        }

        private static void AsciiFontSizePropertyChangedCallback(DependencyObject source,
                                                                 DependencyPropertyChangedEventArgs args)
        {
            var hexEditControl = source as HexEditControl;
            if (hexEditControl == null)
            {
                return;
            }

            hexEditControl.HandleInfoPropertiesChanged();
        }

        private static void AddressFontSizePropertyChangedCallback(DependencyObject source,
                                                                   DependencyPropertyChangedEventArgs args)
        {
            var hexEditControl = source as HexEditControl;
            if (hexEditControl == null)
            {
                return;
            }

            hexEditControl.HandleInfoPropertiesChanged();
        }

        private static void AsciiFontFamilyPropertyPropertyChangedCallback(DependencyObject source,
                                                                           DependencyPropertyChangedEventArgs args)
        {
            var hexEditControl = source as HexEditControl;
            if (hexEditControl == null)
            {
                return;
            }

            hexEditControl.HandleInfoPropertiesChanged();
        }

        private static void AddressFontFamilyPropertyPropertyChangedCallback(DependencyObject source,
                                                                             DependencyPropertyChangedEventArgs args)
        {
            var hexEditControl = source as HexEditControl;
            if (hexEditControl == null)
            {
                return;
            }

            hexEditControl.HandleInfoPropertiesChanged();
        }

        private static void ShowAsciiPropertyPropertyChangedCallback(DependencyObject source,
                                                                     DependencyPropertyChangedEventArgs args)
        {
            var hexEditControl = source as HexEditControl;
            if (hexEditControl == null)
            {
                return;
            }

            hexEditControl.HandleInfoPropertiesChanged();
        }

        private static void ShowAddressPropertyPropertyChangedCallback(DependencyObject source,
                                                                       DependencyPropertyChangedEventArgs args)
        {
            var hexEditControl = source as HexEditControl;
            if (hexEditControl == null)
            {
                return;
            }

            hexEditControl.HandleInfoPropertiesChanged();
        }

        private void HandleInfoPropertiesChanged()
        {
            if (_textView != null)
            {
                _textView.UpdateInfoProperties();
            }
        }

        private void HandleBytesPropertyChanged()
        {
            // Example: setting Bytes to null gives InternalBytes a new empty collection. Bytes
            // itself stays null, so bytes typed in afterwards are not visible to whatever is bound
            // to Bytes.
            InternalBytes = Bytes;
            if (InternalBytes == null)
            {
                InternalBytes = new ObservableCollection<byte>();
            }

            if (_textView != null)
            {
                // Tells the view to reload from InternalBytes. This step is skipped while the view
                // does not exist yet; on creation, AttachToVisualTree calls HandleBytesChanged
                // itself.
                _textView.HandleBytesChanged();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Runs on every template application, so the view is moved into the new template's
            // host rather than rebuilt.
            AttachToVisualTree();
        }

        private void AttachToVisualTree()
        {
            // Detaches the old host first. Clearing its Content frees the view's AdornerDecorator
            // so it can become the content of the new host, and removing the handler stops a
            // discarded ScrollViewer from still triggering redraws.
            if (_contentHost != null)
            {
                _contentHost.Content = null;
                _contentHost.ScrollChanged -= HandleScrollChanged;
                _contentHost = null;
            }

            _contentHost = GetTemplateChild("PART_ContentHost") as ScrollViewer;

            if (_contentHost == null)
            {
                // With no matching part, the control stays without a view, and all forwarding
                // stays inactive until a later template provides one.
                return;
            }

            _contentHost.ScrollChanged += HandleScrollChanged;

            if (_textView == null)
            {
                // The font, flow direction and foreground are copied once here. Later changes to
                // them reach the view only through OnPropertyChanged, which sets them on the view
                // directly.
                _textView = new HexEditTextView(this)
                {
                    Background = new SolidColorBrush(Colors.Transparent),
                    FontFamily = FontFamily,
                    FontStyle = FontStyle,
                    FontWeight = FontWeight,
                    FontStretch = FontStretch,
                    FontSize = FontSize,
                    FlowDirection = FlowDirection,
                    Foreground = Foreground,
                    FocusVisualStyle = FocusVisualStyle,
                    Focusable = true,
                };

                // Display settings are loaded before the first HandleBytesChanged, so the first
                // layout of the bytes already uses them.
                _textView.UpdateInfoProperties();

                // The view is wrapped in an AdornerDecorator, which becomes its Parent. That
                // Parent is what the host displays, here and on every later template pass.
                var adorner = new AdornerDecorator();
                adorner.Child = _textView;
                _textView.HandleBytesChanged();
            }

            _contentHost.Content = _textView.Parent;
        }

        /// <summary>
        /// Exposes the current host, which may be null before a template has been applied.
        /// </summary>
        internal ScrollViewer ScrollViewer
        {
            get { return _contentHost; }
        }

        private void HandleScrollChanged(object sender, ScrollChangedEventArgs args)
        {
            if (_textView != null)
            {
                // Any change in scroll offset or extent forces the view to render again.
                _textView.InvalidateVisual();
            }
        }

        /// <summary>
        /// The caret is refreshed whenever this control gains keyboard focus.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            if (_textView != null)
            {
                _textView.UpdateCaret();
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (_textView != null)
            {
                // The view sees keys first. If it marks the event handled, the base handler is
                // skipped.
                _textView.ProcessPreviewKeyDown(e, IsReadOnly);
            }

            if (!e.Handled)
            {
                base.OnPreviewKeyDown(e);
            }
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            // In read-only mode, text input goes to the base class instead. Otherwise the view
            // takes the input and the base handler is not called, without e.Handled being set
            // here.
            if (_textView != null && !IsReadOnly)
            {
                _textView.ProcessTextInput(e);
                return;
            }
            base.OnTextInput(e);
        }

        /// <summary>
        /// Loss of keyboard focus is always forwarded; loss of logical focus below is forwarded
        /// only when the control is editable.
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

        public void UpdateByte(int byteIndex, byte value)
        {
            // Writes in place through the collection indexer, so an index outside 0..Count-1
            // throws. Unlike the plural methods, it does not call HandleBytesChanged on the view.
            InternalBytes[byteIndex] = value;
        }

        /// <summary>
        /// An index at or past Count appends instead of throwing. Example: with Count 4, an index
        /// of 10 adds the byte at position 4. A negative index still reaches Insert and throws.
        /// </summary>
        public void InsertByte(int byteIndex, byte value)
        {
            if (byteIndex < InternalBytes.Count)
            {
                InternalBytes.Insert(byteIndex, value);
                return;
            }
            
            InternalBytes.Add(value);
        }

        public void RemoveByte(int byteIndex)
        {
            // Does not notify the view; RemoveBytes does that once after its loop.
            InternalBytes.RemoveAt(byteIndex);
        }

        /// <summary>
        /// Removes at the same index count times, because each removal shifts the later bytes down.
        /// Example: [A,B,C,D] with RemoveBytes(1,2) removes B, then C, giving [A,D]. The finally
        /// block makes the view reload even if a removal throws partway through, for example when
        /// count exceeds the bytes left.
        /// </summary>
        public void RemoveBytes(int byteIndex, int count)
        {
            try
            {
                for (int i = 0; i < count; i++)
                {
                    RemoveByte(byteIndex);
                }
            }
            finally 
            {
                if (_textView != null)
                {
                    _textView.HandleBytesChanged();
                }
            }
        }

        /// <summary>
        /// Inserting at byteIndex+i keeps the bytes in the given order. Example: [A,D] with
        /// InsertBytes(1,{B,C}) puts B at 1 and C at 2, giving [A,B,C,D]. Past the end, each byte
        /// is appended in order. The view reloads once in finally, even on failure.
        /// </summary>
        public void InsertBytes(int byteIndex, byte[] bytes)
        {
            try
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    InsertByte(byteIndex + i, bytes[i]);
                }
            }
            finally
            {
                if (_textView != null)
                {
                    _textView.HandleBytesChanged();
                }
            }
        }

        /// <summary>
        /// Keeps the view in step with properties set on this control after the view was created.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);

            if (args.Property == FontFamilyProperty 
                || args.Property == FontStyleProperty
                || args.Property == FontWeightProperty 
                || args.Property == FontStretchProperty 
                || args.Property == FontSizeProperty
                || args.Property == FlowDirectionProperty
                || args.Property == ForegroundProperty)
            {
                if (_textView != null)
                {
                    // Writes a local value on the view, which replaces the copy made when the view
                    // was built.
                    _textView.SetValue(args.Property, args.NewValue);
                }
            }

            // Caret and selection appearance and read-only mode are not copied to the view;
            // changing any of them only asks the view to refresh its caret.
            if (args.Property == TextBoxBase.CaretBrushProperty ||
                args.Property == TextBoxBase.IsReadOnlyCaretVisibleProperty ||
                args.Property == TextBoxBase.IsReadOnlyProperty ||
                args.Property == TextBoxBase.SelectionBrushProperty ||
                args.Property == TextBoxBase.SelectionOpacityProperty)
            {
                if (_textView != null)
                {
                    _textView.UpdateCaret();
                }
            }
        }
    }
}
