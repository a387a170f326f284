using System;

namespace SydaRio.DtmManager.Gui
{
	/// <summary>
	/// To mark external SydaRio.DtmManager Gui referenced library
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false)]
	public class ReferencedGuiLibraryAttribute : System.Attribute
	{
        /// <summary>
        /// the instanciation constructor, 
        /// </summary>
		public ReferencedGuiLibraryAttribute()
		{}
	}
}
