/*
 * Keeps the manual measurement's horizontal angle, vertical angle, slope distance and target
 * height between sessions, stored through RegistryMgr as named values under one registry path.
 * Read fills all four properties and falls back to the empty angle or distance in DefaultValue for
 * any value that was never stored. Write stores the current properties back under the same names.
 * A caller that changes only some of the properties should call Read first, so that Write saves
 * the stored values for the rest.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// マニュアル測定：入力データ入出力
    /// </summary>  
    internal class ManualMeasurePrmIO
    {
        /// <summary>
        /// 規定値
        /// </summary>  
        private class DefaultValue
        {
            /// <summary>
            /// 水平角
            /// </summary>
            public readonly static Common.Angle Horizontal = Common.Angle.DataEmpty;
            /// <summary>
            /// 鉛直角
            /// </summary>
            public readonly static Common.Angle Vertical = Common.Angle.DataEmpty;
            /// <summary>
            /// 斜距離
            /// </summary>
            public readonly static Common.Distance SlopeDistance = Common.Distance.DataEmpty;
            /// <summary>
            /// ターゲット高
            /// </summary> 
            public readonly static Common.Distance HeightTarget = Common.Distance.DataEmpty;
        }

        /// <summary>
        /// レジストリキー名
        /// </summary>
        private const string RegHorizontal = "Horizontal";
        /// <summary>
        /// レジストリキー名
        /// </summary>
        private const string RegVertical = "Vertical";
        /// <summary>
        /// レジストリキー名
        /// </summary>
        private const string RegSlopeDistance = "SlopeDistance";
        /// <summary>
        /// レジストリキー名
        /// </summary>
        private const string RegHeightTarget = "HeightTarget";

        /// <summary>
        /// 水平角
        /// </summary>
        public Common.Angle Horizontal { get; set; }
        /// <summary>
        /// 鉛直角
        /// </summary>
        public Common.Angle Vertical { get; set; }
        /// <summary>
        /// 斜距離
        /// </summary>
        public Common.Distance SlopeDistance { get; set; }
        /// <summary>
        ///  ターゲット高
        /// </summary>
        public Common.Distance HeightTarget { get; set; }

        /// <summary>
        /// レジストリPath
        /// </summary>
        private static string RegKeyName
        {
            // Relative path used by both Read and Write; both must use the same path so that a
            // written value is found again.
            get { return @"App\ManualMeasure"; }
        }

        /// <summary>
        ///  読み込み
        /// </summary>
        public void Read()
        {
            Horizontal = RegistryMgr.GetValue<Common.Angle>(RegKeyName, RegHorizontal, DefaultValue.Horizontal);
            Vertical = RegistryMgr.GetValue<Common.Angle>(RegKeyName, RegVertical, DefaultValue.Vertical);
            SlopeDistance = RegistryMgr.GetValue<Common.Distance>(RegKeyName, RegSlopeDistance, DefaultValue.SlopeDistance);
            HeightTarget = RegistryMgr.GetValue<Common.Distance>(RegKeyName, RegHeightTarget, DefaultValue.HeightTarget);
        }

        /// <summary>
        /// Writes all four properties, so a property the caller did not assign is written with
        /// whatever this object holds; ManualMeasureView.DoWork calls Read first for this reason.
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue<Common.Angle>(RegKeyName, RegHorizontal, Horizontal);
            RegistryMgr.SetValue<Common.Angle>(RegKeyName, RegVertical, Vertical);
            RegistryMgr.SetValue<Common.Distance>(RegKeyName, RegSlopeDistance, SlopeDistance);
            RegistryMgr.SetValue<Common.Distance>(RegKeyName, RegHeightTarget, HeightTarget);
        }
    }
}
