/*
 * Exposes the main menu captions as static read-only properties of AppResources, so screens can
 * read every caption through one class. Each getter forwards to the property of the same name on
 * Properties.Resources and returns its value at the time of the read; nothing is cached or changed
 * here. The names group the captions by menu area: Cogo, Job, Stakeout, StationSetup, Survey and
 * Utility. Two properties depart from the one-to-one mapping: JobManagerTitle_Edit has no
 * MainMenu_ prefix, and MainMenu_Utility_TransCoord reads a screen title instead of a menu key.
 */
using Android.Content;
using Android.Graphics.Drawables;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// アプリケーション共通リソース。
    /// （Resource）
    /// </summary>
    public partial class AppResources
    {
        #region メニュー項目
        /// <summary>
        /// 取得：メニュー項目：「角度・距離計算」
        /// </summary>
        public static string MainMenu_Cogo_AngDist
        {
            // Only a getter is declared, so callers cannot replace a caption at run time; a new
            // menu item needs a new property in the same get-only pattern.
            get
            {
                // The explicit Properties.Resources qualifier matters. Inside AppResources, an
                // unqualified MainMenu_Cogo_AngDist resolves to this same property, and the getter
                // would call itself until the stack overflowed.
                return Properties.Resources.MainMenu_Cogo_AngDist;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「面積計算」
        /// </summary>
        public static string MainMenu_Cogo_Area
        {
            get
            {
                // Because the resource is reached through a strongly typed property, renaming or
                // removing its key in Properties.Resources stops this file from compiling instead
                // of failing at run time.
                return Properties.Resources.MainMenu_Cogo_Area;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「交点計算」
        /// </summary>
        public static string MainMenu_Cogo_Intersection
        {
            get
            {
                return Properties.Resources.MainMenu_Cogo_Intersection;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「偏心計算」
        /// </summary>
        public static string MainMenu_Cogo_Offset
        {
            get
            {
                return Properties.Resources.MainMenu_Cogo_Offset;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「道路計算」
        /// </summary>
        public static string MainMenu_Cogo_RoadCalc
        {
            get
            {
                return Properties.Resources.MainMenu_Cogo_RoadCalc;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「放射点計算」
        /// </summary>
        public static string MainMenu_Cogo_Division
        {
            get
            {
                // The Cogo and Stakeout areas each have their own Division caption, so each menu
                // can word it separately; the two properties do not share a value.
                return Properties.Resources.MainMenu_Cogo_Division;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「座標管理」
        /// </summary>
        public static string MainMenu_Job_Coordinate
        {
            get
            {
                return Properties.Resources.MainMenu_Job_Coordinate;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「データ入出力」
        /// </summary>
        public static string MainMenu_Job_DataIO
        {
            get
            {
                return Properties.Resources.MainMenu_Job_DataIO;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「設計データ」
        /// </summary>
        public static string MainMenu_Job_DesignData
        {
            get
            {
                // The Job captions from here on follow the same pattern: one property per key,
                // with the property name matching the key name.
                return Properties.Resources.MainMenu_Job_DesignData;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「ジョブ選択」
        /// </summary>
        public static string MainMenu_Job_JobSelect
        {
            get
            {
                return Properties.Resources.MainMenu_Job_JobSelect;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「ジョブ管理」
        /// </summary>
        public static string JobManagerTitle_Edit
        {
            // This property keeps the resource key name JobManagerTitle_Edit instead of a
            // MainMenu_Job_ name, so callers must use this exact name even though it is listed
            // among the Job menu captions.
            get
            {
                // The caption comes from the job manager title entry, so rewording that entry also
                // changes what the menu shows.
                return Properties.Resources.JobManagerTitle_Edit;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「ログ管理」
        /// </summary>
        public static string MainMenu_Job_Log
        {
            get
            {
                return Properties.Resources.MainMenu_Job_Log;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「生観測データ」
        /// </summary>
        public static string MainMenu_Job_ObservationData
        {
            get
            {
                return Properties.Resources.MainMenu_Job_ObservationData;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「路線設定」
        /// </summary>
        public static string MainMenu_Job_RoadSelect
        {
            get
            {
                return Properties.Resources.MainMenu_Job_RoadSelect;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「角度・距離法」
        /// </summary>
        public static string MainMenu_Stakeout_AngDist
        {
            get
            {
                // The Stakeout captions from here on follow the same one-to-one key mapping as the
                // Cogo and Job groups above.
                return Properties.Resources.MainMenu_Stakeout_AngDist;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「遣り方墨出し／逆打ち墨出し」
        /// </summary>
        public static string MainMenu_Stakeout_BatterRail
        {
            get
            {
                return Properties.Resources.MainMenu_Stakeout_BatterRail;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「座標法」
        /// </summary>
        public static string MainMenu_Stakeout_Coord
        {
            get
            {
                return Properties.Resources.MainMenu_Stakeout_Coord;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「現場任意点法」
        /// </summary>
        public static string MainMenu_Stakeout_Corner
        {
            get
            {
                return Properties.Resources.MainMenu_Stakeout_Corner;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「放射点法」
        /// </summary>
        public static string MainMenu_Stakeout_Division
        {
            get
            {
                return Properties.Resources.MainMenu_Stakeout_Division;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「偏心点法」
        /// </summary>
        public static string MainMenu_Stakeout_Offset
        {
            get
            {
                return Properties.Resources.MainMenu_Stakeout_Offset;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「道路」
        /// </summary>
        public static string MainMenu_Stakeout_Road
        {
            get
            {
                return Properties.Resources.MainMenu_Stakeout_Road;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「局所設置」
        /// </summary>
        public static string MainMenu_StationSetup
        {
            get
            {
                // StationSetup has no area prefix after MainMenu_, unlike the other captions, so
                // it is looked up under this shorter name.
                return Properties.Resources.MainMenu_StationSetup;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「各点間数値」
        /// </summary>
        public static string MainMenu_Survey_AsBuilt
        {
            get
            {
                // The Survey captions from here on each read the key with the same name.
                return Properties.Resources.MainMenu_Survey_AsBuilt;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「基本観測」
        /// </summary>
        public static string MainMenu_Survey_Basic
        {
            get
            {
                return Properties.Resources.MainMenu_Survey_Basic;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「入力画面作成」
        /// </summary>
        public static string MainMenu_Survey_FormCtrl
        {
            get
            {
                return Properties.Resources.MainMenu_Survey_FormCtrl;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「2点設置オフセット」
        /// </summary>
        public static string MainMenu_Survey_Offset
        {
            get
            {
                return Properties.Resources.MainMenu_Survey_Offset;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「リモートミッション」
        /// </summary>
        public static string MainMenu_Survey_Remote
        {
            get
            {
                return Properties.Resources.MainMenu_Survey_Remote;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「縦断勾配」
        /// </summary>
        public static string MainMenu_Survey_Slope
        {
            get
            {
                return Properties.Resources.MainMenu_Survey_Slope;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「杭打」
        /// </summary>
        public static string MainMenu_Survey_Tsuikai
        {
            get
            {
                return Properties.Resources.MainMenu_Survey_Tsuikai;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「横断測定」
        /// </summary>
        public static string MainMenu_Survey_XSection
        {
            get
            {
                return Properties.Resources.MainMenu_Survey_XSection;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「アプリケーション設定」
        /// </summary>
        public static string MainMenu_Utility_AppSett
        {
            get
            {
                // The Utility captions from here on cover settings and device tools; each getter
                // still forwards to a key with the same name.
                return Properties.Resources.MainMenu_Utility_AppSett;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「通信設定」
        /// </summary>
        public static string MainMenu_Utility_CommSett
        {
            get
            {
                return Properties.Resources.MainMenu_Utility_CommSett;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「ハードウェア設定」
        /// </summary>
        public static string MainMenu_Utility_HardSett
        {
            get
            {
                return Properties.Resources.MainMenu_Utility_HardSett;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「コンパス」
        /// </summary>
        public static string MainMenu_Utility_Compass
        {
            get
            {
                return Properties.Resources.MainMenu_Utility_Compass;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「初期化」
        /// </summary>
        public static string MainMenu_Utility_Initialization
        {
            get
            {
                return Properties.Resources.MainMenu_Utility_Initialization;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「ジョイスティック」
        /// </summary>
        public static string MainMenu_Utility_Joystick
        {
            get
            {
                return Properties.Resources.MainMenu_Utility_Joystick;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「ハードウェア設定(GNSS)」
        /// </summary>
        public static string MainMenu_Utility_HardSettGNSS
        {
            get
            {
                // The GNSS hardware caption is a separate key from MainMenu_Utility_HardSett, so
                // the two menu entries can be worded independently.
                return Properties.Resources.MainMenu_Utility_HardSettGNSS;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「座標変換」
        /// </summary>
        public static string MainMenu_Utility_TransCoord
        {
            // Because this caption shares one resource entry with the coordinate transform screen,
            // any change to UtilityTransCoord_Title changes both places at once.
            get
            {
                // Reuses the coordinate transform screen title.
                return Properties.Resources.UtilityTransCoord_Title;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「初期設定」
        /// </summary>
        public static string MainMenu_Utility_InitSett
        {
            get
            {
                return Properties.Resources.MainMenu_Utility_InitSett;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「登録コード」
        /// </summary>
        public static string MainMenu_Utility_RegCode
        {
            get
            {
                return Properties.Resources.MainMenu_Utility_RegCode;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「登録文字列」
        /// </summary>
        public static string MainMenu_Utility_RegString
        {
            get
            {
                return Properties.Resources.MainMenu_Utility_RegString;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「機器の変更」
        /// </summary>
        public static string MainMenu_Utility_ChangeInstrument
        {
            get
            {
                return Properties.Resources.MainMenu_Utility_ChangeInstrument;
            }
        }

        /// <summary>
        /// 取得：メニュー項目：「バージョン」
        /// </summary>
        public static string MainMenu_MenuItemVersion
        {
            get
            {
                // The version caption sits outside the area groups and is read the same way,
                // straight from its resource key.
                return Properties.Resources.MainMenu_MenuItemVersion;
            }
        }
        #endregion

    }
}
