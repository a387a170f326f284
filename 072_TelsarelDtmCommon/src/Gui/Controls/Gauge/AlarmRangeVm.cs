using System.Diagnostics.CodeAnalysis;

using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
	/// <summary>
	/// The viewmodel for the alarm ranges.
    /// </summary>
	public class AlarmRangeVm : ViewModelElement, IInputRangeVm
    {
        private bool _isTripped;
        private bool _isVisible;
        private double _rangeEnd;
        private double _rangeStart;
        private uint _level;

	    /// <summary>
	    /// Internal property with value the alarm range level.
	    /// </summary>
	    public uint Level
	    {
		    get => this._level;
		    internal set => this.SetProperty(ref this._level, value);
	    }

	    /// <summary>
	    /// Internal property with value whether the range is tripped.
	    /// </summary>
	    public bool IsTripped
	    {
		    get => this._isTripped;
		    internal set => this.SetProperty(ref this._isTripped, value);
	    }

	    /// <inheritdoc />
	    public double RangeStart
	    {
		    get => this._rangeStart;
		    internal set
		    {
			    // RangeWidth is derived from both ends, so each end's setter also raises
			    // RangeWidth, or a bound width would go stale.
			    this.SetProperty(ref this._rangeStart, value);
			    this.InvokePropertyChanged(nameof(this.RangeWidth));
		    }
	    }

	    /// <inheritdoc />
	    public double RangeEnd
	    {
		    get => this._rangeEnd;
		    internal set
		    {
			    this.SetProperty(ref this._rangeEnd, value);
			    this.InvokePropertyChanged(nameof(this.RangeWidth));
		    }
	    }

	    /// <inheritdoc />
        public double RangeWidth
        {
            // Not clamped: if RangeEnd is below RangeStart the width is negative, e.g. start 10
            // and end 4 gives -6.
            get => this.RangeEnd - this.RangeStart;
	    }

	    /// <summary>
	    /// Internal property with value whether the range is visible.
	    /// </summary>
	    public bool IsVisible
        {
            get => this._isVisible;
            internal set => this.SetProperty(ref this._isVisible, value);
        }
    }
}
