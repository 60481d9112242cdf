/*
 * Loads and saves three joystick settings (small-arrow speed, large-arrow speed, reverse rotation)
 * as registry values under one key, using defaults of 5, 30 and false when Read finds none.
 * Callers create an instance, call Read, change properties and call Write. A new instance holds 0,
 * 0 and false until Read runs.
 */
using ObveDex.Mobile.Common;
namespace ObveDex.Mobile.App
{
    public class JoystickSettingPrmIO
    {
        /// <summary>
        /// Registry key shared by all three values; the constants below are the value names under
        /// it.
        /// </summary>
        private const string RootPathReg = @"App\Joystick";
        /// <summary> 小矢印加速度 </summary>
        private const string SmallAccelerationReg = "SmallAcceleration";
        /// <summary> 大矢印加速度 </summary>
        private const string LargeAccelerationReg = "LargeAcceleration";
        /// <summary> 逆回転 </summary>
        private const string IsReverseReg = "IsReverse";

        /// <summary>
        /// 小矢印加速度を取得または設定
        /// </summary>
        public int SmallAcceleration { get; set; }
        /// <summary>
        /// 大矢印加速度を取得または設定
        /// </summary>
        public int LargeAcceleration { get; set; }
        /// <summary>
        /// 逆回転を取得または設定
        /// </summary>
        public bool IsReverse { get; set; }


        public void Read()
        {
            // DefaultValue supplies the fallback passed with each lookup.
            SmallAcceleration = RegistryMgr.GetValue(RootPathReg, SmallAccelerationReg, DefaultValue.SmallAcc);
            LargeAcceleration = RegistryMgr.GetValue(RootPathReg, LargeAccelerationReg, DefaultValue.LargeAcc);
            IsReverse = RegistryMgr.GetValue(RootPathReg, IsReverseReg, DefaultValue.IsReverse);
        }

        /// <summary>
        /// Writes the current property values as they are; without a prior Read these are 0, 0 and
        /// false.
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue(RootPathReg, SmallAccelerationReg, SmallAcceleration);
            RegistryMgr.SetValue(RootPathReg, LargeAccelerationReg, LargeAcceleration);
            RegistryMgr.SetValue(RootPathReg, IsReverseReg, IsReverse);
        }

        /// <summary>
        /// Fallbacks used by Read: small 5, large 30, reverse off.
        /// </summary>
        private class DefaultValue
        {
            public static readonly int SmallAcc = 5;
            public static readonly int LargeAcc = 30;
            public static readonly bool IsReverse = false;
        }
    }
}
