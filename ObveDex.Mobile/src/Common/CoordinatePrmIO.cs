/*
 * Holds the coordinate display settings as four enum properties: label order, two-dimensional
 * order, azimuth reference direction and where elevation goes in coordinate lists. It moves them
 * to and from the settings store through RegistryMgr. The constructor fills every property from
 * the nested DefaultValue class. Read replaces each one with the value stored under its own name
 * beneath one shared key, and Write stores each current value; both calls also pass the matching
 * default. Properties changed by callers are only stored when Write runs.
 */
namespace ObveDex.Mobile.Common
{
    public class CoordinatePrmIO
    {
        /// <summary>
        /// ラベルの出力順エネム
        /// </summary>
        public enum TypeLabel
        {
            /// <summary>
            /// ラベル順XYZ
            /// </summary>
            XYZ = 0,

            /// <summary>
            /// ラベル順YXZ
            /// </summary>
            YXZ,

            /// <summary>
            /// ラベル順NEH
            /// </summary>
            NEH,
        }

        /// <summary>
        /// 座標リスト出力時の二次元座標の表示順エネム
        /// </summary>
        public enum TypeCoordNEOrder
        {
            /// <summary>
            /// 昇順
            /// </summary>
            Ascending = 0,

            /// <summary>
            /// 降順
            /// </summary>
            Descending,
        }

        /// <summary>
        /// 座標リスト出力時の三次元座標の出力順エネム
        /// </summary>
        public enum TypeCoordZOrder
        {
            /// <summary>
            /// 標高値を最後に表示
            /// </summary>
            XYZ = 0,

            /// <summary>
            /// 標高値を先に表示
            /// </summary>
            ZXY,
        }

        /// <summary>
        /// Reference direction for azimuths. North is explicitly 0, which is also the value an
        /// unassigned field of this type holds.
        /// </summary>
        public enum AzimuthDirection
        {
            /// <summary>
            /// 北
            /// </summary>
            North = 0,

            /// <summary>
            /// 南
            /// </summary>
            South,
        }

        #region パラメータ
        /// <summary>
        /// Registry key shared by all four values below. Read and Write both use each value name
        /// under it.
        /// </summary>
        private const string keyName = @"Settings\Coordinate";
        /// <summary>
        /// ディスプレイ表示レジストリ名
        /// </summary>
        private const string DspReg = @"Label";
        /// <summary>
        /// 座標の表示順レジストリ名
        /// </summary>
        private const string OrderReg = @"Order";
        /// <summary>
        /// 方位角の基準方向レジストリ名
        /// </summary>
        private const string AzReg = @"Azimuth";
        /// <summary>
        /// 座標リストの座標表示順
        /// </summary>
        private const string CoordListOrderReg = @"CoordListOrder";
        #endregion

        /// <summary>
        /// Starts from the same defaults that Read and Write pass to RegistryMgr, so an object that
        /// is never read still holds values from DefaultValue.
        /// </summary>
        public CoordinatePrmIO()
        {
            DspLabel = DefaultValue.DspLabel;
            Order = DefaultValue.Order;
            Azimuth = DefaultValue.Azimuth;
            CoordListOrder = DefaultValue.CoordListOrder;
        }

        public TypeLabel DspLabel { get; set; }
        public TypeCoordNEOrder Order { get; set; }
        public AzimuthDirection Azimuth { get; set; }
        public TypeCoordZOrder CoordListOrder { get; set; }

        /// <summary>
        /// Reads the four values in turn from keyName, handing RegistryMgr the DefaultValue entry
        /// of the same field with each request.
        /// </summary>
        public void Read()
        {
            DspLabel = RegistryMgr.GetValue<TypeLabel>(keyName, DspReg, DefaultValue.DspLabel);
            Order = RegistryMgr.GetValue<TypeCoordNEOrder>(keyName, OrderReg, DefaultValue.Order);
            Azimuth = RegistryMgr.GetValue<AzimuthDirection>(keyName, AzReg, DefaultValue.Azimuth);
            CoordListOrder = RegistryMgr.GetValue<TypeCoordZOrder>(keyName, CoordListOrderReg, DefaultValue.CoordListOrder);
        }

        /// <summary>
        /// Uses the same key, value names and type arguments as Read, so the two methods must be
        /// changed together when a setting is added or renamed.
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue<TypeLabel>(keyName, DspReg, DspLabel, DefaultValue.DspLabel);
            RegistryMgr.SetValue<TypeCoordNEOrder>(keyName, OrderReg, Order, DefaultValue.Order);
            RegistryMgr.SetValue<AzimuthDirection>(keyName, AzReg, Azimuth, DefaultValue.Azimuth);
            RegistryMgr.SetValue<TypeCoordZOrder>(keyName, CoordListOrderReg, CoordListOrder, DefaultValue.CoordListOrder);
        }

        #region 初期値
        /// <summary>
        /// パラメータ既定値
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// Defaults are XYZ labels, ascending order, north azimuth and elevation last. Each is
            /// the first member of its enum.
            /// </summary>
            public static readonly TypeLabel DspLabel = TypeLabel.XYZ;
            public static readonly TypeCoordNEOrder Order = TypeCoordNEOrder.Ascending;
            public static readonly AzimuthDirection Azimuth = AzimuthDirection.North;
            public static readonly TypeCoordZOrder CoordListOrder = TypeCoordZOrder.XYZ;
        }
        #endregion
    }
}
