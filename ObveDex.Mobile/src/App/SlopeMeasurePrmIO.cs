/*
 * Holds the slope survey settings: a MeasureWay, a SaveCoordinate flag, an AddPosition choice and
 * an AddString text. Read loads them and Write saves them under Settings\SurveySlope, and each
 * call passes the matching DefaultValue entry along with the key and value name.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary> スロープ測量測定計算パラメータ </summary>
    public class SlopeMeasurePrmIO
    {
        private const string keyName = @"Settings\SurveySlope";

        private const string RegWay = "Way";
        private const string RegSaveCoordinate = "SaveCoordinate";
        private const string RegAddPosition = "AddPosition";
        private const string RegAddString = "AddString";

        //追加
        public MeasureWay MsrWay { get; set; }

        public bool SaveCoordinate { get; set; }
        public Position AddPosition { get; set; }
        public string AddString { get; set; }

        /// <summary>
        /// デフォルト設定
        /// </summary>
        private static class DefaultValue
        {
            public static readonly MeasureWay MsrWay = MeasureWay.Single;
            public static readonly bool SaveCoordinate = true;
            public static readonly Position AddPosition = Position.Head;
            /// <summary>
            /// Unlike the other defaults this field is not readonly, so it can be reassigned at run
            /// time, and Read and Write would then pass the new value.
            /// </summary>
            public static string AddString = "NMD";// 追加文字列
        }

        /// <summary>
        /// None is 0 and Head is 1 by declaration order; Head is the default for AddPosition.
        /// </summary>
        public enum Position
        {
            None,
            Head
        };

        /// <summary>
        /// レジストリから値を読み込みます。
        /// </summary>
        public void Read()
        {
            // Until Read runs, the properties hold C# defaults rather than DefaultValue entries,
            // because no constructor assigns them.
            MsrWay = RegistryMgr.GetValue<MeasureWay>(keyName, RegWay, DefaultValue.MsrWay);
            SaveCoordinate = RegistryMgr.GetValue<bool>(keyName, RegSaveCoordinate, DefaultValue.SaveCoordinate);
            AddPosition = RegistryMgr.GetValue<Position>(keyName, RegAddPosition, DefaultValue.AddPosition);
            AddString = RegistryMgr.GetValue<string>(keyName, RegAddString, DefaultValue.AddString);
        }

        /// <summary>
        /// 値をレジストリに書き込みます。
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue<MeasureWay>(keyName, RegWay, MsrWay, DefaultValue.MsrWay);
            RegistryMgr.SetValue<bool>(keyName, RegSaveCoordinate, SaveCoordinate, DefaultValue.SaveCoordinate);
            RegistryMgr.SetValue<Position>(keyName, RegAddPosition, AddPosition, DefaultValue.AddPosition);
            RegistryMgr.SetValue<string>(keyName, RegAddString, AddString, DefaultValue.AddString);
        }
    }
}
