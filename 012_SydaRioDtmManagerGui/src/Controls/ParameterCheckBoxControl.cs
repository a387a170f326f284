/*
 * Defines a templated control that carries no behavior, only sizing and spacing values (widths,
 * heights and margins) that its template can bind to. The static constructor registers each
 * dependency property with a default and points the control at a style keyed to its own type; the
 * instance properties only forward to GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;

namespace SydaRio.DtmManager.Gui.Controls
{
    /// <summary>
    /// Derives from Control rather than CheckBox, so it carries no checked state or content of its
    /// own in this class.
    /// </summary>
    public class ParameterCheckBoxControl : Control
    {
        #region Attached Properties

        /// <summary>
        /// Registered with Register, not RegisterAttached, so these are ordinary properties that
        /// can be set only on ParameterCheckBoxControl instances.
        /// </summary>
        public static readonly DependencyProperty CheckBoxMinWidthProperty;
        public static readonly DependencyProperty CheckBoxMaxWidthProperty;
        public static readonly DependencyProperty CheckBoxHeightProperty;

        public static readonly DependencyProperty LabelMaxWidthProperty;
        public static readonly DependencyProperty LabelMinWidthProperty;
        public static readonly DependencyProperty UnitLabelMaxWidthProperty;
        public static readonly DependencyProperty UnitLabelMinWidthProperty;

        public static readonly DependencyProperty LabelMarginProperty;
        public static readonly DependencyProperty CheckBoxMarginProperty;
        public static readonly DependencyProperty StatusImageMarginProperty;
        public static readonly DependencyProperty UnitLabelMarginProperty;

        public static readonly DependencyProperty StatusImageWidthProperty;
        public static readonly DependencyProperty StatusImageHeightProperty;

        #endregion

        #region 생성자

        static ParameterCheckBoxControl()
        {
            // Minimum widths default to 160 for the check box and 0 for the labels; maximum widths
            // default to double.MaxValue, which leaves them effectively unbounded.
            CheckBoxMinWidthProperty = DependencyProperty.Register("CheckBoxMinWidth", typeof(double), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(160.0));
            CheckBoxMaxWidthProperty = DependencyProperty.Register("CheckBoxMaxWidth", typeof(double), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(double.MaxValue));
            // NaN is WPF's automatic size when bound to a Height, so these heights follow their
            // content unless set.
            CheckBoxHeightProperty = DependencyProperty.Register("CheckBoxHeight", typeof(double), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(double.NaN));

            LabelMaxWidthProperty = DependencyProperty.Register("LabelMaxWidth", typeof(double), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(double.MaxValue));
            LabelMinWidthProperty = DependencyProperty.Register("LabelMinWidth", typeof(double), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(0.0));
            UnitLabelMaxWidthProperty = DependencyProperty.Register("UnitLabelMaxWidth", typeof(double), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(double.MaxValue));
            UnitLabelMinWidthProperty = DependencyProperty.Register("UnitLabelMinWidth", typeof(double), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(0.0));

            // Every margin defaults to a uniform 10 on all four sides.
            LabelMarginProperty = DependencyProperty.Register("LabelMargin", typeof(Thickness), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(new Thickness(10.0)));
            CheckBoxMarginProperty = DependencyProperty.Register("CheckBoxMargin", typeof(Thickness), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(new Thickness(10.0)));
            StatusImageMarginProperty = DependencyProperty.Register("StatusImageMargin", typeof(Thickness), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(new Thickness (10.0)));
            UnitLabelMarginProperty = DependencyProperty.Register("UnitLabelMargin", typeof(Thickness), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(new Thickness(10.0)));

            // The status image width defaults to 18 while its height stays NaN.
            StatusImageWidthProperty = DependencyProperty.Register("StatusImageWidth", typeof(double), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(18.0));
            StatusImageHeightProperty = DependencyProperty.Register("StatusImageHeight", typeof(double), typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(double.NaN));

            // Overriding the default style key makes WPF look up the theme style keyed to this
            // type; Control has no template of its own, so without such a style nothing is drawn.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ParameterCheckBoxControl), new FrameworkPropertyMetadata(typeof(ParameterCheckBoxControl)));
        }

        #endregion

        #region Attached Property Wrapper

        /// <summary>
        /// These wrappers only forward to GetValue and SetValue; XAML and bindings set the
        /// dependency properties directly, so logic added here would be skipped and belongs in
        /// property metadata callbacks instead.
        /// </summary>
        public double CheckBoxMinWidth
        {
            get
            {
                return (double)GetValue(CheckBoxMinWidthProperty);
            }
            set
            {
                SetValue(CheckBoxMinWidthProperty, value);
            }
        }

        public double CheckBoxMaxWidth
        {
            get
            {
                return (double)GetValue(CheckBoxMaxWidthProperty);
            }
            set
            {
                SetValue(CheckBoxMaxWidthProperty, value);
            }
        }

        public double LabelMinWidth
        {
            get
            {
                return (double)GetValue(LabelMinWidthProperty);
            }
            set
            {
                SetValue(LabelMinWidthProperty, value);
            }
        }

        public double LabelMaxWidth
        {
            get
            {
                return (double)GetValue(LabelMaxWidthProperty);
            }
            set
            {
                SetValue(LabelMaxWidthProperty, value);
            }
        }

        public double UnitLabelMinWidth
        {
            get
            {
                return (double)GetValue(UnitLabelMinWidthProperty);
            }
            set
            {
                SetValue(UnitLabelMinWidthProperty, value);
            }
        }

        public double UnitLabelMaxWidth
        {
            get
            {
                return (double)GetValue(UnitLabelMaxWidthProperty);
            }
            set
            {
                SetValue(UnitLabelMaxWidthProperty, value);
            }
        }

        public double CheckBoxHeight
        {
            get
            {
                return (double)GetValue(CheckBoxHeightProperty);
            }
            set
            {
                SetValue(CheckBoxHeightProperty, value);
            }
        }

        /// <summary>
        /// Thickness is a struct, so each get returns a copy; change a margin by assigning a whole
        /// new Thickness rather than editing one side of the returned value.
        /// </summary>
        public Thickness CheckBoxMargin
        {
            get
            {
                return (Thickness)GetValue(CheckBoxMarginProperty);
            }
            set
            {
                SetValue(CheckBoxMarginProperty, value);
            }
        }

        public Thickness LabelMargin
        {
            get
            {
                return (Thickness)GetValue(LabelMarginProperty);
            }
            set
            {
                SetValue(LabelMarginProperty, value);
            }
        }

        public Thickness StatusImageMargin
        {
            get
            {
                return (Thickness)GetValue(StatusImageMarginProperty);
            }
            set
            {
                SetValue(StatusImageMarginProperty, value);
            }
        }

        public Thickness UnitLabelMargin
        {
            get
            {
                return (Thickness)GetValue(UnitLabelMarginProperty);
            }
            set
            {
                SetValue(UnitLabelMarginProperty, value);
            }
        }

        public double StatusImageWidth
        {
            get
            {
                return (double)GetValue(StatusImageWidthProperty);
            }
            set
            {
                SetValue(StatusImageWidthProperty, value);
            }
        }

        public double StatusImageHeight
        {
            get
            {
                return (double)GetValue(StatusImageHeightProperty);
            }
            set
            {
                SetValue(StatusImageHeightProperty, value);
            }
        }

        #endregion
    }
}
