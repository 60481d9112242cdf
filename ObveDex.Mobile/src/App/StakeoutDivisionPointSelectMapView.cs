/*
 * Draws a division stake-out on the road map view and maps taps back to points. It draws the two
 * reference points, then a point plus a status icon for each StakeoutInfo, and optionally the
 * instrument icon at the current station. SetEntitySelected turns a tapped icon into the matching
 * StakeoutInfo through the corner map view's shared index lookup.
 */
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class StakeoutDivisionPointSelectMapView : BaseCoordSelectMapView
    {
        private BaseStakeoutDivisionLogic Data { get; set; }

        private bool IsDrawTSIcon { get; set; }

        public StakeoutInfo StakeoutInfo { get; private set; }

        public StakeoutDivisionPointSelectMapView(DataCenter dataCenter, BaseStakeoutDivisionLogic data, bool isDrawTSIcon)
            : base(dataCenter)
        {
            Data = data;
            IsDrawTSIcon = isDrawTSIcon;
        }

        #region BaseCoordSelectMapViewインプリメンテーション

        /// <summary>
        /// Draws only when the control is a RoadCadControl, then keeps that control. Any other
        /// control type draws nothing, and exceptions are shown through MesBox.
        /// </summary>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            try
            {
                {
                    RoadCadControl roadCadControl = cadcontrol as RoadCadControl;
                    if (roadCadControl != null)
                    {
                        DrawStakeoutLayout(Data, IsDrawTSIcon, ref roadCadControl);
                        RoadCadControl = roadCadControl;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private static bool DrawStakeoutLayout(BaseStakeoutDivisionLogic data, bool isDrawTSIcon, ref RoadCadControl roadCadControl)
        {
            if (data != null && roadCadControl != null)
            {
                CadDraw cadDraw = new CadDraw(roadCadControl);

                // 基準座標を描画
                cadDraw.DrawPoint(data.CoordP1);
                cadDraw.DrawPoint(data.CoordP2);

                // 追加・修正座標を描画
                int k = 0;
                foreach (StakeoutInfo stakeoutInfo in data.StakeoutInfos)
                {
                    cadDraw.DrawPoint(stakeoutInfo.TargetCoordinate);
                    // Green marks a point whose raw data counts as measured and red marks one that
                    // does not, based on the corner list view's check.
                    int icon = (StakeoutCornerPointSelectListView.IsMeasured(stakeoutInfo.RawData)) ? Resource.Drawable.PointGreen : Resource.Drawable.PointRed;
                    var rect = cadDraw.DrawIcon(icon, stakeoutInfo.TargetCoordinate);
                    // The handle is the entry's position in StakeoutInfos, starting at 0. This
                    // lets a tapped icon map back to its list item.
                    rect.DataHandle = k++;
                }

                // 機械設置点を描画
                if (isDrawTSIcon)
                {
                    cadDraw.DrawIcon(Resource.Drawable.TS, data.DataCenter.CurrentStation.InstrumentCoordinate);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// On a hit, stores the StakeoutInfo at the resolved index and returns true. On a miss,
        /// returns false and keeps the previous selection.
        /// </summary>
        public bool SetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            int index = -1;
            if (StakeoutCornerPointSelectMapView.GetEntitySelectedIndex(entList, me, Data.StakeoutInfos, ref index))
            {
                StakeoutInfo = Util.Find(Data.StakeoutInfos, index);
                return true;
            }
            return false;
        }

        #endregion
    }
}
