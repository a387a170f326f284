/*
 * Shows device diagnosis as LED-style image cells in three grids: four input states, four output
 * states and nine extended errors, all lit from bits of two status values. AttachViewModelElement
 * hooks this control to a PR3114DiagnoseViewModel, picks out the text controls tagged
 * measureStatus and errorStatus, translates all captions, rebuilds the grid rows and then paints
 * every LED. After that, each Value change on either text control is routed by its tag to
 * UpdateProperty, which repaints only the matching grids. The extended-errors group is shown or
 * hidden by its check box, whose own image turns red whenever any error bit is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace ACT20MParameterInput.PR3114Diagnose
{
    public partial class PR3114DiagnoseUi : UserControl, IDtmUiArea<PR3114DiagnoseViewModel>, IApplicationView
    {
        /// <summary>
        /// Current view model; null until attached and again after ReleaseViewModelElement.
        /// </summary>
        PR3114DiagnoseViewModel _viewModel;
        /// <summary>
        /// Text control tagged errorStatus, whose Value is read as a hex string of error bits.
        /// </summary>
        private TextControlViewModel mErrorStatus;
        /// <summary>
        /// Text control tagged measureStatus, whose Value is read as a decimal number holding
        /// output bits low and input bits above them.
        /// </summary>
        private TextControlViewModel mMeasureStatus;

        public PR3114DiagnoseUi()
        {
            InitializeComponent();
            // The output-state grid starts hidden but is still built and repainted like the other
            // grids.
            mDGVOutputStates.Hide();
        }

        #region Setup ViewModel

        public void ReleaseViewModelElement()
        {
            // Unhook from the property changed event.
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                // This also removes the handlers added to the errorStatus and measureStatus
                // controls, since both were found in this same Controls list.
                foreach (ControlViewModel control in _viewModel.Controls)
                    control.PropertyChanged -= HandleViewModelPropertyChanged;
                _viewModel = null;
            }
        }


        public void AttachViewModelElement(PR3114DiagnoseViewModel viewModelElement)
        {
            // Releasing first stops a repeated attach from leaving the handler subscribed twice or
            // on the old view model.
            ReleaseViewModelElement();
            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;

            // Must run before UpdateProperty, which reads mMeasureStatus and mErrorStatus.
            AttachControlViewModels();

            // UpdateLanguage also builds the grid rows, so it has to come before
            // UpdateProperty(null); on empty grids the LED loops would paint nothing.
            UpdateLanguage();
            // A null name repaints every grid.
            UpdateProperty(null);

            // The help id enum value is stored as its decimal integer text.
            _viewModel.HelpContextId = Convert.ToInt32(MyDtmController.HELP_ID.HELP_ID_DIAGNOSE).ToString();
        }

        private void AttachControlViewModels()
        {
            foreach (ControlViewModel control in _viewModel.Controls)
            {
                // When several controls share a tag, the last one in the list wins.
                if (control.Tag == "errorStatus")
                    mErrorStatus = control as TextControlViewModel;

                if (control.Tag == "measureStatus")
                    mMeasureStatus = control as TextControlViewModel;
            }

            // If no control carries a tag, or it is not a TextControlViewModel, the field keeps
            // its earlier value, which is null on the first attach, and this subscription throws
            // NullReferenceException.
            mErrorStatus.PropertyChanged += HandleViewModelPropertyChanged;
            mMeasureStatus.PropertyChanged += HandleViewModelPropertyChanged;
        }

        public PR3114DiagnoseViewModel ViewModelElement
        {
            get { return _viewModel; }
        }

        #endregion

        #region Interface IApplicationView

        int IApplicationView.GetLabelWidth(int defaultWidth)
        {
            // Labels keep whatever width the caller proposes.
            return defaultWidth;
        }

        void IApplicationView.SetTooltip(Control control, string caption)
        {
            // Every caller's tooltip goes through the one ToolTip component this control owns.
            toolTipController.SetToolTip(control, caption);
        }

        #endregion

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = "";
            // A Value change is turned into the sender's tag so it selects that status's grids; a
            // Value change from a sender that is not a TextControlViewModel leaves the name empty,
            // which matches no branch and repaints nothing.
            if (e.PropertyName == "Value")
            {
                if (sender is TextControlViewModel)
                    propertyName = (sender as TextControlViewModel).Tag;
            }
            else
                propertyName = e.PropertyName;
            
            // Other property names pass through unchanged; a null name repaints everything.
            UpdateProperty(propertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            bool updateAll = (propertyName == null);

            if (updateAll || propertyName == "measureStatus")
            {
                // Parsed as decimal text within Int16 range. Example: 33 (binary 0010 0001) lights
                // output row 0, then after the shift by 4 rows the value 2 lights input row 1.
                int value = Convert.ToInt16(mMeasureStatus.Value);

                SetLedToDataGridView(mDGVOutputStates, value, false);
                // Shifting by the output grid's row count makes the input grid read the bits just
                // above the output ones, so both grids must already hold their rows.
                value = value >> mDGVOutputStates.Rows.Count;
                SetLedToDataGridView(mDGVInputStates, value, false);
            }

            if (updateAll || propertyName == "errorStatus")
            {
                System.Diagnostics.Trace.WriteLine("... Error Status: '" + mErrorStatus.Value + "'");

                string hex = "";
                // Convert.ToInt16 with base 16 takes up to four hex digits, so "FFFF" becomes -1
                // and every LED turns red; null text gives 0.
                hex = mErrorStatus.Value;
                // The DTM gives the error status as a hex string.
                int value = Convert.ToInt16(hex, 16);

                // The check box image is a summary LED: grey when the parsed value is 0, red when
                // any bit is set.
                mCBExtendedErrors.Image = (value == 0) ? global::ACT20MParameterInput.Properties.Resources.wi_light_grey_off_22x22 : global::ACT20MParameterInput.Properties.Resources.wi_light_red_on_22x22;
                SetLedToDataGridView(mDGVExtendedErrors, value,true);
            }
        }

        private void SetLedToDataGridView(DataGridView dataGrid, int value, bool extended)
        {
            int correct=0;
            // Each row i shows bit i of value. In the extended grid, correct grows by 3 once at
            // row 6, so rows 6 to 8 read bits 9 to 11 and bits 6 to 8 appear in no row. Example:
            // value 0x240 has bits 6 and 9 set, so only row 6 turns red.
            for (int i = 0; i < dataGrid.Rows.Count; i++)
            {
                if (extended)
                {
                    if (i == 6)
                    {
                        correct = correct + 3;
                    }
                }
                // Despite its name, bitExists is true when the bit is clear, which selects the
                // grey image.
                bool bitExists = ((value >> i+ correct) & (0x1)) == 0;
                dataGrid.Rows[i].Cells[0].Value = bitExists ? global::ACT20MParameterInput.Properties.Resources.wi_light_grey_off_22x22 : global::ACT20MParameterInput.Properties.Resources.wi_light_red_on_22x22;
            }
        }

        private void UpdateLanguage()
        {
            this.mGBStates.Text = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_DIAGNOSIS);
            this.mCBExtendedErrors.Text = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_EXTENDED_ERRORS);
            this.mGBExtendedErrors.Text = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_EXTENDED_ERRORS);

            // The group box and both state grids share the same tooltip text.
            this.toolTipController.SetToolTip(this.mGBStates, _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_TOOLTIP));
            this.toolTipController.SetToolTip(this.mDGVInputStates, _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_TOOLTIP));
            this.toolTipController.SetToolTip(this.mDGVOutputStates, _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_TOOLTIP));

            this.toolTipController.SetToolTip(this.mCBExtendedErrors, _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_EXTENDED_ERRORS_TOOLTIP));
            this.toolTipController.SetToolTip(this.mGBExtendedErrors, _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_INFO_ERRORS));
            this.toolTipController.SetToolTip(this.mDGVExtendedErrors, _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_INFO_ERRORS));

            // Rebuilding the grids here resets every LED to grey and resizes the grids to the new
            // header texts, so a caller must repaint with UpdateProperty afterwards.
            InitializeDataGridViews();
        }

        private void InitializeDataGridViews()
        {
            // Clearing first lets a repeated call rebuild the rows without duplicates.
            mDGVInputStates.Rows.Clear();
            mDGVOutputStates.Rows.Clear();
            // Both state grids get exactly four rows; UpdateProperty shifts by this count to split
            // the measure status.
            for (int i = 0; i < 4; i++)
            {
                mDGVInputStates.Rows.Add();
                mDGVInputStates.Rows[i].Cells[0].Value = global::ACT20MParameterInput.Properties.Resources.wi_light_grey_off_22x22;

                mDGVOutputStates.Rows.Add();
                mDGVOutputStates.Rows[i].Cells[0].Value = global::ACT20MParameterInput.Properties.Resources.wi_light_grey_off_22x22;
            }

            mDGVInputStates.Columns[0].HeaderText = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_INPUT_STATES);
            mDGVInputStates.Rows[0].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_HI_ERROR);
            mDGVInputStates.Rows[1].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_LO_ERROR);
            mDGVInputStates.Rows[2].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_NAMUR_RANGE);
            mDGVInputStates.Rows[3].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_NORMAL_OPERATION);
            ResizeDataGridView(mDGVInputStates);
            // Leaves the grid without a current cell.
            mDGVInputStates.CurrentCell = null;

            // The output grid's x is set to the input grid's resized width plus 12, at the same y,
            // so a longer translated header moves it along.
            mDGVOutputStates.Location = new System.Drawing.Point(mDGVInputStates.Size.Width + 12, mDGVInputStates.Location.Y);
            mDGVOutputStates.Columns[0].HeaderText = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_OUTPUT_STATES);
            mDGVOutputStates.Rows[0].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_HI_ERROR);
            mDGVOutputStates.Rows[1].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_LO_ERROR);
            mDGVOutputStates.Rows[2].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_MAINT_REQUIRED);
            mDGVOutputStates.Rows[3].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_FN_CHECK);
            ResizeDataGridView(mDGVOutputStates);
            mDGVOutputStates.CurrentCell = null;

            mDGVExtendedErrors.Rows.Clear();
            // Nine rows, matching the bits SetLedToDataGridView reads in extended mode: 0 to 5 and
            // 9 to 11.
            for (int i = 0; i < 9; i++)
            {
                mDGVExtendedErrors.Rows.Add();
                mDGVExtendedErrors.Rows[i].Cells[0].Value = global::ACT20MParameterInput.Properties.Resources.wi_light_grey_off_22x22;
            }

            mDGVExtendedErrors.Columns[0].HeaderText = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_EXTENDED_ERRORS);
            mDGVExtendedErrors.Rows[0].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_BIN0);
            mDGVExtendedErrors.Rows[1].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_BIN1);
            mDGVExtendedErrors.Rows[2].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_BIN2);
            mDGVExtendedErrors.Rows[3].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_BIN3);
            mDGVExtendedErrors.Rows[4].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_BIN4);
            mDGVExtendedErrors.Rows[5].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_BIN5);
            mDGVExtendedErrors.Rows[6].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_TAG);
            mDGVExtendedErrors.Rows[7].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_SENSOR_TYP);
            mDGVExtendedErrors.Rows[8].HeaderCell.Value = _viewModel.myDtmController.TranslateText((UInt16)MyDtmController.LANGUAGE_ID.DIAGNOSE_MEASUREMENT_TYP);

            ResizeDataGridView(mDGVExtendedErrors);

            // by default hide the extended errors
            mGBExtendedErrors.Visible = this.mCBExtendedErrors.Checked;
        }

        private void ResizeDataGridView(DataGridView gridView)
        {
            Size rowHeaderLength = new Size(0, 0);
            int rowHeaderWidth = 0;
            int contentLength = 0;
            int colWidth = 0;
            foreach (DataGridViewRow row in gridView.Rows)
            {
                // Convert.ToString turns a null header value into empty text.
                rowHeaderLength = System.Windows.Forms.TextRenderer.MeasureText(Convert.ToString(row.HeaderCell.Value), gridView.Font);
                contentLength += row.Height;

                // The kept width is a measured width plus 5, and a later header replaces it only
                // when wider than that, so the result ends between the widest header and 5 px
                // more. Example: headers of 60, 62 and 70 px give 65, 65, then 75, and
                // RowHeadersWidth becomes 105.
                if (rowHeaderLength.Width > rowHeaderWidth)
                    rowHeaderWidth = rowHeaderLength.Width+5;

            }
            foreach (DataGridViewColumn col in gridView.Columns)
            {
                colWidth = colWidth + col.Width;
            }

            gridView.RowHeadersWidth = rowHeaderWidth + 30;
            // Height is the sum of row heights plus the column header height and 2, or plus 3 when
            // column headers are hidden, as in the extended grid.
            gridView.Height = contentLength + ((gridView.ColumnHeadersVisible) ? gridView.ColumnHeadersHeight + 2 : 3);
            // Width covers the row headers and each column's set width.
            gridView.Width = gridView.RowHeadersWidth + colWidth;
        }

        private void mCBExtendedErrors_CheckedChanged(object sender, EventArgs e)
        {
            // Only visibility changes; the extended grid is still repainted while hidden.
            this.mGBExtendedErrors.Visible = this.mCBExtendedErrors.Checked;
        }
    }
}
