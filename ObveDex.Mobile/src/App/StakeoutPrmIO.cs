/*
 * Loads and saves the user's stakeout defaults as named values under one settings key through
 * RegistryMgr. These cover tolerances, navigation, Turn To, the proximity sound and the
 * north-screen options. Read fills each listed property by passing its value name and its
 * DefaultValue entry. Write hands each property back together with that same default.
 * WriteIsNorthDetail stores one display flag on its own, without rewriting the rest.
 */
using ObveDex.Mobile.Common;


namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 放出のデフォルト設定の読み書きクラス
    /// </summary>
    public class StakeoutPrmIO
    {
        #region メンバ

        /// <summary>
        /// The string is concatenated at compile time into the single sub-key Settings\Stakeout,
        /// which every read and write in this class uses.
        /// </summary>
        private const string m_Key = (@"Settings" + @"\" + @"Stakeout");
        /// <summary>
        /// Each value name below pairs with one property, one DefaultValue field and one line in
        /// both Read and Write, so a new setting needs all four. Renaming a name here means the
        /// value already stored under the old name is no longer read.
        /// </summary>
        private const string m_RegDim = "Dimention";
        private const string m_RegXY = "ToleranceXY";
        private const string m_RegZ = "ToleranceZ";
        private const string m_RegGuide = "ToleranceGuide";
        private const string m_RegNaviDir = "NaviDirection";
        private const string m_RegSaveCoord = "SaveCoordinate";
        private const string m_RegTurnTo = "TurnTo";
        private const string m_RegTurnTo_Available = "TurnTo_Available";    // 測量器がTurn To接続可能か（レジストのみの管理）

        private const string m_RegUseNearSound = "UseNearSound";
        private const string m_RegNearRange = "NearRange";

        private const string m_RegIsNorthWide = "IsNorthWide";
        private const string m_RegIsNorthDetail = "IsNorthDetail";

        /// <summary>
        /// デフォルト値
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// These are the fallbacks handed to RegistryMgr alongside each value name in both Read
            /// and Write. The Distance fields are assigned from plain numbers: 0.05 for both
            /// tolerances and 0.1 for the guide range.
            /// </summary>
            public static readonly Dimention Dimention = Dimention.Dimention_3D;
            public static readonly Distance ToleranceXY = 0.05;
            public static readonly Distance ToleranceZ = 0.05;
            public static readonly Distance ToleranceGuide = 0.1;
            public static readonly bool NaviDirection = true;
            public static readonly bool SaveCoordinate = false;
            public static readonly bool TurnTo = false;
            public static readonly bool TurnTo_Available = false;

            public static readonly bool UseNearSound = true;    // 近接音を出すか
            public static readonly Distance NearRange = 2.0;    // 近接音を出す範囲（表示単位が変わっても表示数値は固定のため）

            /// <summary>
            /// The north-screen defaults are no three-way split (IsNorthWide false) and the N and E
            /// labels shown (IsNorthDetail true).
            /// </summary>
            public static readonly bool IsNorthWide = false;
            public static readonly bool IsNorthDetail = true;
        }

        #endregion

        /// <summary>
        /// 平面位置計算モード
        /// </summary>
        public Dimention Dimention { get; set; }

        /// <summary>
        /// XYの丸め値
        /// </summary>
        public Distance ToleranceXY { get; set; }

        /// <summary>
        /// Zの丸め値
        /// </summary>
        public Distance ToleranceZ { get; set; }

        /// <summary>
        /// ガイド画面範囲
        /// </summary>
        public Distance ToleranceGuide { get; set; }

        /// <summary>
        /// 進行方向か方位を向くか
        /// </summary>
        public bool NaviDirection { get; set; }

        /// <summary>
        /// 放出したときの座標を保存するか？
        /// </summary>
        public bool SaveCoordinate { get; set; }

        /// <summary>
        /// Turn To 処理を行うか
        /// </summary>
        public bool TurnTo { get; set; }

        /// <summary>
        /// Turn To が Available な測定器か（*Available はMenu に置す)
        /// </summary>
        public bool TurnTo_Available { get; set; }

        /// <summary>
        /// ガイドで近接音を出すか否か
        /// </summary>
        public bool UseNearSound { get; set; }

        /// <summary>
        /// ガイドで近接音を出す範囲（0.5 等、単位が変わっても数値は変わらない）
        /// </summary>
        public Distance NearRange { get; set; }

        /// <summary>
        /// 方位を向く画面で、3分割画面を表示するか否か
        /// SC20-779で追加
        /// </summary>
        public bool IsNorthWide { get; set; }

        /// <summary>
        /// 方位を向く画面で、N表示、E表示を表示するか否か
        /// SC20-779で追加
        /// </summary>
        public bool IsNorthDetail { get; set; }


        /// <summary>
        /// レジストリから読み込む
        /// </summary>
        public void Read()
        {
            // Each property is read independently, so the order does not matter. A property left
            // out of this list would keep whatever value it had before Read.
            Dimention = RegistryMgr.GetValue(m_Key, m_RegDim, DefaultValue.Dimention);
            ToleranceXY = RegistryMgr.GetValue(m_Key, m_RegXY, DefaultValue.ToleranceXY);
            ToleranceZ = RegistryMgr.GetValue(m_Key, m_RegZ, DefaultValue.ToleranceZ);
            ToleranceGuide = RegistryMgr.GetValue(m_Key, m_RegGuide, DefaultValue.ToleranceGuide);
            NaviDirection = RegistryMgr.GetValue(m_Key, m_RegNaviDir, DefaultValue.NaviDirection);
            SaveCoordinate = RegistryMgr.GetValue(m_Key, m_RegSaveCoord, DefaultValue.SaveCoordinate);
            TurnTo = RegistryMgr.GetValue(m_Key, m_RegTurnTo, DefaultValue.TurnTo);
            TurnTo_Available = RegistryMgr.GetValue(m_Key, m_RegTurnTo_Available, DefaultValue.TurnTo_Available);

            UseNearSound = RegistryMgr.GetValue(m_Key, m_RegUseNearSound, DefaultValue.UseNearSound);
            NearRange = RegistryMgr.GetValue(m_Key, m_RegNearRange, DefaultValue.NearRange);

            IsNorthWide = RegistryMgr.GetValue(m_Key, m_RegIsNorthWide, DefaultValue.IsNorthWide);
            IsNorthDetail = RegistryMgr.GetValue(m_Key, m_RegIsNorthDetail, DefaultValue.IsNorthDetail);
        }

        /// <summary>
        /// レジストリに書き込み
        /// </summary>
        public void Write()
        {
            // Write stores the in-memory values. Call Read first or set every property; otherwise
            // properties never assigned carry their type's default, not the DefaultValue entries.
            RegistryMgr.SetValue(m_Key, m_RegDim, Dimention, DefaultValue.Dimention);
            RegistryMgr.SetValue(m_Key, m_RegXY, ToleranceXY, DefaultValue.ToleranceXY);
            RegistryMgr.SetValue(m_Key, m_RegZ, ToleranceZ, DefaultValue.ToleranceZ);
            RegistryMgr.SetValue(m_Key, m_RegGuide, ToleranceGuide, DefaultValue.ToleranceGuide);
            RegistryMgr.SetValue(m_Key, m_RegNaviDir, NaviDirection, DefaultValue.NaviDirection);
            RegistryMgr.SetValue(m_Key, m_RegSaveCoord, SaveCoordinate, DefaultValue.SaveCoordinate);
            RegistryMgr.SetValue(m_Key, m_RegTurnTo, TurnTo, DefaultValue.TurnTo);
            RegistryMgr.SetValue(m_Key, m_RegTurnTo_Available, TurnTo_Available, DefaultValue.TurnTo_Available);

            RegistryMgr.SetValue(m_Key, m_RegUseNearSound, UseNearSound, DefaultValue.UseNearSound);
            RegistryMgr.SetValue(m_Key, m_RegNearRange, NearRange, DefaultValue.NearRange);

            RegistryMgr.SetValue(m_Key, m_RegIsNorthWide, IsNorthWide, DefaultValue.IsNorthWide);
            RegistryMgr.SetValue(m_Key, m_RegIsNorthDetail, IsNorthDetail, DefaultValue.IsNorthDetail);
        }

        /// <summary>
        /// レジストリに書き込み
        /// </summary>
        public void WriteIsNorthDetail()
        {
            // Saves only IsNorthDetail and leaves the other stored values as they are. A single
            // toggle on the north screen can then persist without writing the remaining in-memory
            // settings.
            RegistryMgr.SetValue(m_Key, m_RegIsNorthDetail, IsNorthDetail, DefaultValue.IsNorthDetail);
        }
    }
}
