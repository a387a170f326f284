namespace Telsarel.Core.Ui
{
	/// <summary>
	/// One axis tick: its text, its position on the value axis, and whether it lies in the widened
	/// part of the range.
	/// </summary>
	public class Tick
	{
		public string Label { get; set; }
		public float Position { get; set; }
		/// <summary>
		/// determins if the Tick represent an value within the extended Limits/Space
		/// </summary>
		public bool IsExtendedRange { get; set; }
	}
}
