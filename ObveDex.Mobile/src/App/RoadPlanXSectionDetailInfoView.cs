/*
 * Shows the detail rows for one cross-section, picked by list index, under a header row that holds
 * its name. GetData resolves RoadPlanXSectionData from the logic data and loads the full
 * cross-section list on its first call only. It then finds the entry at the index and refills the
 * caller's list with detail-info rows. When IsUserXSection is set, the rows and name come from a
 * XSectionData rebuilt from UserXSection and its BuildForm, so UserXSection must be assigned
 * before GetData runs. The list entry at the index must exist in either mode.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>構成要素詳細情報リスト</summary>
    public class RoadPlanXSectionDetailInfoView : BaseDetailView
    {
        #region プロパティ
        /// <summary>DaTabaseマネージャからのダウンロードフラグ
        /// （true：初期化要,false：初期化不要）</summary>
        public bool IsDBRead { get; set; } = true;
        #endregion プロパティ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private RoadPlanXSectionDetailInfoView() { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">管理PJ</param>
        /// <param name="data">ロジックデータ</param>
        public RoadPlanXSectionDetailInfoView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            // The header list holds a single row whose label is set here; only its TextData
            // changes later, in GetData.
            ViewTitle = Properties.Resources.RoadPlanSubMenu_XSectionData;
            ViewListTop = new List<BaseViewObject>();
            ViewXSectionName = new ViewDetail();
            ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            ViewListTop.Add(ViewXSectionName);
        }

        #region プロパティ
        /// <summary>ViewListTop用図要素名ビュー</summary>
        private ViewDetail ViewXSectionName { get; set; }

        #endregion プロパティ

        #region データ取得関係

        /// <summary>
        /// データ取得
        /// </summary>
        /// <param name="data">[IN]ロジックデータ</param>
        /// <param name="index">[IN]リストビュー描分位置</param>
        /// <param name="viewList">[OUT]描画用データリスト</param>
        /// <returns>true:取得成功, false:取得失敗</returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // データ取得
            RoadPlanXSectionData data0 = RoadPlanXSectionData.GetInstance(data);
            // GetInstance returning null (logic data of another kind) skips everything and ends in
            // false.
            if (data0 != null)
            {
                //spatia DB未接続の場合をは、ダミー表示
                if (IsDBRead)
                {
                    // The load runs once per view because IsDBRead is cleared straight after;
                    // later calls reuse the list already held by data0.
                    data0.SetXSectionListAll();
                    IsDBRead = false;
                }

                // 呼出し元から、返却用のリストデータがnullでないかを確認する。
                XSectionData xSectionData = Util.Find(data0.XSectionList, index);
                // No entry at the index means false is returned and viewList is left untouched.
                if (xSectionData != null)
                {
                    // With a null viewList no rows or name are set, yet true is still returned
                    // because the entry exists.
                    if (viewList != null)
                    {
                        //返却用リストを空に
                        viewList.Clear();

                        // In user mode the rebuilt data replaces the list entry for both the rows
                        // and the header name.
                        if (IsUserXSection)
                        {
                            //図面入力で作成途中の横断図は、BuildFormからXSectionDataを作り直す（要素名を取得するため）
                            XSectionData userXsectionData = new XSectionData(UserXSection, UserXSection.BuildForm);

                            data0.SetViewXSectionDetailInfo(userXsectionData, ref viewList);
                            ViewXSectionName.TextData = userXsectionData.XSectionName;
                        }
                        else
                        {
                            data0.SetViewXSectionDetailInfo(xSectionData, ref viewList);
                            ViewXSectionName.TextData = xSectionData.XSectionName;
                        }
                    }

                    // True means an entry was found at the index, whether or not viewList was
                    // filled.
                    return true;
                }
            }

            return false;
        }

        #region 表示用のユーザ横断図

        /// <summary>表示用のユーザ横断図か</summary>
        public bool IsUserXSection { get; set; }
        /// <summary>表示用のユーザ横断図</summary>
        public XSection UserXSection { get; set; }

        #endregion 表示用のユーザ横断図

        #endregion データ取得関係

        #region 現場ごと固定部分関係

        /// <summary>タブタイトル名(動的に作成したタブと静的に作成したタブが混在しているため、個別に定義)</summary>
        public static string TabName { get { return Properties.Resources.RoadPlanXSectionTab_DetailInfo; } }

        #endregion 現場ごと固定部分関係
    }


}
