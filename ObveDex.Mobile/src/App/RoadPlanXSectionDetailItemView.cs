/*
 * Shows the component item rows for one cross-section, picked by list index, under a header row
 * holding its name. GetData resolves RoadPlanXSectionData and loads the full list only on the
 * first call, tracked by IsDBRead. It finds the entry at the index and refills the caller's list
 * through SetViewXSectionDetailItem. When IsUserXSection is set, rows and name come from a
 * XSectionData rebuilt from UserXSection and its BuildForm, so that property must be assigned
 * first. The entry at the index must still exist for the call to succeed.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>構成要素詳細リスト</summary>
    public class RoadPlanXSectionDetailItemView : BaseDetailView
    {
        #region プロパティ
        /// <summary>DaTabaseマネージャからのダウンロードフラグ（true：初期化要,false：初期化不要）</summary>
        public bool IsDBRead { get; set; } = true;
        #endregion プロパティ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private RoadPlanXSectionDetailItemView() { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">管理PJ</param>
        /// <param name="data">ロジックデータ</param>
        public RoadPlanXSectionDetailItemView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            ViewTitle = Properties.Resources.RoadPlanSubMenu_XSectionData;
            ViewListTop = new List<BaseViewObject>();
            ViewXSectionName = new ViewDetail();
            ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            // The header list holds only the name row; GetData sets its value text and column
            // weights.
            ViewListTop.Add(ViewXSectionName);
        }

        #region プロパティ
        /// <summary>ViewListTop用構成要素ビュー</summary>
        private ViewDetail ViewXSectionName { get; set; }

        #endregion プロパティ

        #region データ取得関係

        /// <summary>
        /// データ取得
        /// </summary>
        /// <param name="data">[IN]ロジックデータ</param>
        /// <param name="index">[IN]リストビュー描画位置</param>
        /// <param name="viewList">[OUT]描画用データリスト</param>
        /// <returns>true:取得成功, false:取得失敗</returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // データ取得
            RoadPlanXSectionData data0 = RoadPlanXSectionData.GetInstance(data);
            // A null from GetInstance means the logic data is not cross-section data, and the
            // method returns false.
            if (data0 != null)
            {
                //spatia DB未接続の場合をは、ダミー表示
                if (IsDBRead)
                {
                    // Clearing the flag right after loading means later calls reuse data0's list
                    // instead of loading it again.
                    data0.SetXSectionListAll();
                    IsDBRead = false;
                }

                // 呼出し元から、返却用のリストデータがnullでないかを確認する。
                XSectionData xSectionData = Util.Find(data0.XSectionList, index);
                // A missing entry at the index returns false with viewList unchanged.
                if (xSectionData != null)
                {
                    // A null viewList skips the rows, the name and the weights, but true is still
                    // returned.
                    if (viewList != null)
                    {
                        //返却用リストを空に
                        viewList.Clear();

                        // User mode rebuilds the data from UserXSection, so its rows and name take
                        // the place of the list entry's.
                        if (IsUserXSection)
                        {
                            //図面入力で作成途中の横断図は、BuildFormからXSectionDataを作り直す（要素名を取得するため）
                            XSectionData userXsectionData = new XSectionData(UserXSection, UserXSection.BuildForm);

                            data0.SetViewXSectionDetailItem(userXsectionData, ref viewList);
                            ViewXSectionName.TextData = userXsectionData.XSectionName;
                        }
                        else
                        {
                            data0.SetViewXSectionDetailItem(xSectionData, ref viewList);
                            ViewXSectionName.TextData = xSectionData.XSectionName;
                        }

                        // These weights are set again on every fill, giving the label 1.0 against
                        // 3.0 for the name value.
                        ViewXSectionName.TextMainWeight = 1.0f;
                        ViewXSectionName.TextDataWeight = 3.0f;
                    }

                    return true;
                }
            }

            // Reached when the data is not cross-section data or nothing exists at the index.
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
        public static string TabName { get { return Properties.Resources.RoadPlanXSectionTab_Element; } }

        #endregion 現場ごと固定部分関係
    }
}
