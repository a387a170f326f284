/*
 * Lays out a WPF user control made of a combo box, a label, a unit label and a status image, and
 * exposes the sizes and margins of these children as dependency properties. Each property carries
 * a default and a static change callback. When the value changes, WPF calls the callback, which
 * checks that the sender is this control type and that the new value has the expected type, then
 * assigns the value to one named child. The constructor's InitializeComponent call assigns those
 * child fields, so it has to finish before any property change can reach a callback. The control
 * keeps no other state, and each property maps to exactly one child property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace SydaRio.DtmManager.Gui.Controls
{
    public partial class ParameterComboBoxControl : UserControl, IComponentConnector
    {
        /// <summary>
        /// Minimum width of _comboBox, with a default of 160. These properties are registered with
        /// ParameterComboBoxControl as owner, so names such as LabelMargin can also be registered
        /// by other controls without a clash. Registering the same name twice for the same owner
        /// would throw while the class initialises.
        /// </summary>
        public static readonly DependencyProperty ComboBoxMinWidthProperty = DependencyProperty.Register(
            "ComboBoxMinWidth",
            typeof (double), typeof (ParameterComboBoxControl),
            new FrameworkPropertyMetadata(160.0, OnComboBoxMinWidthChanged));

        /// <summary>
        /// Maximum width of _comboBox, with a default of 0. The callback runs only when the value
        /// changes, so this default is reported by the getter but never applied to the combo box.
        /// Assigning 300 sets _comboBox.MaxWidth to 300.
        /// </summary>
        public static readonly DependencyProperty ComboBoxMaxWidthProperty = DependencyProperty.Register(
            "ComboBoxMaxWidth", typeof (double), typeof (ParameterComboBoxControl),
            new FrameworkPropertyMetadata(0.00, OnComboBoxMaxWidthChanged));

        /// <summary>
        /// Height of _comboBox. The default NaN means automatic height in WPF. Setting 22 fixes it
        /// at 22, and setting NaN afterwards returns the height to layout.
        /// </summary>
        public static readonly DependencyProperty ComboBoxHeightProperty = DependencyProperty.Register(
            "ComboBoxHeight", typeof (double), typeof (ParameterComboBoxControl),
            new FrameworkPropertyMetadata(double.NaN, OnComboBoxHeightChanged));

        /// <summary>
        /// Maximum width of _label. Apart from its line wrapping, this registration has the same
        /// shape as the others: name, double type, owner type, default 0 and callback.
        /// </summary>
        public static readonly DependencyProperty LabelMaxWidthProperty = DependencyProperty.Register("LabelMaxWidth",
                                                                                                      typeof (double),
                                                                                                      typeof (
                                                                                                          ParameterComboBoxControl
                                                                                                          ),
                                                                                                      new
                                                                                                          FrameworkPropertyMetadata
                                                                                                          (0.00,
                                                                                                           OnLabelMaxWidthChanged));

        /// <summary>
        /// Minimum width of _label, with a default of 0. Setting 140 makes the label at least 140
        /// units wide, whatever length its text has.
        /// </summary>
        public static readonly DependencyProperty LabelMinWidthProperty = DependencyProperty.Register("LabelMinWidth",
                                                                                                      typeof (double),
                                                                                                      typeof (
                                                                                                          ParameterComboBoxControl
                                                                                                          ),
                                                                                                      new
                                                                                                          FrameworkPropertyMetadata
                                                                                                          (0.00,
                                                                                                           OnLabelMinWidthChanged));

        /// <summary>
        /// Maximum width of _unitLabel, forwarded by OnUnitLabelMaxWidthChanged.
        /// </summary>
        public static readonly DependencyProperty UnitLabelMaxWidthProperty = DependencyProperty.Register(
            "UnitLabelMaxWidth", typeof (double), typeof (ParameterComboBoxControl),
            new FrameworkPropertyMetadata(0.00, OnUnitLabelMaxWidthChanged));

        /// <summary>
        /// Minimum width of _unitLabel, forwarded by OnUnitLabelMinWidthChanged.
        /// </summary>
        public static readonly DependencyProperty UnitLabelMinWidthProperty = DependencyProperty.Register(
            "UnitLabelMinWidth", typeof (double), typeof (ParameterComboBoxControl),
            new FrameworkPropertyMetadata(0.00, OnUnitLabelMinWidthChanged));

        /// <summary>
        /// Margin of _label. Thickness(10) puts 10 units on all four sides. The default is held on
        /// this control and only reaches the label once a different Thickness is assigned.
        /// </summary>
        public static readonly DependencyProperty LabelMarginProperty =
            DependencyProperty.Register("LabelMargin", typeof (Thickness), typeof (ParameterComboBoxControl),
                                        new FrameworkPropertyMetadata(new Thickness(10), OnLabelMarginChanged));

        /// <summary>
        /// Margin of _comboBox, with the same uniform default of 10.
        /// </summary>
        public static readonly DependencyProperty ComboBoxMarginProperty =
            DependencyProperty.Register("ComboBoxMargin", typeof (Thickness), typeof (ParameterComboBoxControl),
                                        new FrameworkPropertyMetadata(new Thickness(10), OnComboBoxMarginChanged));

        /// <summary>
        /// Margin of _statusImage, with the same uniform default of 10.
        /// </summary>
        public static readonly DependencyProperty StatusImageMarginProperty =
            DependencyProperty.Register("StatusImageMargin", typeof (Thickness), typeof (ParameterComboBoxControl),
                                        new FrameworkPropertyMetadata(new Thickness(10), OnStatusImageMarginChanged));

        /// <summary>
        /// Margin of _unitLabel, with the same uniform default of 10.
        /// </summary>
        public static readonly DependencyProperty UnitLabelMarginProperty =
            DependencyProperty.Register("UnitLabelMargin", typeof (Thickness), typeof (ParameterComboBoxControl),
                                        new FrameworkPropertyMetadata(new Thickness(10), OnUnitLabelMarginChanged));

        /// <summary>
        /// Width of _statusImage, with a default of 18 device-independent units, where each unit is
        /// 1/96 inch.
        /// </summary>
        public static readonly DependencyProperty StatusImageWidthProperty = DependencyProperty.Register(
            "StatusImageWidth", typeof (double), typeof (ParameterComboBoxControl),
            new FrameworkPropertyMetadata(18d, OnStatusImageWidthChanged));

        /// <summary>
        /// Height of _statusImage. NaN lets the image take its height from layout.
        /// </summary>
        public static readonly DependencyProperty StatusImageHeightProperty = DependencyProperty.Register(
            "StatusImageHeight", typeof (double), typeof (ParameterComboBoxControl),
            new FrameworkPropertyMetadata(double.NaN, OnStatusImageHeightChanged));

        /// <summary>
        /// Builds the children from the markup and fills _comboBox, _label, _unitLabel and
        /// _statusImage.
        /// </summary>
        public ParameterComboBoxControl()
        {
            // Keep this call first. The callbacks use the child fields without checking them for
            // null, so a property set before this call would fail with a NullReferenceException.
            InitializeComponent();
        }

        /// <summary>
        /// The accessors only wrap GetValue and SetValue. Markup and bindings write the dependency
        /// property without calling these setters, so validation or side effects belong in the
        /// change callbacks, not here.
        /// </summary>
        public double ComboBoxMinWidth
        {
            // The unboxing cast cannot fail, because the property is registered as double and WPF
            // rejects values of any other type.
            get { return (double) GetValue(ComboBoxMinWidthProperty); }
            set { SetValue(ComboBoxMinWidthProperty, value); }
        }

        public double ComboBoxMaxWidth
        {
            get { return (double) GetValue(ComboBoxMaxWidthProperty); }
            set { SetValue(ComboBoxMaxWidthProperty, value); }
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

        public double ComboBoxHeight
        {
            get { return (double) GetValue(ComboBoxHeightProperty); }
            set { SetValue(ComboBoxHeightProperty, value); }
        }

        public Thickness ComboBoxMargin
        {
            get { return (Thickness) GetValue(ComboBoxMarginProperty); }
            set { SetValue(ComboBoxMarginProperty, value); }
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
        /// Forwards ComboBoxMinWidth to _comboBox. The as cast gives null for a sender of any other
        /// type, and the is test makes sure the boxed value is a double before unboxing, so neither
        /// step can throw.
        /// </summary>
        private static void OnComboBoxMinWidthChanged(DependencyObject dependencyObject,
                                                      DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is double))
            {
                parameterComboBoxControl._comboBox.MinWidth = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Follows the same steps as OnComboBoxMinWidthChanged but writes MaxWidth. A change from 0
        /// to 300 gives _comboBox.MaxWidth = 300.
        /// </summary>
        private static void OnComboBoxMaxWidthChanged(DependencyObject dependencyObject,
                                                      DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is double))
            {
                parameterComboBoxControl._comboBox.MaxWidth = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Writes LabelMinWidth to _label.MinWidth. Assigning the value the property already holds
        /// does not invoke this method.
        /// </summary>
        private static void OnLabelMinWidthChanged(DependencyObject dependencyObject,
                                                   DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is double))
            {
                parameterComboBoxControl._label.MinWidth = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Writes LabelMaxWidth to _label.MaxWidth after the sender and type checks.
        /// </summary>
        private static void OnLabelMaxWidthChanged(DependencyObject dependencyObject,
                                                   DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is double))
            {
                parameterComboBoxControl._label.MaxWidth = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Writes UnitLabelMinWidth to _unitLabel.MinWidth.
        /// </summary>
        private static void OnUnitLabelMinWidthChanged(DependencyObject dependencyObject,
                                                       DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is double))
            {
                parameterComboBoxControl._unitLabel.MinWidth = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Writes UnitLabelMaxWidth to _unitLabel.MaxWidth.
        /// </summary>
        private static void OnUnitLabelMaxWidthChanged(DependencyObject dependencyObject,
                                                       DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is double))
            {
                parameterComboBoxControl._unitLabel.MaxWidth = (double) args.NewValue;
            }
        }

        /// <summary>
        /// double.NaN passes the is double test, so resetting ComboBoxHeight to NaN reaches
        /// _comboBox.Height and restores automatic sizing.
        /// </summary>
        private static void OnComboBoxHeightChanged(DependencyObject dependencyObject,
                                                    DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is double))
            {
                parameterComboBoxControl._comboBox.Height = (double) args.NewValue;
            }
        }

        /// <summary>
        /// The new margin arrives as a boxed Thickness struct. The is test checks that type before
        /// unboxing, and a Thickness(5, 2, 5, 2) then becomes _comboBox.Margin.
        /// </summary>
        private static void OnComboBoxMarginChanged(DependencyObject dependencyObject,
                                                    DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is Thickness))
            {
                parameterComboBoxControl._comboBox.Margin = (Thickness) args.NewValue;
            }
        }

        /// <summary>
        /// Writes LabelMargin to _label.Margin.
        /// </summary>
        private static void OnLabelMarginChanged(DependencyObject dependencyObject,
                                                 DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is Thickness))
            {
                parameterComboBoxControl._label.Margin = (Thickness) args.NewValue;
            }
        }

        /// <summary>
        /// Writes StatusImageMargin to _statusImage.Margin.
        /// </summary>
        private static void OnStatusImageMarginChanged(DependencyObject dependencyObject,
                                                       DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is Thickness))
            {
                parameterComboBoxControl._statusImage.Margin = (Thickness) args.NewValue;
            }
        }

        /// <summary>
        /// Writes UnitLabelMargin to _unitLabel.Margin.
        /// </summary>
        private static void OnUnitLabelMarginChanged(DependencyObject dependencyObject,
                                                     DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is Thickness))
            {
                parameterComboBoxControl._unitLabel.Margin = (Thickness) args.NewValue;
            }
        }

        /// <summary>
        /// Writes StatusImageWidth to _statusImage.Width. Raising it from 18 to 32 widens the image
        /// to 32 units.
        /// </summary>
        private static void OnStatusImageWidthChanged(DependencyObject dependencyObject,
                                                      DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is double))
            {
                parameterComboBoxControl._statusImage.Width = (double) args.NewValue;
            }
        }

        /// <summary>
        /// Writes StatusImageHeight to _statusImage.Height. NaN gives automatic height, as with
        /// ComboBoxHeight.
        /// </summary>
        private static void OnStatusImageHeightChanged(DependencyObject dependencyObject,
                                                       DependencyPropertyChangedEventArgs args)
        {
            ParameterComboBoxControl parameterComboBoxControl = dependencyObject as ParameterComboBoxControl;

            if ((null != parameterComboBoxControl) && (args.NewValue is double))
            {
                parameterComboBoxControl._statusImage.Height = (double) args.NewValue;
            }
        }
    }
}
