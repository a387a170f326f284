/*
 * A lookless WPF control that carries layout settings for a template: widths, margins, heights, a
 * multiline flag and scroll bar modes. Each one is a dependency property, so XAML, styles and
 * bindings can set it and the template can bind to it. Each CLR property only forwards to GetValue
 * or SetValue on its registered property. No property has a change callback or coercion, so values
 * reach the template exactly as set, and nothing here relates one width to another. The static
 * constructor points WPF at a default style keyed to this type, which must supply the template.
 */
using System.Windows;
using System.Windows.Controls;

namespace SydaRio.DtmManager.Gui.Controls
{
    public class ParameterTextBoxControl : Control
    {
        #region Dependency Property

        /// <summary>
        /// The metadata default of 160 applies to every instance until a local value, style setter
        /// or binding replaces it.
        /// </summary>
        public static readonly DependencyProperty TextBoxMinWidthProperty =
            DependencyProperty.Register(
                "TextBoxMinWidth"
                , typeof(double)
                , typeof(ParameterTextBoxControl)
                , new FrameworkPropertyMetadata(160d));


        /// <summary>
        /// XAML bindings and style setters call SetValue on the dependency property directly, not
        /// this accessor. Any logic added to this getter or setter would therefore not run for
        /// them.
        /// </summary>
        public double TextBoxMinWidth
        {
            get { return (double)this.GetValue(ParameterTextBoxControl.TextBoxMinWidthProperty); }
            set { this.SetValue(ParameterTextBoxControl.TextBoxMinWidthProperty, value); }
        }


        /// <summary>
        /// A default of double.MaxValue puts no practical upper bound on the width unless a value
        /// is set.
        /// </summary>
        public static readonly DependencyProperty TextBoxMaxWidthProperty =
            DependencyProperty.Register(
                "TextBoxMaxWidth"
                , typeof(double)
                , typeof(ParameterTextBoxControl)
                , new FrameworkPropertyMetadata(double.MaxValue));


        public double TextBoxMaxWidth
        {
            get { return (double)this.GetValue(ParameterTextBoxControl.TextBoxMaxWidthProperty); }
            set { this.SetValue(ParameterTextBoxControl.TextBoxMaxWidthProperty, value); }
        }

        /// <summary>
        /// Defaults to false; being a non-nullable bool, it always has a definite value for the
        /// template to bind.
        /// </summary>
        public static readonly DependencyProperty TextBoxMultilineProperty =
            DependencyProperty.Register(
            "TextBoxMultiline",
            typeof(bool),
            typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(false));

        public bool TextBoxMultiline
        {
            get { return (bool)this.GetValue(ParameterTextBoxControl.TextBoxMultilineProperty); }
            set { this.SetValue(ParameterTextBoxControl.TextBoxMultilineProperty, value); }
        }


        /// <summary>
        /// Horizontal defaults to Hidden while vertical (below) defaults to Auto, so with no
        /// settings only the vertical direction can show a scroll bar.
        /// </summary>
        public static readonly DependencyProperty TextBoxHorizontalScrollBarVisibilityProperty =
            DependencyProperty.Register(
                "TextBoxHorizontalScrollBarVisibility",
                typeof(ScrollBarVisibility),
                typeof(ParameterTextBoxControl),
                new FrameworkPropertyMetadata(ScrollBarVisibility.Hidden));

        public ScrollBarVisibility TextBoxHorizontalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)this.GetValue(ParameterTextBoxControl.TextBoxHorizontalScrollBarVisibilityProperty); }
            set { this.SetValue(ParameterTextBoxControl.TextBoxHorizontalScrollBarVisibilityProperty, value); }
        }

        /// <summary>
        /// Auto shows the vertical bar only when content exceeds the viewport, unlike Visible,
        /// which would show it always.
        /// </summary>
        public static readonly DependencyProperty TextBoxVerticalScrollBarVisibilityProperty =
            DependencyProperty.Register(
                "TextBoxVerticalScrollBarVisibility",
                typeof(ScrollBarVisibility),
                typeof(ParameterTextBoxControl),
                new FrameworkPropertyMetadata(ScrollBarVisibility.Auto));

        public ScrollBarVisibility TextBoxVerticalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)this.GetValue(ParameterTextBoxControl.TextBoxVerticalScrollBarVisibilityProperty); }
            set { this.SetValue(ParameterTextBoxControl.TextBoxVerticalScrollBarVisibilityProperty, value); }
        }


        /// <summary>
        /// Minimum 0 together with maximum double.MaxValue (below) leaves the label width
        /// unconstrained unless either bound is set.
        /// </summary>
        public static readonly DependencyProperty LabelMinWidthProperty =
            DependencyProperty.Register(
                "LabelMinWidth"
                , typeof(double)
                , typeof(ParameterTextBoxControl)
                , new FrameworkPropertyMetadata(0d));


        public double LabelMinWidth
        {
            get { return (double)this.GetValue(ParameterTextBoxControl.LabelMinWidthProperty); }
            set { this.SetValue(ParameterTextBoxControl.LabelMinWidthProperty, value); }
        }


        /// <summary>
        /// Paired with LabelMinWidth; if a caller sets min above max, WPF layout lets the minimum
        /// win when these feed MinWidth/MaxWidth.
        /// </summary>
        public static readonly DependencyProperty LabelMaxWidthProperty =
            DependencyProperty.Register(
                "LabelMaxWidth"
                , typeof(double)
                , typeof(ParameterTextBoxControl)
                , new FrameworkPropertyMetadata(double.MaxValue));


        public double LabelMaxWidth
        {
            get { return (double)this.GetValue(ParameterTextBoxControl.LabelMaxWidthProperty); }
            set { this.SetValue(ParameterTextBoxControl.LabelMaxWidthProperty, value); }
        }


        /// <summary>
        /// Uses the same 0 to double.MaxValue default range as the label widths, so the unit label
        /// is also unconstrained by default.
        /// </summary>
        public static readonly DependencyProperty UnitLabelMinWidthProperty =
            DependencyProperty.Register(
               "UnitLabelMinWidth"
               , typeof(double)
               , typeof(ParameterTextBoxControl)
               , new FrameworkPropertyMetadata(0d));


        public double UnitLabelMinWidth
        {
            get { return (double)this.GetValue(ParameterTextBoxControl.UnitLabelMinWidthProperty); }
            set { this.SetValue(ParameterTextBoxControl.UnitLabelMinWidthProperty, value); }
        }


        public static readonly DependencyProperty UnitLabelMaxWidthProperty =
            DependencyProperty.Register(
                "UnitLabelMaxWidth"
                , typeof(double)
                , typeof(ParameterTextBoxControl)
                , new FrameworkPropertyMetadata(double.MaxValue));


        public double UnitLabelMaxWidth
        {
            get { return (double)this.GetValue(ParameterTextBoxControl.UnitLabelMaxWidthProperty); }
            set { this.SetValue(ParameterTextBoxControl.UnitLabelMaxWidthProperty, value); }
        }

        /// <summary>
        /// double.NaN is the WPF value for automatic size, so a Height bound to this default lets
        /// the text box size to its content.
        /// </summary>
        public static readonly DependencyProperty TextBoxHeightProperty =
            DependencyProperty.Register(
                "TextBoxHeight"
                , typeof(double)
                , typeof(ParameterTextBoxControl)
                , new FrameworkPropertyMetadata(double.NaN));


        public double TextBoxHeight
        {
            get { return (double)this.GetValue(ParameterTextBoxControl.TextBoxHeightProperty); }
            set { this.SetValue(ParameterTextBoxControl.TextBoxHeightProperty, value); }
        }


        /// <summary>
        /// new Thickness(10d) puts 10 on all four sides. Thickness is a struct, so each read
        /// returns a copy and changing one instance's margin cannot affect another.
        /// </summary>
        public static readonly DependencyProperty TextBoxMarginProperty =
            DependencyProperty.Register(
            "TextBoxMargin",
            typeof(Thickness),
            typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(new Thickness(10d)));

        public Thickness TextBoxMargin
        {
            get { return (Thickness)this.GetValue(ParameterTextBoxControl.TextBoxMarginProperty); }
            set { this.SetValue(ParameterTextBoxControl.TextBoxMarginProperty, value); }
        }


        /// <summary>
        /// Same uniform 10-unit default as the other margins, so the control's pieces start evenly
        /// spaced.
        /// </summary>
        public static readonly DependencyProperty LabelMarginProperty =
            DependencyProperty.Register(
            "LabelMargin",
            typeof(Thickness),
            typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(new Thickness(10d)));

        public Thickness LabelMargin
        {
            get { return (Thickness)this.GetValue(ParameterTextBoxControl.LabelMarginProperty); }
            set { this.SetValue(ParameterTextBoxControl.LabelMarginProperty, value); }
        }

        /// <summary>
        /// Defaults to 10 on every side, matching TextBoxMargin and LabelMargin.
        /// </summary>
        public static readonly DependencyProperty StatusImageMarginProperty =
            DependencyProperty.Register(
            "StatusImageMargin",
            typeof(Thickness),
            typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(new Thickness(10d)));

        public Thickness StatusImageMargin
        {
            get { return (Thickness)this.GetValue(ParameterTextBoxControl.StatusImageMarginProperty); }
            set { this.SetValue(ParameterTextBoxControl.StatusImageMarginProperty, value); }
        }


        /// <summary>
        /// Also 10 on every side; all four margins share this default, so changing one leaves the
        /// spacing of the others as it was.
        /// </summary>
        public static readonly DependencyProperty UnitLabelMarginProperty =
            DependencyProperty.Register(
            "UnitLabelMargin",
            typeof(Thickness),
            typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(new Thickness(10d)));

        public Thickness UnitLabelMargin
        {
            get { return (Thickness)this.GetValue(ParameterTextBoxControl.UnitLabelMarginProperty); }
            set { this.SetValue(ParameterTextBoxControl.UnitLabelMarginProperty, value); }
        }

        /// <summary>
        /// A fixed default width of 18 while the height (below) defaults to NaN. The image column
        /// keeps a constant width and its height can follow layout.
        /// </summary>
        public static readonly DependencyProperty StatusImageWidthProperty =
            DependencyProperty.Register(
                "StatusImageWidth"
                , typeof(double)
                , typeof(ParameterTextBoxControl)
                , new FrameworkPropertyMetadata(18d));


        public double StatusImageWidth
        {
            get { return (double)this.GetValue(ParameterTextBoxControl.StatusImageWidthProperty); }
            set { this.SetValue(ParameterTextBoxControl.StatusImageWidthProperty, value); }
        }


        /// <summary>
        /// NaN here means automatic height, the same convention as TextBoxHeight.
        /// </summary>
        public static readonly DependencyProperty StatusImageHeightProperty =
            DependencyProperty.Register(
                "StatusImageHeight"
                , typeof(double)
                , typeof(ParameterTextBoxControl)
                , new FrameworkPropertyMetadata(double.NaN));


        public double StatusImageHeight
        {
            get { return (double)this.GetValue(ParameterTextBoxControl.StatusImageHeightProperty); }
            set { this.SetValue(ParameterTextBoxControl.StatusImageHeightProperty, value); }
        }
        #endregion

        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up the theme style keyed to this type rather
        /// than the base Control style. Without this the control would have no template and would
        /// render nothing.
        /// </summary>
        static ParameterTextBoxControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ParameterTextBoxControl), new FrameworkPropertyMetadata(typeof(ParameterTextBoxControl)));
        }
    }
}
