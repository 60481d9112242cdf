/*
 * Holds state for COGO calculations. CogoLogic keeps the result coordinates to display, the kind
 * of calculation that produced them and the page to return to. CogoIntersectionLogic keeps up to
 * four input points and two radii for intersection calculations, together with its list of
 * results. Clear resets all of these inputs. ClearCoordinate resets only the points and results,
 * so the radii entered earlier survive.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// COGOロジッククラス
    /// </summary>
    public class CogoLogic
    {
        #region Enum
        /// <summary>
        /// COGO メニュータイトル文言
        /// </summary>
        public enum CogoType
        {
            /// <summary>
            /// 角距角を算出
            /// </summary>
            AngleDistanceAngle,
            /// <summary>
            /// 角距で座標を算出
            /// </summary>
            AngleDistanceCoord,
            /// <summary>
            /// 面積
            /// </summary>
            Area,
            /// <summary>
            /// 分割
            /// </summary>
            Division,
            /// <summary>
            /// 距離交会:４点
            /// </summary>
            Intersection4Point,
            /// <summary>
            /// 直線直線
            /// </summary>
            IntersectionLineLine,
            /// <summary>
            /// 直線円
            /// </summary>
            IntersectionLineCircle,
            /// <summary>
            /// 円円
            /// </summary>
            IntersectionCircleCircle,
            /// <summary>
            /// 直線垂線
            /// </summary>
            IntersectionLinePerpendicurars,
            /// <summary>
            /// オフセット直線
            /// </summary>
            OffsetLine,
            /// <summary>
            /// オフセットカーブ
            /// </summary>
            OffsetCurve,
            /// <summary>
            /// 幅杭
            /// </summary>
            RoadWidthStake,
            /// <summary>
            /// 単点横断
            /// </summary>
            RoadRefWidthStake,
        }
        #endregion
        #region Constructor
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public CogoLogic()
        {
        }
        #endregion
        #region Attribute
        /// <summary>
        /// 表示する座標一覧を取得、設定します。
        /// </summary>
        public List<SurveyCoordinate> CoordCalcList
        {
            // This stays null until one of the SetCoordCalc overloads runs.
            get;
            private set;
        }

        /// <summary>
        /// Backキー押下で遷移する画面のクラス
        /// </summary>
        public Type BackPageType
        {
            // Stores a type rather than an instance, so the caller creates the page that the Back
            // key returns to.
            get;
            set;
        }

        /// <summary>
        /// COGOロジック種別
        /// </summary>
        public CogoLogic.CogoType CogoLogicType
        {
            // The two SetCoordCalc overloads set this together with the list, so the list and its
            // type stay in step.
            get;
            set;
        }
        #endregion
        #region Method
        /// <summary>
        /// 表示する座標を設定します。
        /// </summary>
        /// <param name="coord">座標</param>
        public void SetCoordCalc(SurveyCoordinate coord, CogoLogic.CogoType type)
        {
            // A new list replaces the old one, so a reference taken before this call still holds
            // the earlier coordinates.
            this.CoordCalcList = new List<SurveyCoordinate>();
            this.CoordCalcList.Add(coord);
            // The type is set after the list. A null coord is still added as a single null entry.
            this.CogoLogicType = type;
        }

        /// <summary>
        /// 表示する座標を設定します。
        /// </summary>
        /// <param name="list">座標一覧</param>
        public void SetCoordCalc(List<SurveyCoordinate> list, CogoLogic.CogoType type)
        {
            this.CoordCalcList = new List<SurveyCoordinate>();
            // AddRange copies the entries into a new list, so later changes to the caller's list
            // do not show here. A null list throws ArgumentNullException.
            this.CoordCalcList.AddRange(list);
            this.CogoLogicType = type;
        }
        #endregion
        
    }

    /// <summary>
    /// COGO交会計算ロジック クラス
    /// </summary>
    public class CogoIntersectionLogic
    {
        #region Constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter"></param>
        public CogoIntersectionLogic( DataCenter dataCenter )
        {
            this.DataCenter = dataCenter;
            // Clear runs in the constructor, so every point, radius and result list has a value
            // before first use.
            Clear();
        }
        #endregion
        #region Attribute
        public DataCenter DataCenter { get; set; }
        /// <summary>
        /// P1 to P4 are the input points. The comments on CogoType list up to four points for the
        /// distance intersection.
        /// </summary>
        public SurveyCoordinate CoordP1 { get; set; }
        public SurveyCoordinate CoordP2{ get; set; }
        public SurveyCoordinate CoordP3{ get; set; }
        public SurveyCoordinate CoordP4{ get; set; }
        /// <summary>
        /// DataEmpty marks a radius that has not been entered yet.
        /// </summary>
        public Distance Radius1{ get; set; }
        public Distance Radius2{ get; set; }
        /// <summary>
        /// 表示する座標一覧を取得、設定します。
        /// </summary>
        public List<SurveyCoordinate> CoordCalcs
        {
            // Clear and ClearCoordinate replace this list with a new empty one.
            get;
            private set;
        }
        #endregion
        #region Methods

        /// <summary>
        /// クリアします。
        /// </summary>
        public void Clear()
        {
            // Each point becomes a new default SurveyCoordinate instead of null, so callers can
            // read the fields without null checks.
            this.CoordP1   = new SurveyCoordinate();
            this.CoordP2   = new SurveyCoordinate();
            this.CoordP3   = new SurveyCoordinate();
            this.CoordP4   = new SurveyCoordinate();
            // Radii use DataEmpty rather than 0, so an entered radius of 0 can be told apart from
            // a missing one.
            this.Radius1   = Distance.DataEmpty;
            this.Radius2   = Distance.DataEmpty;
            this.CoordCalcs = new List<SurveyCoordinate>();
        }
        /// <summary>
        /// 座標情報のみクリアします。
        /// </summary>
        public void ClearCoordinate()
        {
            // DataCenter, Radius1 and Radius2 are left unchanged, which lets a new set of points
            // reuse the radii.
            this.CoordP1 = new SurveyCoordinate();
            this.CoordP2 = new SurveyCoordinate();
            this.CoordP3 = new SurveyCoordinate();
            this.CoordP4 = new SurveyCoordinate();
            this.CoordCalcs = new List<SurveyCoordinate>();
        }
        #endregion
    }
}
