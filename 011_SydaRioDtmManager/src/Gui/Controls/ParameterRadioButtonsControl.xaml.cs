/*
 * Holds the layout settings of a parameter row as dependency properties, so a parent view can
 * style or bind them: the sizes and margins of a label, a unit label, a status image and a list of
 * radio buttons. When a property with a change callback changes, its static callback copies the
 * new value onto one named child element that InitializeComponent created. RadioButtonsMargin and
 * ItemsMargin have no callback. They only hold their value for whatever reads them. Callbacks run
 * only when the effective value changes, so this code never pushes a registered default onto a
 * child.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SydaRio.DtmManager.Gui.Controls {
    public partial class ParameterRadioButtonsControl : UserControl {
        /// <summary>
        /// Minimum width copied to _itemsControl, with a default of 160 device-independent units.
        /// The callback runs only on a change, so the default does not reach the child by itself.
        /// The child keeps its own MinWidth until this property gets another value.
        /// </summary>
        public static readonly DependencyProperty RadioButtonsMinWidthProperty = DependencyProperty.Register("RadioButtonsMinWidth",
            typeof(double),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(160.0, OnRadioButtonsMinWidthChanged));
        /// <summary>
        /// Maximum width copied to _itemsControl. The 0 default stays on this control. A later
        /// value is forwarded, and so is a return to 0, which WPF treats as a hard limit of zero
        /// width.
        /// </summary>
        public static readonly DependencyProperty RadioButtonsMaxWidthProperty = DependencyProperty.Register("RadioButtonsMaxWidth",
            typeof(double),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(0.0, OnRadioButtonsMaxWidthChanged));
        /// <summary>
        /// Height copied to _itemsControl. NaN is WPF's automatic size, so setting NaN after a
        /// fixed height lets the list size itself to its content again.
        /// </summary>
        public static readonly DependencyProperty RadioButtonsHeightProperty = DependencyProperty.Register("RadioButtonsHeight",
            typeof(double),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(Double.NaN, OnRadioButtonsHeightChanged));
        /// <summary>
        /// The label limits here and the unit label limits below follow the same rule as the list
        /// widths. The 0 default stays on this control, and any changed value is copied to _label
        /// or _unitLabel.
        /// </summary>
        public static readonly DependencyProperty LabelMaxWidthProperty = DependencyProperty.Register("LabelMaxWidth",
            typeof(double),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(0.0, OnLabelMaxWidthChanged));
        public static readonly DependencyProperty LabelMinWidthProperty = DependencyProperty.Register("LabelMinWidth",
            typeof(double),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(0.0, OnLabelMinWidthChanged));
        /// <summary>
        /// Unit label width limits. They are copied to _unitLabel by the callbacks further down,
        /// and only when they change.
        /// </summary>
        public static readonly DependencyProperty UnitLabelMaxWidthProperty = DependencyProperty.Register("UnitLabelMaxWidth",
            typeof(double),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(0.0, OnUnitLabelMaxWidthChanged));
        public static readonly DependencyProperty UnitLabelMinWidthProperty = DependencyProperty.Register("UnitLabelMinWidth",
         typeof(double),
         typeof(ParameterRadioButtonsControl),
         new FrameworkPropertyMetadata(0.0, OnUnitLabelMinWidthChanged));
        /// <summary>
        /// Thickness(10.0) puts 10 units on all four sides of _label.
        /// </summary>
        public static readonly DependencyProperty LabelMarginProperty = DependencyProperty.Register("LabelMargin",
            typeof(Thickness),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(new Thickness(10.0), OnLabelMarginChanged));
        /// <summary>
        /// The arguments are left, top, right and bottom, so this is a 15-unit bottom margin only.
        /// No callback is registered, so nothing in this class copies it onto a child. It takes
        /// effect only where the property is read.
        /// </summary>
        public static readonly DependencyProperty RadioButtonsMarginProperty = DependencyProperty.Register("RadioButtonsMargin",
            typeof(Thickness),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(new Thickness(0, 0, 0, 15))); // force margin bottom of radio buton control instead of textblock
        /// <summary>
        /// Ten units on every side of _statusImage, forwarded only when the value changes.
        /// </summary>
        public static readonly DependencyProperty StatusImageMarginProperty = DependencyProperty.Register("StatusImageMargin",
            typeof(Thickness),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(new Thickness(10.0), OnStatusImageMarginChanged));
        public static readonly DependencyProperty UnitLabelMarginProperty = DependencyProperty.Register("UnitLabelMargin",
            typeof(Thickness),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(new Thickness(10.0), OnUnitLabelMarginChanged));
        /// <summary>
        /// Fixed 18-unit width for _statusImage. The NaN height below leaves the image height to
        /// layout.
        /// </summary>
        public static readonly DependencyProperty StatusImageWidthProperty = DependencyProperty.Register("StatusImageWidth",
            typeof(double),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(18.0, OnStatusImageWidthChanged));
        public static readonly DependencyProperty StatusImageHeightProperty = DependencyProperty.Register("StatusImageHeight",
            typeof(double),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(Double.NaN, OnStatusImageHeightChanged));
        /// <summary>
        /// Copied to _itemsControl.AlternationCount. Each generated item then gets an
        /// ItemsControl.AlternationIndex that counts from 0 up to the value minus one and starts
        /// over. With 3, items take 0, 1, 2, 0, 1, 2. With the default 1, every item gets index 0.
        /// </summary>
        public static readonly DependencyProperty RadioButtonsColumnsProperty = DependencyProperty.Register("RadioButtonsColumns",
            typeof(int),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(1, RadioButtonsColumnsChanged));
        /// <summary>
        /// Ten units at the top and on the right. Like RadioButtonsMargin, it has no callback, so
        /// it is not copied onto any child here.
        /// </summary>
        public static readonly DependencyProperty ItemsMarginProperty = DependencyProperty.Register("ItemsMargin",
            typeof(Thickness),
            typeof(ParameterRadioButtonsControl),
            new FrameworkPropertyMetadata(new Thickness(0, 10, 10, 0)));


        /// <summary>
        /// InitializeComponent builds the child elements and assigns the fields that the callbacks
        /// write to. A property set on a constructed control therefore finds those fields already
        /// in place.
        /// </summary>
        public ParameterRadioButtonsControl() {
            InitializeComponent();
        }
        /// <summary>
        /// These CLR wrappers only call GetValue and SetValue. XAML and bindings set the dependency
        /// property directly without going through them, so logic added to a setter would be
        /// skipped; the change callbacks are where such logic runs.
        /// </summary>
        public double RadioButtonsMinWidth {
            get { return (double)GetValue(RadioButtonsMinWidthProperty); }
            set { SetValue(RadioButtonsMinWidthProperty, value); }
        }
        public double RadioButtonsMaxWidth {
            get { return (double)GetValue(RadioButtonsMaxWidthProperty); }
            set { SetValue(RadioButtonsMaxWidthProperty, value); }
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
        public double RadioButtonsHeight {
            get { return (double)GetValue(RadioButtonsHeightProperty); }
            set { SetValue(RadioButtonsHeightProperty, value); }
        }
        /// <summary>
        /// Returns the stored margin. With no callback, setting it changes no child here.
        /// </summary>
        public Thickness RadioButtonsMargin {
            get { return (Thickness)GetValue(RadioButtonsMarginProperty); }
            set { SetValue(RadioButtonsMarginProperty, value); }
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
        /// <summary>
        /// Column count as an int. The registration above shows how it becomes alternation indices.
        /// </summary>
        public int RadioButtonsColumns {
            get { return (int)GetValue(RadioButtonsColumnsProperty); }
            set { SetValue(RadioButtonsColumnsProperty, value); }
        }
        public Thickness ItemsMargin {
            get { return (Thickness)GetValue(ItemsMarginProperty); }
            set { SetValue(ItemsMarginProperty, value); }
        }
        
        //------------------------------------------------------
        //
        //  Static property change methods
        //
        //------------------------------------------------------

        // radiobuttons minimal width has changed
        private static void OnRadioButtonsMinWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            // The as-cast yields null for any other sender, and the is-test guards the unboxing
            // cast. A mismatched call is ignored instead of throwing. Every callback below follows
            // the same pattern.
            var control = dependencyObject as ParameterRadioButtonsControl;
            if (control != null && args.NewValue is double)
                control._itemsControl.MinWidth = (double)args.NewValue;
        }
        // radiobuttons maximum width has changed
        private static void OnRadioButtonsMaxWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            // A value of 0 set after a non-zero width is forwarded as is, and the list then gets a
            // zero maximum width.
            var control = dependencyObject as ParameterRadioButtonsControl;
            if (control != null && args.NewValue is double)
                control._itemsControl.MaxWidth = (double)args.NewValue;
        }
        // Label minimal width has changed
        private static void OnLabelMinWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterRadioButtonsControl;
            // Copies the label minimum width onto _label only when the value differs from the
            // previous one.
            if (control != null && args.NewValue is double)
                control._label.MinWidth = (double)args.NewValue;
        }
        // Label maximum width has changed
        private static void OnLabelMaxWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterRadioButtonsControl;
            if (control != null && args.NewValue is double)
                control._label.MaxWidth = (double)args.NewValue;
        }
        // Unit label minimal width has changed
        private static void OnUnitLabelMinWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterRadioButtonsControl;
            if (control != null && args.NewValue is double)
                control._unitLabel.MinWidth = (double)args.NewValue;
        }
        // Unit label maximum width has changed
        private static void OnUnitLabelMaxWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterRadioButtonsControl;
            // Unit label maximum width reaches _unitLabel here. A 0 set later collapses it in the
            // same way as the list.
            if (control != null && args.NewValue is double)
                control._unitLabel.MaxWidth = (double)args.NewValue;
        }

        // RadioButton height has changed
        private static void OnRadioButtonsHeightChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            // NaN passes the is-double test, so a return to automatic height is forwarded too.
            var control = dependencyObject as ParameterRadioButtonsControl;
            if (control != null && args.NewValue is double)
                control._itemsControl.Height = (double)args.NewValue;
        }
        // Label margin has changed
        private static void OnLabelMarginChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterRadioButtonsControl;
            // Thickness is a struct, so _label receives its own copy. Later edits to the child's
            // Margin do not flow back into LabelMargin.
            if (control != null && args.NewValue is Thickness)
                control._label.Margin = (Thickness)args.NewValue;
        }
        // Status image margin has changed
        private static void OnStatusImageMarginChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterRadioButtonsControl;
            // Copies the margin onto _statusImage. The same copy rule as the label margin applies.
            if (control != null && args.NewValue is Thickness)
                control._statusImage.Margin = (Thickness)args.NewValue;
        }
        // Unitlabel margin has changed
        private static void OnUnitLabelMarginChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterRadioButtonsControl;
            if (control != null && args.NewValue is Thickness)
                control._unitLabel.Margin = (Thickness)args.NewValue;
        }
        // Status image width has changed
        private static void OnStatusImageWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterRadioButtonsControl;
            // Copies the width onto _statusImage. A NaN width would switch the image to automatic
            // width.
            if (control != null && args.NewValue is double)
                control._statusImage.Width = (double)args.NewValue;
        }
        // Status image height has changed
        private static void OnStatusImageHeightChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterRadioButtonsControl;
            // Copies the height onto _statusImage. The NaN default leaves the height automatic
            // until the property is set.
            if (control != null && args.NewValue is double)
                control._statusImage.Height = (double)args.NewValue;
        }

        // Radiobuttons column count has changed
        private static void RadioButtonsColumnsChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args) {
            var control = dependencyObject as ParameterRadioButtonsControl;
            // The value goes straight to AlternationCount, with no range check here.
            if (control != null && args.NewValue is int)
                control._itemsControl.AlternationCount = (int)args.NewValue;
        }        
    }
}
