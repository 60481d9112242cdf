/*
 * Keeps the two radii last entered for the two-circle intersection in the registry under
 * App\CogoIntersect, each defaulting to 10.0. Read loads both values and Write stores both;
 * CogoIntersection2CView creates an instance, calls Read, sets the properties and then calls
 * Write.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    class CogoIntersectPrmIO
    {
        const string RegRadius1 = "Radius1";
        const string RegRadius2 = "Radius2";
        /// <summary>
        /// Radius1を取得または設定します
        /// </summary>
        public Distance Radius1 { get; set; }
        /// <summary>
        /// Radius2を取得または設定します
        /// </summary>
        public Distance Radius2 { get; set; }

        /// <summary>
        /// 各データの読み込みを行います
        /// </summary>
        public void Read()
        {
            // A value not yet saved comes back as DefaultValue.Radius, 10.0.
            Radius1 = RegistryMgr.GetValue(RegKeyName, RegRadius1, DefaultValue.Radius);
            Radius2 = RegistryMgr.GetValue(RegKeyName, RegRadius2, DefaultValue.Radius);
        }

        /// <summary>
        /// 各データの書込みを行います
        /// </summary>
        public void Write()
        {
            RegistryMgr.SetValue(RegKeyName, RegRadius1, Radius1, DefaultValue.Radius);
            RegistryMgr.SetValue(RegKeyName, RegRadius2, Radius2, DefaultValue.Radius);
        }

        /// <summary>
        /// レジストリのキー名を取得します
        /// </summary>
        static string RegKeyName { get { return "App\\CogoIntersect"; } }

        #region public instance constructor

        /// <summary>
        /// CogoIntersectPrmIOクラスのインスタンスを初期化します
        /// </summary>
        public CogoIntersectPrmIO()
        {
        }
        #endregion
        /// <summary>
        /// Radius is static readonly, so one Distance created from 10.0 is shared by every read and
        /// write.
        /// </summary>
        class DefaultValue
        {
            #region public static constant

            /// <summary>
            /// 半径の既定値
            /// </summary>
            public static readonly Distance Radius = 10.0;
            #endregion
        }
    }
}
