/*
 * Defines three WPF controls that have no visuals of their own: a combo-box editor, a text-box
 * editor and a radio-button group editor, each with width, height and margin settings for a label,
 * a unit label, a status image and its main input part. Each class registers its dependency
 * properties once in a static constructor, wraps them in CLR properties and points its default
 * style key at its own type, so its look comes from a style keyed by that type that reads these
 * values. No instance fields or methods exist, and every value lives in the dependency property
 * system, where XAML attributes, bindings and style setters can set it under normal WPF
 * precedence. The radio-button control adds a column count and a per-item margin.
 */
using System.Windows;
using System.Windows.Controls;

using System.Windows.Controls.Primitives;

namespace SydaRio.DtmManager.Gui.Controls
{
    /// <summary>
    /// ParameterComboBoxControl
    /// </summary>
    public class ParameterComboBoxControl : Control
    {
        /// <summary>
        /// These identifiers are readonly but assigned in the static constructor rather than at
        /// their declarations, so each one is null until that constructor has run. The CLR runs it
        /// before the first instance is created or any static member is used.
        /// </summary>
        public static readonly DependencyProperty ComboBoxMinWidthProperty;
        public static readonly DependencyProperty ComboBoxMaxWidthProperty;
        public static readonly DependencyProperty ComboBoxHeightProperty;
        public static readonly DependencyProperty LabelMaxWidthProperty;
        public static readonly DependencyProperty LabelMinWidthProperty;
        public static readonly DependencyProperty UnitLabelMaxWidthProperty;
        public static readonly DependencyProperty UnitLabelMinWidthProperty;
        public static readonly DependencyProperty LabelMarginProperty;
        public static readonly DependencyProperty ComboBoxMarginProperty;
        public static readonly DependencyProperty StatusImageMarginProperty;
        public static readonly DependencyProperty UnitLabelMarginProperty;
        public static readonly DependencyProperty StatusImageWidthProperty;
        public static readonly DependencyProperty StatusImageHeightProperty;

        /// <summary>
        /// ParameterComboBoxControl 寄存器属性控制器构造方法。
        /// </summary>
        static ParameterComboBoxControl()
        {
            // Every default passed to FrameworkPropertyMetadata must be exactly the registered
            // type, so this one is written as 160.0d; an int literal such as 160 would make
            // Register throw an ArgumentException when the type initializes. The registered name
            // must equal the CLR wrapper's name for XAML attribute syntax to find it.
            ParameterComboBoxControl.ComboBoxMinWidthProperty =
                DependencyProperty.Register("ComboBoxMinWidth", typeof(double), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(160.0d));

            // double.MaxValue works as "no upper limit", in the same way as the PositiveInfinity
            // that FrameworkElement.MaxWidth uses by default. No ValidateValueCallback is given,
            // so any double, including negative values, is stored as set.
            ParameterComboBoxControl.ComboBoxMaxWidthProperty =
                DependencyProperty.Register("ComboBoxMaxWidth", typeof(double), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(double.MaxValue));

            // NaN as a default means "not set". If the template binds this to a FrameworkElement
            // Height, NaN gives automatic sizing from content.
            ParameterComboBoxControl.ComboBoxHeightProperty =
                DependencyProperty.Register("ComboBoxHeight", typeof(double), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(double.NaN));

            // Label minimum and maximum default to 0 and double.MaxValue, so the label width is
            // unconstrained until a style or caller narrows it. Nothing checks that the minimum
            // stays below the maximum.
            ParameterComboBoxControl.LabelMaxWidthProperty =
                DependencyProperty.Register("LabelMaxWidth", typeof(double), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(double.MaxValue));

            ParameterComboBoxControl.LabelMinWidthProperty =
                DependencyProperty.Register("LabelMinWidth", typeof(double), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(0.0d));

            ParameterComboBoxControl.UnitLabelMaxWidthProperty =
                DependencyProperty.Register("UnitLabelMaxWidth", typeof(double), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(double.MaxValue));

            ParameterComboBoxControl.UnitLabelMinWidthProperty =
                DependencyProperty.Register("UnitLabelMinWidth", typeof(double), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(0.0d));

            // Thickness(10.0d) puts 10 device-independent units on all four sides. Thickness is a
            // struct, so every instance that uses the default shares the same value with no
            // aliasing.
            ParameterComboBoxControl.LabelMarginProperty =
                DependencyProperty.Register("LabelMargin", typeof(Thickness), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(new Thickness(10.0d)));

            ParameterComboBoxControl.ComboBoxMarginProperty =
                DependencyProperty.Register("ComboBoxMargin", typeof(Thickness), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(new Thickness(10.0d)));

            ParameterComboBoxControl.StatusImageMarginProperty =
                DependencyProperty.Register("StatusImageMargin", typeof(Thickness), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(new Thickness(10.0d)));

            ParameterComboBoxControl.UnitLabelMarginProperty =
                DependencyProperty.Register("UnitLabelMargin", typeof(Thickness), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(new Thickness(10.0d)));

            ParameterComboBoxControl.StatusImageWidthProperty =
                DependencyProperty.Register("StatusImageWidth", typeof(double), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(18.0d));

            ParameterComboBoxControl.StatusImageHeightProperty =
                DependencyProperty.Register("StatusImageHeight", typeof(double), typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(double.NaN));

            // Overriding DefaultStyleKey makes WPF look up the implicit style keyed by
            // ParameterComboBoxControl instead of the inherited Control style. Without a matching
            // style that sets a Template, an instance renders nothing. This call must come after
            // the registrations above, because a template may TemplateBind to those properties.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ParameterComboBoxControl), new FrameworkPropertyMetadata(typeof(ParameterComboBoxControl)));
        }

        /// <summary>
        /// The CLR wrappers only forward to GetValue and SetValue. XAML and bindings call those
        /// directly and skip the wrapper, so any logic added to a setter would not run for values
        /// set in markup. Use a PropertyChangedCallback in the metadata instead.
        /// </summary>
        public double ComboBoxMinWidth
        {
            get { return (double)GetValue(ComboBoxMinWidthProperty); }
            set { SetValue(ComboBoxMinWidthProperty, value); }
        }

        public double ComboBoxMaxWidth
        {
            get { return (double)GetValue(ComboBoxMaxWidthProperty); }
            set { SetValue(ComboBoxMaxWidthProperty, value); }
        }

        public double LabelMinWidth
        {
            get { return (double)GetValue(LabelMinWidthProperty); }
            set { SetValue(LabelMinWidthProperty, value); }
        }

        public double LabelMaxWidth
        {
            get { return (double)GetValue(LabelMaxWidthProperty); }
            set { SetValue(LabelMaxWidthProperty, value); }
        }

        public double UnitLabelMinWidth
        {
            get { return (double)GetValue(UnitLabelMinWidthProperty); }
            set { SetValue(UnitLabelMinWidthProperty, value); }
        }

        public double UnitLabelMaxWidth
        {
            get { return (double)GetValue(UnitLabelMaxWidthProperty); }
            set { SetValue(UnitLabelMaxWidthProperty, value); }
        }

        /// <summary>
        /// The unboxing cast is safe because the property was registered as double with a double
        /// default. A value of another type can't be stored, since SetValue rejects it.
        /// </summary>
        public double ComboBoxHeight
        {
            get { return (double)GetValue(ComboBoxHeightProperty); }
            set { SetValue(ComboBoxHeightProperty, value); }
        }

        /// <summary>
        /// Thickness values are unboxed as copies. Changing a field of the returned struct does not
        /// change the stored value, so assign a new Thickness instead.
        /// </summary>
        public Thickness ComboBoxMargin
        {
            get { return (Thickness)GetValue(ComboBoxMarginProperty); }
            set { SetValue(ComboBoxMarginProperty, value); }
        }

        public Thickness LabelMargin
        {
            get { return (Thickness)GetValue(LabelMarginProperty); }
            set { SetValue(LabelMarginProperty, value); }
        }

        public Thickness StatusImageMargin
        {
            get { return (Thickness)GetValue(StatusImageMarginProperty); }
            set { SetValue(StatusImageMarginProperty, value); }
        }

        public Thickness UnitLabelMargin
        {
            get { return (Thickness)GetValue(UnitLabelMarginProperty); }
            set { SetValue(UnitLabelMarginProperty, value); }
        }

        /// <summary>
        /// With the default of 18, the status image keeps a constant width, while its NaN height
        /// default lets it size to its row.
        /// </summary>
        public double StatusImageWidth
        {
            get { return (double)GetValue(StatusImageWidthProperty); }
            set { SetValue(StatusImageWidthProperty, value); }
        }

        /// <summary>
        /// The getter returns NaN when no value is set, so code that reads it must use double.IsNaN
        /// rather than comparing with ==, because NaN == NaN is false.
        /// </summary>
        public double StatusImageHeight
        {
            get { return (double)GetValue(StatusImageHeightProperty); }
            set { SetValue(StatusImageHeightProperty, value); }
        }

    }

    /// <summary>
    /// ParameterIpEditControl
    /// </summary>
    public class ParameterIpEditControl : Control
    {
        /// <summary>
        /// This class uses the same field layout as ParameterComboBoxControl, with TextBox in place
        /// of ComboBox. Names such as LabelMargin can be registered again here because dependency
        /// property names only need to be unique per owner type.
        /// </summary>
        public static readonly DependencyProperty TextBoxMinWidthProperty;
        public static readonly DependencyProperty TextBoxMaxWidthProperty;
        public static readonly DependencyProperty TextBoxHeightProperty;
        public static readonly DependencyProperty LabelMaxWidthProperty;
        public static readonly DependencyProperty LabelMinWidthProperty;
        public static readonly DependencyProperty UnitLabelMaxWidthProperty;
        public static readonly DependencyProperty UnitLabelMinWidthProperty;
        public static readonly DependencyProperty LabelMarginProperty;
        public static readonly DependencyProperty TextBoxMarginProperty;
        public static readonly DependencyProperty StatusImageMarginProperty;
        public static readonly DependencyProperty UnitLabelMarginProperty;
        public static readonly DependencyProperty StatusImageWidthProperty;
        public static readonly DependencyProperty StatusImageHeightProperty;

        /// <summary>
        /// ParameterIpEditControl 寄存器属性控制器构造方法。
        /// </summary>
        static ParameterIpEditControl()
        {
            // The text box keeps the same 160.0d minimum width and MaxValue maximum as the combo
            // box. The two controls line up in a form only while these defaults stay the same.
            ParameterIpEditControl.TextBoxMinWidthProperty =
                DependencyProperty.Register("TextBoxMinWidth", typeof(double), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(160.0d));

            ParameterIpEditControl.TextBoxMaxWidthProperty =
                DependencyProperty.Register("TextBoxMaxWidth", typeof(double), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(double.MaxValue));

            // NaN height again means "not set", so the template's layout decides the height unless
            // a caller gives one.
            ParameterIpEditControl.TextBoxHeightProperty =
                DependencyProperty.Register("TextBoxHeight", typeof(double), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(double.NaN));

            ParameterIpEditControl.LabelMaxWidthProperty =
                DependencyProperty.Register("LabelMaxWidth", typeof(double), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(double.MaxValue));

            ParameterIpEditControl.LabelMinWidthProperty =
                DependencyProperty.Register("LabelMinWidth", typeof(double), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(0.0d));

            ParameterIpEditControl.UnitLabelMaxWidthProperty =
                DependencyProperty.Register("UnitLabelMaxWidth", typeof(double), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(double.MaxValue));

            ParameterIpEditControl.UnitLabelMinWidthProperty =
                DependencyProperty.Register("UnitLabelMinWidth", typeof(double), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(0.0d));

            ParameterIpEditControl.LabelMarginProperty =
                DependencyProperty.Register("LabelMargin", typeof(Thickness), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(new Thickness(10.0d)));

            ParameterIpEditControl.TextBoxMarginProperty =
                DependencyProperty.Register("TextBoxMargin", typeof(Thickness), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(new Thickness(10.0d)));

            ParameterIpEditControl.StatusImageMarginProperty =
                DependencyProperty.Register("StatusImageMargin", typeof(Thickness), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(new Thickness(10.0d)));

            ParameterIpEditControl.UnitLabelMarginProperty =
                DependencyProperty.Register("UnitLabelMargin", typeof(Thickness), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(new Thickness(10.0d)));

            // The status image has the same 18-wide, NaN-high defaults as in the other controls.
            ParameterIpEditControl.StatusImageWidthProperty =
                DependencyProperty.Register("StatusImageWidth", typeof(double), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(18.0d));

            ParameterIpEditControl.StatusImageHeightProperty =
                DependencyProperty.Register("StatusImageHeight", typeof(double), typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(double.NaN));

            // WPF now looks up a style keyed by ParameterIpEditControl. Its template is resolved
            // separately from the combo-box style, so the templates of the two controls can
            // differ.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ParameterIpEditControl), new FrameworkPropertyMetadata(typeof(ParameterIpEditControl)));
        }

        /// <summary>
        /// This wrapper, like the others in this class, only forwards to the dependency property
        /// store, so markup-set values skip it.
        /// </summary>
        public double TextBoxMinWidth
        {
            get { return (double)GetValue(TextBoxMinWidthProperty); }
            set { SetValue(TextBoxMinWidthProperty, value); }
        }

        public double TextBoxMaxWidth
        {
            get { return (double)GetValue(TextBoxMaxWidthProperty); }
            set { SetValue(TextBoxMaxWidthProperty, value); }
        }

        public double LabelMinWidth
        {
            get { return (double)GetValue(LabelMinWidthProperty); }
            set { SetValue(LabelMinWidthProperty, value); }
        }

        public double LabelMaxWidth
        {
            get { return (double)GetValue(LabelMaxWidthProperty); }
            set { SetValue(LabelMaxWidthProperty, value); }
        }

        public double UnitLabelMinWidth
        {
            get { return (double)GetValue(UnitLabelMinWidthProperty); }
            set { SetValue(UnitLabelMinWidthProperty, value); }
        }

        public double UnitLabelMaxWidth
        {
            get { return (double)GetValue(UnitLabelMaxWidthProperty); }
            set { SetValue(UnitLabelMaxWidthProperty, value); }
        }

        public double TextBoxHeight
        {
            get { return (double)GetValue(TextBoxHeightProperty); }
            set { SetValue(TextBoxHeightProperty, value); }
        }

        /// <summary>
        /// TextBoxMargin defaults to 10 on every side through the registration above.
        /// </summary>
        public Thickness TextBoxMargin
        {
            get { return (Thickness)GetValue(TextBoxMarginProperty); }
            set { SetValue(TextBoxMarginProperty, value); }
        }

        public Thickness LabelMargin
        {
            get { return (Thickness)GetValue(LabelMarginProperty); }
            set { SetValue(LabelMarginProperty, value); }
        }

        public Thickness StatusImageMargin
        {
            get { return (Thickness)GetValue(StatusImageMarginProperty); }
            set { SetValue(StatusImageMarginProperty, value); }
        }

        public Thickness UnitLabelMargin
        {
            get { return (Thickness)GetValue(UnitLabelMarginProperty); }
            set { SetValue(UnitLabelMarginProperty, value); }
        }

        public double StatusImageWidth
        {
            get { return (double)GetValue(StatusImageWidthProperty); }
            set { SetValue(StatusImageWidthProperty, value); }
        }

        public double StatusImageHeight
        {
            get { return (double)GetValue(StatusImageHeightProperty); }
            set { SetValue(StatusImageHeightProperty, value); }
        }

    }

    /// <summary>
    /// ParameterRadioButtonsControl
    /// </summary>
    public class ParameterRadioButtonsControl : Control
    {
        /// <summary>
        /// This control uses the same sizing fields as the other two, with RadioButtons as the main
        /// part, and adds two fields after them for laying out the individual buttons.
        /// </summary>
        public static readonly DependencyProperty RadioButtonsMinWidthProperty;
        public static readonly DependencyProperty RadioButtonsMaxWidthProperty;
        public static readonly DependencyProperty RadioButtonsHeightProperty;
        public static readonly DependencyProperty LabelMaxWidthProperty;
        public static readonly DependencyProperty LabelMinWidthProperty;
        public static readonly DependencyProperty UnitLabelMaxWidthProperty;
        public static readonly DependencyProperty UnitLabelMinWidthProperty;
        public static readonly DependencyProperty LabelMarginProperty;
        public static readonly DependencyProperty RadioButtonsMarginProperty;
        public static readonly DependencyProperty StatusImageMarginProperty;
        public static readonly DependencyProperty UnitLabelMarginProperty;
        public static readonly DependencyProperty StatusImageWidthProperty;
        public static readonly DependencyProperty StatusImageHeightProperty;

        /// <summary>
        /// RadioButtonsColumns and ItemsMargin apply to the buttons inside the group, while
        /// RadioButtonsMargin applies to the group as a whole.
        /// </summary>
        public static readonly DependencyProperty RadioButtonsColumnsProperty;
        public static readonly DependencyProperty ItemsMarginProperty;     

        /// <summary>
        /// ParameterRadioButtonsControl 属性控制器构造方法。
        /// </summary>
        static ParameterRadioButtonsControl()
        {
            // The group minimum width of 160.0d matches the other two controls.
            ParameterRadioButtonsControl.RadioButtonsMinWidthProperty =
                DependencyProperty.Register("RadioButtonsMinWidth", typeof(double), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(160.0d));

            ParameterRadioButtonsControl.RadioButtonsMaxWidthProperty =
                DependencyProperty.Register("RadioButtonsMaxWidth", typeof(double), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(double.MaxValue));

            ParameterRadioButtonsControl.RadioButtonsHeightProperty =
                DependencyProperty.Register("RadioButtonsHeight", typeof(double), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(double.NaN));

            ParameterRadioButtonsControl.LabelMaxWidthProperty =
                DependencyProperty.Register("LabelMaxWidth", typeof(double), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(double.MaxValue));

            ParameterRadioButtonsControl.LabelMinWidthProperty =
                DependencyProperty.Register("LabelMinWidth", typeof(double), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(0.0d));

            ParameterRadioButtonsControl.UnitLabelMaxWidthProperty =
                DependencyProperty.Register("UnitLabelMaxWidth", typeof(double), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(double.MaxValue));

            ParameterRadioButtonsControl.UnitLabelMinWidthProperty =
                DependencyProperty.Register("UnitLabelMinWidth", typeof(double), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(0.0d));

            ParameterRadioButtonsControl.LabelMarginProperty =
                DependencyProperty.Register("LabelMargin", typeof(Thickness), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(new Thickness(10.0d)));

            // Unlike the other controls, the group margin is Thickness(left 0, top 0, right 0,
            // bottom 15). This adds space only below the group and none on its sides.
            ParameterRadioButtonsControl.RadioButtonsMarginProperty =
                DependencyProperty.Register("RadioButtonsMargin", typeof(Thickness), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(new Thickness(0.0d, 0.0d, 0.0d, 15.0d)));

            ParameterRadioButtonsControl.StatusImageMarginProperty =
                DependencyProperty.Register("StatusImageMargin", typeof(Thickness), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(new Thickness(10.0d)));

            ParameterRadioButtonsControl.UnitLabelMarginProperty =
                DependencyProperty.Register("UnitLabelMargin", typeof(Thickness), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(new Thickness(10.0d)));

            ParameterRadioButtonsControl.StatusImageWidthProperty =
                DependencyProperty.Register("StatusImageWidth", typeof(double), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(18.0d));

            ParameterRadioButtonsControl.StatusImageHeightProperty =
                DependencyProperty.Register("StatusImageHeight", typeof(double), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(double.NaN));

            // This default is the int 1, not 1.0, because the property is registered as int. A
            // double default would make Register throw. No validation is attached, so zero or
            // negative column counts are stored as given.
            ParameterRadioButtonsControl.RadioButtonsColumnsProperty =
                DependencyProperty.Register("RadioButtonsColumns", typeof(int), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(1));
            // The per-item default Thickness(0, 10, 10, 0) gives each button 10 units above and 10
            // to its right, and none on the left or below.
            ParameterRadioButtonsControl.ItemsMarginProperty =
                DependencyProperty.Register("ItemsMargin", typeof(Thickness), typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(new Thickness(0.0d, 10.0d, 10.0d, 0.0d)));     


            // WPF now uses the implicit style keyed by ParameterRadioButtonsControl. Only a
            // template from that style can use RadioButtonsColumns and ItemsMargin, because
            // nothing in this class reads them.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ParameterRadioButtonsControl), new FrameworkPropertyMetadata(typeof(ParameterRadioButtonsControl)));
        }

        public double RadioButtonsMinWidth
        {
            get { return (double)GetValue(RadioButtonsMinWidthProperty); }
            set { SetValue(RadioButtonsMinWidthProperty, value); }
        }

        public double RadioButtonsMaxWidth
        {
            get { return (double)GetValue(RadioButtonsMaxWidthProperty); }
            set { SetValue(RadioButtonsMaxWidthProperty, value); }
        }

        public double LabelMinWidth
        {
            get { return (double)GetValue(LabelMinWidthProperty); }
            set { SetValue(LabelMinWidthProperty, value); }
        }

        public double LabelMaxWidth
        {
            get { return (double)GetValue(LabelMaxWidthProperty); }
            set { SetValue(LabelMaxWidthProperty, value); }
        }

        public double UnitLabelMinWidth
        {
            get { return (double)GetValue(UnitLabelMinWidthProperty); }
            set { SetValue(UnitLabelMinWidthProperty, value); }
        }

        public double UnitLabelMaxWidth
        {
            get { return (double)GetValue(UnitLabelMaxWidthProperty); }
            set { SetValue(UnitLabelMaxWidthProperty, value); }
        }

        public double RadioButtonsHeight
        {
            get { return (double)GetValue(RadioButtonsHeightProperty); }
            set { SetValue(RadioButtonsHeightProperty, value); }
        }

        public Thickness RadioButtonsMargin
        {
            get { return (Thickness)GetValue(RadioButtonsMarginProperty); }
            set { SetValue(RadioButtonsMarginProperty, value); }
        }

        public Thickness LabelMargin
        {
            get { return (Thickness)GetValue(LabelMarginProperty); }
            set { SetValue(LabelMarginProperty, value); }
        }

        public Thickness StatusImageMargin
        {
            get { return (Thickness)GetValue(StatusImageMarginProperty); }
            set { SetValue(StatusImageMarginProperty, value); }
        }

        public Thickness UnitLabelMargin
        {
            get { return (Thickness)GetValue(UnitLabelMarginProperty); }
            set { SetValue(UnitLabelMarginProperty, value); }
        }

        public double StatusImageWidth
        {
            get { return (double)GetValue(StatusImageWidthProperty); }
            set { SetValue(StatusImageWidthProperty, value); }
        }

        public double StatusImageHeight
        {
            get { return (double)GetValue(StatusImageHeightProperty); }
            set { SetValue(StatusImageHeightProperty, value); }
        }

        /// <summary>
        /// The unboxing cast to int relies on the int registration. Setting a double through
        /// SetValue throws rather than converting. In XAML, a string such as "2" is converted to
        /// int by the type converter.
        /// </summary>
        public int RadioButtonsColumns
        {
            get { return (int)GetValue(RadioButtonsColumnsProperty); }
            set { SetValue(RadioButtonsColumnsProperty, value); }
        }        
        /// <summary>
        /// Every item gets the same margin value. Changing it at run time raises a normal
        /// dependency property change, so bindings in the template update.
        /// </summary>
        public Thickness ItemsMargin
        {
            get { return (Thickness)GetValue(ItemsMarginProperty); }
            set { SetValue(ItemsMarginProperty, value); }
        }        



    }
}
