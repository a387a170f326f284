using System.CodeDom.Compiler;
using System.Collections.Generic;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Act20pPriveLor.Shared.Resources;

namespace Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations
{
    using System;

    /// <summary>
    /// Static class holding all enumerations as static read-only objects.
    /// </summary>
    [GeneratedCode("T4", "x")]
    public static class EnumerationEntries
    {
        private static ResourceToken C(string constantText)
        {
            return new SydaRio.DtmManager.Globalization.GuiResourceToken(constantText);
        }

        #region Signal Types

        public static readonly IEnumerable<EnumerationEntry> SignalTypes = new[]
        {
            new EnumerationEntry(0, C(Enums.SignalTypes_Thermocouple_K_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Thermocouple_K_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Thermocouple
                }
            },
            new EnumerationEntry(1, C(Enums.SignalTypes_Thermocouple_J_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Thermocouple_J_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Thermocouple
                }
            },
            new EnumerationEntry(2, C(Enums.SignalTypes_Thermocouple_T_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Thermocouple_T_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Thermocouple
                }
            },
            new EnumerationEntry(3, C(Enums.SignalTypes_Thermocouple_E_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Thermocouple_E_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Thermocouple
                }
            },
            new EnumerationEntry(4, C(Enums.SignalTypes_Thermocouple_N_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Thermocouple_N_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Thermocouple
                }
            },
            new EnumerationEntry(5, C(Enums.SignalTypes_Thermocouple_R_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Thermocouple_R_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Thermocouple
                }
            },
            new EnumerationEntry(6, C(Enums.SignalTypes_Thermocouple_S_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Thermocouple_S_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Thermocouple
                }
            },
            new EnumerationEntry(7, C(Enums.SignalTypes_Thermocouple_B_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Thermocouple_B_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Thermocouple
                }
            },
            new EnumerationEntry(8, C(Enums.SignalTypes_Thermocouple_L_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Thermocouple_L_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Thermocouple
                }
            },
            new EnumerationEntry(9, C(Enums.SignalTypes_Thermocouple_U_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Thermocouple_U_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Thermocouple
                }
            },
            new EnumerationEntry(17, C(Enums.SignalTypes_Voltage_600mV_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Voltage_600mV_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Voltage
                }
            },
            new EnumerationEntry(19, C(Enums.SignalTypes_Voltage_150mV_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Voltage_150mV_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Voltage
                }
            },
            new EnumerationEntry(33, C(Enums.SignalTypes_Voltage_28Vdc_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Voltage_28Vdc_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Voltage
                }
            },
            new EnumerationEntry(35, C(Enums.SignalTypes_Voltage_12Vdc_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Voltage_12Vdc_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Voltage
                }
            },
            new EnumerationEntry(38, C(Enums.SignalTypes_Voltage_300Vdc_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Voltage_300Vdc_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Voltage
                }
            },
            new EnumerationEntry(48, C(Enums.SignalTypes_Current_5A_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Current_5A_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Current
                }
            },
            new EnumerationEntry(49, C(Enums.SignalTypes_Current_25mA_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Current_25mA_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Current
                }
            },
            new EnumerationEntry(64, C(Enums.SignalTypes_RTD_PT100_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_RTD_PT100_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_RTD
                }
            },
            new EnumerationEntry(65, C(Enums.SignalTypes_RTD_PT200_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_RTD_PT200_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_RTD
                }
            },
            new EnumerationEntry(66, C(Enums.SignalTypes_RTD_PT1000_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_RTD_PT1000_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_RTD
                }
            },
            new EnumerationEntry(67, C(Enums.SignalTypes_RTD_Ni120_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_RTD_Ni120_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_RTD
                }
            },
            new EnumerationEntry(68, C(Enums.SignalTypes_RTD_Cu10_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_RTD_Cu10_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_RTD
                }
            },
            new EnumerationEntry(81, C(Enums.SignalTypes_RES_12k_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_RES_12k_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Resistance
                }
            },
            new EnumerationEntry(84, C(Enums.SignalTypes_RES_1k5_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_RES_1k5_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Resistance
                }
            },
            new EnumerationEntry(85, C(Enums.SignalTypes_RES_750_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_RES_750_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Resistance
                }
            },
            new EnumerationEntry(96, C(Enums.SignalTypes_Potentiometer_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_Potentiometer_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_Potentiometer
                }
            },
            new EnumerationEntry(112, C(Enums.SignalTypes_AC_Voltage_250Vac_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_AC_Voltage_250Vac_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_ACVoltage
                }
            },
            new EnumerationEntry(116, C(Enums.SignalTypes_AC_Voltage_1Vac_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SignalTypes_AC_Voltage_1Vac_Description,
                    GroupLabel = Enums.SignalTypes_GroupLabel_ACVoltage
                }
            },
        };
        #endregion

        #region Temperature Units

        public static readonly IEnumerable<EnumerationEntry> TemperatureUnits = new[]
        {
            new EnumerationEntry(0, C(Enums.TemperatureUnits_Celsius_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.TemperatureUnits_Celsius_Description
                }
            },
            new EnumerationEntry(1, C(Enums.TemperatureUnits_Fahrenheit_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.TemperatureUnits_Fahrenheit_Description
                }
            }
        };
        #endregion

        #region Alarm Burnout Action

        public static readonly IEnumerable<EnumerationEntry> AlarmBurnoutAction = new[]
        {
            new EnumerationEntry(0, C(Enums.AlarmBurnoutAction_None_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.AlarmBurnoutAction_None_Description
                }
            },
            new EnumerationEntry(1, C(Enums.AlarmBurnoutAction_AlarmTripped_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.AlarmBurnoutAction_AlarmTripped_Description
                }
            },
            new EnumerationEntry(2, C(Enums.AlarmBurnoutAction_AlarmFrozen_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.AlarmBurnoutAction_AlarmFrozen_Description
                }
            }
        };
        #endregion

        #region Sinc Filter Types

        public static readonly IEnumerable<EnumerationEntry> SincFilterTypes = new[]
        {
            new EnumerationEntry(0, C(Enums.SincFilterTypes_FastSettling_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SincFilterTypes_FastSettling_Description
                }
            },
            new EnumerationEntry(1, C(Enums.SincFilterTypes_Sinc2_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SincFilterTypes_Sinc2_Description
                }
            },
            new EnumerationEntry(2, C(Enums.SincFilterTypes_Sinc3_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SincFilterTypes_Sinc3_Description
                }
            },
            new EnumerationEntry(3, C(Enums.SincFilterTypes_Auto_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.SincFilterTypes_Auto_Description
                }
            }
        };
        #endregion

        #region Output Action

        public static readonly IEnumerable<EnumerationEntry> OutputAction = new[]
        {
            new EnumerationEntry(0, C(Enums.OutputAction_Direct_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.OutputAction_Direct_Description
                }
            },
            new EnumerationEntry(1, C(Enums.OutputAction_Reverse_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.OutputAction_Reverse_Description
                }
            }
        };
        #endregion

        #region Transfer Function

        public static readonly IEnumerable<EnumerationEntry> TransferFunction = new[]
        {
            new EnumerationEntry(0, C(Enums.TransferFunction_UserDefined_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.TransferFunction_UserDefined_Description
                }
            },
            new EnumerationEntry(5, C(Enums.TransferFunction_Sqrt_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.TransferFunction_Sqrt_Description
                }
            },
            new EnumerationEntry(10, C(Enums.TransferFunction_Linear_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.TransferFunction_Linear_Description
                }
            },
            new EnumerationEntry(20, C(Enums.TransferFunction_Square_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.TransferFunction_Square_Description
                }
            }
        };
        #endregion

        #region Alarm Types

        public static readonly IEnumerable<EnumerationEntry> AlarmTypes = new[]
        {
            new EnumerationEntry(0, C(Enums.AlarmTypes_Disabled_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.AlarmTypes_Disabled_Description
                }
            },
            new EnumerationEntry(4, C(Enums.AlarmTypes_High_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.AlarmTypes_High_Description
                }
            },
            new EnumerationEntry(2, C(Enums.AlarmTypes_Low_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.AlarmTypes_Low_Description
                }
            },
            new EnumerationEntry(1, C(Enums.AlarmTypes_Window_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.AlarmTypes_Window_Description
                }
            }
        };
        #endregion

        #region Alarm Output Types

        public static readonly IEnumerable<EnumerationEntry> AlarmOutputTypes = new[]
        {
            new EnumerationEntry(1, C(Enums.AlarmOutputTypes_NormallyEnergised_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.AlarmOutputTypes_NormallyEnergised_Description
                }
            },
            new EnumerationEntry(0, C(Enums.AlarmOutputTypes_NormallyDeEnergised_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.AlarmOutputTypes_NormallyDeEnergised_Description
                }
            }
        };
        #endregion

        #region Calibration Points

        public static readonly IEnumerable<EnumerationEntry> CalibrationPoints = new[]
        {
            new EnumerationEntry(49, C(Enums.CalibrationPoints_Current_25mA_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.CalibrationPoints_Current_25mA_Description
                }
            },
            new EnumerationEntry(48, C(Enums.CalibrationPoints_Current_5A_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.CalibrationPoints_Current_5A_Description
                }
            },
            new EnumerationEntry(17, C(Enums.CalibrationPoints_Voltage_150mV_600mV_TC_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.CalibrationPoints_Voltage_150mV_600mV_TC_Description
                }
            },
            new EnumerationEntry(33, C(Enums.CalibrationPoints_Voltage_12V_28V_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.CalibrationPoints_Voltage_12V_28V_Description
                }
            },
            new EnumerationEntry(38, C(Enums.CalibrationPoints_Voltage_300V_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.CalibrationPoints_Voltage_300V_Description
                }
            },
            new EnumerationEntry(85, C(Enums.CalibrationPoints_RTD_LowRange_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.CalibrationPoints_RTD_LowRange_Description
                }
            },
            new EnumerationEntry(81, C(Enums.CalibrationPoints_RTD_HighRange_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.CalibrationPoints_RTD_HighRange_Description
                }
            },
            new EnumerationEntry(112, C(Enums.CalibrationPoints_Voltage_250Vac_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.CalibrationPoints_Voltage_250Vac_Description
                }
            },
            new EnumerationEntry(116, C(Enums.CalibrationPoints_Voltage_1000mVac_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.CalibrationPoints_Voltage_1000mVac_Description
                }
            },
            new EnumerationEntry(7, C(Enums.CalibrationPoints_Output_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.CalibrationPoints_Output_Description
                }
            }
        };
        #endregion

        #region Calibration Source

        public static readonly IEnumerable<EnumerationEntry> CalibrationSource = new[]
        {
            new EnumerationEntry(0, C(Enums.CalibrationSource_User_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.CalibrationSource_User_Description
                }
            },
            new EnumerationEntry(1, C(Enums.CalibrationSource_Factory_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.CalibrationSource_Factory_Description
                }
            }
        };
        #endregion

        #region Unit Types

        public static readonly IEnumerable<EnumerationEntry> UnitTypes = new[]
        {
            new EnumerationEntry(0, C(Enums.UnitTypes_DegreeCelsius_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.UnitTypes_DegreeCelsius_Description
                }
            },
            new EnumerationEntry(1, C(Enums.UnitTypes_DegreeFarenheit_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.UnitTypes_DegreeFarenheit_Description
                }
            },
            new EnumerationEntry(2, C(Enums.UnitTypes_MillVolt_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.UnitTypes_MillVolt_Description
                }
            },
            new EnumerationEntry(3, C(Enums.UnitTypes_Volt_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.UnitTypes_Volt_Description
                }
            },
            new EnumerationEntry(4, C(Enums.UnitTypes_Ampere_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.UnitTypes_Ampere_Description
                }
            },
            new EnumerationEntry(5, C(Enums.UnitTypes_MilliAmpere_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.UnitTypes_MilliAmpere_Description
                }
            },
            new EnumerationEntry(6, C(Enums.UnitTypes_KiloOhm_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.UnitTypes_KiloOhm_Description
                }
            },
            new EnumerationEntry(7, C(Enums.UnitTypes_Ohm_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.UnitTypes_Ohm_Description
                }
            },
            new EnumerationEntry(8, C(Enums.UnitTypes_Percentage_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.UnitTypes_Percentage_Description
                }
            },
            new EnumerationEntry(9, C(Enums.UnitTypes_Vrms_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.UnitTypes_Vrms_Description
                }
            }
        };
        #endregion

        #region Burn-Out Action

        public static readonly IEnumerable<EnumerationEntry> BurnOutAction = new[]
        {
            new EnumerationEntry(3, C(Enums.BurnOutAction_Upscale_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.BurnOutAction_Upscale_Description
                }
            },
            new EnumerationEntry(4, C(Enums.BurnOutAction_Downscale_Label))
            {
                Tag = new EnumerationTag
                {
                    Tooltip = Enums.BurnOutAction_Downscale_Description
                }
            }
        };
        #endregion
    }
}
