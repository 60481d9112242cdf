/*
 * Keeps the chosen benchmark calculation method and moves it to and from the registry through
 * RegistryMgr. A new instance starts at CalcInstZ. Read replaces BenchMarkType with the stored
 * value, or with that default, and Write stores the current value under the same key and value
 * name.
 */
namespace ObveDex.Mobile.App
{
    public class StationBenchMarkPrmIO
    {
        /// <summary>
        /// STATION SETUPパラメータ用キー
        /// </summary>
        private const string keyName = "App\\StationSetup";
        /// <summary>
        /// Value name used under keyName. Read and Write must use the same key and value name for a
        /// stored setting to be read back.
        /// </summary>
        private const string BenchMarkWayReg = @"BenchMarkWay";
        public StationBenchMarkPrmIO()
        {
            BenchMarkType = DefaultValue.BenchMarkWay;
        }

        public  enum BenchMarkWay
        {
            /// <summary>
            /// 高さを計算
            /// </summary>
            CalcInstZ,
            /// <summary>
            /// 器械高を計算
            /// </summary>
            CalcInstHi,
        }

        public BenchMarkWay BenchMarkType { get; set; } 

        /// <summary>
        /// Single source of the default, used by the constructor, Read and Write alike.
        /// </summary>
        private class DefaultValue
        {
            public static readonly BenchMarkWay BenchMarkWay = BenchMarkWay.CalcInstZ;
        }


        /// <summary>
        /// レジストリから各種パラメータを読み込む
        /// </summary>
        public void Read()
        {
            BenchMarkType = Common.RegistryMgr.GetValue<BenchMarkWay>(keyName, BenchMarkWayReg, DefaultValue.BenchMarkWay);
        }
        /// <summary>
        /// レジストリへ各種パラメータを書き込む
        /// </summary>
        public void Write()
        {
            Common.RegistryMgr.SetValue<BenchMarkWay>(keyName, BenchMarkWayReg, BenchMarkType, DefaultValue.BenchMarkWay);
        }
    }
}
