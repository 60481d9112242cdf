using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary> 基本測定パラメータ入出力管理クラス </summary>
    class BaseMeasurePrmIO
    {
        #region 定数
        /// <summary> レジストリ名（角度更新有効） </summary>
        private const string AngleUpdateEnabledReg = "AngleUpdateEnabled";

        /// <summary> デフォルト値群 </summary>
        private class DefaultValue
        {
            /// <summary>
            /// Read falls back to this when the registry holds no stored value, so horizontal angle
            /// updating starts enabled.
            /// </summary>
            public static readonly bool AngleUpdateEnabled = true;
        }
        #endregion

        #region プロパティ

        /// <summary> 水平角更新有効フラグ </summary>
        public bool AngleUpdateEnabled { get; set; }
        #endregion

        /// <summary> システムパラメタをレジストリから読み込み </summary>
        public void Read()
        {
            AngleUpdateEnabled	= RegistryMgr.GetValue<bool>(RegKeyName, AngleUpdateEnabledReg,	DefaultValue.AngleUpdateEnabled);	 // 水平角更新	有効
        }

        /// <summary> システムパラメタをレジストリに書き込み </summary>
        public void Write()
        {
            RegistryMgr.SetValue<bool>(RegKeyName, AngleUpdateEnabledReg, AngleUpdateEnabled); // 水平角更新	有効
        }

        /// <summary>
        /// Read and Write share this key and the value name above, so a value written here is what
        /// the next Read returns.
        /// </summary>
        private static string RegKeyName { get { return @"App\Measure"; } }
    }
}
