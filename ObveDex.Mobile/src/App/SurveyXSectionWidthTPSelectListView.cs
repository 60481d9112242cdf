/*
 * Lists turning points already recorded on a cross-section so the user can choose one as the new
 * backsight. OnInitialzeView loads the points, drops backsight entries and fills ListPnt and
 * ViewList, with one row per point and the point's TP number attached. DoWork then looks up the
 * chosen number in ListPnt, links the backsight to that point and returns which page comes next.
 * Until OnInitialzeView has filled ListPnt, the list is empty and every DoWork call returns Error.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class SurveyXSectionWidthTPSelectListView : BaseView
    {
        #region コンストラクタ・初期化
        public SurveyXSectionWidthTPSelectListView(XSecWidthData xSecData)
        {
            XSecData = xSecData;
            ListPnt = new List<XMeasurePnt>();
            Initialize();
        }
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.SurveyXSectionWidth_TPSelect;
            LayoutType = LayoutType.Normal;
            ViewListTop = new List<BaseViewObject>();
            ViewXSectionName = new ViewDetail();
            ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            ViewListTop.Add(ViewXSectionName);
        }

        private List<XMeasurePnt> ListPnt { get; set; }

        private XSecWidthData XSecData { get; set; }
        public ViewDetail ViewXSectionName { get; private set; }

        #endregion

        /// <summary>
        /// A tpNumber of -1, or any number not in ListPnt, returns Error; when several points share
        /// a number, Find picks the first. With an Other instrument position, the angle is not
        /// measured and the flow goes straight to MeasureBS.
        /// </summary>
        public SurveyXSectionWidthStationBSView.InstrumentPageResult DoWork(int tpNumber)
        {
            XSecWidthData xSecData = XSecData;
            bool flag = false;

            if (tpNumber > -1)
            {
                XMeasurePnt tp = this.ListPnt.Find(input => { return input.TPNumber == tpNumber; });
                if (tp != null)
                {
                    SetParentID(tp, ref xSecData);
                    flag = true;
                }
            }

            if (!flag)
            {
                return SurveyXSectionWidthStationBSView.InstrumentPageResult.Error;
            }

            if (xSecData.InstrumentPosition == InstrumentPosition.Other)
            {
                return SurveyXSectionWidthStationBSView.InstrumentPageResult.MeasureBS;
            }

            xSecData.MeasureAngle_XSection();
            return SurveyXSectionWidthStationBSView.InstrumentPageResult.SelMsrType;
        }
        /// <summary>
        /// The chosen point's stake length becomes both HeightStake and the backsight StakeLen, so
        /// the backsight target height includes it.
        /// </summary>
        private static void SetParentID(XMeasurePnt item, ref XSecWidthData xSecData)
        {
            xSecData.XMeasurePntBS.ParentID = item.XMeasurePntID;
            xSecData.XMeasurePntBS.TPNumber = item.TPNumber;
            xSecData.HeightStake = (Distance)item.StakeLen;
            xSecData.XMeasurePntBS.StakeLen = (double)xSecData.HeightStake;
        }

        #region 画面初期化
        /// <summary>前画面からの情報により、表示情報を更新する</summary>
        public override void OnInitialzeView()
        {
            XSecWidthData xSecData = XSecData;
            List<BaseViewObject> viewList = ViewList;
            List<XMeasurePnt> pntList = ListPnt;
            if (xSecData != null)
            {
                ViewXSectionName.TextData = xSecData.XMeasurePnts.Name;

                // viewList refers to the same list as ViewList, so AddList's Clear empties the
                // shown rows even when it then returns false; ListPnt is replaced only on success.
                if (AddList(xSecData, ref pntList, ref viewList))
                {
                    ViewList = viewList;
                    ListPnt = pntList;
                }
            }
        }

        private static bool AddList(XSecWidthData xSecData, ref List<XMeasurePnt> pntList, ref List<BaseViewObject> viewList)
        {
            if (xSecData != null)
            {
                if (viewList != null)
                { viewList.Clear(); }
                else
                { viewList = new List<BaseViewObject>(); }

                XSecWidthCalc calc = new XSecWidthCalc(xSecData.DataCenter);
                pntList = calc.FindTP(xSecData.XMeasurePnts);
                if (pntList != null)
                {
                    int tpCount = pntList.Count;
                    int index = 0;
                    // Walking backwards keeps RemoveAt from shifting entries not yet visited.
                    // Example: [A, B(backsight), C] becomes [A, C], and the Reverse below turns it
                    // into [C, A].
                    for (int index0 = 0; index0 < tpCount; ++index0)
                    {
                        index = tpCount - index0 - 1;
                        if (pntList[index].BackSight)
                        { pntList.RemoveAt(index); }
                    }
                    pntList.Reverse();

                    string[] args = new string[2];
                    foreach (var item in pntList)
                    {
                        // Each row's subtitle is the local-time timestamp of the point's raw
                        // observation; TSRawID.Value requires every listed point to have a raw ID.
                        var rawCont = new RawDataControl(xSecData.DataCenter);
                        var rawData = rawCont.SearchDB(item.TSRawID.Value);
                        args[0] = XSecWidthCalc.GetTPName(item);
                        args[1] = rawData.TimeStamp.ToLocalTime().ToString();
                        viewList.Add(AddListMain(args[0], args[1], item.TPNumber));
                    }
                    return true;
                }
            }
            return false;
        }

        private static ViewObject AddListMain(string textMain, string textSub, int tpNumber)
        {
            ViewObject view = new ViewObject();
            // The TP number is stored with the row so that a selection can be turned back into the
            // tpNumber that DoWork expects.
            view.SetData(tpNumber, textMain);
            view.TextMain = textMain;
            view.TextSub = textSub;

            view.ViewControlType = ViewControlType.ListView;
            view.Image = AppResources.GetImage(Resource.Drawable.Icon_CoordBM);
            return view;
        }

        #endregion
    }
}
