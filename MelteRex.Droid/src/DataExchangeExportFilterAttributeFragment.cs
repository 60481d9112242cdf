/*
 * Screen for choosing the attributes of a data-exchange export filter, with a view object built on
 * GlobalData.ExportFilter. The OK button is made visible on every start. Pressing OK finishes the
 * fragment with a result whose ID is 1024. OnDoWork forwards to the view's DoWork only when
 * Instance is a DataExchangeExportFilterAttributeView.
 */
using System;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;

namespace MelteRex.Droid
{
    /// <summary>データ交換エクスポート属性選択を表示・操作するメソッドを定義したクラスです</summary>
    public class DataExchangeExportFilterAttributeFragment : BaseInitSettFragment
    {
        #region Methods

        /// <summary>インスタンスを初期化します</summary>
        /// <param name="dataCenter">データセンター参照</param>
        /// <returns>初期化したインスタンス</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The filter comes from GlobalData rather than from data passed to this fragment.
            return new DataExchangeExportFilterAttributeView(dataCenter, GlobalData.ExportFilter);
        }

        /// <summary>フラグメント表示時の処理を実行します</summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.VisibleButtonOK = true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>OK ボタンクリック時の処理を実行します</summary>
        protected override void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                ParcelableData data = new ParcelableData();
                // The result carries only the fixed ID 1024; no filter data is placed in it.
                data.ID = 1024;
                this.FinishEx(data);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>子ビューの処理を実行します</summary>
        public override void OnDoWork()
        {
            try
            {
                DataExchangeExportFilterAttributeView attri = Instance as DataExchangeExportFilterAttributeView;
                if (attri != null)
                {
                    attri.DoWork();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        #endregion

    }
}
