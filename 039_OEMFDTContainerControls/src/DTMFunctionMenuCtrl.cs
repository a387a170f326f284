using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Fdt;
using Cynorix.Dtm.Functions;
using ApplicationId = Fdt.ApplicationId;
using OEMFDTContainer.Runtime;

namespace OEMFDTContainer.Controls
{
	/// <summary>
	/// User control holding a standard context menu for DTM functions.
	/// </summary>
	public class DTMFunctionMenuCtrl : UserControl
	{
		#region Declarations

		/// <summary>
		/// Delegate to send information about the clicked function to parent
		/// </summary>
		/// <param name="sender">Object triggering the event. Is always this of <see cref="DTMFunctionMenuCtrl"/></param>
		/// <param name="e">Arguments for event</param>
		public delegate void DTMFunctionMenuClickedEventHandler(object sender, DTMFunctionMenuClickedEventArgs e);

		/// <summary>
		/// Static resource information to obtain the text.
		/// </summary>
		private static ResourceManager _resourceManager;

		#endregion

		#region Constants

		/// <summary>
		/// Template element tag name for a standard application id.
		/// </summary>
		private const string StandardMenu = "StandardMenu";

		/// <summary>
		/// Template element tag name for a separator.
		/// </summary>
		private const string Separator = "Separator";

		/// <summary>
		/// Template element tag name for a submenu.
		/// </summary>
		private const string SubMenu = "SubMenu";

		/// <summary>
		/// Template element tag name to contain the function items received from a DTM.
		/// </summary>
		private const string DTMFunctions = "DTMFunctions";

		#endregion

		#region Private Attributes

		/// <summary>
		/// The main context menu.
		/// </summary>
		private ContextMenu _menu;

		/// <summary>
		/// Standard name list.
		/// </summary>
		private ArrayList _stdNameList = new ArrayList();

		/// <summary>
		/// The general branch from the menu definition, where the dtm functions will be inserted to.
		/// </summary>
		private DTMMenuItem _additionalCommandBranch;

		/// <summary>
		/// XML menu template.
		/// </summary>
		private string _xmlTemplate;

		/// <summary>
		/// Designer components.
		/// </summary>
		private IContainer components;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public DTMFunctionMenuCtrl()
		{
			InitializeComponent();
		}

		#endregion

		#region Public events

		/// <summary>
		/// Event is raised when a DTM function has been activated
		/// </summary>
		public event DTMFunctionMenuClickedEventHandler DTMContextFunctionMenuClicked;

		#endregion

		#region Public properties

		/// <summary>
		/// The generated menu control.
		/// This property is only valid if column <paramref name="xmlMenuTemplate"/> in <see cref="LoadMenuTemplate"/> contains a valid XML document.
		/// </summary>
		public virtual ContextMenu DTMFunctionMenu
		{
			get { return _menu; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Sets the XML menu template to display, select the function applID
		/// </summary>
		/// <param name="xmlMenuTemplate">string to load</param>
		public virtual void LoadMenuTemplate(string xmlMenuTemplate)
		{
			_xmlTemplate = xmlMenuTemplate;
		}

		/// <summary>
		/// Builds the menu with data that are provided from a functionProxy.
		/// </summary>
		/// <param name="functionProxy">function information to be inserted into the menu.</param>
		/// <returns>The filled menu.</returns>
		/// <exception cref="Exception">Thrown in case of an error during menu generation.</exception>
		public virtual ContextMenu BuildMenu(IProxyBaseFunctions functionProxy)
		{
			try
			{
				// GenerateMenu always replaces _menu with a new ContextMenu, so an earlier menu is
				// unhooked and disposed here and only the new one gets the Disposed hook.
				if (_menu != null)
				{
					_menu.Disposed -= MenuDisposed;
					_menu.Dispose();
				}
				GenerateMenu(functionProxy);
				// When the returned menu is disposed by its owner, MenuDisposed clears the
				// reference and disposes this control as well, so a control instance serves one
				// built menu.
				DTMFunctionMenu.Disposed += MenuDisposed;
				return DTMFunctionMenu;
			}
			catch (Exception e)
			{
				// Any failure during generation, including malformed template XML, reaches the
				// caller as one wrapped exception with a localized message and the original as
				// inner exception.
				throw new Exception(GetResString("DTMFunctionMenuCtrl001"), e);
			}
		}

		/// <summary>
		/// Makes the menu visible and positions the context menu in a parent control.
		/// </summary>
		/// <param name="parent"> where to show the menu</param>
		/// <param name="posX"> X-position of the menu relative to parent</param>
		/// <param name="posY"> Y-position of the menu relative to parent</param>
		public virtual void DisplayContext(Control parent, int posX, int posY)
		{
			// Before BuildMenu has run, or after the menu was disposed, there is nothing to show
			// and the call does nothing.
			if (DTMFunctionMenu == null)
				return;
			DTMFunctionMenu.Show(parent, new Point(posX, posY));
		}

		/// <summary>
		/// Finds a specified menu item by its unique name if any.
		/// </summary>
		/// <param name="id">name of menu item</param>
		/// <returns>Returns the <see cref="MenuItem"/> if a <see cref="MenuItem"/> with the specified id is found. 
		/// Otherwise null. </returns>
		public virtual MenuItem FindMenuItem(string id)
		{
			return FindMenuItem(id, _menu);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Finds the standard function. The functions are mapped by their applId (3rd and 4th number).
		/// So fdtDeviceParameter (407) is used for fdtExtensionFunctionPrime (400) and vice versa.
		/// </summary>
		/// <param name="collection">Collection of menu Items</param>
		/// <param name="applId">application id to find.</param>
		/// <returns>The menu item with the required appliction id</returns>
		private static DTMMenuItem FindStandardFunction(Menu.MenuItemCollection collection, string applId)
		{
			// An empty id never matches, so template entries without an appID always get their own
			// new item instead of reusing an existing one.
			if (applId == string.Empty)
			{
				return null;
			}

			// Every entry in the tree is cast to DTMMenuItem; a plain MenuItem added from outside
			// would make this loop throw.
			foreach (DTMMenuItem item in collection)
			{
				string menuApplId = item.ApplID;
				// Ids that do not start with "fdt" are compared against the stored id without its
				// first three characters, so a search for "400" can match a stored id that ends in
				// "400".
				if (!applId.StartsWith("fdt") && item.ApplID.Length > 3)
				{
					menuApplId = item.ApplID.Substring(3);
				}

				if (string.Compare(menuApplId, applId, StringComparison.InvariantCultureIgnoreCase) == 0)
				{
					return item;
				}

				// Search is depth first in menu order, so the first match in the tree wins when an
				// id occurs twice.
				DTMMenuItem subMenu = FindStandardFunction(item.MenuItems, applId);
				if (subMenu != null)
				{
					return subMenu;
				}
			}

			return null;
		}

		/// <summary>
		/// Clears the used reference to menu
		/// </summary>
		/// <param name="sender">Not used</param>
		/// <param name="e">Not used</param>
		private void MenuDisposed(object sender, EventArgs e)
		{
			_menu = null;
			// Disposing the control disposes components and base resources; _menu is already null
			// here, so the menu is not disposed a second time.
			Dispose(true);
		}

		/// <summary>
		/// Launches the standard function with the provided <see cref="DTMMenuItem.ApplID"/>
		/// </summary>
		/// <param name="sender">Used to extract the application ID</param>
		/// <param name="e">Not used</param>
		private void ItemClick(object sender, EventArgs e)
		{
			// The exact type is compared, so a subclass of DTMMenuItem would be ignored by the
			// click handler.
			if (sender.GetType() != typeof(DTMMenuItem))
			{
				return;
			}

			DTMMenuItem item = (DTMMenuItem)sender;
			// The help passed on is the one current at click time, which may have been replaced
			// from the standard name list.
			var handlerArgs = new DTMFunctionMenuClickedEventArgs(item.ApplID, item.FunctionItem, item.Help, null);
			if (DTMContextFunctionMenuClicked != null)
			{
				DTMContextFunctionMenuClicked(this, handlerArgs);
			}
		}

		/// <summary>
		/// Finds a specified menu item by its unique name if any.
		/// </summary>
		/// <param name="id">name of menu item</param>
		/// <param name="menu">Current branch of menu tree</param>
		/// <returns>Returns the <see cref="MenuItem"/> if a <see cref="MenuItem"/> with the specified id is found. 
		/// Otherwise null. </returns>
		private MenuItem FindMenuItem(string id, Menu menu)
		{
			// Handle DTMMenuItem separately
			var dtmMenu = menu as DTMMenuItem;
			// Only DTMMenuItem entries carry a UniqueName; the ContextMenu root itself never
			// matches and is only searched through.
			if (dtmMenu != null && dtmMenu.UniqueName == id)
			{
				return (MenuItem)menu;
			}

			foreach (MenuItem item in menu.MenuItems)
			{
				MenuItem subItem = FindMenuItem(id, item);
				if (subItem != null)
				{
					return subItem;
				}
			}

			return null;
		}

		#region Menu Generation

		/// <summary>
		/// Generates the menu and handles template logic.
		/// </summary>
		/// <param name="functionProxy">Provides data to build the menu</param>
		private void GenerateMenu(IProxyBaseFunctions functionProxy)
		{
			_menu = new ContextMenu();

			// Without DTM functions the menu stays empty and the template is not even parsed, so
			// BuildMenu returns an empty menu.
			if (functionProxy.DTMFunctions != null)
			{
				// generate menu from template
				GenerateTemplateMenu();

				// Order matters: functions must be inserted after the template so standard entries
				// and the insert point exist, captions are replaced before pruning, and separators
				// are trimmed last because removing submenus can leave separators at the edges.
				InsertFunctions(_menu, functionProxy.DTMFunctions, true);

				ReplaceTempAppEntries(_menu);

				RemoveUnnecessarySubmenus(_menu);

				RemoveUnnecessarySeparators(_menu);
			}
		}

		/// <summary>
		/// Generates the menu for functions from the menu template and deletes nonexisting or unused parts of the template
		/// </summary>
		private void GenerateTemplateMenu()
		{
			// Both fields are reset so a second build does not reuse the insert point or standard
			// names of an earlier template.
			_additionalCommandBranch = null;
			_stdNameList = new ArrayList();

			if (string.IsNullOrEmpty(_xmlTemplate))
			{
				return;
			}

			var xml = new XmlDocument();
			// LoadXml throws on invalid XML; BuildMenu turns that into its wrapped exception.
			xml.LoadXml(_xmlTemplate);

			// select the node "Main"
			XmlNode mainNode = xml.SelectSingleNode("Main");
			if (mainNode == null)
			{
				return;
			}

			XmlNode standardFunctionItems = mainNode.SelectSingleNode("StandardFunctionNames");
			if (standardFunctionItems == null)
			{
				return;
			}

			XmlNodeList childNodes = standardFunctionItems.SelectNodes("Data");
			if (childNodes == null)
			{
				return;
			}

			foreach (XmlNode childNode in childNodes)
			{
				if (childNode.GetType() == typeof(XmlElement))
				{
					var element = (XmlElement)childNode;
					var appId = string.Empty;
					var caption = string.Empty;
					var help = string.Empty;

					XmlAttribute xmlAttribute = element.GetAttributeNode("appID");
					if (xmlAttribute != null)
					{
						appId = xmlAttribute.Value;
					}

					// Entries without an appID are skipped since they could never be matched by
					// ReplaceTempAppEntries.
					if (appId.Length == 0)
					{
						continue;
					}

					xmlAttribute = element.GetAttributeNode("caption");
					if (xmlAttribute != null)
					{
						caption = xmlAttribute.Value;
					}

					xmlAttribute = element.GetAttributeNode("help");
					if (xmlAttribute != null)
					{
						help = xmlAttribute.Value;
					}

					var functionTemplate = new DtmStandardFunctionTemplate(appId, caption, help);
					_stdNameList.Add(functionTemplate);
				}
			}

			//
			// insert menu
			// ----------------------------
			//

			// select the node MenuTemplate
			XmlNode menuTemplate = mainNode.SelectSingleNode("MenuTemplate");
			if (menuTemplate == null)
			{
				return;
			}

			// Comments, whitespace and text nodes under MenuTemplate are skipped; only elements
			// become menu entries.
			IEnumerable<XmlElement> templateNodes = menuTemplate.ChildNodes
				.Cast<XmlNode>().Where(node => node.GetType() == typeof(XmlElement))
				.Cast<XmlElement>();

			foreach (XmlElement xmlElm in templateNodes)
			{
				InsertTemplateElement(xmlElm, _menu);
			}
		}

		/// <summary>
		/// Inserts the function information into the menu.
		/// </summary>
		/// <param name="parent">Current branch for parenting</param>
		/// <param name="funcs">Function information to insert</param>
		/// <param name="top">True if the functions are inserted directly into <paramref name="parent"/></param>
		private void InsertFunctions(Menu parent, FunctionInfo funcs, bool top)
		{
			// With top true, the functions go straight into the given menu and no default-function
			// item is created.
			Menu branch = top ? parent : MakeOrUseMenuItem(parent, funcs.DefaultFunctionId, funcs.FunctionItems);
			FdtList<FunctionItem> functionItems = funcs.FunctionItems;
			if (functionItems != null)
			{
				InsertDataFunctions(branch, functionItems, false);
			}
		}

		/// <summary>
		/// Inserts an xml element (from the template) into the current branch of the menu.
		/// </summary>
		/// <param name="xmlElm">template node to insert</param>
		/// <param name="menu">current branch to insert the template</param>
		private void InsertTemplateElement(XmlElement xmlElm, Menu menu)
		{
			XmlAttribute xmlAttribute;
			string nodeName = xmlElm.Name;
			// Element names not covered by a case are ignored silently, including their children.
			switch (nodeName)
			{
				// ----------------------------
				// StandardMenu
				// ----------------------------
				case StandardMenu:
					{
						string appId = string.Empty;

						xmlAttribute = xmlElm.GetAttributeNode("appID");
						if (xmlAttribute != null)
						{
							appId = xmlAttribute.Value;
						}

						// check for standard names
						MakeOrUseMenuItem(menu, appId, appId, appId);

						break;
					}

				// ----------------------------
				// Separator
				// ----------------------------
				case Separator:
					{
						var appId = string.Empty;
						xmlAttribute = xmlElm.GetAttributeNode("appID");
						if (xmlAttribute != null)
						{
							appId = xmlAttribute.Value;
						}

						// A template separator keeps its appID, so it can be found by id like any
						// other entry.
						menu.MenuItems.Add(new DTMMenuItem(appId, "-", string.Empty));

						break;
					}
				// ----------------------------
				// SubMenu
				// ----------------------------
				case SubMenu:
					{
						var appId = string.Empty;
						var caption = string.Empty;
						var tooltip = string.Empty;

						xmlAttribute = xmlElm.GetAttributeNode("appID");
						if (xmlAttribute != null)
						{
							appId = xmlAttribute.Value;
						}

						xmlAttribute = xmlElm.GetAttributeNode("caption");
						if (xmlAttribute != null)
						{
							caption = xmlAttribute.Value;
						}

						xmlAttribute = xmlElm.GetAttributeNode("tooltip");
						if (xmlAttribute != null)
						{
							tooltip = xmlAttribute.Value;
						}

						// check for standard names
						DTMMenuItem currentBranch = MakeOrUseMenuItem(menu, appId, caption, tooltip);
						// Marking the branch lets SetStatus later enable it only while at least
						// one child is enabled.
						currentBranch.TemplateSubmenu = true;

						// call submenu elements recursively
						foreach (XmlNode childNode in xmlElm.ChildNodes)
						{
							if (childNode.GetType() != typeof(XmlElement))
							{
								continue;
							}

							var childElement = (XmlElement)childNode;

							InsertTemplateElement(childElement, currentBranch);
						}

						break;
					}

				// ----------------------------
				// DTM function insert point
				// ----------------------------
				case DTMFunctions:
					{
						// Only the first DTMFunctions marker inside a submenu counts; a marker at
						// top level is ignored, so DTM functions then go straight into their
						// parent branch.
						if (menu.GetType() == typeof(DTMMenuItem) && _additionalCommandBranch == null)
						{
							_additionalCommandBranch = (DTMMenuItem)menu;
						}

						break;
					}
			}
		}

		#endregion

		#region Menu Generation

		/// <summary>
		/// Finds or instantiates a menu item for use in the menu structure.
		/// </summary>
		/// <param name="currentBranch">Currently valid menu branch to insert an entry</param>
		/// <param name="defaultFunctionId">Optional DefaultFunctionId for html dtms</param>
		/// <param name="functionItems"> A list of function items that may contain the default function id</param>
		/// <returns>Item for use in tree</returns>
		private DTMMenuItem MakeOrUseMenuItem(Menu currentBranch, int? defaultFunctionId, FdtList<FunctionItem> functionItems)
		{
			// Without a default id, the id of the first executable function that carries an
			// application id is used; -1 means none was found.
			int functionId = defaultFunctionId.HasValue
				? defaultFunctionId.Value
				: GetFirstAvailableApplicationId(functionItems);

			DTMMenuItem menuItem = FindStandardFunction(functionId);
			ExecutableFunction functionItem = GetFunctionItemByFunctionId(functionId, functionItems);

			// An existing standard entry keeps the function of its first assignment; later calls
			// only mark it as set again.
			if (menuItem != null)
			{
				if (!menuItem.AlreadySet)
				{
					menuItem.FunctionItem = functionItem;
					SetStatus(menuItem, functionItem);
				}

				menuItem.AlreadySet = true;
				return menuItem;
			}
			else
			{
				// A positive id with no matching template entry yields a separator carrying id "0"
				// rather than a function entry.
				if (functionId > -1)
				{
					menuItem = new DTMMenuItem("0", "-", string.Empty);
				}
				else
				{
					// Reached only with id -1, where GetFunctionItemByFunctionId looks up function
					// id -1; if no such function exists, functionItem is null and Label throws.
					string caption = string.IsNullOrEmpty(functionItem.Label)
										 ? "### Empty Label In Function Item"
										 : functionItem.Label;
					menuItem = new DTMMenuItem(functionId.ToString(CultureInfo.InvariantCulture), caption, functionItem.Descriptor);
					menuItem.FunctionItem = functionItem;
					SetStatus(menuItem, functionItem);
					menuItem.Click += ItemClick;
				}
			}

			// New items aimed at the root are redirected into the DTM function branch when the
			// template defines one.
			if (currentBranch.GetType() != typeof(DTMMenuItem))
			{
				DTMMenuItem addCmdBranch = GetAdditionalCommandsMenuItem();
				if (addCmdBranch != null)
				{
					currentBranch = addCmdBranch;
				}
			}

			currentBranch.MenuItems.Add(menuItem);
			return menuItem;
		}

		/// <summary>
		/// Tries to fetch the first available application from a list of function items and returns it as an int
		/// </summary>
		/// <param name="functionItems">A list of functions from which to fetch an application id</param>
		/// <returns>Returns the first application id found in a list of function items, returns -1 if nothing found</returns>
		private int GetFirstAvailableApplicationId(FdtList<FunctionItem> functionItems)
		{
			// -1 signifies that nothing was found yet
			int retInt = -1;
			// Look in all functions in the list
			foreach (FunctionItem item in functionItems)
			{
				// Only check executable functions since only they can have app id's
				if (item is ExecutableFunction)
				{
					ExecutableFunction execFunction = item as ExecutableFunction;
					// If function has application id
					if (execFunction.ApplicationId != null)
					{
						// Look through all function id's from ApplicationId like ApplicationID400, ApplicationID401 etc
						foreach (object value in Enum.GetValues(typeof(ApplicationId)))
						{
							// The enum value whose name equals the function's application id is
							// parsed back to an int, so this works only for enum members whose
							// ToString yields digits.
							if (execFunction.ApplicationId.Value.CompareTo(Enum.GetName(typeof(ApplicationId), value)) == 0)
							{
								retInt = int.Parse(value.ToString());
							}
						}

						// Only do the above check for first function found
						break;
					}
				}
			}
			return retInt;
		}

		/// <summary>
		/// Searches a list of function items for a specific function ID and returns that function item if found
		/// </summary>
		/// <param name="functionId">The function that is being searched for</param>
		/// <param name="functionItems">A list of function items that may contain the requested function</param>
		/// <returns>Returns the function item if function was found, returns null if nothing found</returns>
		private ExecutableFunction GetFunctionItemByFunctionId(int functionId, FdtList<FunctionItem> functionItems)
		{
			ExecutableFunction retFunct = null;
			// Look in all functions in the list
			foreach (FunctionItem item in functionItems)
			{
				// Only check executable functions since only they can have ApplicationID
				if (item is ExecutableFunction)
				{
					ExecutableFunction execFunction = item as ExecutableFunction;
					// The first function with the id wins; later duplicates are ignored.
					if (execFunction.FunctionId == functionId)
					{
						retFunct = execFunction;
						break;
					}
				}
			}
			return retFunct;
		}

		/// <summary>
		/// Tries to find a predefined standard function with the given ID in the current markup of the menu
		/// </summary>
		/// <param name="applId">ID Of the standard function to look for</param>
		/// <returns>The menu item if a standard function was found, otherwise null</returns>
		private DTMMenuItem FindStandardFunction(string applId)
		{
			return FindStandardFunction(_menu.MenuItems, applId);
		}

		/// <summary>
		/// Tries to find a predefined standard function with the given ID in the current markup of the menu
		/// </summary>
		/// <param name="defaultFunctionId">Default ID Of the standard function to look for</param>
		/// <returns>The menu item if a standard function was found, otherwise null</returns>
		private DTMMenuItem FindStandardFunction(int defaultFunctionId)
		{
			return FindStandardFunction(_menu.MenuItems, defaultFunctionId.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Returns the master node for DTM specific functions
		/// </summary>
		/// <returns>The master node or null if does not exist</returns>
		private DTMMenuItem GetAdditionalCommandsMenuItem()
		{
			return _additionalCommandBranch;
		}

		/// <summary>
		/// This method gets an already know menu item or inserts a new one
		/// </summary>
		/// <param name="currentBranch">Currently valid menu branch to insert an entry</param>
		/// <param name="appId">Only used for known command</param>
		/// <param name="caption">Text of this menu item</param>
		/// <param name="tooltip">Tooltip to be displayed for this menu item</param>
		/// <returns>Item for use in tree</returns>
		private DTMMenuItem MakeOrUseMenuItem(Menu currentBranch, string appId, string caption, string tooltip)
		{
			// Either use a known menu item container for execution of known commands or create a new one to be used
			DTMMenuItem menuItem = FindStandardFunction(appId);
			if (menuItem == null)
			{
				menuItem = new DTMMenuItem(appId, caption, tooltip);
				menuItem.Click += ItemClick;
				currentBranch.MenuItems.Add(menuItem);
			}
			else
			{
				// Reusing a template entry clears AlreadySet so the next function-based call may
				// assign its function item again.
				menuItem.AlreadySet = false;
			}

			return menuItem;
		}

		/// <summary>
		/// Generation of a <paramref name="functionItem"/> and appends to current branch
		/// </summary>
		/// <param name="currentBranch">Currently valid menu branch</param>
		/// <param name="appId">Optional application id. Required for standard function ids used in template.
		/// In case of inserting normal function items it will not be used.</param>
		/// <param name="functionItem">Function to build</param>
		/// <returns>Item for use in tree</returns>
		private DTMMenuItem MakeOrUseMenuItem(Menu currentBranch, string appId, FunctionItem functionItem)
		{
			// Either use a known menu item container for execution of known commands or create a new one to be used
			DTMMenuItem menuItem = FindStandardFunction(appId);
			if (menuItem == null)
			{
				// appId: string.Empty to provide uniqueness
				string help = !string.IsNullOrEmpty(appId) ? appId : functionItem.Descriptor;
				string caption = string.IsNullOrEmpty(functionItem.Label) && string.IsNullOrEmpty(appId)
									 ? "### Empty Label In Function Item"
									 : functionItem.Label;
				caption = !string.IsNullOrEmpty(appId) ? appId : caption;
				menuItem = new DTMMenuItem(appId, caption, help);
				menuItem.FunctionItem = functionItem;
				menuItem.Click += ItemClick;
				currentBranch.MenuItems.Add(menuItem);
			}
			else
			{
				menuItem.FunctionItem = functionItem;
				menuItem.AlreadySet = false;
			}

			return menuItem;
		}

		/// <summary>
		/// Sets the status of the menu item. In addition to enabled, disabled all data is set to the menu item here were required.
		/// </summary>
		/// <param name="menu">Menu item to complete</param>
		/// <param name="status">Status from the DTM</param>
		/// <returns> Returns false when menu does not contain DTMMenuItem</returns>
		private bool SetStatus(Menu menu, FunctionItem status)
		{
			if (menu.GetType() != typeof(DTMMenuItem))
			{
				return false;
			}

			var menuItem = (DTMMenuItem)menu;
			menuItem.Enabled = status.Enabled;

			// A template submenu follows its children: it becomes disabled when none of them is
			// enabled.
			if (menuItem.Parent is DTMMenuItem parentMenu && parentMenu.TemplateSubmenu)
			{
				parentMenu.Enabled = parentMenu.MenuItems.Cast<MenuItem>().Any(m => m.Enabled);
			}

			// independent from enabled the visible flags have to set to 
			menuItem.Visible = !status.Hidden;

			return true;
		}

		/// <summary>
		/// Inserts all functions in the list into the context menu
		/// </summary>
		/// <param name="parent">Current branch for parenting</param>
		/// <param name="funcList">List to handle</param>
		/// <param name="isFunctionGroup">To handle this menu item different when this is an additional function
		/// group enclosed in the FunctionInfo element </param>
		private void InsertDataFunctions(Menu parent, FdtList<FunctionItem> funcList, bool isFunctionGroup = false)
		{
			foreach (FunctionItem item in funcList)
			{
				// if the documentation functions were added by the template nothing to insert here
				if (item is DocumentFunction doc)
				{
					// Functions inside a group stay in the group; only top-level items are moved
					// into the DTM function branch.
					Menu menu = _additionalCommandBranch != null && !isFunctionGroup ? _additionalCommandBranch : parent;
					InsertDocument(menu, doc);
				}
				else if (item is ExecutableFunction execFunc)
				{
					if (execFunc.ApplicationId.HasValue)
					{
						// Standard functions are placed by id into their template entry when one
						// exists; otherwise they are added to parent.
						InsertStandardFunction(parent, execFunc);
					}
					else
					{
						// use the additional command branch if present to insert this function
						Menu menu = _additionalCommandBranch != null && !isFunctionGroup ? _additionalCommandBranch : parent;
						InsertFunction(menu, execFunc);
					}
				}
				else if (item is FunctionGroup group)
				{
					// A group's application id is turned into its enum text, so it matches
					// template appIDs given as enum names.
					var applId = group.ApplicationId.HasValue ? group.ApplicationId.Value.ToString() : string.Empty;
					var caption = string.IsNullOrEmpty(item.Label) ? "### Empty Label In Function Item" : item.Label;
					// use the additional command branch if present to insert this function
					Menu menu = _additionalCommandBranch != null && !isFunctionGroup ? _additionalCommandBranch : parent;
					DTMMenuItem menuItem = MakeOrUseMenuItem(menu, applId, caption, item.Descriptor);
					InsertDataFunctions(menuItem, group.FunctionItems, true);
					// Status is set after the children so the template-submenu rule can look at
					// their Enabled state.
					SetStatus(menuItem, item);
				}
			}
		}

		/// <summary>
		/// Inserts a simple ExecutablePath into an already given branch.
		/// </summary>
		/// <param name="parent">Current branch of menu</param>
		/// <param name="executableFunction">ExecutablePath to build</param>
		private void InsertFunction(Menu parent, ExecutableFunction executableFunction)
		{
			DTMMenuItem menuItem = MakeOrUseMenuItem(parent, string.Empty, executableFunction);
			SetStatus(menuItem, executableFunction);
		}

		/// <summary>
		/// Inserts a standard ExecutablePath into an already given branch respecting predefined standard logic
		/// </summary>
		/// <param name="parent">Current branch of menu</param>
		/// <param name="func">ExecutablePath to build</param>
		private void InsertStandardFunction(Menu parent, ExecutableFunction func)
		{
			// Convert the standard id
			string applId = func.ApplicationId.HasValue ? Enum.GetName(typeof(ApplicationId), func.ApplicationId) : string.Empty;

			DTMMenuItem menuItem = MakeOrUseMenuItem(parent, applId, func);
			SetStatus(menuItem, func);
		}

		/// <summary>
		/// Inserts a document item to the menu
		/// </summary>
		/// <param name="parent">Current branch of menu</param>
		/// <param name="func">Document function to build</param>
		private void InsertDocument(Menu parent, DocumentFunction func)
		{
			DTMMenuItem menuItem = MakeOrUseMenuItem(parent, string.Empty, func);
			SetStatus(menuItem, func);
			// additional the url information for opening browser
			menuItem.FunctionID = func.Document.PathOrUrl.OriginalString;
		}

		/// <summary>
		/// Replaces the template menu item tooltip and caption with the default tooltip and caption from DTM
		/// </summary>
		/// <param name="menu">The menu to start searching for standard functions menu entrys</param>
		private void ReplaceTempAppEntries(Menu menu)
		{
			// Replace captions and tooltips for standard function entries
			// in children
			var dtmMenuItem = menu as DTMMenuItem;
			if (dtmMenuItem != null)
			{
				if (!string.IsNullOrEmpty(dtmMenuItem.ApplID))
				{
					foreach (DtmStandardFunctionTemplate function in _stdNameList)
					{
						// The first matching standard name wins; ids are compared case sensitive
						// here, unlike FindStandardFunction.
						if (function.Id == dtmMenuItem.ApplID)
						{
							dtmMenuItem.Help = function.Help;
							dtmMenuItem.Text = function.Caption;
							break;
						}
					}
				}
			}

			// Every child is cast to DTMMenuItem, so the tree must hold only DTMMenuItem entries.
			foreach (DTMMenuItem element in menu.MenuItems)
			{
				ReplaceTempAppEntries(element);
			}
		}

		/// <summary>
		/// Removes unnecessary Separators from the menu generated from the template.
		/// </summary>
		/// <param name="menu">The menu to search for separators.</param>
		private void RemoveUnnecessarySeparators(Menu menu)
		{
			// Remove the first entry if it is a separator
			if (menu.MenuItems.Count == 0)
			{
				return;
			}
			// Only one separator is removed at each end; two separators in a row, or in the
			// middle, stay.
			if (menu.MenuItems[0].Text == "-")
			{
				menu.MenuItems.RemoveAt(0);
			}

			// Remove the last entry if it is a separator
			if (menu.MenuItems.Count == 0)
			{
				return;
			}

			int itemsIndex = menu.MenuItems.Count;
			if (itemsIndex > 0 && menu.MenuItems[itemsIndex - 1].Text == "-")
			{
				menu.MenuItems.RemoveAt(itemsIndex - 1);
			}

			// Search all menus for separators
			foreach (DTMMenuItem element in menu.MenuItems)
			{
				RemoveUnnecessarySeparators(element);
			}
		}

		/// <summary>
		/// Recursively removes obsolete submenus and their entries from the menu.
		/// Only removes as much as possible, given submenus that have valid menu entries will not get removed.
		/// </summary>
		/// <param name="menu">The menu to search for submenus</param>
		/// <returns> True if highest level sub-menu needs to be removed</returns>
		private bool RemoveUnnecessarySubmenus(Menu menu)
		{
			//
			// Preceding removal of all empty submenus.
			//
			for (int item = 0; item < menu.MenuItems.Count; item++)
			{
				// Removing an item steps the index back one so that the next item is not skipped.
				var current = (DTMMenuItem)menu.MenuItems[item];
				if (current.Text == "-")
				{
					continue;
				}

				bool itemDeletionRequested = RemoveUnnecessarySubmenus(current);
				// Items holding a function are kept even when they count as removable; only empty
				// template branches go.
				if (itemDeletionRequested && current.FunctionItem == null)
				{
					menu.MenuItems.Remove(current);
					item--;
				}
			}

			//
			// Check the current menu if it is empty. This results from the template and impacts on: submenus, separators (2)
			//
			int numHidden = 0;
			MenuItem.MenuItemCollection menuItemCollection = menu.MenuItems;
			foreach (MenuItem item in menuItemCollection)
			{
				if (!item.Visible)
				{
					numHidden++;
				}
			}

			// by this value it can be decided if the top level Menu branch needs to be deleted or not
			if (menuItemCollection.Count != 0)
			{
				// A branch whose children are all hidden counts as removable.
				return numHidden == menuItemCollection.Count;
			}
			// An empty DTMMenuItem or an empty root reports true.
			return true;
		}

		#endregion

		/// <summary>
		/// Retrieves a resource string.
		/// </summary>
		/// <param name="resId">id of resource to load</param>
		/// <returns>resource as string contained in the specified resource id</returns>
		private string GetResString(string resId)
		{
			if (_resourceManager == null)
			{
				_resourceManager = new ResourceManager("OEMFDTContainer.Controls.Resources.VisualControls", Assembly.GetExecutingAssembly());
			}

			string resString = _resourceManager.GetString(resId);

			if (resString == null)
			{
				// A missing resource yields a visible "##" text with base name and id instead of
				// null.
				return new StringBuilder("##").Append(_resourceManager.BaseName).Append(":").Append(resId).ToString();
			}

			return resString;
		}

		/// <summary>
		/// Insert all static functions in the list into the context menu.
		/// </summary>
		/// <param name="rootMenu">Current branch for parenting.</param>
		/// <param name="staticFunctionInfo">List to be handled.</param>
		[SuppressMessage("Microsoft.CodeQuality", "IDE0060:RemoveUnusedParameter")]
		private void InsertStaticFunctions(Menu rootMenu, StaticFunctionInfo staticFunctionInfo)
		{
			// If no list, no function.
			if (staticFunctionInfo == null)
			{
				return;
			}

			FdtList<StaticFunctionDescription> staticFunctionItems = staticFunctionInfo.StaticFunctionItems;

			if (staticFunctionItems != null)
			{
				// Determines if the execution context has no functions.
				var countStaticFunctions = staticFunctionItems.Count;
			}
		}

		#endregion

		#region Component

		/// <summary>
		/// Initializes the control layout.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "DTMFunctionMenuCtrl";
			this.Size = new Size(72, 64);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (_menu != null)
				{
					_menu.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
