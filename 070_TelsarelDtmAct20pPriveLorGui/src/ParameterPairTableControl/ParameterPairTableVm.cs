/*
 * Pairs two parameter lists entry by entry into a table and imports or exports those pairs as
 * semicolon-separated CSV. Assigning MainParameterList or ChildParameterList subscribes to its
 * PropertyChanged. Any Value change then rebuilds ParameterPairList from the two lists, and a
 * Visible change on the main list is re-raised. LoadData reads a culture name and up to 101 number
 * pairs from a file, writes them into both lists as text, then rebuilds the table. SaveData writes
 * the current pairs back with the culture name first, so a later load parses them with the same
 * culture.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using SydaRio.DtmManager.Gui.ViewModel;
using SydaRio.DtmManager.Parameter.Types.Core;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Telsarel.Dtm.Act20pPriveLor.Gui.ViewModel;
using Telsarel.Dtm.Act20pPriveLor.Shared.Resources;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.Controls;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.ParameterPairTableControl
{
    public class ParameterPairTableVm : ViewModelElement, IParameterGroupVm
    {
        private readonly IUserInterfaceFunctionComponent _userInterfaceFunctionComponent;
        private CollectionControlViewModel _childParameterList;
        private CollectionControlViewModel _mainParameterList;
        /// <summary>
        /// Empty means no target file has been chosen yet, so the next save prompts for one; a
        /// failed save resets it to empty.
        /// </summary>
        private string _saveFileName = string.Empty;

        public ParameterPairTableVm(string id, int level,
                                    IUserInterfaceFunctionComponent userInterfaceFunctionComponent)
        {
            Level = level;
            Id = id;
            ParameterPairList = new ObservableCollection<ParameterPairDetails>();
            _userInterfaceFunctionComponent = userInterfaceFunctionComponent;
            // All three commands are always executable. SaveToFile and SaveAsToFile share
            // SaveData, so whether a dialog appears depends on the command parameter being
            // "SaveAs", not on which command ran.
            LoadFromFile = new Command(LoadData, () => true);
            SaveToFile = new Command(SaveData, () => true);
            SaveAsToFile = new Command(SaveData, () => true);
        }

        public ObservableCollection<ParameterPairDetails> ParameterPairList { get; set;}

        public Command LoadFromFile { get; private set; }

        public Command SaveToFile { get; private set; }

        public Command SaveAsToFile { get; private set;}

        public CollectionControlViewModel MainParameterList
        {
            get { return _mainParameterList; }
            set
            {
                // The old list is detached before the field is replaced, so it stops triggering
                // rebuilds, and re-assigning the same list does not subscribe the handler twice.
                DetachMainParameterEventHandler();
                _mainParameterList = value;
                AttachMainParameterEventHandler();
            }
        }

        public CollectionControlViewModel ChildParameterList
        {
            get { return _childParameterList; }
            set
            {
                DetachChildParameterEventHandler();
                _childParameterList = value;
                AttachChildParameterEventHandler();
            }
        }

        public bool IsModified
        {
            get { return true; }
        }

        public string Id { get; private set; }

        public int Level { get; private set; }
        /// <summary>
        /// Visibility follows the main list alone; MainParameterPropertyChanged re-raises its
        /// Visible change.
        /// </summary>
        public bool Visible
        {
            get { return MainParameterList.Visible; }
        }

        /// <summary>
        /// Compares the name against every culture .NET knows, ignoring case, so "EN-us" is
        /// accepted and then handed to the CultureInfo constructor.
        /// </summary>
        private static bool DoesCultureExist(string cultureName)
        {
            return CultureInfo.GetCultures(CultureTypes.AllCultures)
                              .Any(culture => string.Equals(culture.Name, cultureName,
                                                            StringComparison.CurrentCultureIgnoreCase));
        }
        private void LoadData(object parameter)
        {
            // The file dialog is shown before any operation starts; cancelling it leaves both
            // lists untouched.
            var myOpenFileDialog = new OpenFileDialog { Filter = "CSV Files|*.csv" };
            // Default parsing culture, replaced by the culture named in the file's first row.
            var savedCulture = new CultureInfo("en-US");

            if (myOpenFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            var operation = new DtmOperation("Load Data Operation", (context) =>
            {
                try
                {
                    // Confirmation is asked only when either list has unsaved modifications;
                    // Cancel returns before the file is opened.
                    if (MainParameterList.State == ParameterState.Modified || ChildParameterList.State == ParameterState.Modified)
                    {
                        var result = _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(InstructionAndOtherMessages.LoadDataConfirmation,
                                                          InstructionAndOtherMessages.ConfirmationMessageBoxCaption, MessageBoxButton.OKCancel);
                        if(result == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                    }
                    // Values are collected here first, so a bad row aborts the load before any
                    // list entry is overwritten.
                    List<float> mainTemp = new List<float>();
                    List<float> childTemp = new List<float>();
                    int i = 0;
                    using (CsvFileReader reader = new CsvFileReader(myOpenFileDialog.FileName, ";"))
                    {
                        List<string> row = reader.ReadRow();
                        // The first row must name a culture, with quotes stripped. For example,
                        // "de-DE" makes "1,5" parse as 1.5. An unknown name stops the load with a
                        // format error.
                        if (DoesCultureExist(row.FirstOrDefault().Replace("\"", string.Empty)))
                        {
                            savedCulture = new CultureInfo(row.FirstOrDefault().Replace("\"", string.Empty));
                        }
                        else
                        {
                            _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(InstructionAndOtherMessages.LoadDataFormatError,
                                                                                   InstructionAndOtherMessages.Error, MessageBoxButton.OK);
                            return;
                        }
                        row = reader.ReadRow();
                        // At most 101 data rows are read (the transfer-function arrays hold 101);
                        // reading stops at end of file or at that count, whichever comes first.
                        while (row != null && i < 101)
                        {
                            i++;
                            // Each data row must have exactly two fields (main;child). Any other
                            // field count, or a field that does not parse as a float, ends the
                            // load with an error and the lists unchanged.
                            if (row.Count == 2)
                            {
                                float mainValue, childValue;
                                if (float.TryParse(row[0].Replace("\"", string.Empty), NumberStyles.Float, savedCulture, out mainValue) &&
                                    float.TryParse(row[1].Replace("\"", string.Empty), NumberStyles.Float, savedCulture, out childValue))
                                {
                                    mainTemp.Add(mainValue);
                                    childTemp.Add(childValue);
                                }
                                else
                                {
                                    _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(InstructionAndOtherMessages.InvalidData,
                                                                                           InstructionAndOtherMessages.Error, MessageBoxButton.OK);
                                    return;
                                }
                            }
                            else
                            {
                                _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(InstructionAndOtherMessages.LoadDataFormatError,
                                                                                       InstructionAndOtherMessages.Error, MessageBoxButton.OK);
                                return;
                            }
                            row = reader.ReadRow();
                        }
                    }
                    // Parsed values are stored as text in CurrentUICulture, the same culture that
                    // UpdateParameterPairList and SaveData use. For example, 1.5 read from a de-DE
                    // file is stored as "1.5" under an en-US UI.
                    for (var loop = 0; loop < mainTemp.Count; loop++)
                    {
                        MainParameterList.Value[loop].Value = mainTemp[loop].ToString(CultureInfo.CurrentUICulture);
                    }
                    for (var loop = 0; loop < childTemp.Count; loop++)
                    {
                        ChildParameterList.Value[loop].Value = childTemp[loop].ToString(CultureInfo.CurrentUICulture);
                    }
                    // Here i equals the number of pairs read, so the remaining slots up to index
                    // 100 are emptied and no value from earlier content remains. For example, 40
                    // rows clear indices 40 to 100. Both lists must hold at least 101 entries.
                    for(;i<101;i++)
                    {
                        MainParameterList.Value[i].Value = string.Empty;
                        ChildParameterList.Value[i].Value = string.Empty;
                    }
                    UpdateParameterPairList();
                }
                catch (Exception ex)
                {
                    // Any exception, including file I/O errors, is reported by message. If it is
                    // thrown during the write-back loops, the lists may be partly updated.
                    _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(ex.Message,
                                                                           InstructionAndOtherMessages.Error, MessageBoxButton.OK);
                }
            });

            _userInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Synchronous);
        }

        private void SaveData(object parameter)
        {
            try
            {
                // A dialog is shown for "SaveAs" or when no file has been chosen yet. Otherwise
                // the previously chosen file is overwritten without asking.
                if (((string)parameter == "SaveAs") || (_saveFileName == string.Empty))
                {
                    var mySaveFileDialog = new SaveFileDialog { Filter = "CSV Files|*.csv" };
                    if (mySaveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        _saveFileName = mySaveFileDialog.FileName;
                    }
                    else {
                         return;
                    }
                }
                using (var writer = new CsvFileWriter(_saveFileName, ";"))
                {
                    // The culture name goes in the first row, as LoadData expects, and every value
                    // below is formatted with that same culture.
                    writer.WriteRow(new List<string> { CultureInfo.CurrentUICulture.Name });
                    foreach(var item in ParameterPairList)
                    {
                        var row = new List<string> { Convert.ToString(item.MainParameterValue ,CultureInfo.CurrentUICulture), Convert.ToString(item.ChildParameterValue, CultureInfo.CurrentUICulture) };
                        writer.WriteRow(row);
                    }
                }
                PromptFileSaveStatus(true);
            }
            catch (Exception ex)
            {
                // Clearing the name after a failure makes the next Save ask for a file again.
                _saveFileName = string.Empty;
                PromptFileSaveStatus(false, (uint)ex.HResult);
            }
        }
        /// <summary>
        /// Reports the save result through the frame UI in its own synchronous operation. errorCode
        /// carries the exception HResult; one specific code selects the access-denied text and
        /// every other code gets the generic failure text.
        /// </summary>
        private void PromptFileSaveStatus(bool success, uint errorCode = 0)
        {
            DtmOperation promptOperation;
            promptOperation = new DtmOperation("promptOperation", (context) =>
            {
                if (success)
                {
                    _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(InstructionAndOtherMessages.SaveToFileSuccessful,
                                                       InstructionAndOtherMessages.TransferFunctionUserDefinedSaveToFile, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else
                {
                    if (errorCode == 0x80070020)
                    {
                        _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(InstructionAndOtherMessages.SaveToFileFailedAccessDenied,
                                                       InstructionAndOtherMessages.TransferFunctionUserDefinedSaveToFile, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        _userInterfaceFunctionComponent.FrameUi.ShowMessageBox(InstructionAndOtherMessages.SaveToFileFailed,
                                                       InstructionAndOtherMessages.TransferFunctionUserDefinedSaveToFile, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            });

            _userInterfaceFunctionComponent.DtmOperation.Start(promptOperation, DtmOperationExecutionType.Synchronous);
        }

        private void UpdateParameterPairList()
        {
            // The rebuild runs synchronously on a background thread. It is skipped entirely,
            // leaving the old table in place, when either list is Invalid.
            var operation = new DtmOperation("Load Data Operation", (context) =>
            {
                if(MainParameterList.State != ParameterState.Invalid && ChildParameterList.State != ParameterState.Invalid)
                {
                    ParameterPairList.Clear();
                    // Pairs are formed only up to the shorter list's length.
                    var rowCount = _mainParameterList.Value.Count < _childParameterList.Value.Count ? _mainParameterList.Value.Count
                                                                                                    : _childParameterList.Value.Count;
                    for(int i = 0; i < rowCount;i++)
                    {
                        double mainValue, childValue;
                        // The rebuild stops at the first entry in either list that does not parse,
                        // such as the empty slots LoadData clears. For example, 40 loaded values
                        // followed by 61 empty ones give 40 pairs.
                        if (!double.TryParse(MainParameterList.Value[i].Value, NumberStyles.Float, CultureInfo.CurrentUICulture, out mainValue) ||
                                !double.TryParse(ChildParameterList.Value[i].Value, NumberStyles.Float, CultureInfo.CurrentUICulture, out childValue))
                        {
                            break;
                        }
                        ParameterPairList.Add(new ParameterPairDetails { MainParameterValue = mainValue, ChildParameterValue = childValue });
                    }
                }
            });
            _userInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.Background);
        }

        private void DetachMainParameterEventHandler()
        {
            if (_mainParameterList != null)
            {
                _mainParameterList.PropertyChanged -= MainParameterPropertyChanged;
            }
        }

        private void DetachChildParameterEventHandler()
        {
            if (ChildParameterList != null)
            {
                ChildParameterList.PropertyChanged -= ChildParameterPropertyChanged;
            }
        }

        private void AttachMainParameterEventHandler()
        {
            if (_mainParameterList != null)
            {
                _mainParameterList.PropertyChanged += MainParameterPropertyChanged;
            }
        }

        private void AttachChildParameterEventHandler()
        {
            if (ChildParameterList != null)
            {
                ChildParameterList.PropertyChanged += ChildParameterPropertyChanged;
            }
        }

        private void MainParameterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The main list forwards both Visible and Value changes; the child handler forwards
            // only Value, since Visible follows the main list.
            if(e.PropertyName == "Visible")
            {
                 InvokePropertyChanged("Visible");
            }
            else if(e.PropertyName == "Value")
            {
                 UpdateParameterPairList();
                 InvokePropertyChanged("ParameterPairList");
            }
        }

        private void ChildParameterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "Value")
            {
                 UpdateParameterPairList();
                 InvokePropertyChanged("ParameterPairList");
            }
        }
    }
}
