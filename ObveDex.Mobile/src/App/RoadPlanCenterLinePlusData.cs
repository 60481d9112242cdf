/*
 * Selects plus points of the center line from the coordinate control's intermediate points and
 * turns them into list rows. SetViewPlusList keeps only points whose attributes carry the
 * ATR_NO_NUMBER bit, sorts them by cumulative distance, caches them in PlusList and replaces the
 * row list with one ViewPrimList per point. SetViewPlusDetail reuses the detail builder of
 * RoadPlanCenterLinePrimeData, so plus points show the same detail rows as prime points. The prime
 * list takes the other side of that bit.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ビュー-路面計画(中心線情報_プラス杭)
    /// </summary>
    public class RoadPlanCenterLinePlusData : BaseLogicData
    {
        /// <summary>
        /// プラス杭リストを取得
        /// </summary>
        public List<DbIntermediatePnt> PlusList { get; private set; } = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataCenter"></param>
        public RoadPlanCenterLinePlusData(DataCenter dataCenter) : base(dataCenter)
        {

        }

        /// <summary>
        /// リストビュー用データ作成
        /// </summary>
        /// <param name="listViewDetail">リストビュー用データ格納先</param>
        /// <returns></returns>
        public bool SetViewPlusList(ref List<BaseViewObject> listViewDetail)
        {
            // PlusList is replaced on every call, null included, and the detail screen indexes
            // into it.
            this.PlusList = GetPlusList(this.DataCenter);

            return SetViewPlusListMain(this.PlusList, ref listViewDetail);
        }

        /// <summary>
        /// プラス杭データ取得
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <returns></returns>
        private static List<DbIntermediatePnt> GetPlusList(DataCenter dataCenter)
        {
            // Without the coordinate control or its intermediate-point list there is nothing to
            // filter, so the result is null.
            if (dataCenter == null || dataCenter.CoordinateControlList == null || dataCenter.CoordinateControlList.ListMid == null)
            {
                return null;
            }

            // Created lazily, so when ListMid is empty or no point has the bit, the result is null
            // rather than empty and SetViewPlusListMain returns false.
            List<DbIntermediatePnt> resultList = null;
            foreach (var middlePointData in dataCenter.CoordinateControlList.ListMid)
            {
                // Only this one bit is tested; other attribute bits set alongside it do not
                // matter.
                if ((middlePointData.Attributes & DbIntermediatePnt.ATR_NO_NUMBER) != 0)
                {
                    if (resultList == null)
                    {
                        resultList = new List<DbIntermediatePnt>();
                    }

                    resultList.Add(middlePointData);
                }
            }

            // Ascending by cumulative distance, so row index and PlusList index match.
            resultList?.Sort((x, y) => RoundCalc.Compare(x.CumulativeDist, y.CumulativeDist));

            return resultList;
        }

        /// <summary>
        /// ListView用データ作成(中心線情報_プラス杭)
        /// </summary>
        /// <param name="list">プラス杭リスト</param>
        /// <param name="listViewDetail">ListView用データ格納先</param>
        /// <returns></returns>
        private static bool SetViewPlusListMain(List<DbIntermediatePnt> list, ref List<BaseViewObject> listViewDetail)
        {
            if (list == null || listViewDetail == null)
            {
                return false;
            }
            // Clears the target itself, unlike the brake list builder.
            listViewDetail.Clear();

            foreach (DbIntermediatePnt item in list)
            {
                // The row's main text is the point name, set by ViewPrimList; the sub text is the
                // cumulative distance only.
                listViewDetail.Add(
                    new ViewPrimList(item, AppResources.ToString(item.CumulativeDist)));
            }

            return true;
        }

        /// <summary>
        /// リストビュー用データ作成(プラス杭)
        /// </summary>
        /// <param name="item">（プラスのプラス）杭情報</param>
        /// <param name="listViewDetail">リストビュー用データ格納先</param>
        /// <returns></returns>
        public bool SetViewPlusDetail(DbIntermediatePnt item, ref List<BaseViewObject> listViewDetail) 
        {
            // Works from item alone; PlusList is not consulted here.
            return RoadPlanCenterLinePrimeData.SetViewPrimeDetailMain(item, ref listViewDetail);
        }

        /// <summary>
        /// RoadPlanCenterLinePlusDataを取得
        /// </summary>
        /// <param name="input">入力データ</param>
        /// <returns>RoadPlanCenterLinePlusData</returns>
        internal static RoadPlanCenterLinePlusData GetInstance(BaseLogicData input)
        {
            if (input == null)
            {
                return null;
            }

            return (input as RoadPlanCenterLinePlusData);
        }
    }
}
