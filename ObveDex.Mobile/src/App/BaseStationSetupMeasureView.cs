/*
 * Base for views that measure a backsight to a known point. The constructor turns off
 * pre-measurement, and the OK button starts enabled. OnInitViewItems rebuilds the display from
 * scratch as a raw-data page and a distance page. Each page's items are read through the subclass
 * OnReadViewItems in Normal mode, and default titles are applied afterwards. The option menu is
 * the base list with its first entry removed.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 基底クラス。既知点への後視計測を行う 各デバイス ビューの基底クラスです.
    /// </summary>
    public abstract class BaseStationSetupMeasureView : BaseMeasureTSView
    {
        internal BaseStationSetupMeasureView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet)
            : base(dataCenter, tsControl, targetSet)
        {
            // 既知点への計測の時は、プリセット計測をしない。
            this.PreMeasureEnabled = false;
        }

        public override bool InitialButtonOKEnabled
        {
            get { return true; }
        }

        internal override void OnInitViewItems()
        {
            // The list is cleared instead of calling the base, so only these two pages exist;
            // pages added by base classes are not kept.
            this.ListDspData.Clear();

            // 下位クラスの表示項目を読込
            MeasureDataTool rawData = new MeasureDataTool(this.AnglePrmIO, CoordRes);
            // The first argument, 0 here and 1 for the distance page, tells OnReadViewItems which
            // page is being read.
            this.OnReadViewItems(0, BaseMeasureItemPrmIO.ModeType.Normal, ref rawData);

            rawData.SetDefaultTitleString();
            rawData.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageRawData;
            rawData.PageTitle = Properties.Resources.MsrPageTitle_Raw;

            this.ListDspData.Add(rawData);

            // 下位クラスの表示項目を読込
            MeasureDataTool distance = new MeasureDataTool(this.AnglePrmIO, CoordRes);
            this.OnReadViewItems(1, BaseMeasureItemPrmIO.ModeType.Normal, ref distance);

            distance.SetDefaultTitleString();
            distance.MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageDistance;
            distance.PageTitle = Properties.Resources.MsrPageTitle_Distance;

            this.ListDspData.Add(distance);
        }

        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> listResult = base.OptionMenuDatas;
                if (listResult != null)
                {
                    // The entry removed is the one at position 0 of the base list, so this depends
                    // on the order the base builds its menu in.
                    listResult.RemoveAt(0); // 杭打ミモード設定は削除。
                }
                return listResult;
            }
        }
    }
}
