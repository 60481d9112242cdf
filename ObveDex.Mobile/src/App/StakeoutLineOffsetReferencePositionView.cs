/*
 * Builds the reference-position input screen for a line-offset stakeout and copies its values to
 * and from a BaseStakeoutOffsetLogic object. The screen shows raw-measurement entries or
 * coordinate selectors for a start and end point, depending on the object's SelectWayCoord,
 * followed by a reference-position selector. The constructor keeps the object and builds the view
 * list once. OnInitialzeView fills the views from the object, while OnGetViewData and DoWork copy
 * the views back into it. DoWork then validates the input, turning measurements into coordinates
 * or checking selected coordinates, and in both modes rejects a start point equal to the end
 * point.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using NRes = ObveDex.Mobile.App.Properties.Resources;

namespace ObveDex.Mobile.App
{
    public class StakeoutLineOffsetReferencePositionView : BaseReferencePositionView
    {
        /// <summary>
        /// 入力内容
        /// </summary>
        private BaseStakeoutOffsetLogic Data { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected StakeoutLineOffsetReferencePositionView()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data"></param>
        public StakeoutLineOffsetReferencePositionView(BaseStakeoutOffsetLogic data)
        {
            // A null data throws on the next line, because DataCenter and SelectWayCoord are read
            // from it.
            this.Data = data;
            Initialize(data.DataCenter, data.SelectWayCoord);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="type"></param>
        private void Initialize(DataCenter dataCenter, BaseReferncePositionData.DefSelectWayCoord type)
        {
            // The order items are added here is the order they are shown: start point, end point,
            // reference position. Only the pair of views that matches the mode is created, and the
            // other pair stays null. Every later method must therefore branch on SelectWayCoord
            // the same way before touching them.
            ViewList = new List<BaseViewObject>();

            ViewTitle = NRes.CommonTitle_ReferencePosition;
            LayoutType = LayoutType.Normal;

            if (type == BaseReferncePositionData.DefSelectWayCoord.Survey)
            {
                // 始点計測情報
                this.ViewStartPointMsr = new ViewRawData();
                this.ViewStartPointMsr.TextMain = NRes.CommonDetail_StartPoint;
                ViewList.Add(this.ViewStartPointMsr);

                // 終点計測情報
                this.ViewEndPointMsr = new ViewRawData();
                this.ViewEndPointMsr.TextMain = NRes.CommonDetail_EndPoint;
                ViewList.Add(this.ViewEndPointMsr);
            }
            else
            {
                // 始点座標選択
                this.ViewStartPointCoord = new ViewSurveyCoordinate(dataCenter);
                this.ViewStartPointCoord.TextMain = NRes.CommonDetail_StartPoint;
                // Start and end get separate stack paths, so each keeps its own stack, which is
                // written only after CheckInputData accepts the selection.
                this.ViewStartPointCoord.StackPath = StackTool.GetStackPath(dataCenter, @"LineOffset\StartPoint");
                ViewList.Add(this.ViewStartPointCoord);

                // 終点座標選択
                this.ViewEndPointCoord = new ViewSurveyCoordinate(dataCenter);
                this.ViewEndPointCoord.TextMain = NRes.CommonDetail_EndPoint;
                this.ViewEndPointCoord.StackPath = StackTool.GetStackPath(dataCenter, @"LineOffset\EndPoint");
                ViewList.Add(this.ViewEndPointCoord);
            }

            this.ViewReferencePosition = new ViewReferencePosition();
            this.ViewReferencePosition.TextMain = NRes.CommonCoordType_CP;
            ViewList.Add(ViewReferencePosition);
        }
        #region 属性
         /// <summary>
        /// 始点計測情報
        /// </summary>
        public ViewRawData ViewStartPointMsr { get; private set; }
        /// <summary>
        /// 終点計測情報
        /// </summary>
        public ViewRawData ViewEndPointMsr { get; private set; }
        /// <summary>
        /// 始点座標
        /// </summary>
        public ViewSurveyCoordinate ViewStartPointCoord { get; private set; }
        /// <summary>
        /// 終点座標
        /// </summary>
        public ViewSurveyCoordinate ViewEndPointCoord { get; private set; }
        /// <summary>
        /// 基準点
        /// </summary>
        public ViewReferencePosition ViewReferencePosition { get; private set; }
        #endregion
        #region パブリックメソッド

        /// <summary>
        /// 実行処理
        /// </summary>
        public bool DoWork()
        {
            // GetViewData runs first so the checks below see what the user entered, not the values
            // loaded into the views.
            var backup = this.Data;
            GetViewData(ref backup);

            // Returns false at the first failed check; true means both points are valid and
            // distinct.
            return CheckInputData(ref backup);
        }

        #endregion

        #region プライベートメソッド

        private void GetViewData(ref BaseStakeoutOffsetLogic data)
        {
            // The stored parameters are read before the reference-position type is changed, so
            // Write saves that one value together with the others as they were read.
            StakeoutLineOffsetPrmIO prm = new StakeoutLineOffsetPrmIO();
            prm.Read();
            // With no logic object nothing is copied and the parameters are not written.
            if (data != null)
            {
                // The selected reference-position type goes both into the logic object and into
                // the stored parameters.
                prm.ReferencePositionType = data.ReferencePositionType = this.ViewReferencePosition.Item;
                prm.Write();
                if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
                {
                    data.RawDataP1 = this.ViewStartPointMsr.Item;
                    data.RawDataP2 = this.ViewEndPointMsr.Item;
                }
                else
                {
                    data.CoordP1 = ViewStartPointCoord.Item;
                    data.CoordP2 = ViewEndPointCoord.Item;
                }
            }
        }

        /// <summary>
        /// 入力チェック処理
        /// </summary>
        /// <param name="data"></param>
        private bool CheckInputData(ref BaseStakeoutOffsetLogic data)
        {
            // data must be non-null here, since its members are read without a check.
            if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
            {
                // 始点計測データチェック
                if (ReferencePotionTool.CheckMeasurePoint(data.RawDataP1) == false)
                {
                    return false;
                }

                // 終点計測データチェック
                if (ReferencePotionTool.CheckMeasurePoint(data.RawDataP2) == false)
                {
                    return false;
                }

                // The current coordinates are passed in by ref. Each one is replaced only when its
                // calculation succeeds, and a failed calculation fails the check.
                var coord1 = data.CoordP1;
                var coord2 = data.CoordP2;

                // On success the computed start coordinate replaces CoordP1; on failure CoordP1
                // keeps its old value and the check stops.
                if (ReferencePotionTool.CalcMeasuredPointCoord(
                    data.DataCenter, data.RawDataP1, ViewStartPointMsr.TextMain, ref coord1))
                {
                    data.CoordP1 = coord1;
                }
                else
                {
                    return false;
                }

                if (ReferencePotionTool.CalcMeasuredPointCoord(
                   data.DataCenter, data.RawDataP2, ViewEndPointMsr.TextMain, ref coord2))
                {
                    data.CoordP2 = coord2;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The selector values are copied again so the checks below test what is on screen
                // even when DoWork is not the caller.
                data.CoordP1 = this.ViewStartPointCoord.Item;
                data.CoordP2 = this.ViewEndPointCoord.Item;
                // 始点座標データチェック
                if (ReferencePotionTool.CheckSelectCoord(data.CoordP1) == false)
                {
                    return false;
                }
                // 終点座標データチェック
                if (ReferencePotionTool.CheckSelectCoord(data.CoordP2) == false)
                {
                    return false;
                }
                // The stacks are written only after both selections pass, so a rejected entry is
                // never stored.
                ViewStartPointCoord.WriteStack();
                ViewEndPointCoord.WriteStack();
            }

            //始点終点の一致チェック
            if (ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1, data.CoordP2) == false)
            {
                return false;
            }
            return true;
        }

        #endregion
        #region オーバーライドメソッド
        /// <summary>
        /// SelectDataの値に従い、表示を変更する
        /// </summary>
        public override void OnInitialzeView()
        {
            // With no logic object the views keep their defaults.
            BaseStakeoutOffsetLogic input = this.Data;
            if (input != null)
            {
                this.ViewReferencePosition.Item = input.ReferencePositionType;
                if (input.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
                {
                    ViewStartPointMsr.Item = input.RawDataP1;
                    ViewEndPointMsr.Item = input.RawDataP2;
                }
                else
                {
                    ViewStartPointCoord.Item = input.CoordP1;
                    ViewEndPointCoord.Item = input.CoordP2;
                }
            }
        }

        /// <summary>
        /// 表示内容を入力データへ取得する
        /// </summary>
        public override void OnGetViewData()
        {
            BaseStakeoutOffsetLogic input = this.Data;
            GetViewData(ref input);
        }

        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                var menuDatas = new List<SelectItemData>();
                // The station-setup item is offered only when the connected instrument is not
                // GNSS; otherwise the menu is empty.
                if (ConnectInstrumnetStylePrmIO.IsGNSS == false)
                {
                    SelectItemData.AddMenuItem<OptionMenuItem>(NRes.MainMenu_StationSetup, // 測点設置
                        OptionMenuItem.Station, ref menuDatas);
                }
                return menuDatas;
            }
        }

        #endregion

        #region オプションメニュー

        /// <summary>
        /// StationSetup has the same value as Station, so either name selects the same menu item.
        /// </summary>
        public enum OptionMenuItem
        {
            Station,			// 測点設置
            // Names the Android screens use.
            StationSetup = Station,
        }

        #endregion

    }
}
