/*
 * Holds the road data used to choose a cross-section. Either a user-given XSection is used, or one
 * is looked up by index in the list of RoadPlanXSectionData. SetupXSection selects the full plan
 * list, SetupUserXSection switches to the user's cross-section, SetXSectionIndex picks a position,
 * and GetXSection returns according to the current mode.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 更新変更用データ
    /// </summary>
    public class XSecRoadData
    {
        #region フィールド
        #endregion

        #region プロパティ

        public DataCenter DataCenter { get; set; }

        /// <summary>
        /// ユーザー指定横断選択するか
        /// </summary>
        public bool IsUserXSection { get; set; }

        /// <summary>
        /// ユーザー指定横断選択する横断
        /// </summary>
        public XSection UserXSection { get; set; }

        /// <summary>
        /// 路線データ 対象情報取得用
        /// </summary>
        public RoadPlanXSectionData RoadPlanXSectionData { get; set; }

        /// <summary>
        /// 路線観測結果のスムーズが終了した横断データ
        /// </summary>
        public SurveyCoordinate StakeoutCoordinate { get; set; }

        /// <summary>
        /// 対象所得用インデックス
        /// </summary>
        public int XSectionIndex { get; private set; }

        #endregion    
        #region コンストラクタ
        /// <summary>
        /// The plan data is built from the same DataCenter that is kept in the DataCenter property.
        /// </summary>
        public XSecRoadData(DataCenter dataCenter)
        {
            this.DataCenter = dataCenter;
            this.RoadPlanXSectionData = new RoadPlanXSectionData(dataCenter);
        }

        #endregion

        //-------------------------------------------------------------------
        // ローカル関数
        //-------------------------------------------------------------------
        #region publicメソッド
        /// <summary>
        /// 通常横断を設定する
        /// </summary>
        public void SetupXSection()
        {
            // Clears user mode but keeps UserXSection, so the earlier user cross-section is still
            // available and simply not returned.
            this.IsUserXSection = false;

            //通常横断
            this.RoadPlanXSectionData.SetXSectionListAll();
        }

        /// <summary>
        /// ユーザー指定横断を設定する
        /// </summary>
        public void SetupUserXSection(XSection userXSection)
        {
            // A null argument is ignored, and the current mode stays as it was.
            if (userXSection != null)
            {
                IsUserXSection = true;
                UserXSection = userXSection;
            }
        }

        /// <summary>
        /// The index is stored as given. It is used only when user mode is off.
        /// </summary>
        public void SetXSectionIndex(int xSectionIndex)
        {
            XSectionIndex = xSectionIndex;
        }

        public XSection GetXSection()
        {
            // In user mode the index is ignored. Otherwise the result is null when the lookup
            // finds nothing.
            if (IsUserXSection)
            {
                return UserXSection;
            }
            else 
            {
                var xsectionData = Util.Find(RoadPlanXSectionData.XSectionList, XSectionIndex);
                if (xsectionData != null)
                {
                    return xsectionData.XSection;
                }
            }

            return null;
        }

        #endregion
    }
}
