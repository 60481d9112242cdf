/*
 * Provides the entry screen for the offset slope distance used in the cylinder offset. The view
 * keeps the BasicMeasureOffsetLogic it was built with. OnInitialzeView loads that object's
 * OffsetSD into the distance field, and DoWork writes the field back. The view list holds the
 * field, a blank spacer row and a gray help banner, in that order.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class BasicMeasureCylinderSDView : BaseView
    {
        /// <summary>
        /// 計算データ
        /// </summary>
        private BasicMeasureOffsetLogic Data { get; set; }

        /// <summary>
        /// The parameterless constructor is private, so outside code must supply the calculation
        /// data.
        /// </summary>
        private BasicMeasureCylinderSDView()
        {
        }

        public BasicMeasureCylinderSDView(BasicMeasureOffsetLogic data)
        {
            Data = data;

            Initialize();
        }

        private void Initialize()
        {
            #region ListViewの設定
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.BasicMeasureOffsetTargetPointMessage_CylinderCenter;
            LayoutType = LayoutType.Normal;
            #endregion

            ViewOffsetSD = new ViewDistance();
            ViewOffsetSD.TextMain = Resources.BasicMeasureOffsetCylinder_OffsetSD;
            // Empty input is accepted, so OffsetSD can be written back as an empty distance.
            ViewOffsetSD.AcceptEmpty = true;
            ViewList.Add(ViewOffsetSD);

            // A detail row with no text, used only as a small spacer between the field and the
            // help text.
            var detail = new ViewDetail();
            detail.TextMain = string.Empty;
            detail.ViewControlSize = ViewControlSize.Small;
            ViewList.Add(detail);

            var title = new ViewTitle();
            title.TextMain = Resources.BasicMeasureHelpMessage_OffsetCylinderSD;
            title.ViewControlSize = ViewControlSize.Small;
            title.BackColor = System.Drawing.Color.LightGray;
            ViewList.Add(title);
        }

        //--------------------------------------------------------
        /// <summary>
        /// オフセット距離
        /// </summary>
        //--------------------------------------------------------
        public ViewDistance ViewOffsetSD { get; private set; }


        //--------------------------------------------------------
        /// <summary>
        /// 計算実行
        /// </summary>
        /// <returns>true:計算成功</returns>
        public bool DoWork()
        {
            // Makes no range or empty check and always returns true, so whatever the field holds
            // is written to the shared data.
            Data.OffsetSD = ViewOffsetSD.Item;

            return true;
        }

        //--------------------------------------------------------
        /// <summary>
        /// 初期化処理
        /// </summary>
        public override void OnInitialzeView()
        {
            var data = Data;
            // With no data, the field keeps the value it already had.
            if (data != null)
            {
                ViewOffsetSD.Item = data.OffsetSD;
            }
        }
    }
}
