using System;
using System.Windows;
using System.Windows.Controls;
using SydaRio.DtmManager.Gui.Controls;

namespace SydaRio.DtmManager.Gui.Controls
{
    /// <summary>
    /// Interaction logic for ParameterTextBoxControl.xaml
    /// </summary>
    public partial class ParameterTextBoxControl : UserControl
	{

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterTextBoxControl"/> class.
        /// </summary>
        public ParameterTextBoxControl()
        {
            // The named parts (_label, _statusImage, _textBox, _unitLabel) are null until this
            // call, and every change callback writes to them. So this call must stay first in the
            // constructor.
            this.InitializeComponent();
        }
		
		#endregion
		

		#region Properties

        /// <summary>
        /// Gets or sets the text box min width.
        /// </summary>
        /// <value>The text box min width.</value>
        public double TextBoxMinWidth
		{
			// XAML and bindings call SetValue directly and skip this wrapper. Keep all logic in
			// OnTextBoxMinWidthChanged, not here. The same holds for every wrapper below.
			get { return (double)GetValue(TextBoxMinWidthProperty); }
			set { SetValue(TextBoxMinWidthProperty, value); }
		}
		
		 /// <summary>
        /// Gets or sets the text box max width.
        /// </summary>
        /// <value>The text box max width.</value>
        public double TextBoxMaxWidth
		{
			// A value of 0 is passed straight to MaxWidth, which squeezes the box to zero width.
			// Use double.PositiveInfinity to remove the cap. If MinWidth is larger than MaxWidth,
			// WPF lets MinWidth win.
			get { return (double)GetValue(TextBoxMaxWidthProperty); }
			set { SetValue(TextBoxMaxWidthProperty, value); }
		}

        /// <summary>
        /// Gets or sets the label min width.
        /// </summary>
        /// <value>The label min width.</value>
        public double LabelMinWidth
		{
			// The label's width limits are separate from the unit label's and the text box's, so
			// each column can be sized on its own.
			get { return (double)GetValue(LabelMinWidthProperty); }
			set { SetValue(LabelMinWidthProperty, value); }
		}

        /// <summary>
        /// Gets or sets the label max width.
        /// </summary>
        /// <value>The label max width.</value>
        public double LabelMaxWidth
		{
			// Like TextBoxMaxWidth, an explicit 0 collapses the caption. PositiveInfinity leaves
			// it unbounded.
			get { return (double)GetValue(LabelMaxWidthProperty); }
			set { SetValue(LabelMaxWidthProperty, value); }
		}

        /// <summary>
        /// Gets or sets the unit label min width.
        /// </summary>
        /// <value>The unit label min width.</value>
        public double UnitLabelMinWidth
        {
            get { return (double)GetValue(UnitLabelMinWidthProperty); }
            set { SetValue(UnitLabelMinWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the unit label max width.
        /// </summary>
        /// <value>The unit label max width.</value>
        public double UnitLabelMaxWidth
        {
            // An explicit 0 hides the unit caption, since its MaxWidth becomes 0.
            get { return (double)GetValue(UnitLabelMaxWidthProperty); }
            set { SetValue(UnitLabelMaxWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height of the text box.
        /// </summary>
        /// <value>The height of the text box.</value>
        public double TextBoxHeight
        {
            // NaN means automatic height. Any other value fixes the height of the entry box only,
            // not of the whole row.
            get { return (double)GetValue(TextBoxHeightProperty); }
            set { SetValue(TextBoxHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the text box margin.
        /// </summary>
        /// <value>The text box margin.</value>
        public Thickness TextBoxMargin
        {
            // All four margins are Thickness values copied to a single part. The StackPanel adds
            // no spacing of its own, so these margins are the only gaps between the parts.
            get { return (Thickness)GetValue(TextBoxMarginProperty); }
            set { SetValue(TextBoxMarginProperty, value); }
        }

        /// <summary>
        /// Gets or sets the label margin.
        /// </summary>
        /// <value>The label margin.</value>
        public Thickness LabelMargin
        {
            get { return (Thickness)GetValue(LabelMarginProperty); }
            set { SetValue(LabelMarginProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image margin.
        /// </summary>
        /// <value>The image margin.</value>
        public Thickness StatusImageMargin
        {
            get { return (Thickness)GetValue(StatusImageMarginProperty); }
            set { SetValue(StatusImageMarginProperty, value); }
        }

        /// <summary>
        /// Gets or sets the unit label margin.
        /// </summary>
        /// <value>The unit label margin.</value>
        public Thickness UnitLabelMargin
        {
            get { return (Thickness)GetValue(UnitLabelMarginProperty); }
            set { SetValue(UnitLabelMarginProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the status image.
        /// </summary>
        /// <value>The width of the status image.</value>
        public double StatusImageWidth
        {
            // Width and height are set separately. With the height left at NaN, the image works
            // out its height from its source and this width.
            get { return (double)GetValue(StatusImageWidthProperty); }
            set { SetValue(StatusImageWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the height of the status image.
        /// </summary>
        /// <value>The height of the status image.</value>
        public double StatusImageHeight
        {
            get { return (double)GetValue(StatusImageHeightProperty); }
            set { SetValue(StatusImageHeightProperty, value); }
        }
		#endregion


        #region Private Methods

        /// <summary>
        /// Called when text box min width changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The<see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnTextBoxMinWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            // The callback is static and shared by the property system, so the instance is
            // recovered from the sender. Any object that is not this control is ignored.
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                // The property is registered as double, so this check only guards the unboxing
                // cast below.
                if (args.NewValue is double)
                {
                    // The callback only runs when the value changes. The 160 default is therefore
                    // never pushed here, and _textBox keeps its own MinWidth until TextBoxMinWidth
                    // is set to something else.
                    parameterTextBoxControl._textBox.MinWidth = (double)args.NewValue;
                }
            }
        }
		
		/// <summary>
        /// Called when text box max width changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The<see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnTextBoxMaxWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                if (args.NewValue is double)
                {
                    // Unchanged defaults never reach this line, so the registered 0.0 does not
                    // collapse the box. Only an explicit change does.
                    parameterTextBoxControl._textBox.MaxWidth = (double)args.NewValue;
                }
            }
        }

        /// <summary>
        /// Called when label min width changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The<see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnLabelMinWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                if (args.NewValue is double)
                {
                    // WPF rejects a negative or NaN MinWidth, so an invalid value throws here at
                    // assignment, not when the property is registered.
                    parameterTextBoxControl._label.MinWidth = (double)args.NewValue;
                }
            }
        }

        /// <summary>
        /// Called when label max width changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The<see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnLabelMaxWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                if (args.NewValue is double)
                {
                    // Each call copies one value into one child. The control reads nothing back,
                    // so a child's width changed elsewhere can be overwritten by the next change
                    // here.
                    parameterTextBoxControl._label.MaxWidth = (double)args.NewValue;
                }
            }
        }
		
		/// <summary>
        /// Called when unit label min width changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The<see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnUnitLabelMinWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                if (args.NewValue is double)
                {
                    // The same one-way copy as the other width callbacks, aimed at the unit
                    // caption.
                    parameterTextBoxControl._unitLabel.MinWidth = (double)args.NewValue;
                }
            }
        }

        /// <summary>
        /// Called when unit label max width changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The<see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnUnitLabelMaxWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                if (args.NewValue is double)
                {
                    // 0 collapses the unit caption. Unchanged defaults are never applied.
                    parameterTextBoxControl._unitLabel.MaxWidth = (double)args.NewValue;
                }
            }
        }

        /// <summary>
        /// Called when text box height changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnTextBoxHeightChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                if (args.NewValue is double)
                {
                    // NaN, the registered default, restores automatic height. It only reaches the
                    // box after another value has been set first.
                    parameterTextBoxControl._textBox.Height = (double)args.NewValue;
                }
            }
        }

        /// <summary>
        /// Called when text box margin changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnTextBoxMarginChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                if (args.NewValue is Thickness)
                {
                    // The default of 10 on all sides is not applied until the value changes. Until
                    // then the box uses its own default margin.
                    parameterTextBoxControl._textBox.Margin = (Thickness)args.NewValue;
                }
            }
        }

        /// <summary>
        /// Called when label margin changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnLabelMarginChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                if (args.NewValue is Thickness)
                {
                    // Like the other margins, the default of 10 on all sides is skipped until the
                    // first change.
                    parameterTextBoxControl._label.Margin = (Thickness)args.NewValue;
                }
            }
        }

        /// <summary>
        /// Called when status image margin changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnStatusImageMarginChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                if (args.NewValue is Thickness)
                {
                    // The margin applies to the status image only. Its width and height are set by
                    // separate properties.
                    parameterTextBoxControl._statusImage.Margin = (Thickness)args.NewValue;
                }
            }
        }
		
		/// <summary>
        /// Called when unit label margin changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnUnitLabelMarginChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                if (args.NewValue is Thickness)
                {
                    // The last part in the row also takes the full default margin of 10 on all
                    // sides, but only after a change.
                    parameterTextBoxControl._unitLabel.Margin = (Thickness)args.NewValue;
                }
            }
        }
		
		/// <summary>
        /// Called when status image width changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnStatusImageWidthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                if (args.NewValue is double)
                {
                    // The 18 default is never applied by itself, so the image stays at automatic
                    // width until StatusImageWidth is changed.
                    parameterTextBoxControl._statusImage.Width = (double)args.NewValue;
                }
            }
        }

        /// <summary>
        /// Called when status image height changed.
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnStatusImageHeightChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            ParameterTextBoxControl parameterTextBoxControl = dependencyObject as ParameterTextBoxControl;
            if (parameterTextBoxControl != null)
            {
                if (args.NewValue is double)
                {
                    // NaN gives automatic height. Values set after the first change replace the
                    // image's own height.
                    parameterTextBoxControl._statusImage.Height = (double)args.NewValue;
                }
            }
        } 
		
		#endregion
		
		#region DependencyProperties

        /// <summary>
        /// Defines the <see cref="TextBoxMinWidthProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty TextBoxMinWidthProperty =
            DependencyProperty.Register("TextBoxMinWidth",
            typeof(double), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(160.0, OnTextBoxMinWidthChanged));
		
		/// <summary>
        /// Defines the <see cref="TextBoxMaxWidthProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty TextBoxMaxWidthProperty =
            DependencyProperty.Register("TextBoxMaxWidth",
            typeof(double), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(0.0, OnTextBoxMaxWidthChanged));
			
			
        /// <summary>
        /// Defines the <see cref="TextBoxHeightProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty TextBoxHeightProperty =
            DependencyProperty.Register("TextBoxHeight",
            typeof(double), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(Double.NaN, OnTextBoxHeightChanged));

        

        /// <summary>
        /// Defines the <see cref="LabelMaxWidthProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty LabelMaxWidthProperty =
            DependencyProperty.Register("LabelMaxWidth",
            typeof(double), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(0.0, OnLabelMaxWidthChanged));

        /// <summary>
        /// Defines the <see cref="LabelMinWidthProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty LabelMinWidthProperty =
            DependencyProperty.Register("LabelMinWidth",
            typeof(double), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(0.0, OnLabelMinWidthChanged));
			
			 /// <summary>
        /// Defines the <see cref="UnitLabelMaxWidthProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty UnitLabelMaxWidthProperty =
            DependencyProperty.Register("UnitLabelMaxWidth",
            typeof(double), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(0.0, OnUnitLabelMaxWidthChanged));

        /// <summary>
        /// Defines the <see cref="UnitLabelMinWidthProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty UnitLabelMinWidthProperty =
            DependencyProperty.Register("UnitLabelMinWidth",
            typeof(double), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(0.0, OnUnitLabelMinWidthChanged));


        /// <summary>
        /// Defines the <see cref="LabelMarginProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty LabelMarginProperty =
            DependencyProperty.Register("LabelMargin",
            typeof(Thickness), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(new Thickness(10, 10, 10, 10), OnLabelMarginChanged));

        /// <summary>
        /// Defines the <see cref="TextBoxMarginProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty TextBoxMarginProperty =
            DependencyProperty.Register("TextBoxMargin",
            typeof(Thickness), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(new Thickness(10, 10, 10, 10), OnTextBoxMarginChanged));

        /// <summary>
        /// Defines the <see cref="StatusImageMarginProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty StatusImageMarginProperty =
            DependencyProperty.Register("StatusImageMargin",
            typeof(Thickness), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(new Thickness(10, 10, 10, 10), OnStatusImageMarginChanged));
		
		/// <summary>
        /// Defines the <see cref="UnitLabelMarginProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty UnitLabelMarginProperty =
            DependencyProperty.Register("UnitLabelMargin",
            typeof(Thickness), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(new Thickness(10, 10, 10, 10), OnUnitLabelMarginChanged));

        /// <summary>
        /// Defines the <see cref="StatusImageWidthProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty StatusImageWidthProperty =
            DependencyProperty.Register("StatusImageWidth",
            typeof(double), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(18.0, OnStatusImageWidthChanged));

        /// <summary>
        /// Defines the <see cref="StatusImageHeightProperty"/> property.
        /// </summary>
        public static readonly DependencyProperty StatusImageHeightProperty =
            DependencyProperty.Register("StatusImageHeight",
            typeof(double), typeof(ParameterTextBoxControl),
            new FrameworkPropertyMetadata(Double.NaN, OnStatusImageHeightChanged));
		
		#endregion

	

    }
}
