/*
 * Keeps a static table of total station models, keyed by TotalStationID, where each
 * TInstInformation holds the model's grade, angle accuracy, tilt sensor, supported control flags,
 * selectable EDM targets and measurement modes, protocol and baud-rate range. The catch-all
 * entries, such as NT_ETC, SO_ETC and LE_ETC, have an empty Name and zero selectable bitmasks, and
 * the TR_ETC and TR_MOCK entries set only ID, Protocol, baud rates and Driver, so their other
 * properties keep the type's defaults. GetInfo looks up one entry and falls back to a single
 * shared unknown entry. GetInfoList filters the table by masking each ID against a brand and
 * series value. AddInfo and RemoveInfo change the same static map at runtime, and they share a
 * list of the IDs added through AddInfo so that RemoveInfo can tell runtime entries from built-in
 * ones. All of this state is static, so every caller in the process sees the same entries and the
 * same changes.
 */
using System;
using System.Collections.Generic;

using static ObveDex.Mobile.Communications.TSControl;
using static ObveDex.Mobile.Communications.SensorManagerTS;

namespace ObveDex.Mobile.Communications.TSControlDR
{
    /// <summary>
    /// TSモデル情報
    /// </summary>
    public static class ModelInfo
    {
        /// <summary>
        /// モデル情報リスト
        /// </summary>
        private static Dictionary<TotalStationID, TInstInformation> modelMapField = new Dictionary<TotalStationID, TInstInformation>() 
        {
            // ●クラス2プリズム専用タイプ
            { TotalStationID.NT_GF402, new TInstInformation()
            {
                ID = TotalStationID.NT_GF402,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.NPL,
                AngleAccuracy = 2000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = true,
                CanAngleV0DirControl = true,
                CanPrismConstControl = true,
                CanTiltCorrControl = true,
                CanCRCorrControl = true,
                CanTemperatureControl = true,
                CanPressureControl = true,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.BellerioDR,
                Name = "GF-402",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.NT_GF405, new TInstInformation()
            {
                ID = TotalStationID.NT_GF405,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.NPL,
                AngleAccuracy = 5000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = true,
                CanAngleV0DirControl = true,
                CanPrismConstControl = true,
                CanTiltCorrControl = true,
                CanCRCorrControl = true,
                CanTemperatureControl = true,
                CanPressureControl = true,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.BellerioDR,
                Name = "GF-405(C)",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            // ●クラス2LAN無線搭載
            { TotalStationID.NT_GF402N, new TInstInformation()
            {
                ID = TotalStationID.NT_GF402N,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.NPL,
                AngleAccuracy = 2000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = true,
                CanAngleV0DirControl = true,
                CanPrismConstControl = true,
                CanTiltCorrControl = true,
                CanCRCorrControl = true,
                CanTemperatureControl = true,
                CanPressureControl = true,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.BellerioDR,
                Name = "GF-402N",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            // ●クラス2LAN無線搭載(中国)
            { TotalStationID.NT_GF405N, new TInstInformation()
            {
                ID = TotalStationID.NT_GF405N,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.NPL,
                AngleAccuracy = 5000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = true,
                CanAngleV0DirControl = true,
                CanPrismConstControl = true,
                CanTiltCorrControl = true,
                CanCRCorrControl = true,
                CanTemperatureControl = true,
                CanPressureControl = true,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.BellerioDR,
                Name = "GF-405N(CN)",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            // ●クラス2プリズム非光波専用
            { TotalStationID.NT_NST305CR, new TInstInformation()
            {
                ID = TotalStationID.NT_NST305CR,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.NPL,
                AngleAccuracy = 5000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = true,
                CanAngleV0DirControl = true,
                CanPrismConstControl = true,
                CanTiltCorrControl = true,
                CanCRCorrControl = true,
                CanTemperatureControl = true,
                CanPressureControl = true,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.BellerioDR,
                Name = "NST-305Cr",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            // ●クラス1プリズム非光波専用
            { TotalStationID.NT_NSTC1R, new TInstInformation()
            {
                ID = TotalStationID.NT_NSTC1R,
                JPGrade = JPGradeType.None,
                EDM = EDMType.NPL,
                AngleAccuracy = 7000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = true,
                CanAngleV0DirControl = true,
                CanPrismConstControl = true,
                CanTiltCorrControl = true,
                CanCRCorrControl = true,
                CanTemperatureControl = true,
                CanPressureControl = true,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.RefSheet ,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.BellerioDR,
                Name = "NST-C1r",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            // ●クラス2簡易ロボ＋極光波
            { TotalStationID.NT_NIVO5SC, new TInstInformation()
            {
                ID = TotalStationID.NT_NIVO5SC,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.NPL,
                AngleAccuracy = 5000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = true,
                CanAngleV0DirControl = true,
                CanPrismConstControl = true,
                CanTiltCorrControl = true,
                CanCRCorrControl = true,
                CanTemperatureControl = true,
                CanPressureControl = true,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.BellerioDR,
                Name = "NIVO5SC",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },

            // ●IND社製
            { TotalStationID.NT_ETCN, new TInstInformation()
            {
                ID = TotalStationID.NT_ETCN,
                JPGrade = JPGradeType.None,
                EDM = EDMType.NPL,
                AngleAccuracy = 5000,
                TiltSensor = TiltSensorType.None,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = true,
                CanAngleV0DirControl = true,
                CanPrismConstControl = true,
                CanTiltCorrControl = true,
                CanCRCorrControl = true,
                CanTemperatureControl = true,
                CanPressureControl = true,
                SelectableEDMTarget = (SelectableEDMTargetBit)0,
                SelectableMsrMode = (SelectableMsrModeBit)0,
                Protocol = TSProtocolType.BellerioDR,
                Name = "",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.NT_ETCV, new TInstInformation()
            {
                ID = TotalStationID.NT_ETCV,
                JPGrade = JPGradeType.None,
                EDM = EDMType.Venus,
                AngleAccuracy = 5000,
                TiltSensor = TiltSensorType.None,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = true,
                CanAngleV0DirControl = true,
                CanPrismConstControl = true,
                CanTiltCorrControl = true,
                CanCRCorrControl = true,
                CanTemperatureControl = true,
                CanPressureControl = true,
                SelectableEDMTarget = (SelectableEDMTargetBit)0,
                SelectableMsrMode = (SelectableMsrModeBit)0,
                Protocol = TSProtocolType.BellerioDR,
                Name = "",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.NT_ETC, new TInstInformation()
            {
                ID = TotalStationID.NT_ETC,
                JPGrade = JPGradeType.None,
                EDM = EDMType.Other,
                AngleAccuracy = 5000,
                TiltSensor = TiltSensorType.None,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = true,
                CanAngleV0DirControl = true,
                CanPrismConstControl = true,
                CanTiltCorrControl = true,
                CanCRCorrControl = true,
                CanTemperatureControl = true,
                CanPressureControl = true,
                SelectableEDMTarget = (SelectableEDMTargetBit)0,
                SelectableMsrMode = (SelectableMsrModeBit)0,
                Protocol = TSProtocolType.BellerioDR,
                Name = "",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
        
            // DORTATOR(DORTATOR)
            { TotalStationID.SO_SET220, new TInstInformation()
            {
                ID = TotalStationID.SO_SET220,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.Other,
                AngleAccuracy = 2000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Dortator,
                Name = "SET220",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.SO_SET320, new TInstInformation()
            {
                ID = TotalStationID.SO_SET320,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.Other,
                AngleAccuracy = 3000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Dortator,
                Name = "SET320(S)",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.SO_SET520, new TInstInformation()
            {
                ID = TotalStationID.SO_SET520,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.Other,
                AngleAccuracy = 5000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Dortator,
                Name = "SET520(S)",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.SO_SET620, new TInstInformation()
            {
                ID = TotalStationID.SO_SET620,
                JPGrade = JPGradeType.Class3,
                EDM = EDMType.Other,
                AngleAccuracy = 6000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Dortator,
                Name = "SET620S",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.SO_SET230R, new TInstInformation()
            {
                ID = TotalStationID.SO_SET230R,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.Other,
                AngleAccuracy = 2000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Dortator,
                Name = "SET230R",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.SO_SET330R, new TInstInformation()
            {
                ID = TotalStationID.SO_SET330R,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.Other,
                AngleAccuracy = 3000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Dortator,
                Name = "SET330R(RS)",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.SO_SET530R, new TInstInformation()
            {
                ID = TotalStationID.SO_SET530R,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.Other,
                AngleAccuracy = 5000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Dortator,
                Name = "SET530R(RS)",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.SO_SET630R, new TInstInformation()
            {
                ID = TotalStationID.SO_SET630R,
                JPGrade = JPGradeType.Class3,
                EDM = EDMType.Other,
                AngleAccuracy = 6000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Dortator,
                Name = "SET630RS",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.SO_ETC, new TInstInformation()
            {
                ID = TotalStationID.SO_ETC,
                JPGrade = JPGradeType.None,
                EDM = EDMType.Other,
                AngleAccuracy = 6000,
                TiltSensor = TiltSensorType.None,
                LumiGuide = false,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = (SelectableEDMTargetBit)0,
                SelectableMsrMode = (SelectableMsrModeBit)0,
                Protocol = TSProtocolType.Dortator,
                Name = "",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
        
            // SELVATRO(SELVATRO)
            { TotalStationID.TO_GPT3003W, new TInstInformation()
            {
                ID = TotalStationID.TO_GPT3003W,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.Other,
                AngleAccuracy = 3000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism  | SelectableEDMTargetBit.NonPrism,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Selvatro,
                Name = "GPT-3003W(WF)",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.TO_GPT3005W, new TInstInformation()
            {
                ID = TotalStationID.TO_GPT3005W,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.Other,
                AngleAccuracy = 5000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism  ,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Selvatro,
                Name = "GPT-3005W(WF)",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.TO_GPT3007W, new TInstInformation()
            {
                ID = TotalStationID.TO_GPT3007W,
                JPGrade = JPGradeType.Class3,
                EDM = EDMType.Other,
                AngleAccuracy = 7000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism ,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Selvatro,
                Name = "GPT-3007WF",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.TO_ETC, new TInstInformation()
            {
                ID = TotalStationID.TO_ETC,
                JPGrade = JPGradeType.None,
                EDM = EDMType.Other,
                AngleAccuracy = 7000,
                TiltSensor = TiltSensorType.None,
                LumiGuide = false,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = (SelectableEDMTargetBit)0,
                SelectableMsrMode = (SelectableMsrModeBit)0,
                Protocol = TSProtocolType.Selvatro,
                Name = "",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
        
            // ■SELVATRO_DL(SELVATRO_DL)
            { TotalStationID.TO_ETCLA1, new TInstInformation()
            {
                ID = TotalStationID.TO_ETCLA1,
                JPGrade = JPGradeType.None,
                EDM = EDMType.Other,
                AngleAccuracy = 7000,
                TiltSensor = TiltSensorType.None,
                LumiGuide = false,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = (SelectableEDMTargetBit)0,
                SelectableMsrMode = (SelectableMsrModeBit)0,
                Protocol = TSProtocolType.Selvatro2,
                Name = "",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
         
            // ●LEICA(LEICA)
            { TotalStationID.LE_TCR405, new TInstInformation()
            {
                ID = TotalStationID.LE_TCR405,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.Other,
                AngleAccuracy = 5000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Leica,
                Name = "TCR405",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 115200L,
            } },
            { TotalStationID.LE_TCR407, new TInstInformation()
            {
                ID = TotalStationID.LE_TCR407,
                JPGrade = JPGradeType.Class3,
                EDM = EDMType.Other,
                AngleAccuracy = 7000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism ,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Leica,
                Name = "TCR407",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 115200L,
            } },
            { TotalStationID.LE_ETC, new TInstInformation()
            {
                ID = TotalStationID.LE_ETC,
                JPGrade = JPGradeType.None,
                EDM = EDMType.Other,
                AngleAccuracy = 7000,
                TiltSensor = TiltSensorType.None,
                LumiGuide = false,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = (SelectableEDMTargetBit)0,
                SelectableMsrMode = (SelectableMsrModeBit)0,
                Protocol = TSProtocolType.Leica,
                Name = "",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 115200L,
            } },
        
            // ■LEICA_GC(LEICA_GC)
            { TotalStationID.LE_ETCGC, new TInstInformation()
            {
                ID = TotalStationID.LE_ETCGC,
                JPGrade = JPGradeType.None,
                EDM = EDMType.Other,
                AngleAccuracy = 7000,
                TiltSensor = TiltSensorType.None,
                LumiGuide = false,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Leica2,
                Name = "",
                Serial = "",
                BoudRateMin = 2400L,
                BoudRateMax = 115200L,
            } },
        
            // PENTAX(PENTAX)
            { TotalStationID.PE_R330N, new TInstInformation()
            {
                ID = TotalStationID.PE_R330N,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.Other,
                AngleAccuracy = 3000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Pentax,
                Name = "R-330N(Nc)",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.PE_R350N, new TInstInformation()
            {
                ID = TotalStationID.PE_R350N,
                JPGrade = JPGradeType.Class2,
                EDM = EDMType.Other,
                AngleAccuracy = 5000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Pentax,
                Name = "R-350N(Nc)",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.PE_R360N, new TInstInformation()
            {
                ID = TotalStationID.PE_R360N,
                JPGrade = JPGradeType.Class3,
                EDM = EDMType.Other,
                AngleAccuracy = 6000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Pentax,
                Name = "R-360N(Nc)",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.PE_V260NC, new TInstInformation()
            {
                ID = TotalStationID.PE_V260NC,
                JPGrade = JPGradeType.Class3,
                EDM = EDMType.Other,
                AngleAccuracy = 6000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.NonPrism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Pentax,
                Name = "V-260Nc",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.PE_V270C, new TInstInformation()
            {
                ID = TotalStationID.PE_V270C,
                JPGrade = JPGradeType.Class3,
                EDM = EDMType.Other,
                AngleAccuracy = 7000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Pentax,
                Name = "V-270c",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.PE_V271C, new TInstInformation()
            {
                ID = TotalStationID.PE_V271C,
                JPGrade = JPGradeType.Class3,
                EDM = EDMType.Other,
                AngleAccuracy = 7000,
                TiltSensor = TiltSensorType.Axis2,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = true,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = SelectableEDMTargetBit.Prism | SelectableEDMTargetBit.RefSheet,
                SelectableMsrMode = SelectableMsrModeBit.Accurate | SelectableMsrModeBit.Normal,
                Protocol = TSProtocolType.Pentax,
                Name = "V-271c",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.PE_ETCN, new TInstInformation()
            {
                ID = TotalStationID.PE_ETCN,
                JPGrade = JPGradeType.None,
                EDM = EDMType.Other,
                AngleAccuracy = 6000,
                TiltSensor = TiltSensorType.None,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = false,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = (SelectableEDMTargetBit)0,
                SelectableMsrMode = (SelectableMsrModeBit)0,
                Protocol = TSProtocolType.Pentax,
                Name = "",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },
            { TotalStationID.PE_ETCSP, new TInstInformation()
            {
                ID = TotalStationID.PE_ETCSP,
                JPGrade = JPGradeType.None,
                EDM = EDMType.Other,
                AngleAccuracy = 6000,
                TiltSensor = TiltSensorType.None,
                LumiGuide = true,
                ReticleLight = false,
                LaserPointer = false,
                LaserPlummet = false,
                AutoFocus = false,
                MotorDrive = false,
                Tracking = false,
                CanSetHAValue = false,
                CanGetBatteryInfo = false,
                CanAngleV0DirControl = false,
                CanPrismConstControl = false,
                CanTiltCorrControl = false,
                CanCRCorrControl = false,
                CanTemperatureControl = false,
                CanPressureControl = false,
                SelectableEDMTarget = (SelectableEDMTargetBit)0,
                SelectableMsrMode = (SelectableMsrModeBit)0,
                Protocol = TSProtocolType.Pentax2,
                Name = "",
                Serial = "",
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
            } },

            // BRIMETO
            { TotalStationID.TR_ETC, new TInstInformation()
            {
                ID = TotalStationID.TR_ETC,
                Protocol = TSProtocolType.Brimeto,
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
                Driver = DriverType.FOCUS30
            } },
        
            // BRIMETO MOCK
            { TotalStationID.TR_MOCK, new TInstInformation()
            {
                ID = TotalStationID.TR_MOCK,
                Protocol = TSProtocolType.BrimetoMock,
                BoudRateMin = 1200L,
                BoudRateMax = 38400L,
                Driver = DriverType.Mock
            } },
        };

        /// <summary>
        /// 不明なモデル
        /// </summary>
        private static readonly TInstInformation unknownField = new TInstInformation()
        {
            ID = TotalStationID.UNKNOWN,
            JPGrade = JPGradeType.Class2,
            EDM = EDMType.Other,
            AngleAccuracy = 5000,
            TiltSensor = TiltSensorType.None,
            LumiGuide = false,
            ReticleLight = false,
            LaserPointer = false,
            LaserPlummet = false,
            AutoFocus = false,
            MotorDrive = false,
            Tracking = false,
            CanSetHAValue = false,
            CanGetBatteryInfo = false,
            CanAngleV0DirControl = false,
            CanPrismConstControl = false,
            CanTiltCorrControl = false,
            CanCRCorrControl = false,
            CanTemperatureControl = false,
            CanPressureControl = false,
            SelectableEDMTarget = 0,
            SelectableMsrMode = 0,
            Protocol = TSProtocolType.Unknown,
            Name = "Unknown",
            Serial = "",
            BoudRateMin = 1200L,
            BoudRateMax = 38400L,
        };

        /// <summary>
        /// 削除キーリスト
        /// </summary>
        private static List<TotalStationID> removalKeysField = new List<TotalStationID>(); // 追加した順につける

        /// <summary>
        /// モデル情報取得関数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TInstInformation GetInfo(TotalStationID id)
        {
            // An ID that is missing from the map, such as one removed with RemoveInfo or one never
            // registered, does not cause an exception or a null.
            TInstInformation info;
            // TryGetValue finds the key with a single lookup and sets info to its default value on
            // a miss. That default is never returned, because the miss branch returns the unknown
            // entry instead.
            if (modelMapField.TryGetValue(id, out info))
            {
                // This returns the shared instance stored in the map. Changing its properties
                // changes what every later caller sees for this ID, because no copy is taken here.
                return info;
            }
            else
            {
                // The fallback is one static instance shared by every unknown ID. It reports
                // TotalStationID.UNKNOWN and TSProtocolType.Unknown, not the requested ID, so
                // callers can tell that the lookup missed by checking ID or Protocol. Because it
                // is shared, changing its properties affects every later miss.
                return unknownField;
            }
        }

        /// <summary>
        /// Builds the list of registered models whose ID falls under the given brand and series,
        /// including any models added at runtime through AddInfo.
        /// </summary>
        public static List<TInstInformation> GetInfoList(int brand, int series)
        {
            // When no key matches, an empty list is returned and never null. Callers can iterate
            // the result without a null check.
            List<TInstInformation> l = new List<TInstInformation>();
            // The map is enumerated directly, so calling AddInfo or RemoveInfo from inside this
            // loop would make the enumerator throw. Nothing in this class locks the map, so calls
            // from several threads at once must be kept apart by the caller.
            foreach (TotalStationID key in modelMapField.Keys)
            {
                // The mask 0xFFFF00 keeps the two bytes above the lowest byte of the ID and drops
                // the low byte and anything above bit 23. The entry matches only when those bits
                // equal brand OR series. Brand and series must therefore be values that already
                // sit inside the masked bits and do not overlap. A value with bits in the low byte
                // can never match.
                if ((((int)key) & 0xFFFF00) == (brand | series))
                {
                    // The map holds the same TInstInformation instances that GetInfo returns. The
                    // list is new on each call, but its elements are not copies.
                    l.Add(modelMapField[key]);
                }
            }
            // The list is in the order the dictionary enumerates its keys, and Dictionary does not
            // promise insertion order, so callers that need a fixed order must sort the result. As
            // an example with illustrative values, brand 0x010000 and series 0x000100 combine to
            // 0x010100. A key of 0x010105 masks to 0x010100 and is listed, while a key of 0x010205
            // masks to 0x010200 and is left out.
            return l;
        }


        /// <summary>
        /// モデル情報追加関数
        /// </summary>
        /// <param name="info"></param>
        public static bool AddInfo(TInstInformation info)
        {
            // 1つしか追加できない
            if (modelMapField.ContainsKey(info.ID))
            {
                // A duplicate ID gives false and leaves both the map and the removal list
                // unchanged. A built-in model's ID therefore cannot be replaced through AddInfo.
                return false;
            }

            // Only IDs added through AddInfo are recorded here. The built-in table is never
            // listed, and RemoveInfo uses this list to refuse removal of built-in models. Keep
            // this bookkeeping in step with the map, or built-in entries become removable and
            // runtime entries become stuck.
            if (!removalKeysField.Contains(info.ID))
            {
                // The ID is recorded before the map insert. If the insert below throws, the ID
                // stays in this list without a map entry. A later AddInfo of the same ID then
                // skips this branch and still succeeds.
                removalKeysField.Add(info.ID);
            }

            // The ContainsKey check above prevents the ArgumentException that Dictionary.Add
            // throws on a duplicate key. An existing entry, built-in or added, is never
            // overwritten; the caller must remove it first.
            modelMapField.Add(info.ID, info);

            // True means the entry is now in the map and also listed as removable.
            return true;
        }

        /// <summary>
        /// モデル情報削除関数
        /// </summary>
        /// <param name="id"></param>
        public static bool RemoveInfo(TotalStationID id)
        {
            // This check runs before the removal list is consulted, so for an ID with no map entry
            // the list is neither searched nor changed, even if it still holds that ID.
            if (!(modelMapField.ContainsKey(id)))
            {
                // An ID that is not in the map counts as already removed, so this returns true.
                // Repeated RemoveInfo calls for the same ID are harmless.
                return true;
            }

            // A negative index means the ID came from the built-in table and not from AddInfo.
            // Such entries are kept, and false is returned.
            int index = removalKeysField.IndexOf(id);
            // For example, TR_MOCK comes only from the built-in table and is never passed to
            // AddInfo, so IndexOf returns -1 and the call ends here. IndexOf searches linearly
            // through the IDs added at runtime.
            if (index < 0)
            {
                // Built-in models stay in the map, so GetInfo keeps returning their real details
                // rather than the unknown entry.
                return false;
            }

            // The map entry is removed before the list entry. If Remove reports failure, the ID
            // stays listed and the call can be retried.
            if (!modelMapField.Remove(id))
            {
                // On a single thread this branch is not reached, because ContainsKey confirmed the
                // key above and nothing in between changes the map.
                return false;
            }

            // The index found earlier is removed by position rather than by value. Nothing between
            // the lookup and this line changes the list on this path.
            removalKeysField.RemoveAt(index);
            // After a successful removal the ID is no longer in the map, so GetInfo for it falls
            // back to the unknown entry. AddInfo can add it again.
            return true;
        }
    }
}
