/*
 * Lays out a WPF user control made of a check box, a label, a unit label and a status image, and
 * exposes their sizes and margins as dependency properties on the control itself. Each property is
 * registered with a default value and a static change callback. When a caller, style or binding
 * changes a value, WPF invokes the callback, which casts the sender back to this control and
 * copies the value onto one named child. The child fields are assigned during InitializeComponent,
 * so the constructor must complete before any callback can reach them. Apart from these properties
 * the control keeps no state, and each property drives exactly one child property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace SydaRio.DtmManager.Gui.Controls
{
    public partial class ParameterCheckBoxControl : UserControl, IComponentConnector
    {
        /// <summary>
        /// Minimum width of _checkBox, with a default of 160. WPF calls the change callback only
        /// when the effective value changes, so the getter reports 160 but that default is never
        /// copied to the child. Assigning 200 runs OnCheckBoxMinWidthChanged, which sets
        /// _checkBox.MinWidth to 200.
        /// </summary>
        public static readonly DependencyProperty CheckBoxMinWidthProperty = DependencyProperty.Register(
            "CheckBoxMinWidth", typeof (double), typeof (ParameterCheckBoxControl),
            new FrameworkPropertyMetadata(160.0, OnCheckBoxMinWidthChanged));

        /// <summary>
        /// Maximum width of _checkBox, with a default of 0. Like every default in this class, it
        /// stays on this control: _checkBox keeps its own MaxWidth until a different value is
        /// assigned. Assigning 250, for example, then limits the check box to 250 units.
        /// </summary>
        public static readonly DependencyProperty CheckBoxMaxWidthProperty = DependencyProperty.Register(
            "CheckBoxMaxWidth", typeof (double), typeof (ParameterCheckBoxControl),
            new FrameworkPropertyMetadata(0.00, OnCheckBoxMaxWidthChanged));

        /// <summary>
        /// Height of _checkBox. The default NaN is the WPF value for automatic sizing. Assigning 24
        /// fixes the height at 24, and assigning NaN later returns the height to layout.
        /// </summary>
        public static readonly DependencyProperty CheckBoxHeightProperty = DependencyProperty.Register(
            "CheckBoxHeight", typeof (double), typeof (ParameterCheckBoxControl),
            new FrameworkPropertyMetadata(double.NaN, OnCheckBoxHeightChanged));

        /// <summary>
        /// Maximum width that OnLabelMaxWidthChanged copies to _label. The 0 default is not copied
        /// until the value changes.
        /// </summary>
        public static readonly DependencyProperty LabelMaxWidthProperty = DependencyProperty.Register(
            "LabelMaxWidth", typeof (double), typeof (ParameterCheckBoxControl),
            new FrameworkPropertyMetadata(0.00, OnLabelMaxWidthChanged));

        /// <summary>
        /// Minimum width of _label. Setting 120 makes _label.MinWidth 120 even when its text needs
        /// less space.
        /// </summary>
        public static readonly DependencyProperty LabelMinWidthProperty = DependencyProperty.Register(
            "LabelMinWidth", typeof (double), typeof (ParameterCheckBoxControl),
            new FrameworkPropertyMetadata(0.00, OnLabelMinWidthChanged));

        /// <summary>
        /// Width limits of _unitLabel, forwarded by OnUnitLabelMaxWidthChanged and
        /// OnUnitLabelMinWidthChanged. Both register 0 as their default.
        /// </summary>
        public static readonly DependencyProperty UnitLabelMaxWidthProperty = DependencyProperty.Register(
            "UnitLabelMaxWidth", typeof (double), typeof (ParameterCheckBoxControl),
            new FrameworkPropertyMetadata(0.00, OnUnitLabelMaxWidthChanged));

        public static readonly DependencyProperty UnitLabelMinWidthProperty = DependencyProperty.Register(
            "UnitLabelMinWidth", typeof (double), typeof (ParameterCheckBoxControl),
            new FrameworkPropertyMetadata(0.00, OnUnitLabelMinWidthChanged));

        /// <summary>
        /// Margin of _label. new Thickness(10) means 10 on the left, top, right and bottom;
        /// Thickness(0, 10, 0, 10) would pad only the top and bottom.
        /// </summary>
        public static readonly DependencyProperty LabelMarginProperty =
            DependencyProperty.Register("LabelMargin", typeof (Thickness), typeof (ParameterCheckBoxControl),
                                        new FrameworkPropertyMetadata(new Thickness(10), OnLabelMarginChanged));

        /// <summary>
        /// Margin of _checkBox. It uses the same uniform default of 10, which is held here and not
        /// applied until the value changes.
        /// </summary>
        public static readonly DependencyProperty CheckBoxMarginProperty =
            DependencyProperty.Register("CheckBoxMargin", typeof (Thickness), typeof (ParameterCheckBoxControl),
                                        new FrameworkPropertyMetadata(new Thickness(10), OnCheckBoxMarginChanged));

        public static readonly DependencyProperty StatusImageMarginProperty =
            DependencyProperty.Register("StatusImageMargin", typeof (Thickness), typeof (ParameterCheckBoxControl),
                                        new FrameworkPropertyMetadata(new Thickness(10), OnStatusImageMarginChanged));

        public static readonly DependencyProperty UnitLabelMarginProperty =
            DependencyProperty.Register("UnitLabelMargin", typeof (Thickness), typeof (ParameterCheckBoxControl),
                                        new FrameworkPropertyMetadata(new Thickness(10), OnUnitLabelMarginChanged));

        /// <summary>
        /// Width of _statusImage, with a default of 18 device-independent units, where each unit is
        /// 1/96 inch.
        /// </summary>
        public static readonly DependencyProperty StatusImageWidthProperty = DependencyProperty.Register(
            "StatusImageWidth", typeof (double), typeof (ParameterCheckBoxControl),
            new FrameworkPropertyMetadata(18d, OnStatusImageWidthChanged));

        /// <summary>
        /// Height of _statusImage. As with CheckBoxHeight, NaN means automatic height.
        /// </summary>
        public static readonly DependencyProperty StatusImageHeightProperty = DependencyProperty.Register(
            "StatusImageHeight", typeof (double), typeof (ParameterCheckBoxControl),
            new FrameworkPropertyMetadata(double.NaN, OnStatusImageHeightChanged));

        /// <summary>
        /// Builds the child elements from the markup and assigns _checkBox, _label, _unitLabel and
        /// _statusImage.
        /// </summary>
        public ParameterCheckBoxControl()
        {
            // This call must remain the first statement. Every change callback dereferences the
            // child fields without checking them for null, so setting a property before this call
            // would throw a NullReferenceException.
            InitializeComponent();
        }

        /// <summary>
        /// The CLR wrappers only call GetValue and SetValue. XAML and bindings set the dependency
        /// property directly without going through these setters, so logic added here would be
        /// skipped; put new behaviour in the callbacks instead.
        /// </summary>
        public double CheckBoxMinWidth
        {
            get { return (double) GetValue(CheckBoxMinWidthProperty); }
            set { SetValue(CheckBoxMinWidthProperty, value); }
        }

        public double CheckBoxMaxWidth
        {
            get { return (double) GetValue(CheckBoxMaxWidthProperty); }
            set { SetValue(CheckBoxMaxWidthProperty, value); }
        }

        public double LabelMinWidth
        {
            get { return (double) GetValue(LabelMinWidthProperty); }
            set { SetValue(LabelMinWidthProperty, value); }
        }

        public double LabelMaxWidth
        {
            get { return (double) GetValue(LabelMaxWidthProperty); }
            set { SetValue(LabelMaxWidthProperty, value); }
        }

        public double UnitLabelMinWidth
        {
            get { return (double) GetValue(UnitLabelMinWidthProperty); }
            set { SetValue(UnitLabelMinWidthProperty, value); }
        }

        public double UnitLabelMaxWidth
        {
            get { return (double) GetValue(UnitLabelMaxWidthProperty); }
            set { SetValue(UnitLabelMaxWidthProperty, value); }
        }

        public double CheckBoxHeight
        {
            get { return (double) GetValue(CheckBoxHeightProperty); }
            set { SetValue(CheckBoxHeightProperty, value); }
        }

        public Thickness CheckBoxMargin
        {
            get { return (Thickness) GetValue(CheckBoxMarginProperty); }
            set { SetValue(CheckBoxMarginProperty, value); }
        }

        public Thickness LabelMargin
        {
            get { return (Thickness) GetValue(LabelMarginProperty); }
            set { SetValue(LabelMarginProperty, value); }
        }

        public Thickness StatusImageMargin
        {
            get { return (Thickness) GetValue(StatusImageMarginProperty); }
            set { SetValue(StatusImageMarginProperty, value); }
        }

        public Thickness UnitLabelMargin
        {
            get { return (Thickness) GetValue(UnitLabelMarginProperty); }
            set { SetValue(UnitLabelMarginProperty, value); }
        }

        public double StatusImageWidth
        {
            get { return (double) GetValue(StatusImageWidthProperty); }
            set { SetValue(StatusImageWidthProperty, value); }
        }

        public double StatusImageHeight
        {
            get { return (double) GetValue(StatusImageHeightProperty); }
            set { SetValue(StatusImageHeightProperty, value); }
        }

        /// <summary>
        /// Forwards CheckBoxMinWidth to the child. The as cast gives null when the sender is some
        /// other DependencyObject type. The type test on NewValue rejects anything that is not a
        /// boxed double, so the unboxing cast below cannot throw.
        /// </summary>
        private static void OnCheckBoxMinWidthChanged(DependencyObject dependencyObject,
                                                      DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is double))
            {
                parameterCheckBoxControl._checkBox.MinWidth = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Follows the OnCheckBoxMinWidthChanged pattern but writes MaxWidth. A value of 250
        /// becomes _checkBox.MaxWidth = 250.
        /// </summary>
        private static void OnCheckBoxMaxWidthChanged(DependencyObject dependencyObject,
                                                      DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is double))
            {
                parameterCheckBoxControl._checkBox.MaxWidth = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Copies LabelMinWidth onto _label. It runs only when the value differs from the previous
        /// one, so assigning the same width twice updates the child once.
        /// </summary>
        private static void OnLabelMinWidthChanged(DependencyObject dependencyObject,
                                                   DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is double))
            {
                parameterCheckBoxControl._label.MinWidth = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Copies LabelMaxWidth onto _label.MaxWidth, after the same sender and value checks.
        /// </summary>
        private static void OnLabelMaxWidthChanged(DependencyObject dependencyObject,
                                                   DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is double))
            {
                parameterCheckBoxControl._label.MaxWidth = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Copies UnitLabelMinWidth onto _unitLabel.MinWidth.
        /// </summary>
        private static void OnUnitLabelMinWidthChanged(DependencyObject dependencyObject,
                                                       DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is double))
            {
                parameterCheckBoxControl._unitLabel.MinWidth = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Copies UnitLabelMaxWidth onto _unitLabel.MaxWidth.
        /// </summary>
        private static void OnUnitLabelMaxWidthChanged(DependencyObject dependencyObject,
                                                       DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is double))
            {
                parameterCheckBoxControl._unitLabel.MaxWidth = (double) args.NewValue;
            }
        }

        /// <summary>
        /// NaN is still a double, so it passes the type test. Setting CheckBoxHeight back to NaN
        /// therefore reaches _checkBox and restores automatic height.
        /// </summary>
        private static void OnCheckBoxHeightChanged(DependencyObject dependencyObject,
                                                    DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is double))
            {
                parameterCheckBoxControl._checkBox.Height = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Thickness is a struct that arrives boxed in NewValue, so the is test checks for a boxed
        /// Thickness before unboxing. A Thickness(4) becomes _checkBox.Margin.
        /// </summary>
        private static void OnCheckBoxMarginChanged(DependencyObject dependencyObject,
                                                    DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is Thickness))
            {
                parameterCheckBoxControl._checkBox.Margin = (Thickness) args.NewValue;
            }
        }

        /// <summary>
        /// Copies LabelMargin onto _label.Margin.
        /// </summary>
        private static void OnLabelMarginChanged(DependencyObject dependencyObject,
                                                 DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is Thickness))
            {
                parameterCheckBoxControl._label.Margin = (Thickness) args.NewValue;
            }
        }

        /// <summary>
        /// Copies StatusImageMargin onto _statusImage.Margin.
        /// </summary>
        private static void OnStatusImageMarginChanged(DependencyObject dependencyObject,
                                                       DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is Thickness))
            {
                parameterCheckBoxControl._statusImage.Margin = (Thickness) args.NewValue;
            }
        }

        /// <summary>
        /// Copies UnitLabelMargin onto _unitLabel.Margin.
        /// </summary>
        private static void OnUnitLabelMarginChanged(DependencyObject dependencyObject,
                                                     DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is Thickness))
            {
                parameterCheckBoxControl._unitLabel.Margin = (Thickness) args.NewValue;
            }
        }

        /// <summary>
        /// Copies StatusImageWidth onto _statusImage.Width. Changing 18 to 24 widens the image to
        /// 24 units.
        /// </summary>
        private static void OnStatusImageWidthChanged(DependencyObject dependencyObject,
                                                      DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is double))
            {
                parameterCheckBoxControl._statusImage.Width = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Copies StatusImageHeight onto _statusImage.Height. NaN gives automatic height, as with
        /// CheckBoxHeight.
        /// </summary>
        private static void OnStatusImageHeightChanged(DependencyObject dependencyObject,
                                                       DependencyPropertyChangedEventArgs args)
        {
            ParameterCheckBoxControl parameterCheckBoxControl = dependencyObject as ParameterCheckBoxControl;

            if ((null != parameterCheckBoxControl) && (args.NewValue is double))
            {
                parameterCheckBoxControl._statusImage.Height = (double) args.NewValue;
            }
        }
    }
}
