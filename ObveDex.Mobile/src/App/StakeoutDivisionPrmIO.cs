/*
 * Holds the stakeout division settings as eight public properties and moves them to and from
 * RegistryMgr under one key path. Read fills every property from its named entry and passes the
 * matching DefaultValue constant with each call. Write stores every property under the same entry
 * names and also passes the default alongside each value. Callers set or read the properties
 * between the two calls. Until Read runs, the int, bool and enum properties hold their language
 * defaults, not the DefaultValue ones.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    class StakeoutDivisionPrmIO
    {
        /// <summary>
        /// Per-setting defaults handed to every GetValue and SetValue call. The Distance fields are
        /// set from plain numbers, so Distance takes an implicit conversion from a numeric literal.
        /// </summary>
        private static class DefaultValue
        {
            public static readonly BaseStakeoutDivisionLogic.DivisionStyle DisisionType = BaseStakeoutDivisionLogic.DivisionStyle.Line;

            public static readonly BaseStakeoutDivisionLogic.Division_Way DivisionWay = BaseStakeoutDivisionLogic.Division_Way.Division;

            public static readonly int LineDivisionNum = 2;

            public static readonly Distance LineDivisionPitch = 0.6;

            public static readonly int CircleDivisionNum = 12;

            public static readonly Distance CircleDivisionPitch = 0.6;

            public static readonly bool OutsidePoint = false;

            public static readonly Distance Radius = 5;
        }

        /// <summary>
        /// Entry names under RegKeyName. Read and Write share these constants, so renaming one
        /// moves both the read and the write of that setting to a different entry.
        /// </summary>
        private const string RegDisisionType = "DivisionType";

        private const string RegDivisionWay = "DivisionWay";

        private const string RegLineDivisionNum = "LineDivisionNum";

        private const string RegLineDivisionPitch = "LineDivisionPitch";

        private const string RegCircleDivisionNum = "CircleDivisionNum";

        private const string RegCircleDivisionPitch = "CircleDivisionPitch";

        private const string RegOutsidePoint = "OutsidePoint";

        private const string RegRadius = "Radius";

        public BaseStakeoutDivisionLogic.DivisionStyle DisisionType { get; set; }

        public BaseStakeoutDivisionLogic.Division_Way DivisionWay { get; set; }

        public int LineDivisionNum { get; set; }

        public Distance LineDivisionPitch { get; set; }

        public int CircleDivisionNum { get; set; }

        public Distance CircleDivisionPitch { get; set; }

        public bool OutsidePoint { get; set; }

        public Distance Radius { get; set; }

        /// <summary>
        /// Loads all eight properties in a fixed order, each from its entry under RegKeyName with
        /// its DefaultValue constant as the third argument. Any values set on the instance before
        /// the call are overwritten.
        /// </summary>
        public void Read()
        {
            DisisionType = ObveDex.Mobile.Common.RegistryMgr.GetValue<BaseStakeoutDivisionLogic.DivisionStyle>(RegKeyName, RegDisisionType, StakeoutDivisionPrmIO.DefaultValue.DisisionType);
            DivisionWay = ObveDex.Mobile.Common.RegistryMgr.GetValue<BaseStakeoutDivisionLogic.Division_Way>(RegKeyName, RegDivisionWay, StakeoutDivisionPrmIO.DefaultValue.DivisionWay);
            LineDivisionNum = ObveDex.Mobile.Common.RegistryMgr.GetValue<int>(RegKeyName, RegLineDivisionNum, StakeoutDivisionPrmIO.DefaultValue.LineDivisionNum);
            LineDivisionPitch = ObveDex.Mobile.Common.RegistryMgr.GetValue<Distance>(RegKeyName, RegLineDivisionPitch, StakeoutDivisionPrmIO.DefaultValue.LineDivisionPitch);
            CircleDivisionNum = ObveDex.Mobile.Common.RegistryMgr.GetValue<int>(RegKeyName, RegCircleDivisionNum, StakeoutDivisionPrmIO.DefaultValue.CircleDivisionNum);
            CircleDivisionPitch = ObveDex.Mobile.Common.RegistryMgr.GetValue<Distance>(RegKeyName, RegCircleDivisionPitch, StakeoutDivisionPrmIO.DefaultValue.CircleDivisionPitch);
            OutsidePoint = ObveDex.Mobile.Common.RegistryMgr.GetValue<bool>(RegKeyName, RegOutsidePoint, StakeoutDivisionPrmIO.DefaultValue.OutsidePoint);
            Radius = ObveDex.Mobile.Common.RegistryMgr.GetValue<Distance>(RegKeyName, RegRadius, StakeoutDivisionPrmIO.DefaultValue.Radius);
        }

        /// <summary>
        /// Writes each property under the entry name Read uses, so a Write and a later Read on
        /// another instance work on the same eight entries. The matching DefaultValue constant is
        /// passed as the fourth argument of each call.
        /// </summary>
        public void Write()
        {
            ObveDex.Mobile.Common.RegistryMgr.SetValue<BaseStakeoutDivisionLogic.DivisionStyle>(RegKeyName, RegDisisionType, DisisionType, StakeoutDivisionPrmIO.DefaultValue.DisisionType);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<BaseStakeoutDivisionLogic.Division_Way>(RegKeyName, RegDivisionWay, DivisionWay, StakeoutDivisionPrmIO.DefaultValue.DivisionWay);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<int>(RegKeyName, RegLineDivisionNum, LineDivisionNum, StakeoutDivisionPrmIO.DefaultValue.LineDivisionNum);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<Distance>(RegKeyName, RegLineDivisionPitch, LineDivisionPitch, StakeoutDivisionPrmIO.DefaultValue.LineDivisionPitch);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<int>(RegKeyName, RegCircleDivisionNum, CircleDivisionNum, StakeoutDivisionPrmIO.DefaultValue.CircleDivisionNum);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<Distance>(RegKeyName, RegCircleDivisionPitch, CircleDivisionPitch, StakeoutDivisionPrmIO.DefaultValue.CircleDivisionPitch);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<bool>(RegKeyName, RegOutsidePoint, OutsidePoint, StakeoutDivisionPrmIO.DefaultValue.OutsidePoint);
            ObveDex.Mobile.Common.RegistryMgr.SetValue<Distance>(RegKeyName, RegRadius, Radius, StakeoutDivisionPrmIO.DefaultValue.Radius);
        }

        /// <summary>
        /// The doubled backslash is a C# escape, so the path holds a single backslash between its
        /// two parts.
        /// </summary>
        private static string RegKeyName
        {
            get
            {
                return "App\\StakeoutDivision";
            }
        }
    }
}
