using System.Diagnostics.CodeAnalysis;

using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
	/// <summary>
	/// The viewmodel for a hysteresis mark.
    /// </summary>
    public class HysteresisMarkVm : ViewModelElement, IHysteresisMarkVm
    {
	    private bool _isVisible;
	    private uint _level;
	    private double _value;

	    /// <summary>
	    /// Internal property with value the hysteresis mark level.
	    /// </summary>
	    public uint Level
	    {
		    get => this._level;
		    internal set => this.SetProperty(ref this._level, value);
	    }

	    /// <inheritdoc />
        public double Value
        {
            get => this._value;
            // SetProperty is used so a binding sees the change only when the value differs.
            internal set => this.SetProperty(ref this._value, value);
        }

	    /// <summary>
	    /// Internal property with value whether the hysteresis mark is visible.
	    /// </summary>
	    public bool IsVisible
        {
            get => this._isVisible;
            internal set => this.SetProperty(ref this._isVisible, value);
        }
    }
}
