using System.CodeDom.Compiler;
using System.Collections.Generic;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Gui.Globalization;
using SydaRio.DtmManager.Parameter.Types.Core;

namespace Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations
{
    [GeneratedCode("T4", "x")]
    public static class EnumerationEntries
    {
        #region Text Template Helpers
		private static ResourceToken C(string constantText)
		{
			return new GuiResourceToken(constantText);
		}
        #endregion

        #region Properties

		public static readonly IEnumerable<EnumerationEntry> SignalTypes = new[] 
		{ 
            new EnumerationEntry(0, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_K_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_K_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Thermocouple
                }
            }, 
		
            new EnumerationEntry(1, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_J_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_J_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Thermocouple
                }
            }, 
		
            new EnumerationEntry(2, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_T_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_T_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Thermocouple
                }
            }, 
		
            new EnumerationEntry(3, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_E_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_E_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Thermocouple
                }
            }, 
		
            new EnumerationEntry(4, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_N_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_N_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Thermocouple
                }
            }, 
		
            new EnumerationEntry(5, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_R_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_R_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Thermocouple
                }
            }, 
		
            new EnumerationEntry(6, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_S_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_S_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Thermocouple
                }
            }, 
		
            new EnumerationEntry(7, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_B_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_B_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Thermocouple
                }
            }, 
		
            new EnumerationEntry(8, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_L_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_L_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Thermocouple
                }
            }, 
		
            new EnumerationEntry(9, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_U_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Thermocouple_U_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Thermocouple
                }
            }, 
		
            new EnumerationEntry(17, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Voltage_600mV_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Voltage_600mV_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Voltage
                }
            }, 
		
            new EnumerationEntry(19, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Voltage_150mV_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Voltage_150mV_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Voltage
                }
            }, 

            new EnumerationEntry(32, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Voltage_300V_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Voltage_300V_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Voltage
                }
            }, 
		
            new EnumerationEntry(33, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Voltage_30V_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Voltage_30V_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Voltage
                }
            }, 
		
            new EnumerationEntry(48, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Current_5A_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Current_5A_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Current
                }
            }, 
		
            new EnumerationEntry(49, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Current_25mA_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Current_25mA_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Current
                }
            }, 
		
            new EnumerationEntry(64, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RTD_PT100_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RTD_PT100_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_RTD
                }
            }, 
		
            new EnumerationEntry(65, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RTD_PT200_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RTD_PT200_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_RTD
                }
            }, 
		
            new EnumerationEntry(66, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RTD_PT1000_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RTD_PT1000_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_RTD
                }
            }, 
		
            new EnumerationEntry(67, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RTD_Ni120_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RTD_Ni120_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_RTD
                }
            }, 
		
            new EnumerationEntry(68, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RTD_Cu10_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RTD_Cu10_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_RTD
                }
            }, 
		
            new EnumerationEntry(81, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RES_12k_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RES_12k_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Resistance
                }
            }, 

            new EnumerationEntry(84, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RES_1k5_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RES_1k5_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Resistance
                }
            }, 
		
            new EnumerationEntry(85, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RES_750_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_RES_750_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Resistance
                }
            }, 
		
            new EnumerationEntry(96, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Potentiometer_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_Potentiometer_Description,
                    GroupLabel = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SignalTypes_GroupLabel_Potentiometer
                }
            }
		}; 

		public static readonly IEnumerable<EnumerationEntry> AlarmResetTypes = new[] 
		{ 
            new EnumerationEntry(0, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmResetTypes_AutoReset_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmResetTypes_AutoReset_Description
                }
            }, 
		
            new EnumerationEntry(1, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmResetTypes_ManualReset_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmResetTypes_ManualReset_Description
                }
            }
		}; 

		public static readonly IEnumerable<EnumerationEntry> AlarmTypes = new[] 
		{ 
            new EnumerationEntry(4, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmTypes_High_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmTypes_High_Description
                }
            }, 

            new EnumerationEntry(2, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmTypes_Low_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmTypes_Low_Description
                }
            }, 

            new EnumerationEntry(1, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmTypes_Window_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmTypes_Window_Description
                }
            }
		}; 

		public static readonly IEnumerable<EnumerationEntry> SincFilterTypes = new[] 
		{ 
            new EnumerationEntry(0, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SincFilterTypes_FastSettling_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SincFilterTypes_FastSettling_Description
                }
            }, 

            new EnumerationEntry(1, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SincFilterTypes_Sinc2_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SincFilterTypes_Sinc2_Description
                }
            }, 

            new EnumerationEntry(2, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SincFilterTypes_Sinc3_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SincFilterTypes_Sinc3_Description
                }
            }, 

            new EnumerationEntry(3, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SincFilterTypes_Auto_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.SincFilterTypes_Auto_Description
                }
            }
		}; 

		public static readonly IEnumerable<EnumerationEntry> BurnoutActions = new[] 
		{ 
            new EnumerationEntry(0, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.BurnoutActions_None_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.BurnoutActions_None_Description
                }
            }, 

            new EnumerationEntry(1, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.BurnoutActions_Alarm1Tripped_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.BurnoutActions_Alarm1Tripped_Description
                }
            }, 

            new EnumerationEntry(2, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.BurnoutActions_Alarm2Tripped_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.BurnoutActions_Alarm2Tripped_Description
                }
            }, 

            new EnumerationEntry(3, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.BurnoutActions_Alarm1AndAlarm2Tripped_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.BurnoutActions_Alarm1AndAlarm2Tripped_Description
                }
            }, 

            new EnumerationEntry(4, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.BurnoutActions_Alarm1AndAlarm2Frozen_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.BurnoutActions_Alarm1AndAlarm2Frozen_Description
                }
            }
		}; 

		public static readonly IEnumerable<EnumerationEntry> AlarmOutputTypes = new[] 
		{ 
            new EnumerationEntry(1, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmOutputTypes_NormallyEnergised_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmOutputTypes_NormallyEnergised_Description
                }
            }, 
		
            new EnumerationEntry(0, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmOutputTypes_NormallyDeEnergised_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.AlarmOutputTypes_NormallyDeEnergised_Description
                }
            }
		}; 

		public static readonly IEnumerable<EnumerationEntry> CalibrationPoints = new[] 
		{ 
            new EnumerationEntry(19, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_Voltage_150mV_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_Voltage_150mV_Description
                }
            }, 
		
            new EnumerationEntry(17, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_Voltage_600mV_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_Voltage_600mV_Description
                }
            }, 

            new EnumerationEntry(32, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_Voltage_300V_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_Voltage_300V_Description
                }
            }, 
		
            new EnumerationEntry(33, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_Voltage_30V_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_Voltage_30V_Description
                }
            }, 
		
            new EnumerationEntry(48, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_Current_5A_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_Current_5A_Description
                }
            }, 
		
            new EnumerationEntry(49, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_Current_25mA_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_Current_25mA_Description
                }
            }, 

            new EnumerationEntry(64, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_RES_750_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_RES_750_Description
                }
            }, 
		
            new EnumerationEntry(65, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_RES_1k5_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_RES_1k5_Description
                }
            }, 
		
            new EnumerationEntry(66, C(Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_RES_12k_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Telsarel.Dtm.TorteVo.Shared.Resources.Enums.CalibrationPoints_RES_12k_Description
                }
            }
		}; 

        #endregion
    }
}
