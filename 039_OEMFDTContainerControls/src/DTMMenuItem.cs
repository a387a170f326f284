using System.Windows.Forms;
using Cynorix.Dtm.Functions;

namespace OEMFDTContainer.Controls
{
	/// <summary>
	/// This class is only a helper to store additional information to a <see cref="MenuItem"/>.
	/// </summary>
	class DTMMenuItem : MenuItem
	{
		#region Constructor

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="appId"> <see cref="ApplID"/></param>
		/// <param name="text">Caption for the menu item</param>
		/// <param name="help">Help text for the menu item</param>
		internal DTMMenuItem(string appId, string text, string help)
			: base(text)
		{
			// Has to be set to true when the template is enabled where the standard function ids for one specific dtm 
			TemplateSubmenu = false;
			// Starting disabled means an entry that no DTM function ever touches stays greyed out.
			AlreadySet = false;
			// UniqueName and ApplID both start as the appId; only ApplID is compared by
			// FindStandardFunction, only UniqueName by FindMenuItem.
			UniqueName = appId;
			ApplID = appId;
			Help = help;
			// Enabled is set later by SetStatus from the DTM function's state.
			Enabled = false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Applikation ID of the newly created menu item for the <see cref="MenuItem"/>.
		/// </summary>
		public string ApplID
		{
			get;
			protected set;
		}

		/// <summary>
		/// Function id for documentation functions. The URL to be be opened.
		/// </summary>
		public string FunctionID
		{
			get;
			set;
		}

		/// <summary>
		/// The function item wich belongs to this menu item.
		/// </summary>
		public FunctionItem FunctionItem
		{
			get;
			set;
		}

		/// <summary>
		/// The help information to be passed to parent when the a function is activated.
		/// </summary>
		public string Help
		{
			get;
			set;
		}

		#endregion

		#region Protected members

		/// <summary>
		/// Used in the methods FindMenuItem and FindStandardFunction within where applicable.
		/// Required to disable executing of already attached functionItems for specific menus.
		/// Required for the standard functions.
		/// </summary>
		protected internal bool AlreadySet
		{
			get;
			set;
		}

		/// <summary>
		/// Identifier if this is a submenu from the template.
		/// This property is required to correctly enable/disable template submenus after their functions are set.
		/// </summary>
		protected internal bool TemplateSubmenu
		{
			get;
			set;
		}

		/// <summary>
		/// The unique name of this menu item. Is used in for menu search functions.
		/// </summary>
		protected internal string UniqueName
		{
			get;
			protected set;
		}

		#endregion
	}
}
