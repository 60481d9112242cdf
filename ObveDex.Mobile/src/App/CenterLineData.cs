/*
 * Holds the working state of a center line calculation: the intersection points, element lists,
 * geometric elements and element points, the data center, and scratch values passed between steps.
 * BearingDistCalc.CalcCenterLine reads GmElemList and ElemPntList from it and writes them back,
 * together with CalcState on failure.
 */
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 中心線計算クラス
    /// </summary>
    public class CenterLineData
    {
        /// <summary>
        /// 変曲点のリスト
        /// </summary>
        public List<DbPI> IPList { get; set; }

        /// <summary>
        /// 要素のリスト
        /// </summary>
        public List<HelemData>  HelemList { get; set; }

        /// <summary>
        /// 線形要素のリスト
        /// </summary>
        public List<DbGmElement> GmElemList { get; set; }

        /// <summary>
        /// 要素点のリスト
        /// </summary>
        public List<DbElementPnt> ElemPntList { get; set; }

        /// <summary>
        /// データセンター
        /// </summary>
        public DataCenter DataCenter { get; set; }

        /// <summary>
        /// 作成方法
        /// </summary>
        public HorizontalMethod Method
        {
            // Read live from the data center's horizontal, so DataCenter and its Horizontal must
            // be set before use.
            get { return this.DataCenter.Horizontal.Method; }
        } 

        /// <summary>
        /// ページ数
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// 座標
        /// </summary>
        public SurveyCoordinate TempCoord { get; set; }

        /// <summary>
        /// 線形要素
        /// </summary>
        public DbGmElement TempGmElem { get; set; }

        /// <summary>
        /// 計算状態
        /// </summary>
        public bool CalcState { get; set; }

        /// <summary>
        /// 道路曲線方向
        /// </summary>
        public int Direction { get; set; }

        /// <summary>
        /// 変曲部の挟む角
        /// </summary>
        public double IPAngle { get; set; }

        /// <summary>
        /// クリアする
        /// </summary>
        public void Clear()
        {
            // Lists are emptied in place rather than replaced, so other holders of the same list
            // see it empty. Null lists are skipped.
            if (this.IPList != null)
            {
                this.IPList.Clear();
            }

            if (this.HelemList != null)
            {
                this.HelemList.Clear();
            }

            if (this.GmElemList != null)
            {
                this.GmElemList.Clear();
            }

            if (this.ElemPntList != null)
            {
                this.ElemPntList.Clear();
            }

            this.TempGmElem = null;
            this.PageNumber = 0;

            // TempCoord is emptied in place. CalcState, Direction, IPAngle and DataCenter keep
            // their values.
            if (this.TempCoord != null)
            {
                this.TempCoord.Empty();
            }
        }
    }
}
