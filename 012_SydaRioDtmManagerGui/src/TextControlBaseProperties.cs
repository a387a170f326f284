using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace SydaRio.DtmManager.Gui
{
    /// <summary>
    /// Provider textbox similar properties
    /// </summary>
    public abstract class TextControlBaseProperties : Control
    {
        #region Internal Instanciation

        /// <summary>
        /// Internal instanciation
        /// </summary>
        internal TextControlBaseProperties()
        { }
        #endregion Internal Instanciation

        #region Dependency Property

        /// <summary>
        /// Static for metadata setting, callback related, etc...
        /// </summary>
        static TextControlBaseProperties()
        {
            // Sets the IsReadOnlyDependency property with a custom PropertyChangedCallback
            TextBoxBase.IsReadOnlyProperty.AddOwner(typeof(TextControlBaseProperties), new FrameworkPropertyMetadata(new PropertyChangedCallback(IsReadOnlyChangedCallback)));

            // IsReadOnlyCaretVisibleProperty - Dependency property that controls whether the caret is still visible when TextBoxBase is read-only.
            TextBoxBase.IsReadOnlyCaretVisibleProperty.AddOwner(typeof(TextControlBaseProperties), new FrameworkPropertyMetadata(new PropertyChangedCallback(IsReadOnlyCaretVisibleCallback)));

            // CaretBrushProperty - Dependency property that controls the caret color.
            TextBoxBase.CaretBrushProperty.AddOwner(typeof(TextControlBaseProperties), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(CaretBrushChangedCallback)));

            // SelectionBrushProperty - Color used for all text selection.
            TextBoxBase.SelectionBrushProperty.AddOwner(typeof(TextControlBaseProperties), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(SelectionBrushChangedCallback)));

            // SelectionOpacityProperty - Opacity for selection
            TextBoxBase.SelectionOpacityProperty.AddOwner(typeof(TextControlBaseProperties), new FrameworkPropertyMetadata(new PropertyChangedCallback(SelectionOpacityChangedCallback)));
        }

        /// <summary>
        /// Gets or sets a value indicating whether text in text editing control can be changed.
        /// </summary>
        public bool IsReadOnly
        {
            // The value is kept under TextBoxBase.IsReadOnlyProperty, which the static constructor
            // adds this type as owner of. Styles, triggers and bindings written against that
            // TextBoxBase property therefore reach this control as well.
            get { return (bool)GetValue(TextBoxBase.IsReadOnlyProperty); }
            // Setting the value runs IsReadOnlyChangedCallback through metadata registered for
            // this type only. TextBoxBase instances keep their own metadata.
            set { SetValue(TextBoxBase.IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a read-only editing control has a visible caret.
        /// </summary>
        public bool IsReadOnlyCaretVisible
        {
            // This shares the TextBoxBase key too, so a setter written for a text box can switch
            // on a visible caret in read-only mode here.
            get { return (bool)GetValue(TextBoxBase.IsReadOnlyCaretVisibleProperty); }
            // A change reaches HandleIsReadOnlyCaretVisibleChanged only through the static
            // callback, and only on an IpEditControl.
            set { SetValue(TextBoxBase.IsReadOnlyCaretVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush used to render the caret.
        /// </summary>
        public Brush CaretBrush
        {
            // Null is the default registered here. CaretAdorner.Update, when handed a null caret
            // brush, derives one from the background instead.
            get { return (Brush)GetValue(TextBoxBase.CaretBrushProperty); }
            set { SetValue(TextBoxBase.CaretBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush used to draw text selection. This is a dependency property.
        /// </summary>
        public Brush SelectionBrush
        {
            // Null is the default here too. CaretAdorner.Update falls back to the system highlight
            // colour when given a null selection brush.
            get { return (Brush)GetValue(TextBoxBase.SelectionBrushProperty); }
            set { SetValue(TextBoxBase.SelectionBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets the opacity of the selection.
        /// </summary>
        public double SelectionOpacity
        {
            // CaretAdorner.Update applies this value as the Opacity of a cloned selection brush,
            // so the brush that was set here is left unchanged.
            get { return (double)GetValue(TextBoxBase.SelectionOpacityProperty); }
            set { SetValue(TextBoxBase.SelectionOpacityProperty, value); }
        }

        /// <summary>
        /// Handles a change to the IsReadOnly property on the specified source
        /// object.
        /// </summary>
        /// <param name="source">Dependency object the property was set on.</param>
        /// <param name="args">Arguments for the event.</param>
        private static void IsReadOnlyChangedCallback(DependencyObject source
            , DependencyPropertyChangedEventArgs args)
        {
            // Ensure the source object is an IpEditControl
            Controls.IpEditControl SourceControl = source as Controls.IpEditControl;

            // Validate the source control is the expected type
            if (SourceControl == null)
            {
                // Not the expected control type, exit
                return;
            }

            // Only IpEditControl instances are notified. Any other subclass of this base never has
            // its Handle* override called, because the cast above fails and the callback returns
            // early.
            SourceControl.HandleIsReadOnlyChanged();
        }

        /// <summary>
        /// Handles a change to the IsReadOnlyCaretVisible property on the specified source
        /// object.
        /// </summary>
        /// <param name="source">Dependency object the property was set on.</param>
        /// <param name="args">Arguments for the event.</param>
        private static void IsReadOnlyCaretVisibleCallback(DependencyObject source
            , DependencyPropertyChangedEventArgs args)
        {
            // Ensure the source object is an IpEditControl
            Controls.IpEditControl SourceControl = source as Controls.IpEditControl;

            // Validate the source control is the expected type
            if (SourceControl == null)
            {
                // Not the expected control type, exit
                return;
            }
            // Same rule as for IsReadOnly: the notification reaches an IpEditControl and nothing
            // else.
            SourceControl.HandleIsReadOnlyCaretVisibleChanged();
        }

        /// <summary>
        /// Handles a change to the CaretBrush property on the specified source
        /// object.
        /// </summary>
        /// <param name="source">Dependency object the property was set on.</param>
        /// <param name="args">Arguments for the event.</param>
        private static void CaretBrushChangedCallback(DependencyObject source
            , DependencyPropertyChangedEventArgs args)
        {
            // Ensure the source object is an IpEditControl
            Controls.IpEditControl SourceControl = source as Controls.IpEditControl;

            // Validate the source control is the expected type
            if (SourceControl == null)
            {
                // Not the expected control type, exit
                return;
            }
            // Only an IpEditControl learns of a new caret brush; other subclasses keep whatever
            // they drew before.
            SourceControl.HandleCaretBrushChanged();
        }

        /// <summary>
        /// Handles a change to the SelectionBrush property on the specified source
        /// object.
        /// </summary>
        /// <param name="source">Dependency object the property was set on.</param>
        /// <param name="args">Arguments for the event.</param>
        private static void SelectionBrushChangedCallback(DependencyObject source
            , DependencyPropertyChangedEventArgs args)
        {
            // Ensure the source object is an IpEditControl
            Controls.IpEditControl SourceControl = source as Controls.IpEditControl;

            // Validate the source control is the expected type
            if (SourceControl == null)
            {
                // Not the expected control type, exit
                return;
            }
            // Forwarded only to an IpEditControl, like the other four callbacks.
            SourceControl.HandleSelectionBrushChanged();
        }

        /// <summary>
        /// Handles a change to the SelectionOpacity property on the specified source
        /// object.
        /// </summary>
        /// <param name="source">Dependency object the property was set on.</param>
        /// <param name="args">Arguments for the event.</param>
        private static void SelectionOpacityChangedCallback(DependencyObject source
            , DependencyPropertyChangedEventArgs args)
        {
            // Ensure the source object is an IpEditControl
            Controls.IpEditControl SourceControl = source as Controls.IpEditControl;

            // Validate the source control is the expected type
            if (SourceControl == null)
            {
                // Not the expected control type, exit
                return;
            }
            // Forwarded only to an IpEditControl; the opacity itself is read later from the
            // property.
            SourceControl.HandleSelectionOpacityChanged();
        }

        /// <summary>
        /// Handles a change to the IsReadOnly property.
        /// </summary>
        protected virtual void HandleIsReadOnlyChanged()
        {
        }

        /// <summary>
        /// Handles a change to the IsReadOnlyCaretVisible property.
        /// </summary>
        protected virtual void HandleIsReadOnlyCaretVisibleChanged()
        {
        }

        /// <summary>
        /// Handles a change to the CaretBrush property.
        /// </summary>
        protected virtual void HandleCaretBrushChanged()
        {
        }

        /// <summary>
        /// Handles a change to the SelectionBrush property.
        /// </summary>
        protected virtual void HandleSelectionBrushChanged()
        {
        }

        /// <summary>
        /// Handles a change to the SelectionOpacity property.
        /// </summary>
        protected virtual void HandleSelectionOpacityChanged()
        {
        }
        #endregion Dependency Property
    }
}
