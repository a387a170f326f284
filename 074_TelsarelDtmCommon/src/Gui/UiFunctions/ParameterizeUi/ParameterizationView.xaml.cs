namespace Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Resembles the user control for the parameterization user interface
    /// </summary>
    public partial class ParameterizationView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterizationView"/> class.
        /// </summary>
        public ParameterizationView()
        {
            this.InitializeComponent();
            // Short operations finish without flashing the busy indicator; it appears only after
            // three seconds.
            this.BusyIndicator.DisplayAfter = TimeSpan.FromSeconds(3);
        }
    }
}
