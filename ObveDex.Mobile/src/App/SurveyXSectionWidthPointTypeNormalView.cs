/*
 * Point-type view for ordinary cross-section width points. It fixes the measuring method to
 * continuous and hides the direction and method controls, and it offers a menu to move to the next
 * cross-section, change the station, or manage poles. NextXSecMain ends the current cross-section
 * and prepares the shared data for the next one.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using System.Threading.Tasks;
using System.Timers;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断幅杭ポイント種別 概要説明
    /// </summary>
    public class SurveyXSectionWidthPointTypeNormalView : BaseSurveyXSectionWidthPointTypeView
    {
        #region publicメソッド

        // コンストラクタ
        public SurveyXSectionWidthPointTypeNormalView(XSecWidthData xSecData) : base(xSecData)
        {
            ViewDirection.Visible = false;
            // The fixed method is set on the hidden control first and then copied into xSecData,
            // so the data and the control agree.
            ViewMeasureWay.Item = XSectionMeasureWay.Continiuos;
            ViewMeasureWay.Visible = false;
            xSecData.XSectionMeasureWay = ViewMeasureWay.Item;
        }

        /// <summary>
        /// オプションメニュー　作成
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                var options = new List<SelectItemData>();
                SelectItemData.AddMenuItem(
                    Resources.SurveyXSectionWidth_StationNextXSection,
                    OptionMenuItem.Next, ref options);
                SelectItemData.AddMenuItem(
                    Resources.SurveyXSectionWidth_StationChange,
                    OptionMenuItem.StationSetup, ref options);
                SelectItemData.AddMenuItem(
                    Resources.SurveyXSectionWidth_PoleManage,
                    OptionMenuItem.Pole, ref options);
                return options;
            }
        }

        /// <summary>
        /// The second group of names shares values with the first, so NextXSection equals Next,
        /// StationReset equals StationSetup, and ShowPoleManage equals Pole.
        /// </summary>
        public enum OptionMenuItem
        {
            Next,
            StationSetup,
            Pole,
            // Names the Android screens use.
            NextXSection = Next,
            StationReset = StationSetup,
            ShowPoleManage = Pole,
        }


        /// <summary>
        /// 処理
        /// </summary>
        public void DoWork()
        {
            var xSecData = XSecData;
            GetViewData(ref xSecData);
        }

        /// <summary>
        /// ViewList作成  ViewListを作成すると自動で画面が作成される。
        /// </summary>
        public override void OnInitialzeView()
        {
            // Each initialization clears the instrument height and the Continue flag on the shared
            // data.
            base.OnInitialzeView();
            var data = XSecData;
            if (data != null)
            {
                data.HeightInstrumentZ = Distance.DataEmpty;
                data.Continue = false;
            }
        }

        /// <summary>
        /// Only when EndXSection succeeds does it compute the instrument height from the station
        /// and the measured points and set Continue. On failure it returns false and leaves both
        /// values unchanged.
        /// </summary>
        public static async Task<bool> NextXSecMain(XSecWidthData xSecData)
        {
            var ret = await xSecData.EndXSection();
            if (ret)
            {
                xSecData.HeightInstrumentZ = XSecWidthCalc.GetInstrumentZ(xSecData.DataCenter, xSecData.Station, xSecData.XMeasurePnts);
                xSecData.Continue = true;
                return true;
            }

            return false;
        }

        #endregion
    }
}
