/*
 * Two measurement-item parameter readers and writers built on BaseMeasureItemPrmIO. One handles
 * four items in Normal mode, the other two items in NormalGNSS mode. Read remembers the visibility
 * mode it was given and loads every item. Write saves the items back with that remembered mode, so
 * the mode used by Write is the one from the last Read. ReadPrm returns a single item, or null for
 * a page outside the item count.
 */
using System;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 補正パラメータのIO(測定設定①)
    /// </summary>
    public class MeasureItemPrmIO : BaseMeasureItemPrmIO
    {
        /// <summary>
        /// Holds the visibility mode of the last Read. Before any Read it is the enum's default
        /// value.
        /// </summary>
        private ModeType m_TypeVisible;

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MeasureItemPrmIO()
        {
        }
        #endregion

        protected override int TotalItems { get { return 4; } }

        /// <summary>
        /// パラメータファイルからデータを読込み
        /// </summary>
        /// <returns>読込みが成功したら<c>true</c>、失敗したら<c>false</c></returns>
        public override Boolean Read(BaseMeasureItemPrmIO.ModeType typeVisible)
        {
            m_TypeVisible = typeVisible;
            // A null result leaves the previous MeasureItems in place and reports failure.
            var itms = ReadPrm(TotalItems, BaseMeasureItemPrmIO.ModeType.Normal, typeVisible);
            if (itms == null)
            {
                return false;
            }
            MeasureItems = itms;
            return true;
        }

        public override MeasureItemPrm ReadPrm(int page, BaseMeasureItemPrmIO.ModeType typeVisible)
        {
            // Valid pages are 0 to 3. For example, page 4 returns null.
            if (page >= 0 && page < TotalItems)
            {
                return ReadPrmSingle(page, BaseMeasureItemPrmIO.ModeType.Normal, typeVisible);
            }
            return null;
        }

        /// <summary>
        /// 設定ファイルへデータの書込み
        /// </summary>
        /// <returns>書込みが成功したら<c>true</c>、失敗したら<c>false</c></returns>
        public override Boolean Write()
        {
            return WritePrm(TotalItems, BaseMeasureItemPrmIO.ModeType.Normal, m_TypeVisible, MeasureItems);
        }
    }

    public class MeasureItemGNSSPrmIO : BaseMeasureItemPrmIO
    {
        /// <summary>
        /// Starts as NormalGNSS, so Write before any Read uses that mode.
        /// </summary>
        private BaseMeasureItemPrmIO.ModeType m_TypeVisible = BaseMeasureItemPrmIO.ModeType.NormalGNSS;

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MeasureItemGNSSPrmIO(bool isGNSSGeoidHeight)
        {
            // Stored on the base class property.
            IsGNSSGeoidHeight = isGNSSGeoidHeight;
        }
        #endregion

        protected override int TotalItems { get { return 2; } }

        /// <summary>
        /// パラメータファイルからデータを読込み
        /// </summary>
        /// <returns>読込みが成功したら<c>true</c>、失敗したら<c>false</c></returns>
        public override Boolean Read(BaseMeasureItemPrmIO.ModeType typeVisible)
        {
            m_TypeVisible = typeVisible;
            var itms = ReadPrm(TotalItems, BaseMeasureItemPrmIO.ModeType.NormalGNSS, typeVisible);
            if (itms == null)
            {
                return false;
            }
            MeasureItems = itms;
            return true;
        }

        public override MeasureItemPrm ReadPrm(int page, BaseMeasureItemPrmIO.ModeType typeVisible)
        {
            // Valid pages are 0 and 1. Any other page returns null.
            if (page >= 0 && page < TotalItems)
            {
                return ReadPrmSingle(page, BaseMeasureItemPrmIO.ModeType.NormalGNSS, typeVisible);
            }
            return null;
        }

        /// <summary>
        /// 設定ファイルへデータの書込み
        /// </summary>
        /// <returns>書込みが成功したら<c>true</c>、失敗したら<c>false</c></returns>
        public override Boolean Write()
        {
            return WritePrm(TotalItems, BaseMeasureItemPrmIO.ModeType.NormalGNSS, m_TypeVisible, MeasureItems);
        }
    }
}
