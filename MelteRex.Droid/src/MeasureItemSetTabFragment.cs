/*
 * Registers the four measurement-item tabs in OnCreate, after base.OnCreate, adding one TabContent
 * per MeasureItemSetFragmentTab class together with its label. Whether each tab is editable is
 * decided by GlobalData.IsMeasureEditable, which is set before this fragment is opened.
 */
using Android.OS;
using ObveDex.Mobile.Common;
using System;
using static ObveDex.Mobile.App.BaseMeasureView;

// MEMO:測量項目設定用 TabFragment クラス
namespace MelteRex.Droid
{
    /// <summary>
    /// 測量項目設定用 TabFragment クラス
    /// </summary>
    public class MeasureItemSetTabFragment : BaseTabFragment
    {
        /// <summary>
        /// 画面生成イベント
        /// </summary>
        /// <param name="savedInstanceState">保存されていた状態データ</param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                //MEMO:TabFragmentクラス作成後、それぞれのタブ名称を渡します。
                TabContent tab01 = new TabContent(typeof(MeasureItemSetFragmentTab1), "角度距離");
                TabContent tab02 = new TabContent(typeof(MeasureItemSetFragmentTab2), "距離高低差");
                TabContent tab03 = new TabContent(typeof(MeasureItemSetFragmentTab3), "勾配");
                TabContent tab04 = new TabContent(typeof(MeasureItemSetFragmentTab4), "座標");

                // Tabs are appended in this order, so list positions 0 to 3 match the index that
                // each tab class passes to BaseMeasureItemSetView.
                TabContentList.Add(tab01);
                TabContentList.Add(tab02);
                TabContentList.Add(tab03);
                TabContentList.Add(tab04);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
