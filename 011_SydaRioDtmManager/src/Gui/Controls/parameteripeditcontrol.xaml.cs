/*
 * Holds the layout settings of a parameter row built around a text box as dependency properties:
 * the widths, height and margins of the text box, a label, a unit label and a status image. Each
 * property registered here has a static change callback. That callback copies the new value onto
 * one named child field created by InitializeComponent, so setting a property resizes or moves
 * that child. Callbacks run only when the effective value changes, so this code never pushes a
 * registered default onto a child. The children keep their own values until a property is set to
 * something else.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SydaRio.DtmManager.Gui.Controls {
    public partial class ParameterIpEditControl : UserControl {
        /// <summary>
        /// Minimum width copied to _textBox, with a default of 160 units. The callback does not
        /// fire for the default, so the text box keeps its own MinWidth until this property
        /// changes.
        /// </summary>
        public static readonly DependencyProperty TextBoxMinWidthProperty = DependencyProperty.Register("TextBoxMinWidth",
            typeof(double),
            typeof(ParameterIpEditControl),
            new FrameworkPropertyMetadata(160.0, OnTextBoxMinWidthChanged));
        /// <summary>
        /// Maximum width copied to _textBox. The 0 default stays on this control. A later return to
        /// 0 is forwarded, and WPF treats it as a limit of zero width.
        /// </summary>
        public static readonly DependencyProperty TextBoxMaxWidthProperty = DependencyProperty.Register("TextBoxMaxWidth",
            typeof(double),
            typeof(ParameterIpEditControl),
            new FrameworkPropertyMetadata(0.0, OnTextBoxMaxWidthChanged));
        /// <summary>
        /// Height copied to _textBox. NaN is WPF's automatic size, so the text box follows its
        /// content unless a fixed height is set.
        /// </summary>
        public static readonly DependencyProperty TextBoxHeightProperty = DependencyProperty.Register("TextBoxHeight",
            typeof(double),
            typeof(ParameterIpEditControl),
            new FrameworkPropertyMetadata(Double.NaN, OnTextBoxHeightChanged));
        /// <summary>
        /// Label width limits go to _label and unit label limits to _unitLabel, under the same
        /// 0-default rule as the text box maximum width.
        /// </summary>
        public static readonly DependencyProperty LabelMaxWidthProperty = DependencyProperty.Register("LabelMaxWidth",
            typeof(double),
            typeof(ParameterIpEditControl),
            new FrameworkPropertyMetadata(0.0, OnLabelMaxWidthChanged));
        public static readonly DependencyProperty LabelMinWidthProperty = DependencyProperty.Register("LabelMinWidth",
            typeof(double),
            typeof(ParameterIpEditControl),
            new FrameworkPropertyMetadata(0.0, OnLabelMinWidthChanged));
        public static readonly DependencyProperty UnitLabelMaxWidthProperty = DependencyProperty.Register("UnitLabelMaxWidth",
            typeof(double),
            typeof(ParameterIpEditControl),
            new FrameworkPropertyMetadata(0.0, OnUnitLabelMaxWidthChanged));
        public static readonly DependencyProperty UnitLabelMinWidthProperty = DependencyProperty.Register("UnitLabelMinWidth",
         typeof(double),
         typeof(ParameterIpEditControl),
         new FrameworkPropertyMetadata(0.0, OnUnitLabelMinWidthChanged));
        /// <summary>
        /// Thickness(10.0) puts 10 units on all four sides of _label.
        /// </summary>
        public static readonly DependencyProperty LabelMarginProperty = DependencyProperty.Register("LabelMargin",
            typeof(Thickness),
            typeof(ParameterIpEditControl),
            new FrameworkPropertyMetadata(new Thickness(10.0), OnLabelMarginChanged));
        /// <summary>
        /// Ten units on every side of _textBox. Unlike RadioButtonsMargin in
        /// ParameterRadioButtonsControl, this margin has a callback and so reaches its child.
        /// </summary>
        public static readonly DependencyProperty TextBoxMarginProperty = DependencyProperty.Register("TextBoxMargin",
            typeof(Thickness),
            typeof(ParameterIpEditControl),
            new FrameworkPropertyMetadata(new Thickness(10.0), OnTextBoxMarginChanged));
        /// <summary>
        /// Status image margin and unit label margin both default to 10 units all round. They are
        /// forwarded to their children only on change.
        /// </summary>
        public static readonly DependencyProperty StatusImageMarginProperty = DependencyProperty.Register("StatusImageMargin",
            typeof(Thickness),
            typeof(ParameterIpEditControl),
            new FrameworkPropertyMetadata(new Thickness(10.0), OnStatusImageMarginChanged));
        public static readonly DependencyProperty UnitLabelMarginProperty = DependencyProperty.Register("UnitLabelMargin",
            typeof(Thickness),
            typeof(ParameterIpEditControl),
            new FrameworkPropertyMetadata(new Thickness(10.0), OnUnitLabelMarginChanged));
        /// <summary>
        /// Fixed 18-unit width for _statusImage. The NaN height below leaves the image height to
        /// layout.
        /// </summary>
        public static readonly DependencyProperty StatusImageWidthProperty = DependencyProperty.Register("StatusImageWidth",
            typeof(double),
            typeof(ParameterIpEditControl),
            new FrameworkPropertyMetadata(18.0, OnStatusImageWidthChanged));
        public static readonly DependencyProperty StatusImageHeightProperty = DependencyProperty.Register("StatusImageHeight",
            typeof(double),
            typeof(ParameterIpEditControl),
            new FrameworkPropertyMetadata(Double.NaN, OnStatusImageHeightChanged));
        /// <summary>
        /// InitializeComponent assigns _textBox, _label, _unitLabel and _statusImage before any
        /// property can be set on the new instance. That is why the callbacks can write to them
        /// without null checks.
        /// </summary>
        public ParameterIpEditControl() {
            InitializeComponent();
        }
        /// <summary>
        /// Thin wrappers over GetValue and SetValue. Bindings and XAML bypass them, so behaviour
        /// tied to a change belongs in the callbacks, not here.
        /// </summary>
        public double TextBoxMinWidth {
            get { return (double)GetValue(TextBoxMinWidthProperty); }
            set { SetValue(TextBoxMinWidthProperty, value); }
        }
        public double TextBoxMaxWidth {
            get { return (double)GetValue(TextBoxMaxWidthProperty); }
            set { SetValue(TextBoxMaxWidthProperty, value); }
        }
        public double LabelMinWidth {
            get { return (double)GetValue(LabelMinWidthProperty); }
            set { SetValue(LabelMinWidthProperty, value); }
        }
        public double LabelMaxWidth {
            get { return (double)GetValue(LabelMaxWidthProperty); }
            set { SetValue(LabelMaxWidthProperty, value); }
        }
        public double UnitLabelMinWidth {
            get { return (double)GetValue(UnitLabelMinWidthProperty); }
            set { SetValue(UnitLabelMinWidthProperty, value); }
        }
        public double UnitLabelMaxWidth {
            get { return (double)GetValue(UnitLabelMaxWidthProperty); }
            set { SetValue(UnitLabelMaxWidthProperty, value); }
        }
        /// <summary>
        /// Reads or writes the text box height. NaN means automatic sizing.
        /// </summary>
        public double TextBoxHeight {
            get { return (double)GetValue(TextBoxHeightProperty); }
            set { SetValue(TextBoxHeightProperty, value); }
        }
        /// <summary>
        /// A Thickness read here is a copy. Changing one of its sides on the copy does nothing
        /// until it is assigned back through the setter.
        /// </summary>
        public Thickness TextBoxMargin {
            get { return (Thickness)GetValue(TextBoxMarginProperty); }
            set { SetValue(TextBoxMarginProperty, value); }
        }
        public Thickness LabelMargin {
            get { return (Thickness)GetValue(LabelMarginProperty); }
            set { SetValue(LabelMarginProperty, value); }
        }
        public Thickness StatusImageMargin {
            get { return (Thickness)GetValue(StatusImageMarginProperty); }
            set { SetValue(StatusImageMarginProperty, value); }
        }
        public Thickness UnitLabelMargin {
            get { return (Thickness)GetValue(UnitLabelMarginProperty); }
            set { SetValue(UnitLabelMarginProperty, value); }
        }
        public double StatusImageWidth {
            get { return (double)GetValue(StatusImageWidthProperty); }
            set { SetValue(StatusImageWidthProperty, value); }
        }
        public double StatusImageHeight {
            get { return (double)GetValue(StatusImageHeightProperty); }
            set { SetValue(StatusImageHeightProperty, value); }
        }
        //------------------------------------------------------
        //
        //  Static property change methods
        //
        //------------------------------------------------------

        // textBoxControl minimal width has changed
        private static void OnTextBoxMinWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            // The as-cast and the is-test make the callback ignore a foreign sender or value type
            // instead of throwing. Every callback below repeats this guard.
            var control = dependencyObject as ParameterIpEditControl;
            if (control != null && args.NewValue is double)
                control._textBox.MinWidth = (double)args.NewValue;
        }
        // textBoxControl maximum width has changed
        private static void OnTextBoxMaxWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterIpEditControl;
            // A 0 set after a non-zero width is copied as is, and the text box then gets a zero
            // maximum width.
            if (control != null && args.NewValue is double)
                control._textBox.MaxWidth = (double)args.NewValue;
        }
        // Label minimal width has changed
        private static void OnLabelMinWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterIpEditControl;
            // Copies the label minimum width onto _label, only when it changes.
            if (control != null && args.NewValue is double)
                control._label.MinWidth = (double)args.NewValue;
        }
        // Label maximum width has changed
        private static void OnLabelMaxWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterIpEditControl;
            if (control != null && args.NewValue is double)
                control._label.MaxWidth = (double)args.NewValue;
        }
        // Unit label minimal width has changed
        private static void OnUnitLabelMinWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterIpEditControl;
            if (control != null && args.NewValue is double)
                control._unitLabel.MinWidth = (double)args.NewValue;
        }
        // Unit label maximum width has changed
        private static void OnUnitLabelMaxWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterIpEditControl;
            // Unit label maximum width reaches _unitLabel under the same zero-width rule as the
            // text box.
            if (control != null && args.NewValue is double)
                control._unitLabel.MaxWidth = (double)args.NewValue;
        }

        // Textbox height has changed
        private static void OnTextBoxHeightChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterIpEditControl;
            // NaN passes the is-double test, so setting NaN returns the text box to automatic
            // height.
            if (control != null && args.NewValue is double)
                control._textBox.Height = (double)args.NewValue;
        }
        // Textbox margin has changed
        private static void OnTextBoxMarginChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterIpEditControl;
            // Thickness is a struct, so _textBox gets its own copy of the margin. Later edits on
            // the child do not flow back into TextBoxMargin.
            if (control != null && args.NewValue is Thickness)
                control._textBox.Margin = (Thickness)args.NewValue;
        }
        // Label margin has changed
        private static void OnLabelMarginChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterIpEditControl;
            // Copies the label margin onto _label by value.
            if (control != null && args.NewValue is Thickness)
                control._label.Margin = (Thickness)args.NewValue;
        }
        // Status image margin has changed
        private static void OnStatusImageMarginChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterIpEditControl;
            // Copies the status image margin onto _statusImage by value.
            if (control != null && args.NewValue is Thickness)
                control._statusImage.Margin = (Thickness)args.NewValue;
        }
        // Unitlabel margin has changed
        private static void OnUnitLabelMarginChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterIpEditControl;
            if (control != null && args.NewValue is Thickness)
                control._unitLabel.Margin = (Thickness)args.NewValue;
        }
        // Status image width has changed
        private static void OnStatusImageWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterIpEditControl;
            // Copies the width onto _statusImage. NaN here would let the image take its automatic
            // width.
            if (control != null && args.NewValue is double)
                control._statusImage.Width = (double)args.NewValue;
        }
        // Status image height has changed
        private static void OnStatusImageHeightChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterIpEditControl;
            // Copies the height onto _statusImage. The NaN default leaves it automatic until a
            // fixed height is set.
            if (control != null && args.NewValue is double)
                control._statusImage.Height = (double)args.NewValue;
        }
    }
}
