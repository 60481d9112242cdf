/*
 * Lists the points on a named road centre line, as returned by
 * RoadUtility.GetNumberPointOnCenterLineDuplicate, and shows each point's cumulative distance. The
 * constructor builds the top rows with a cumulative-distance header. AddList(string) converts each
 * RoadPosition into a CoordinateAllList and hands the list to the inherited AddList.
 * GetCumulativeDist reads the distance back from a selected row, and ToStringCoordinate renders a
 * row as the cumulative distance above the coordinate text.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Collections.Generic;

namespace ObveDex.Mobile.App {
    /// <summary>
    /// 座標選択画面（その他重複座標＞リスト）
    /// </summary>
    public class CoordSelectDupulicateListView : BaseCoordSelectListView {
        /// <summary>
        /// 初期化
        ///</summary>
        void Initialze() {
            // The constructor relies on these lists being created here before it adds the header
            // row to ViewListTop; otherwise both would still be null.
            ViewListTop = new List<BaseViewObject>();
            ViewCumulative = new ViewDetail();
            ViewList = new List<BaseViewObject>();
        }

        /// <summary>
        /// 名称結合距離
        /// </summary>
        public ViewDetail ViewCumulative { get; protected set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CoordSelectDupulicateListView(DataCenter dataCenter) : base(dataCenter) {
            // DataCenter is assigned again after the base constructor has run with the same value.
            this.DataCenter = dataCenter;
            Initialze();
            ViewTitle = App.Properties.Resources.CommonMenuItem_CoordSelect;
            ViewCumulative.TextMain = App.Properties.Resources.CommonRoad_Cumulative;
            ViewListTop.Add(ViewCumulative);
        }

        /// <summary>
        /// 表示情報を設定する
        /// </summary>
        public override void OnInitialzeView() {
        }

        /// <summary>
        /// リストを再描画する
        /// </summary>
        /// <param name="centerName">リスト化する道路中心線名/param>
        public bool AddList(string centerName) {
            List<RoadPosition> listAllInf = RoadUtility.GetNumberPointOnCenterLineDuplicate(DataCenter, centerName);
            if (listAllInf != null) {
                // ret is created lazily, so an empty position list leaves it null. The inherited
                // AddList then receives null while this method still returns true.
                List<CoordinateAllList> ret = null;
                foreach (RoadPosition roadPosition in listAllInf) {
                    // A null RoadPosition yields a null entry, and that entry is still added to
                    // the list.
                    CoordinateAllList coordData = GetCoordinateAllList(roadPosition);
                    if (ret == null) {
                        ret = new List<CoordinateAllList>();
                    }
                    ret.Add(coordData);
                }
                AddList(ret);
                // True only means the road lookup returned a list; the list may have held no
                // points.
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only the centre coordinate, the name and the cumulative distance are copied. The other
        /// DbCoordinate and CoordinateAllList fields keep their defaults.
        /// </summary>
        private static CoordinateAllList GetCoordinateAllList(RoadPosition roadPosition) {
            if (roadPosition != null) {
                CoordinateAllList cInf = new CoordinateAllList();
                cInf.CoordBase = new DbCoordinate();
                cInf.CoordBase.CoordValue = roadPosition.CenterCoord;
                cInf.CoordBase.PointCtrl = new DbPointNameControl();
                cInf.CoordBase.PointCtrl.PointName = roadPosition.Name;
                cInf.CumulativeDist = roadPosition.CumulativeDist;
                return cInf;
            }
            return null;
        }

        /// <summary>
        /// 名称結合距離を取得する
        /// </summary>
        /// <param name="data">リストデータ</param>
        /// <returns>名称結合距離</returns>
        public Distance GetCumulativeDist(ViewObject data) {
            if (data != null) {
                // A row whose data is not a CoordinateAllList gives DataEmpty, the same as a null
                // row.
                CoordinateAllList cInf = data.SelectItemData.Data as CoordinateAllList;
                if (cInf != null) {
                    return cInf.CumulativeDist;
                }
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// 座標の文字列を取得する
        /// </summary>
        /// <param name="data">座標情報</param>
        /// <returns>文字列</returns>
        protected override string ToStringCoordinate(CoordinateAllList item, CoordinateResources prm) {
            // A row renders as two lines joined by CR LF. The first is "<cumulative
            // label>:<formatted distance>"; the second is the coordinate text from ListTool.
            string stringCumulative = string.Format("{0}:{1}", App.Properties.Resources.CommonRoad_Cumulative, AppResources.ToString(item.CumulativeDist));
            string str2 = ListTool.GetStringCoordinate(item.CoordBase.CoordValue, prm);
            return string.Format("{0}\r\n{1}", stringCumulative, str2);
        }
    }
}
