/*
 * Builds a read-only settings list for GNSS correction holding one entry that shows geoid
 * correction as on when the current job has a geoid file path. With no job the list stays empty.
 * Screen initialisation and DoWork are empty, so nothing is saved from this view.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 初期設定(補正GNSS)
    /// </summary>

    public class InitSettCorrectionGNSSView : BaseView
    {
        #region constructor
        public InitSettCorrectionGNSSView(DataCenter dataCenter)
        {
            Initialize(dataCenter);
        }

        private void Initialize(DataCenter dataCenter)
        {
            // リスト生成
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            ViewTitle = Properties.Resources.MainMenu_Utility_InitSett;
            LayoutType = LayoutType.Setting;
            // stackList refers to the same list object as ViewList, so entries ListTool adds to it
            // show up in ViewList.
            List<BaseViewObject> stackList = ViewList;
            #region 初期設定
            JobInfo job = dataCenter.JobInfo;
            // Without an open job no entry is added.
            if (job != null)
            {
                // GEOID補正
                bool filePathCheck = (string.IsNullOrEmpty(job.GeoidFilePath) == false);
                ListTool.AddList(Properties.Resources.CommonDetail_GeoidCorrect, filePathCheck, ref stackList);
            }
            #endregion
        }
        #endregion

        #region 画面初期化処理
        /// <summary>
        /// 画面初期化処理。
        /// </summary>
        public override void OnInitialzeView()
        {
        }
        #endregion
        #region データ設定
        /// <summary>
        /// アプリケーション設定書き込みを行います。
        /// </summary>
        public void DoWork()
        {
        }
        #endregion
    }
}
