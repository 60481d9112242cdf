/*
 * Shows the errors collected during data exchange as a list with one row per ErrorInfo.
 * OnInitialzeView clears ViewList and rebuilds it from the list given to the constructor, so it
 * can be called repeatedly. Each row shows a message chosen by error ID as its main text and the
 * point name plus the line number as its sub text. The point name is also the row's selection
 * data.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;
using static ObveDex.Mobile.DataExchange.Context;
using ErrorInfo = ObveDex.Mobile.DataExchange.Context.ErrorInfo;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// データ入出力エラー表示クラス
    /// </summary>
    public class DataExchangeErrorView : BaseView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorInfoList">エラー情報リスト</param>
        public DataExchangeErrorView(List<ErrorInfo> errorInfoList)
        {
            // ViewList must exist before OnInitialzeView calls Clear on it.
            Initialize();
            // Only the reference is stored, so the rows reflect the list's contents at the time
            // OnInitialzeView runs.
            ErrorInfoList = errorInfoList;
        }
        /// <summary>
        /// 初期化
        /// </summary>
        void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = App.Properties.Resources.DataExchangeErrorTitle;
            LayoutType = LayoutType.Normal;
        }
        /// <summary>
        /// エラー情報リストデータ取得
        /// </summary>
        List<ErrorInfo> ErrorInfoList { get; set; }
        /// <summary>
        /// 表示情報を設定する
        /// </summary>
        public override void OnInitialzeView()
        {
            ViewList.Clear();
            // A null list produces an empty view rather than an error.
            if (ErrorInfoList != null)
            {
                foreach (ErrorInfo errorInfo in ErrorInfoList)
                {
                    ViewDetail viewData = AddList(errorInfo);
                    ViewList.Add(viewData);
                }
            }
        }
        #region private
        /// <summary>
        ///  リストビューのデータを設定する
        /// </summary>
        /// <param name="errorInfo">エラー情報</param>
        static ViewDetail AddList(ErrorInfo errorInfo)
        {
            ViewDetail viewData = new ViewDetail();
            // An error ID other than the three handled in GetErrorMsg gives an empty main text.
            viewData.TextMain = GetErrorMsg(errorInfo.id);
            // The line number fills the placeholder of the DataExchangeMessage_Export resource
            // text.
            string strLineNum = string.Format(App.Properties.Resources.DataExchangeMessage_Export, errorInfo.LineNumber);
            // For point name P1 the sub text reads " <point label>:P1   <line text>", with one
            // leading space and three spaces before the line text.
            viewData.TextSub = string.Format(" {0}:{1}   {2}", App.Properties.Resources.CommonDetail_PointName, errorInfo.PointName, strLineNum);
            // Selecting a row yields the point name.
            viewData.SelectItemData.Data = errorInfo.PointName;
            viewData.ViewControlType = ViewControlType.ListView;
            return viewData;
        }
        /// <summary>
        ///  エラーメッセージを取得
        /// </summary>
        /// <param name="id">エラーID</param>
        /// <returns>表示メッセージ</returns>
        static string GetErrorMsg(DataExchangeException.DeExceptionID id)
        {
            string msg = string.Empty;
            switch (id)
            {
            case DataExchangeException.DeExceptionID.ERR_OVERRANGE:
                msg = App.Properties.Resources.DataExchangeMessage_OutOfRange_Coordinate;
                break;
            case DataExchangeException.DeExceptionID.ERR_PTNAMELENGTH_OVER:
                msg = App.Properties.Resources.DataExchangeMessage_OutOfRange_PointName;
                break;
            case DataExchangeException.DeExceptionID.ERR_CODELENGTH_OVER:
                msg = App.Properties.Resources.DataExchangeMessage_OutOfRange_Attribute;
                break;
            }
            return msg;
        }
        #endregion private
    }
}
