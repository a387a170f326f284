/*
 * Shows a device's diagnostic state as a WinForms tree and as LED colors. Callers pass raw
 * diagnosis words through UpdateDiagnosisValues and configured masks through
 * UpdateParameterValues. Each call recomputes a status for every DiagnosisParameter, writes it to
 * that parameter's leaf node, carries the highest index up through the parent nodes and
 * re-evaluates the LED colors. LED colors reach the view only through callbacks registered with
 * SetLEDUpdateMethod, keyed by LED number, and keys 0, 2 and 3 must have callbacks before any
 * update arrives. Node states are stored as the integer value of DeviceStatus in StateImageIndex,
 * so that enum's numeric order decides which status a parent shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using static Act20cParameterUI.UiDiagnosis.StatusPictureBox;
using Act20cParameterUI.Controls;
using Act20cParameterUI.DtmIntegration;
using DeviceStatus = Act20cParameterUI.Controls.TableControl.DeviceStatus;

namespace Act20cParameterUI.UiDiagnosis
{
    /// <summary>
    /// Every node status is derived from bit words; states cannot be set directly, and
    /// SetStateInternal enforces this by throwing.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class DiagnosisUiViewModel : DiagnosisViewModel
    {
        /// <summary>
        /// Callbacks per LED number, each list in registration order. The LED color getters treat a
        /// missing key as an LED with no display and report Off for it.
        /// </summary>
        private readonly Dictionary<int, List<Action<StatusColors>>> LedUpdateActionMap;

        /// <summary>
        /// Leaf nodes, one per DiagnosisParameter, created in InitTreeNodes and looked up by
        /// RefreshDiagnosisParameterState; all of this group go under the operating-conditions
        /// node.
        /// </summary>
        private TreeNode AICabelBreakTreeNode;
        private TreeNode AIShortCircuitTreeNode;
        private TreeNode AISensorSupplyOverloadTreeNode;
        private TreeNode OutOfParameterizedRangeTreeNode;
        private TreeNode AOCableBreakTreeNode;
        private TreeNode AOShortCircuitTreeNode;
        private TreeNode AOOverloadTreeNode;

        /// <summary>
        /// AOSignalDeviation, InternalCommunicationInterrupted and ErrorsDetectedDuringSystemCheck
        /// go under the hardware node; the other four join the operating-conditions group.
        /// </summary>
        private TreeNode NoLinkOnRemoteBusTreeNode;
        private TreeNode SupplyVoltageLowTreeNode;
        private TreeNode SupplyVoltageHighTreeNode;
        private TreeNode OperatingTemperatureHighTreeNode;
        private TreeNode AOSignalDeviationTreeNode;
        private TreeNode InternalCommunicationInterruptedTreeNode;
        private TreeNode ErrorsDetectedDuringSystemCheckTreeNode;

        /// <summary>
        /// Root of the tree exposed by TreeRoot; after propagation its icon is the highest state
        /// index among all leaves.
        /// </summary>
        private TreeNode DeviceStatusTreeNode;

        /// <summary>
        /// Configured masks from UpdateParameterValues. GetNamurStateInternal checks them in the
        /// order failure, check function, maintenance required, out of specification, and the first
        /// mask holding the parameter's bit picks the category.
        /// </summary>
        private ushort ConfiguredCheckFunction;
        private ushort ConfiguredMaintenanceRequired;
        private ushort ConfiguredOutOfSpecification;
        private ushort ConfiguredFailure;
        /// <summary>
        /// Raw words from UpdateDiagnosisValues that are kept here: the AI and AO words feed
        /// IsPrimaryDiagnosisValueSet and the LED3 and LED4 colors, while DinRailFailure feeds only
        /// IsDinRailFailure.
        /// </summary>
        private ushort DinRailFailure;
        private ushort StatusAiSignal;
        private ushort StatusAoSignal;


        /// <summary>
        /// InitTreeNodes must run before BuildTree, because BuildTree only places the leaf nodes
        /// created there; every node starts at the DeviceStatus.None index.
        /// </summary>
        internal DiagnosisUiViewModel(TextResources textResources) : base(textResources)
        {
            LedUpdateActionMap = new Dictionary<int, List<Action<StatusColors>>>();
            InitTreeNodes();
            BuildTree();
        }

        /// <summary>
        /// Adds a callback for LED number circleNr. Several callbacks per number are kept and all
        /// are invoked, so adding the same delegate twice makes it run twice. RefreshLEDs reads
        /// numbers 0, 2 and 3 through the dictionary indexer, so each needs a callback before the
        /// first update or KeyNotFoundException is thrown.
        /// </summary>
        internal void SetLEDUpdateMethod(Action<StatusColors> action, int circleNr)
        {
            if (!LedUpdateActionMap.ContainsKey(circleNr))
            {
                // The list for a number is created on its first registration.
                LedUpdateActionMap.Add(circleNr, new List<Action<StatusColors>>{action});
            }
            else
            {
                LedUpdateActionMap[circleNr].Add(action);
            }
        }

        /// <summary>
        /// Stores the AI, AO and DIN-rail words, passes the four status words to the base class,
        /// then recomputes all parameters. Each recomputation ends in RefreshState, so one call
        /// fires the LED callbacks once per DiagnosisParameter value, and the last firing reflects
        /// the complete new state.
        /// </summary>
        internal void UpdateDiagnosisValues(ushort failure, ushort checkFunction, ushort maintenanceRequired, ushort outOfSpecification, ushort dinRailFailure, ushort statusAiSignal, ushort statusAoSignal)
        {
            DinRailFailure = dinRailFailure;
            StatusAiSignal = statusAiSignal;
            StatusAoSignal = statusAoSignal;
            // Runs before the loop, which reads the inherited Failure, CheckFunction,
            // MaintenanceRequired and OutOfSpecification values through GetNamurStateInternal.
            SetNewRawValues(failure, checkFunction, maintenanceRequired, outOfSpecification);

            // Every enum value needs a case in RefreshDiagnosisParameterState, whose default
            // throws ArgumentOutOfRangeException.
            foreach (var parameter in Enum.GetValues(typeof(DiagnosisParameter)))
            {
                RefreshDiagnosisParameterState((DiagnosisParameter) parameter, GetNamurStateInternal((DiagnosisParameter) parameter));
            }
        }


        /// <summary>
        /// Stores the configured masks and recomputes every parameter against the raw words last
        /// stored; it leaves those words unchanged.
        /// </summary>
        internal void UpdateParameterValues(ushort configuredFailure, ushort configuredCheckFunction, ushort configuredMaintenanceRequired, ushort configuredOutOfSpecification)
        {
            ConfiguredFailure = configuredFailure;
            ConfiguredCheckFunction = configuredCheckFunction;
            ConfiguredMaintenanceRequired = configuredMaintenanceRequired;
            ConfiguredOutOfSpecification = configuredOutOfSpecification;

            foreach (var parameter in Enum.GetValues(typeof(DiagnosisParameter)))
            {
                RefreshDiagnosisParameterState((DiagnosisParameter)parameter, GetNamurStateInternal((DiagnosisParameter)parameter));
            }
        }
        

        /// <summary>
        /// Labels each leaf with the base class's text for its parameter and starts it at
        /// DeviceStatus.None, the value GetNamurStateInternal returns when no mask selects the
        /// parameter.
        /// </summary>
        private void InitTreeNodes()
        {
            AICabelBreakTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.AiCabelBreak)) { StateImageIndex = (int)DeviceStatus.None };
            AIShortCircuitTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.AiShortCircuit)) { StateImageIndex = (int)DeviceStatus.None };
            AISensorSupplyOverloadTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.AiSensorSupplyOverload)) { StateImageIndex = (int)DeviceStatus.None };
            OutOfParameterizedRangeTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.OutOfParameterizedRange)) { StateImageIndex = (int)DeviceStatus.None };
            AOCableBreakTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.AoCableBreak)) { StateImageIndex = (int)DeviceStatus.None };
            AOShortCircuitTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.AoShortCircuit)) { StateImageIndex = (int)DeviceStatus.None };
            AOOverloadTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.AoOverload)) { StateImageIndex = (int)DeviceStatus.None };
            NoLinkOnRemoteBusTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.NoLinkOnRemoteBus)) { StateImageIndex = (int)DeviceStatus.None };
            SupplyVoltageLowTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.SupplyVoltageLow)) { StateImageIndex = (int)DeviceStatus.None };
            SupplyVoltageHighTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.SupplyVoltageHigh)) { StateImageIndex = (int)DeviceStatus.None };
            OperatingTemperatureHighTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.OperatingTemperatureHigh)) { StateImageIndex = (int)DeviceStatus.None };
            AOSignalDeviationTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.AoSignalDeviation)) { StateImageIndex = (int)DeviceStatus.None };
            InternalCommunicationInterruptedTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.InternalCommunicationInterrupted)) { StateImageIndex = (int)DeviceStatus.None };
            ErrorsDetectedDuringSystemCheckTreeNode = new TreeNode(GetParameterText(DiagnosisParameter.ErrorsDetectedDuringSystemCheck)) { StateImageIndex = (int)DeviceStatus.None };
        }

        /// <summary>
        /// Builds three levels: the device-status root, the operating-conditions and hardware
        /// groups, then the 14 leaves. UpdateParentIcons relies on this Parent chain to carry a
        /// leaf's state up to the root.
        /// </summary>
        private void BuildTree()
        {
            // Group labels come from TranslateText keys, while leaf labels come from
            // GetParameterText.
            DeviceStatusTreeNode = new TreeNode(TextResources.TranslateText("parameterDeviceStatus")) { StateImageIndex = (int)DeviceStatus.None };
            var operatingConditionsNode = new TreeNode(TextResources.TranslateText("parameterOperatingConditions")) { StateImageIndex = (int)DeviceStatus.None };
            var hardwareNode = new TreeNode(TextResources.TranslateText("parameterHardware")) { StateImageIndex = (int)DeviceStatus.None };

            DeviceStatusTreeNode.Nodes.AddRange(new[]
            {
                operatingConditionsNode,
                hardwareNode
            });

            operatingConditionsNode.Nodes.AddRange(new[]
            {
                AICabelBreakTreeNode,
                AIShortCircuitTreeNode,
                AISensorSupplyOverloadTreeNode,
                OutOfParameterizedRangeTreeNode,
                AOCableBreakTreeNode,
                AOShortCircuitTreeNode,
                AOOverloadTreeNode,
                NoLinkOnRemoteBusTreeNode,
                SupplyVoltageLowTreeNode,
                SupplyVoltageHighTreeNode,
                OperatingTemperatureHighTreeNode
            });

            hardwareNode.Nodes.AddRange(new[]
            {
                AOSignalDeviationTreeNode,
                InternalCommunicationInterruptedTreeNode,
                ErrorsDetectedDuringSystemCheckTreeNode
            });
        }

        /// <summary>
        /// States come only from the bit words, so setting one directly is refused.
        /// </summary>
        protected override void SetStateInternal(DiagnosisParameter parameter, DeviceStatus newState)
        {
            throw new NotSupportedException("Set State is not supported for the DiagnosisUi.");
        }

        /// <summary>
        /// Gets the parameter's bit position in each of the four words from GetBitPosition, then
        /// lets the first category whose configured mask has that bit decide: that category's
        /// status when its raw bit is also set, otherwise Good. Later categories are not checked,
        /// so with the failure bit configured but not raised the result is Good even if the
        /// check-function bit is configured and raised. None means no mask selects the parameter.
        /// </summary>
        protected override DeviceStatus GetNamurStateInternal(DiagnosisParameter diagnosisParameter)
        {
            ushort failureBitPos, checkFuncBitPos, maintReqBitPos, oosBitPos;
            GetBitPosition(diagnosisParameter, out failureBitPos, out checkFuncBitPos, out maintReqBitPos, out oosBitPos);
            if (IsBitSet(failureBitPos, ConfiguredFailure))
                return IsBitSet(failureBitPos, Failure) ? DeviceStatus.Failure : DeviceStatus.Good;
            if (IsBitSet(checkFuncBitPos, ConfiguredCheckFunction))
                return IsBitSet(checkFuncBitPos, CheckFunction) ? DeviceStatus.CheckFunction : DeviceStatus.Good;
            if (IsBitSet(maintReqBitPos, ConfiguredMaintenanceRequired))
                return IsBitSet(maintReqBitPos, MaintenanceRequired) ? DeviceStatus.MaintenanceRequired : DeviceStatus.Good;
            if (IsBitSet(oosBitPos, ConfiguredOutOfSpecification))
                return IsBitSet(oosBitPos, OutOfSpecification) ? DeviceStatus.OutOfSpecification : DeviceStatus.Good;

            return DeviceStatus.None;
        }

        /// <summary>
        /// Reads a parameter's bit straight from the AI or AO word, ignoring the configured masks:
        /// bits 0 to 3 of StatusAiSignal for the four AI parameters and bits 0 to 3 of
        /// StatusAoSignal for the four AO ones. Any other parameter throws NotSupportedException,
        /// so only these eight may be passed.
        /// </summary>
        protected bool IsPrimaryDiagnosisValueSet(DiagnosisParameter diagnosisParameter)
        {
            switch (diagnosisParameter)
            {
                case DiagnosisParameter.AiCabelBreak:
                    return IsBitSet(0, StatusAiSignal);
                case DiagnosisParameter.AiShortCircuit:
                    return IsBitSet(1, StatusAiSignal);
                case DiagnosisParameter.AiSensorSupplyOverload:
                    return IsBitSet(2, StatusAiSignal);
                case DiagnosisParameter.OutOfParameterizedRange:
                    return IsBitSet(3, StatusAiSignal);
                case DiagnosisParameter.AoCableBreak:
                    return IsBitSet(0, StatusAoSignal);
                case DiagnosisParameter.AoShortCircuit:
                    return IsBitSet(1, StatusAoSignal);
                case DiagnosisParameter.AoOverload:
                    return IsBitSet(2, StatusAoSignal);
                case DiagnosisParameter.AoSignalDeviation:
                    return IsBitSet(3, StatusAoSignal);
                default:
                    throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "The passed DiagnosisParameter is not mapped on an PrimaryDiagnosis value: {0}", diagnosisParameter));
            }
        }
        
        /// <summary>
        /// The root built in the constructor; it is never null once the object exists.
        /// </summary>
        internal TreeNode TreeRoot
        {
            get { return DeviceStatusTreeNode; }
        }

        /// <summary>
        /// Reads bit 4 of the DIN-rail word; neither the tree nor the LEDs use it.
        /// </summary>
        internal bool IsDinRailFailure
        {
            get { return IsBitSet(4, DinRailFailure); }
        }


        /// <summary>
        /// Routes a computed state to the parameter's leaf; each case ends in RefreshState, so
        /// parents and LEDs update too.
        /// </summary>
        protected void RefreshDiagnosisParameterState(DiagnosisParameter parameter, DeviceStatus newState)
        {
            switch (parameter)
            {
                case DiagnosisParameter.AiCabelBreak:
                    RefreshState(newState, AICabelBreakTreeNode);
                    break;
                case DiagnosisParameter.AiShortCircuit:
                    RefreshState(newState, AIShortCircuitTreeNode);
                    break;
                case DiagnosisParameter.AiSensorSupplyOverload:
                    RefreshState(newState, AISensorSupplyOverloadTreeNode);
                    break;
                case DiagnosisParameter.OutOfParameterizedRange:
                    RefreshState(newState, OutOfParameterizedRangeTreeNode);
                    break;
                case DiagnosisParameter.AoCableBreak:
                    RefreshState(newState, AOCableBreakTreeNode);
                    break;
                case DiagnosisParameter.AoShortCircuit:
                    RefreshState(newState, AOShortCircuitTreeNode);
                    break;
                case DiagnosisParameter.AoOverload:
                    RefreshState(newState, AOOverloadTreeNode);
                    break;
                case DiagnosisParameter.NoLinkOnRemoteBus:
                    RefreshState(newState, NoLinkOnRemoteBusTreeNode);
                    break;
                case DiagnosisParameter.SupplyVoltageLow:
                    RefreshState(newState, SupplyVoltageLowTreeNode);
                    break;
                case DiagnosisParameter.SupplyVoltageHigh:
                    RefreshState(newState, SupplyVoltageHighTreeNode);
                    break;
                case DiagnosisParameter.OperatingTemperatureHigh:
                    RefreshState(newState, OperatingTemperatureHighTreeNode);
                    break;
                case DiagnosisParameter.AoSignalDeviation:
                    RefreshState(newState, AOSignalDeviationTreeNode);
                    break;
                case DiagnosisParameter.InternalCommunicationInterrupted:
                    RefreshState(newState, InternalCommunicationInterruptedTreeNode);
                    break;
                case DiagnosisParameter.ErrorsDetectedDuringSystemCheck:
                    RefreshState(newState, ErrorsDetectedDuringSystemCheckTreeNode);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("parameter");
            }
        }

        /// <summary>
        /// Computes all three colors first, lets the AI and AO states raise LED1 through
        /// ApplySpecialConditionForLEDs, then invokes every callback under keys 0, 2 and 3 with the
        /// colors of LED1, LED3 and LED4. Key 1 is not read here.
        /// </summary>
        private void RefreshLEDs()
        {
            var led1Color = GetLED1Color();
            var led3Color = GetLED3Color();
            var led4Color = GetLED4Color();
            ApplySpecialConditionForLEDs(ref led1Color);

            foreach (var action in LedUpdateActionMap[0])
            {
                action.Invoke(led1Color);
            }
 
            foreach (var action in LedUpdateActionMap[2])
            {
                action.Invoke(led3Color);
            }
 
            foreach (var action in LedUpdateActionMap[3])
            {
                action.Invoke(led4Color);
            }
        }

        /// <summary>
        /// Combines the NAMUR states of eight parameters. Any Failure gives Red; otherwise any
        /// MaintenanceRequired or OutOfSpecification gives RedBlinking; otherwise Green, which
        /// covers CheckFunction, Good and None. Without a callback under key 0 the result is Off.
        /// </summary>
        private StatusColors GetLED1Color()
        {
            StatusColors colorLed1;
            if (LedUpdateActionMap.ContainsKey(0))
            {
                var digitalInputStates = new List<DeviceStatus>
                {
                    GetNamurStateInternal(DiagnosisParameter.SupplyVoltageLow),
                    GetNamurStateInternal(DiagnosisParameter.SupplyVoltageHigh),
                    GetNamurStateInternal(DiagnosisParameter.OperatingTemperatureHigh),
                    GetNamurStateInternal(DiagnosisParameter.InternalCommunicationInterrupted),
                    GetNamurStateInternal(DiagnosisParameter.ErrorsDetectedDuringSystemCheck),
                    GetNamurStateInternal(DiagnosisParameter.AoSignalDeviation),
                    GetNamurStateInternal(DiagnosisParameter.OutOfParameterizedRange),
                    GetNamurStateInternal(DiagnosisParameter.NoLinkOnRemoteBus)
                };

                if (digitalInputStates.Contains(DeviceStatus.Failure))
                {
                    colorLed1 = StatusColors.Red;
                }
                else if (digitalInputStates.Contains(DeviceStatus.MaintenanceRequired) || digitalInputStates.Contains(DeviceStatus.OutOfSpecification))
                {
                    colorLed1 = StatusColors.RedBlinking;
                }
                else
                {
                    colorLed1 = StatusColors.Green;
                }
            }
            else
            {
                colorLed1 = StatusColors.Off;
            }
            return colorLed1;
        }

        /// <summary>
        /// Uses raw AI bits rather than configured states. Cable break, short circuit or supply
        /// overload gives Red; otherwise the out-of-range bit turns the LED Off; with none of these
        /// set it is Yellow. Example: StatusAiSignal 0x0008 gives Off, while 0x0009 gives Red
        /// because the bit 0 check comes first. The result is also Off when key 2 has no callback.
        /// </summary>
        private StatusColors GetLED3Color()
        {
            StatusColors colorLed3;
            if (LedUpdateActionMap.ContainsKey(2))
            {
                var digitalInputStates = new List<bool>
                {
                    IsPrimaryDiagnosisValueSet(DiagnosisParameter.AiCabelBreak),
                    IsPrimaryDiagnosisValueSet(DiagnosisParameter.AiShortCircuit),
                    IsPrimaryDiagnosisValueSet(DiagnosisParameter.AiSensorSupplyOverload)
                };

                if (digitalInputStates.Contains(true))
                {
                    colorLed3 = StatusColors.Red;
                }
                else if (IsPrimaryDiagnosisValueSet(DiagnosisParameter.OutOfParameterizedRange))
                {
                    colorLed3 = StatusColors.Off;
                }
                else
                {
                    colorLed3 = StatusColors.Yellow;
                }
            }
            else
            {
                colorLed3 = StatusColors.Off;
            }
            return colorLed3;
        }

        /// <summary>
        /// Same scheme as GetLED3Color over the AO word: bits 0 to 2 give Red, bit 3 alone gives
        /// Off, no bit gives Yellow, and key 3 without callbacks gives Off.
        /// </summary>
        private StatusColors GetLED4Color()
        {
            StatusColors colorLed4;
            if (LedUpdateActionMap.ContainsKey(3))
            {
                var digitalInputStates = new List<bool>
                {
                    IsPrimaryDiagnosisValueSet(DiagnosisParameter.AoCableBreak),
                    IsPrimaryDiagnosisValueSet(DiagnosisParameter.AoShortCircuit),
                    IsPrimaryDiagnosisValueSet(DiagnosisParameter.AoOverload)
                };

                if (digitalInputStates.Contains(true))
                {
                    colorLed4 = StatusColors.Red;
                }
                else if (IsPrimaryDiagnosisValueSet(DiagnosisParameter.AoSignalDeviation))
                {
                    colorLed4 = StatusColors.Off;
                }
                else
                {
                    colorLed4 = StatusColors.Yellow;
                }
            }
            else
            {
                colorLed4 = StatusColors.Off;
            }
            return colorLed4;
        }

        /// <summary>
        /// Only ever raises LED1. A Red input is kept; otherwise the NAMUR states of the eight AI
        /// and AO parameters can turn it into RedBlinking and then Red.
        /// </summary>
        private void ApplySpecialConditionForLEDs(ref StatusColors led1Color)
        {
            // Nothing below can go beyond Red, so the state lookups are skipped.
            if (led1Color == StatusColors.Red)
                return;
            
            var digitalInputStates = new List<DeviceStatus>
            {
                GetNamurStateInternal(DiagnosisParameter.AiCabelBreak), GetNamurStateInternal(DiagnosisParameter.AiShortCircuit), GetNamurStateInternal(DiagnosisParameter.AiSensorSupplyOverload), GetNamurStateInternal(DiagnosisParameter.OutOfParameterizedRange),
            };
            var digitalOutputStates = new List<DeviceStatus>
            {
                GetNamurStateInternal(DiagnosisParameter.AoCableBreak), GetNamurStateInternal(DiagnosisParameter.AoShortCircuit), GetNamurStateInternal(DiagnosisParameter.AoOverload), GetNamurStateInternal(DiagnosisParameter.AoSignalDeviation)
            };
            //"Maintenance required" or "Out of specification"
            foreach (var deviceStatus in digitalInputStates)
            {
                if (deviceStatus == DeviceStatus.MaintenanceRequired || deviceStatus == DeviceStatus.OutOfSpecification)
                {
                    led1Color = StatusColors.RedBlinking;
                    break;
                }
            }
            foreach (var deviceStatus in digitalOutputStates)
            {
                if (deviceStatus == DeviceStatus.MaintenanceRequired || deviceStatus == DeviceStatus.OutOfSpecification)
                {
                    led1Color = StatusColors.RedBlinking;
                    break;
                }
            }


            //"Failure"
            foreach (var deviceStatus in digitalInputStates)
            {
                // These failure checks run after the blinking checks, so a Failure in any AI or AO
                // parameter ends in Red even when another one is MaintenanceRequired.
                if (deviceStatus == DeviceStatus.Failure)
                {
                    led1Color = StatusColors.Red;
                    break;
                }
            }

            foreach (var deviceStatus in digitalOutputStates)
            {
                if (deviceStatus == DeviceStatus.Failure)
                {
                    led1Color = StatusColors.Red;
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the leaf's icon and tooltip before updating its ancestors, so they see its new
        /// index, and refreshes the LEDs last.
        /// </summary>
        private void RefreshState(DeviceStatus state, TreeNode treeNode)
        {
            treeNode.StateImageIndex = (int)state;
            treeNode.ToolTipText = GetStateText(state);
            UpdateParentIcons(treeNode);
            RefreshLEDs();
        }

        /// <summary>
        /// Walks up to the root, giving each ancestor the highest StateImageIndex among its direct
        /// children and a matching tooltip. Because each parent is recomputed from its children,
        /// the root ends with the maximum over all leaves; leaves at None, Good and Failure leave
        /// their group and the root at whichever has the largest integer value.
        /// </summary>
        private void UpdateParentIcons(TreeNode node)
        {
            if (node.Parent != null)
            {
                var parent = node.Parent;
                parent.StateImageIndex = GetHighestImageIndex(parent.Nodes);
                parent.ToolTipText = GetStateText((DeviceStatus)parent.StateImageIndex);
                UpdateParentIcons(parent);
            }
        }

        /// <summary>
        /// Returns the largest StateImageIndex in the collection, or -1 when it is null or empty.
        /// It is called only for the parent of a node, so at least one child is always present and
        /// -1 never comes back.
        /// </summary>
        private int GetHighestImageIndex(TreeNodeCollection nodes)
        {
            int imageIndex = -1;
            if (nodes != null)
            {
                foreach (TreeNode node in nodes)
                {
                    imageIndex = Math.Max(imageIndex, node.StateImageIndex);
                }
            }
            return imageIndex;
        }
    }
}
