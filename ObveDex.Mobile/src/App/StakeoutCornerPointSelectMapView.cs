/*
 * Draws the corner stakeout layout on a CAD control and maps taps on its icons back to entries in
 * the stakeout list. The corner logic object given at construction supplies the defining points P1
 * to P4, the point definition style and the StakeoutInfos list. OnCadControlDrawBase draws the
 * defining points and guide lines, then blue lines chaining consecutive stakeout points, then one
 * icon per stakeout point whose DataHandle is that point's index in StakeoutInfos. A later tap
 * hands the hit entities to SetEntitySelected, which resolves the first matching icon handle to a
 * list entry and stores it in StakeoutInfo. Selection relies on the handles assigned while
 * drawing, so the layout must be drawn before taps are resolved.
 */
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// コーナー計算 座標 地図ビュー
    /// </summary>
    public class StakeoutCornerPointSelectMapView : BaseCoordSelectMapView
    {
        /// <summary>
        /// コンストラクタ 
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <param name="data">事前計算データ</param>
        /// <param name="isDrawTSIcon">TSアイコンを描くか</param>
        public StakeoutCornerPointSelectMapView(DataCenter dataCenter,StakeoutCornerLogic data, bool isDrawTSIcon): base(dataCenter)
        {
            this.Data = data;
            this.IsDrawTSIcon = isDrawTSIcon;
        }

        /// <summary>
        /// 事前計算データ
        /// </summary>
        private StakeoutCornerLogic Data
        {
            get;
            set;
        }

        /// <summary>
        /// TSアイコンを描くか
        /// </summary>
        private bool IsDrawTSIcon
        {
            get;
            set;
        }

        /// <summary>
        /// 選択された座標
        /// </summary>
        public StakeoutInfo StakeoutInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="cadcontrol"></param>
        public override void OnCadControlDrawBase(Cad.CadControl cadcontrol)
        {
            try
            {
                // Only a RoadCadControl is drawn on; any other control type leaves the view
                // unchanged and RoadCadControl unassigned.
                var adapter = cadcontrol as RoadCadControl;
                if (adapter != null)
                {
                    DrawStakeoutLayout(this.Data, this.IsDrawTSIcon, ref adapter);

                    // Assigned only after drawing returns without throwing, so an exception in
                    // DrawStakeoutLayout leaves the previous value in place.
                    this.RoadCadControl = adapter;
                }
            }
            catch (Exception ex)
            {
                // Any exception from drawing is shown to the user and not rethrown.
                Common.MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// ステーク点レイアウト図の作成
        /// </summary>
        /// <param name="data">事前計算データ</param>
        /// <param name="isDrawTSIcon">TSアイコンを描くか</param>
        /// <param name="roadCadControl">RoadCad</param>
        /// <returns></returns>
        private static bool DrawStakeoutLayout(StakeoutCornerLogic data, bool isDrawTSIcon, ref RoadCadControl roadCadControl)
        {
            // Returns false without drawing anything; the caller in this file does not check the
            // result.
            if (data == null || roadCadControl == null)
                return false;

            CadDraw cadDraw = new CadDraw(roadCadControl);
            // Running index assigned to each stakeout icon as its DataHandle, so it must advance
            // in step with the position in StakeoutInfos that FindIndex later looks up.
            int i = 0;

            // With three points, P3 is used as the corner vertex: guide lines go from P1 and from
            // P2 to P3.
            if (data.PointDefinition == StakeoutCornerLogic.PointNumDefinition.Point3Definition)
            {
                //ポイントを描く
                cadDraw.DrawPoint(data.CoordP1);
                cadDraw.DrawPoint(data.CoordP2);
                cadDraw.DrawPoint(data.CoordP3);

                //ラインを描く
                cadDraw.LineColorNumber = CadDraw.CadDrawColor.BlackOrWhite;

                cadDraw.DrawLine(data.CoordP1, data.CoordP3);
                cadDraw.DrawLine(data.CoordP2, data.CoordP3);

                DrawStakeoutPoints(data.StakeoutInfos, cadDraw);
            }
            else
            {
                //ポイントを描く
                cadDraw.DrawPoint(data.CoordP1);
                cadDraw.DrawPoint(data.CoordP2);
                cadDraw.DrawPoint(data.CoordP3);
                cadDraw.DrawPoint(data.CoordP4);

                //ラインを描く
                Common.Line2D boudaryLine1 = new Common.Line2D(data.CoordP1.Coordinate, data.CoordP2.Coordinate);
                Common.Line2D boudaryLine2 = new Common.Line2D(data.CoordP3.Coordinate, data.CoordP4.Coordinate);
                Common.Coordinate intersectCoordinate = new Common.Coordinate();
                // With four points, the vertex is the intersection of line P1–P2 with line P3–P4,
                // and the four guide lines to it are drawn only when GetIntersect2L returns
                // General; for any other status the points and stakeout lines are still drawn but
                // no guide lines are.
                if (Common.Calculation.BasicCalc2D.GetIntersect2L(boudaryLine1, boudaryLine2, ref intersectCoordinate) == Common.Calculation.BasicCalc2D.Status.General)
                {
                    cadDraw.LineColorNumber = CadDraw.CadDrawColor.BlackOrWhite;
                    cadDraw.DrawLine(intersectCoordinate, data.CoordP1);
                    cadDraw.DrawLine(intersectCoordinate, data.CoordP2);
                    cadDraw.DrawLine(intersectCoordinate, data.CoordP3);
                    cadDraw.DrawLine(intersectCoordinate, data.CoordP4);
                }

                DrawStakeoutPoints(data.StakeoutInfos, cadDraw);
            }

            // Each stakeout point is drawn with an icon, green when IsMeasured reports its raw
            // data as measured and red otherwise.
            foreach (StakeoutInfo info in data.StakeoutInfos)
            {
                //ポイントを描く
                cadDraw.DrawPoint(info.TargetCoordinate);
                //アイコンを描く
                int icon = StakeoutCornerPointSelectListView.IsMeasured(info.RawData)
                ? Resource.Drawable.PointGreen
                : Resource.Drawable.PointRed;

                // DataHandle carries the list index, e.g. the third entry gets handle 2, and
                // tapping that icon later selects StakeoutInfos[2].
                cadDraw.DrawIcon(icon, info.TargetCoordinate).DataHandle = i;
                i++;
            }


            // The station icon is placed at the current station's instrument coordinate; it gets
            // no DataHandle here.
            if (isDrawTSIcon == true)
            {
                //TSのアイコンを描く
                cadDraw.DrawIcon(Resource.Drawable.TS, data.DataCenter.CurrentStation.InstrumentCoordinate);
            }

            //CAD画面を拡大表示する
            cadDraw.ZoomExtent();

            return true;
        }

        /// <summary>
        /// ステークデータのラインを描く
        /// </summary>
        /// <param name="list">ステークデータ</param>
        /// <param name="cadDraw">作図インスタンス</param>
        /// <returns></returns>
        private static bool DrawStakeoutPoints(List<StakeoutInfo> list, CadDraw cadDraw)
        {
            if (list == null || cadDraw == null)
                return false;

            // Each entry i is joined to entry i + 1 whenever Find yields both, so the stakeout
            // points are chained in list order as one polyline.
            for (int i = 0; i < list.Count; ++i)
            {
                //開始座標
                StakeoutInfo fromInfo = Common.Util.Find(list, i);
                //終了座標
                StakeoutInfo toInfo = Common.Util.Find(list, i + 1);
                if (fromInfo != null && toInfo != null)
                {
                    //ラインの色・太さ設定
                    cadDraw.LineColorNumber = CadDraw.CadDrawColor.Blue;

                    //線を描く
                    cadDraw.DrawLine(fromInfo.TargetCoordinate.Coordinate, toInfo.TargetCoordinate.Coordinate).LineWidth = 20;
                }
            }

            return true;
        }

        /// <summary>
        /// セレクトしたエヌティティをセットする
        /// </summary>
        /// <param name="entList"></param>
        /// <param name="me">イベントパラメータ</param>
        /// <returns>true:見つかった　false:見つからなかった</returns>
        public bool SetEntitySelected(List<Cad.CadEntity> entList, Cad.MouseEventArgs me)
        {
            // Stays -1 unless a matching icon is found; on a miss StakeoutInfo is not touched and
            // keeps any earlier selection.
            int selectIndex = -1;

            if (GetEntitySelectedIndex(entList, me, this.Data.StakeoutInfos, ref selectIndex))
            {
                this.StakeoutInfo = Common.Util.Find(this.Data.StakeoutInfos, selectIndex);
                return true;
            }

            return false;
        }

        /// <summary>
        /// セレクトしたエヌティティを見つける
        /// </summary>
        /// <param name="entList"></param>
        /// <param name="me">イベントパラメータ</param>
        /// <param name="stakeoutInfos">地図に表示しているステーク座標リスト</param>
        /// <param name="selectIndex">見つかったインデックス</param>
        /// <returns>true:見つかった　false:見つからなかった</returns>
        internal static bool GetEntitySelectedIndex(List<Cad.CadEntity> entList, Cad.MouseEventArgs me, List<StakeoutInfo> stakeoutInfos, ref int selectIndex)
        {
            if (entList == null)
                return false;

            // Entities are checked in the order given and the first icon with a usable handle
            // wins; non-icon entities are skipped.
            foreach (Cad.CadEntity entity in entList)
            {
                if (entity.Type == Cad.CadEntity.EntityType.Icon)
                {
                    if (entity as Cad.CadIconEntity is Cad.CadIconEntity ic)
                    {//アイコンだったら
                        if (FindIndex(stakeoutInfos, ic, ref selectIndex))
                        {//DataHandleが見つかったら
                            // The pick sound plays only on a successful hit, not on a miss.
                            Sound.Play(Sound.CommonSound.Pic);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// セレクトしたインデックスを見つける
        /// </summary>
        /// <param name="stakeoutInfos">地図に表示しているステーク座標リスト</param>
        /// <param name="ic">アイコンエヌティティ</param>
        /// <param name="selectIndex">見つかったインデックス</param>
        /// <returns>true:見つかった　false:見つからなかった</returns>
        private static bool FindIndex(List<StakeoutInfo> stakeoutInfos, Cad.CadIconEntity ic, ref int selectIndex)
        {
            if (stakeoutInfos == null || ic == null)
                return false;

            // The handle is accepted only if Find returns an entry at that position; otherwise
            // selectIndex is left as it was.
            if (Common.Util.Find(stakeoutInfos, ic.DataHandle) != null)
            {
                selectIndex = ic.DataHandle;
                return true;
            }

            return false;
        }

    }
}
