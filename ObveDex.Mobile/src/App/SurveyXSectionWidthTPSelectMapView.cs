/*
 * Shows the cross-section's points on a CAD view so the user can tap a turning point to use as the
 * new backsight. DrawXSection fills ListPntMap with the drawn point entities and their records.
 * SetEntitySelected matches tapped entities against that list by reference, so selection works
 * only after drawing. LogicData must be an XSecWidthData; for any other type nothing is drawn and
 * selection returns Error.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class SurveyXSectionWidthTPSelectMapView : BaseDetailMapView
    {
        #region コンストラクタ・初期化
        public SurveyXSectionWidthTPSelectMapView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data, CadControl.Type.XSection)
        {
            ListPntMap = new List<XSecMapData>();
            Initialize();
        }
        private void Initialize()
        {
            ViewTitle = Properties.Resources.SurveyXSectionWidth_TPSelect;
            LayoutType = LayoutType.Normal;
        }
        private List<XSecMapData> ListPntMap { get; set; }
        
        public override void OnInitialzeView()
        {
            base.OnInitialzeView();
            var xSecData = GetInstance(LogicData);
            if (xSecData != null)
            {
                AddTopItem(Properties.Resources.CommonRoad_XSectionName, xSecData.XMeasurePnts.Name);
            }
        }

        private static XSecWidthData GetInstance(BaseLogicData input)
        {
            if (input == null) { return null; }
            // as yields null for any other logic data type, which callers treat as nothing to
            // show.
            return input as XSecWidthData;
        }
        #endregion

        #region CADコントロール
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            try
            {
                XSectionCadControl control = cadcontrol as XSectionCadControl;
                if (control != null)
                { DrawXSection(ref control); }
            }
            catch (Exception ex) { MesBox.ShowUnexpected(ex); }
        }

        public bool DrawXSection(ref XSectionCadControl roadCadControl)
        {
            XSecWidthData xSecData = GetInstance(LogicData);
            if (roadCadControl != null && xSecData != null)
            {
                XSecWidthCadDraw draw = new XSecWidthCadDraw(xSecData.DataCenter, xSecData.XMeasurePnts);
                // ListPntMap is replaced on every draw, so selections are matched against the
                // entities from the latest drawing.
                ListPntMap = draw.DrawXSection(roadCadControl);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Non-point entities are skipped, and the first point entity that matches a turning point
        /// ends the search. A null list, no match or non-section logic data gives Error; otherwise
        /// the routing matches the list view: MeasureBS for Other positions, or else measure the
        /// angle and return SelMsrType.
        /// </summary>
        public SurveyXSectionWidthStationBSView.InstrumentPageResult SetEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            if (entList == null) { return SurveyXSectionWidthStationBSView.InstrumentPageResult.Error; }
            bool flag = false;
            XSecWidthData saveData = GetInstance(LogicData);
            foreach (var item in entList)
            {
                if (item != null)
                {
                    if (item.Type == CadEntity.EntityType.Point)
                    {
                        flag = SelectPointEntity(item as CadPointEntity, ListPntMap, ref saveData);
                        if (flag)
                        { break; }
                    }
                }
            }

            if (flag && saveData != null)
            {
                if (saveData.InstrumentPosition == InstrumentPosition.Other)
                {
                    return SurveyXSectionWidthStationBSView.InstrumentPageResult.MeasureBS;
                }

                saveData.MeasureAngle_XSection();

                return SurveyXSectionWidthStationBSView.InstrumentPageResult.SelMsrType;
            }
            return SurveyXSectionWidthStationBSView.InstrumentPageResult.Error;
        }

        private static bool SelectPointEntity(CadPointEntity pt, List<XSecMapData> pntMapList, ref XSecWidthData saveData)
        {
            foreach (var item in pntMapList)
            {
                // Reference equality means the tapped entity must be the very object created by
                // DrawXSection, and only turning-point numbers qualify.
                if (IsTP(item.TPNumber) && object.ReferenceEquals(pt, item.CadPointEntity))
                {
                    SetParentID(item, ref saveData);
                    return true;
                }
            }
            return false;
        }
        private static void SetParentID(XSecMapData item, ref XSecWidthData saveData)
        {
            // A null map entry or null data leaves the backsight unchanged.
            if (item != null && saveData != null)
            {
                saveData.XMeasurePntBS.ParentID = item.XMeasurePntID;
                saveData.XMeasurePntBS.TPNumber = item.TPNumber;
                saveData.HeightStake = item.HeightStake;
            }
        }
        private static bool IsTP(int tpNumber)
        {
            // Valid turning-point numbers run from 0 up to, but not including,
            // XSecWidthCalc.Center, so regular points (-1) and the center's own number are
            // excluded.
            return 0 <= tpNumber && tpNumber < XSecWidthCalc.Center;
        }

        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // Supplies no detail rows for this view.
            return false;
        }
        /// <summary>
        /// Does nothing; entity selection in this class is handled by SetEntitySelected, which
        /// returns a page result.
        /// </summary>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
        }
        public override void OnDeleteLayer(CadControl roadControl)
        {
        }
        #endregion
    }
}
