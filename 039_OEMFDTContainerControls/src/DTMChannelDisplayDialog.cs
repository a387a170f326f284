using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Cynorix.Dtm.Functions;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Controls.Misc;

namespace OEMFDTContainer.Controls
{
	/// <summary>
	/// Form presenting a list of Channels currently available for use
	/// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public partial class DTMChannelDisplayDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// Each column takes half the list width; see SetColumnWidths.
        /// </summary>
        private const double CHANNEL_COLUMN_WIDTH_PROPORTION = 0.5;
        private const double PROTOCOL_COLUMN_WIDTH_PROPORTION = 0.5;

        /// <summary>
        /// There is one flag per column, and true means the next sort on that column is ascending.
        /// </summary>
        private bool[] _columnSortOrder;
        private string _menuTemplate;
        private ICommChannelProxy _currentChannel;
        private IEnvironmentGui _envGui;
        private DTMFunctionMenuCtrl _menuCtrl;

        /// <summary>
        /// Constructs an instance of the DTMChannelDisplayDialog.
        /// </summary>
        /// <param name="menuTemplate">An ID to identify the required menu
        /// definition in the UiDescription file.</param>
        /// <param name="dtmCatalogue">The catalogue of installed DTMs,
        /// used to get a display string for the DTM to which a CommChannel
        /// belongs.</param>
        /// <param name="dtmProxy">The DTM whose CommChannels are to be displayed.</param>
        /// <param name="envGui">The environment GUI.</param>
        public DTMChannelDisplayDialog(string menuTemplate, IDTMCatalog dtmCatalogue, IDTMProxy dtmProxy, IEnvironmentGui envGui)
        {
            this.InitializeComponent();

            // Initialise the class by:
            // o making the help button visible/invisible as appropriate;
            // o setting the sort order of all columns to ascending;
            // o filling the channel list, sorted by the first column;
            // o setting the column sizes.
            // Set the data members to indicate no channel with a function menu is currently being processed.
            this.btnHelp.Visible = UtilityManager.IsHelpAvailableForControl(this);
            int numberOfColumns = this.m_channelList.Columns.Count;
            this._columnSortOrder = new bool[numberOfColumns];
            for (int i = 0; i < numberOfColumns; i++)
            {
                this._columnSortOrder[i] = true;
            }

            // This must come after _columnSortOrder is filled, because the initial sort goes
            // through channelList_ColumnClick, which indexes that array.
            this.InitialiseChannelList(dtmCatalogue, dtmProxy);
            // Widths are computed once here from the list width set by InitializeComponent.
            this.SetColumnWidths();

            this._menuTemplate = menuTemplate;
            this._currentChannel = null;
            this._envGui = envGui;
            this._menuCtrl = null;

            // The designer size becomes the floor, so the dialog can grow but cannot shrink below
            // it.
            this.MinimumSize = this.Size;
        }

        /// <summary>
        /// Handles clicking the ? (help) button.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs eventArgs)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// Shows help for this dialog.
        /// </summary>
        private void ShowHelp()
        {
            try
            {
                UtilityManager.ShowHelp(this.Name);
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Called when the column headers are clicked.
        /// </summary>
        private void channelList_ColumnClick(object sender, ColumnClickEventArgs eventArgs)
        {
            // Sort by the clicked column and toggle the sort order.
            int column = eventArgs.Column;
            bool sortOrder = this._columnSortOrder[column];
            NetworkViewControl.NetworkViewSortOrder comparer = new NetworkViewControl.NetworkViewSortOrder(column, sortOrder);
            // Assigning ListViewItemSorter sorts the items at once, so no separate Sort call is
            // needed.
            this.m_channelList.ListViewItemSorter = comparer;

            // Note the change in sort order for next time.
            this._columnSortOrder[column] = !sortOrder;
        }

        /// <summary>
        /// Called when the user has pressed a key in the channel list box.
        /// </summary>
        private void channelList_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            try
            {
                // Default the key pressed to handled - ensure that each important switch fragment clears this if unwilling
                // to handle.
                bool handled = true;
                Keys key = eventArgs.KeyCode;
                // Any F10 is marked handled, so plain F10 never reaches the form's default
                // handling. Only Shift+F10 opens the menu.
                if (key == Keys.F10)
                {
                    // Shift-F10 displays the context menu.
                    if (eventArgs.Shift)
                    {
                        // This throws ArgumentOutOfRangeException when nothing is selected, and
                        // the catch below reports it in the error dialog.
                        ListViewItem item = this.m_channelList.SelectedItems[0];
                        System.Drawing.Point point = Control.MousePosition;
                        this.ShowChannelMenu(point.X, point.Y, item);
                    }
                }
                else
                {
                    handled = false;
                }

                eventArgs.Handled = handled;
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Called when a mouse button has been pressed in the channel list box.
        /// </summary>
        private void channelList_MouseDown(object sender, MouseEventArgs eventArgs)
        {
            try
            {
                if (eventArgs.Button == MouseButtons.Right)
                {
                    // The coordinates are relative to the list, matching those that menu.Show
                    // takes. A click on empty space shows no menu.
                    ListViewItem item = this.m_channelList.GetItemAt(eventArgs.X, eventArgs.Y);
                    if (item != null)
                    {
                        this.ShowChannelMenu(eventArgs.X, eventArgs.Y, item);
                    }
                }
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this);
            }
        }

        /// <summary>
        /// Called when menu function has been selected for the current CommChannel.
        /// </summary>
        private void OnChannelContextFunctionMenuClicked(object sender, DTMFunctionMenuClickedEventArgs eventArgs)
        {
            try
            {
                // Only FDT 1.2x channel proxies can run functions. For any other channel the click
                // does nothing except close the dialog.
                if ((null != this._currentChannel) && (this._currentChannel is IFDT12xCommChannelProxy))
                {
                    ((IFDT12xCommChannelProxy)(this._currentChannel as IFDT12xCommChannelProxy)).ExecuteFunction(eventArgs.FunctionItem);
                }
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this.ParentForm);
            }
            finally
            {
                // The dialog closes after every menu function, whether ExecuteFunction succeeds or
                // throws.
                this.Close(); // Work around for case 11756, so that the dialog is closed even if an exception is raised by ExecuteFunction()
            }
        }

        /// <summary>
        /// Called when a help request is received (for the dialog).
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs args)
        {
            this.ShowHelp();
            args.Handled = true; // prevent calling HelpRequested again
        }

        /// <summary>
        /// Create the context menu for the given channel.
        /// </summary>
        /// <param name="channelProxy">Identifies the required CommChannel.</param>
        /// <returns>The required ContextMenu.</returns>
        private ContextMenu GetChannelMenu(ICommChannelProxy channelProxy)
        {
            ContextMenu menu = null;

            // Obtain the Function Menu template and create an instance of the DTMContextMenuCtrl to manage access to it.
            this._menuCtrl = new DTMFunctionMenuCtrl();

            // A template load failure is reported and building continues with the controller as it
            // is. BuildMenu may then fail and show the warning below.
            try
            {
                // Load the section of the config file responsible for defining the menu
                this._menuCtrl.LoadMenuTemplate(this._menuTemplate);
            }
            catch (Exception exception)
            {
                UtilityManager.LogEntryPointError(exception, this.ParentForm);
            }

            try
            {
                IFDT12xCommChannelProxy ifdtChannelProxy = channelProxy as IFDT12xCommChannelProxy;
                if (null != ifdtChannelProxy)
                {
                    // Channels that are not FDT 1.2x proxies get no menu, so nothing is shown for
                    // them.
                    menu = this._menuCtrl.BuildMenu(ifdtChannelProxy);
                }
            }
            catch
            {
                // Any failure while building the menu shows the ChannelDisplayDialog_NoMenu
                // warning, and null is returned.
                NetworkViewControl.DisplayMessage(
                    this._envGui,
                    DTMDialog.MessageButtonsEnum.msgButtonsOK,
                    DTMDialog.MessageTypeEnum.msgExclamation,
                    "ChannelDisplayDialog_NoMenu");
                // This puts focus back on the dialog after the warning.
                this.Focus();
            }

            if (null != menu)
            {
                // The handler is subscribed only when a menu will be shown. Each call creates a
                // new controller, so an earlier subscription stays with the controller it
                // replaced.
                this._menuCtrl.DTMContextFunctionMenuClicked += this.OnChannelContextFunctionMenuClicked;
            }

            return menu;
        }

        /// <summary>
        /// Initialises the list of channels on this dialog by adding
        /// all of the channels provided by a given DTM.
        /// </summary>
        private void InitialiseChannelList(IDTMCatalog dtmCatalogue, IDTMProxy dtmProxy)
        {
            ICommChannelProxyList channels = dtmProxy.CommChannels;
            int numberOfChannels = channels.Count();
            for (int i = 0; i < numberOfChannels; i++)
            {
                ICommChannelProxy channel = channels[i];
                Fdt.BusCategory[] protocols = channel.SupportedProtocols;
                string protocolString = ProtocolHelper.FormatProtocolList(dtmCatalogue, protocols);
                string channelId = channel.ChannelID;
                string[] itemValues = { channelId, protocolString };
                ListViewItem item = new ListViewItem(itemValues);
                this.m_channelList.Items.Add(item);
                // The Tag holds the channel proxy itself, and ShowChannelMenu reads it back to
                // build the menu.
                item.Tag = channel;
            }

            // Sort the list by column 0, in ascending order, with no displayed change.
            ColumnClickEventArgs args = new ColumnClickEventArgs(0);
            // The sender is null because the handler uses only the column index.
            this.channelList_ColumnClick(null, args);

            // Ensure the first item is selected and visible.
            ListViewItem topItem = this.m_channelList.TopItem;
            if (null != topItem)
            {
                topItem.Selected = true;
            }
        }

        /// <summary>
        /// Sets the widths of the columns in the list pane.
        /// </summary>
        private void SetColumnWidths()
        {
            int listWidth = this.m_channelList.Width;
            double channelWidth = listWidth * CHANNEL_COLUMN_WIDTH_PROPORTION;
            double protocolWidth = listWidth * PROTOCOL_COLUMN_WIDTH_PROPORTION;
            int frameBorderWidth = SystemInformation.FrameBorderSize.Width;

            // Math.Round rounds half to even. A 301-pixel list gives a 150.5 share, which becomes
            // 150.
            int newWidth = (int)Math.Round(channelWidth);
            this.channelHeader.Width = newWidth;
            // The protocol column is narrowed by the frame border. A 400-pixel list with a 4-pixel
            // border gives columns of 200 and 196, keeping the total under the list width.
            newWidth = (int)Math.Round(protocolWidth) - frameBorderWidth;
            this.protocolHeader.Width = newWidth;
            this.Refresh();
        }

        /// <summary>
        /// Shows the context menu for the specified channel item.
        /// </summary>
        /// <param name="xPos">The horizontal position at which to display the menu.</param>
        /// <param name="yPos">The vertical position at which to display the menu.</param>
        /// <param name="item">The specified channel item.
        /// </param>
        private void ShowChannelMenu(int xPos, int yPos, ListViewItem item)
        {
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ICommChannelProxy channelProxy = item.Tag as ICommChannelProxy;
                if (null != channelProxy)
                {
                    ContextMenu menu = this.GetChannelMenu(channelProxy);
                    if (null != menu)
                    {
                        // This is set only once a menu exists, so a menu click always acts on the
                        // channel whose menu was opened.
                        this._currentChannel = channelProxy;
                        menu.Show(this.m_channelList, new System.Drawing.Point(xPos, yPos));
                    }
                }
            }
            finally
            {
                // The cursor is restored in finally, so an exception while building the menu does
                // not leave the wait cursor showing.
                Cursor.Current = oldCursor;
            }
        }
    }
}
