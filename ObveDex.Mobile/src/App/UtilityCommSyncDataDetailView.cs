/*
 * Shows the total-station sync data as a settings-style list. The constructor stores the TSControl
 * and prepares an empty list; OnInitialzeView rebuilds the list from TSControl.SyncData. The
 * after-change values (DR fields) are listed first and the before-change values (TS fields)
 * second. A setting gets a row only when its value differs from its empty sentinel, and a small
 * grey notice closes the list. Target types and vertical zero direction codes are turned into
 * labels, and values the code does not recognise get a fallback label.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// データ通信(TS側)
    /// </summary>
    public class UtilityCommSyncDataDetailView : BaseView
    {
        #region コンストラクタ

		/// <summary>
        /// コンストラクタ
        /// </summary>
        public UtilityCommSyncDataDetailView(TSControl tsControl)
        {
            // The control must not be null, because OnInitialzeView reads its SyncData.
            this.TSControl = tsControl;
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = "同期情報詳細";
            // The Setting layout is used instead of a menu layout because this screen only
            // displays detail rows.
            LayoutType = LayoutType.Setting;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// TS制御
        /// </summary>
        private TSControl TSControl { get; set; }

        #endregion
        
        #region Public

        /// <summary>
        /// View初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            var list = ViewList;
            // Sync data is read at initialization time, so the rows reflect the control's state
            // when the view was opened.
            AddList(TSControl.SyncData, ref list);

            //result
            ViewList = list;
        }
        #endregion Public

        #region Private

        /// <summary>
        /// リスト情報作成
        /// </summary>
        /// <param name="list"></param>
        /// <param name="syncData"></param>
        private static void AddList(Communications.TSControlDR.DoYouSetData syncData, ref List<BaseViewObject> viewList)
        {
            // If the sync data is null, the list is neither cleared nor refilled, so any earlier
            // rows remain.
            if (syncData != null && viewList != null)
            {
                viewList.Clear();

                //平均回数CD
                ViewDetail vtd;
                // The group heading is always added, so it can appear with no rows beneath it when
                // every after-change value is empty.
                vtd = new ViewDetail("【変更後】", string.Empty);
                viewList.Add(vtd);

                // Each setting is added only when its value is not the type's empty sentinel.
                if (syncData.AverageDR != Distance.DataEmpty)
                {
                    vtd = new ViewDetail(Resources.TargetSet_AverageCount, syncData.AverageDR.ToString());
                    viewList.Add(vtd);
                }
                //反射プリズム定数
                if (syncData.PrismConstDR != Distance.DataEmpty)
                {
                    vtd = new ViewDetail(Resources.TargetSet_PrismConst, AppResources.ToString_PrismConst(syncData.PrismConstDR, 1.0));
                    viewList.Add(vtd);
                }
                //ターゲット
                if (syncData.TargetTypeDR != MeasureTarget.Unknown)
                {
                    // Unknown targets are filtered out before this call, so TargetToString's
                    // fallback is not reached from here.
                    vtd = new ViewDetail(Resources.TargetSet_Target, TargetToString(syncData.TargetTypeDR));
                    viewList.Add(vtd);
                }

                //気象補正（温度）
                if (syncData.TemperatureDR != Temperature.DataEmpty)
                {
                    vtd = new ViewDetail("気温", AppResources.ToString(syncData.TemperatureDR));
                    viewList.Add(vtd);
                }
                //気象補正（気圧）
                if (syncData.PressureDR != Pressure.DataEmpty)
                {
                    vtd = new ViewDetail("気圧", AppResources.ToString(syncData.PressureDR));
                    viewList.Add(vtd);
                }

                //鉛直0方向
                if (syncData.V0DirectionDR != Distance.DataEmpty)
                {
                    vtd = new ViewDetail("鉛直0方向", V0DirectionToString(syncData.V0DirectionDR));
                    viewList.Add(vtd);
                }

                // The blank row separates the after-change group from the before-change group.
                vtd = new ViewDetail(string.Empty,string.Empty);
                viewList.Add(vtd);
                vtd = new ViewDetail("【変更前】", string.Empty);
                viewList.Add(vtd);

                //平均回数CD
                if (syncData.AverageTS != Distance.DataEmpty)
                {
                    // The before-change group checks the same six settings in the same order, so
                    // the two groups line up row for row.
                    vtd = new ViewDetail(Resources.TargetSet_AverageCount, syncData.AverageTS.ToString());
                    viewList.Add(vtd);
                }
                //反射プリズム定数
                if (syncData.PrismConstTS != Distance.DataEmpty)
                {
                    vtd = new ViewDetail(Resources.TargetSet_PrismConst, AppResources.ToString_PrismConst(syncData.PrismConstTS, 1.0));
                    viewList.Add(vtd);
                }
                //ターゲット
                if (syncData.TargetTypeTS != MeasureTarget.Unknown)
                {
                    vtd = new ViewDetail(Resources.TargetSet_Target, TargetToString(syncData.TargetTypeTS));
                    viewList.Add(vtd);
                }

                //気象補正（温度）
                if (syncData.TemperatureTS != Temperature.DataEmpty)
                {
                    vtd = new ViewDetail("気温", AppResources.ToString(syncData.TemperatureTS));
                    viewList.Add(vtd);
                }
                //気象補正（気圧）
                if (syncData.PressureTS != Pressure.DataEmpty)
                {
                    vtd = new ViewDetail("気圧", AppResources.ToString(syncData.PressureTS));
                    viewList.Add(vtd);
                }
                //鉛直0方向
                if (syncData.V0DirectionTS != Distance.DataEmpty)
                {
                    vtd = new ViewDetail("鉛直0方向", V0DirectionToString(syncData.V0DirectionTS));
                    viewList.Add(vtd);
                }

                //空白
                vtd = new ViewDetail();
                // A small blank row sets the grey notice apart from the detail rows.
                vtd.TextMain = string.Empty;
                vtd.ViewControlSize = ViewControlSize.Small;
                viewList.Add(vtd);

                //再設定情報
                var vt = new ViewTitle();
                vt.TextMain = "トータルステーションの情報は変更されました。";
                vt.ViewControlSize = ViewControlSize.Small;
                // The light grey background marks the closing notice as separate from the data
                // rows.
                vt.BackColor = System.Drawing.Color.LightGray;
                viewList.Add(vt);
            }
        }
        #endregion

        #region 表示文字

        /// <summary>
        /// ターゲット表示文字
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string TargetToString(MeasureTarget type)
        {
            // Prism, DirectReflection and RefSheet map to resource labels; any other value falls
            // through to the fallback.
            switch (type)
            {
                case MeasureTarget.Prism:
                    return Resources.TargetSet_TargetTypePrism;
                case MeasureTarget.DirectReflection:
                    return Resources.TargetSet_TargetTypeDirectReflection;
                case MeasureTarget.RefSheet:
                    return Resources.TargetSet_TargetTypeRefSheet;
            }
            return "不明";
        }

		/// <summary>
		/// 鉛直0方向表示文字
		/// </summary>
		/// <param name="v0Direction"></param>
		/// <returns></returns>
        private static string V0DirectionToString(Distance v0Direction)
        {
            // Codes 0, 1 and 2 get their own labels; any other value falls through to the
            // fallback.
            if (v0Direction == 0)
            {
                return "天頂0";
            }
            else if (v0Direction == 1)
            {
                return "水平0";
            }
            else if (v0Direction == 2)
            {
                return "コンパス";
            }
            return "不明";
        }
        #endregion 表示文字
    }
}
