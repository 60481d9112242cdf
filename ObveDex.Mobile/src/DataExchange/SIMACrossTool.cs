/*
 * Shared helpers for both SIMA cross-section exporters. They locate a section's center point, map
 * tie-point numbers to SIMA point types, and choose heights and widths with fallbacks whenever a
 * stored value equals Distance.DataEmpty. Center (30) marks the center tie point, and WidthCenter
 * (2) is the HeightType that swaps a start point name for the width-stake label. GetCenterHeight
 * relies on FindCenter, so both query the database through the caller's connection.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Collections.Generic;

namespace ObveDex.Mobile.DataExchange
{
    class SIMACrossTool
    {
        #region メンバ変数

        /// <summary>
        /// 中心
        /// </summary>
        private const int m_Center = 30;

        /// <summary>
        /// 幅杭の幅
        /// </summary>
        private const int m_WidthWidth = 1;

        /// <summary>
        /// 幅杭の中心
        /// </summary>
        private const int m_WidthCenter = 2;

        #endregion

        #region メソッド

        #region 断面出力用メソッド

        /// <summary>
        /// 中心ポイントを探す
        /// </summary>
        public static DbXMeasurePnt FindCenter(DBConnection connection, DbXMeasurePnts input)
        {
            // 中心ポイントが登録されていたら
            List<DbXMeasurePnt> xmeasureList = DbXMeasurePnt.SearchDbByNameAndType(connection, input.XMeasurePntsID, DbXMeasurePnt.TYPE_TIEPOINT);

            // The center is a tie point whose TPNumber equals 30. Failing that, the ground-surface
            // element Util.Find picks at index 0 is used, and null is returned when neither query
            // gives a list.
            if (xmeasureList != null)
            {
                DbXMeasurePnt output = xmeasureList.Find(
                    delegate(DbXMeasurePnt data)
                    {
                        return data.TPNumber == Center;
                    });

                if (output != null)
                {
                    return output;
                }

                xmeasureList.Clear();
            }

            // 代表値を探す
            xmeasureList = DbXMeasurePnt.SearchDbByNameAndType(connection, input.XMeasurePntsID, DbXMeasurePnt.TYPE_GROUND_SURFACE);

            if (xmeasureList != null)
            {
                return Util.Find(xmeasureList, 0);
            }

            return null;
        }

        /// <summary>
        /// 変化点記号変換
        /// MonitorDrawDataの参照抜き
        /// </summary>
        public static int GetTPNumber(int input)
        {
            // TP numbers other than 30 are offset by 21, so 1 becomes 22 while 30 stays 30.
            if (input == SIMACrossTool.Center)
            {
                return SIMACrossTool.Center;
            }
            else
            {
                return (input + 21);
            }
        }

        /// <summary>
        /// 点種かいざん
        /// </summary>
        public static int GetCenterPointType(int input)
        {
            // Only the center value 30 keeps its number; every other TP number becomes point type
            // 1.
            if (input == SIMACrossTool.Center)
            {
                return SIMACrossTool.Center;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// STA判定用のポイント取得
        /// HeightTypeで判定し、幅杭判定だったら“幅杭”を返す
        /// ”MonitorDrawData"の参照打ちなし
        /// </summary>
        public static string GetStartPointName(string input, int type)
        {
            // Only HeightType 2 replaces the name; any other type returns the input unchanged,
            // including null.
            if (type == SIMACrossTool.WidthCenter)
            {
                return "幅杭";
            }
            return input;
        }

        /// <summary>
        /// （中心）高さを返す
        /// </summary>
        public static Distance GetCenterHeight(DBConnection connection, DbXMeasurePnts input, bool mode)
        {
            // 中心達した場合
            // 中心地が算出された場合
            // そちらを返す
            DbXMeasurePnt center = FindCenter(connection, input);

            // With a center whose stake length is 1.5 and HeightCenter 20.0, mode true gives 20.0
            // and mode false gives 21.5. When the center has no stake length, both modes give
            // 20.0.
            if (center != null)
            {
                // 切り土のとき
                if (center.StakeLen != Distance.DataEmpty)
                {
                    // HeightCenterを代入
                    if (mode)
                    {
                        return input.HeightCenter;
                    }
                    else //盛土のとき
                    {
                        // HeightCenterにstakelenを加算する
                        return input.HeightCenter + center.StakeLen;
                    }
                }
                else
                {
                    return input.HeightCenter;
                }
            }
            else
            {
                // 設計高を算出するため、
                // 入力データと計算BUFFが異なっていたらそちらを代入
                // ""MonitorHeight.GetCenterHeight"から抜粋
                if (input.WidthInput != Distance.DataEmpty && input.HeightBuff != Distance.DataEmpty)
                {
                    // Without a center, HeightBuff is used only when both WidthInput and
                    // HeightBuff are set; otherwise HeightCenter is returned.
                    return input.HeightBuff;
                }
            }

            //全て該当しなかったのでHeightCenterを返す
            return input.HeightCenter;
        }

        /// <summary>
        /// 基準高を返す
        /// </summary>
        public static Distance GetHeightRef(DbXMeasurePnts input, Distance zi)
        {
            // An empty stored reference height falls back to the zi passed in, which the L14
            // builder takes from the station.
            if (input.HeightRef != Distance.DataEmpty)
            {
                return input.HeightRef;
            }
            else
            {
                return zi;
            }
        }

        /// <summary>
        /// 中心間の距離を返す
        /// </summary>
        public static Distance GetWidth(DbXMeasurePnts input)
        {
            // Width is preferred, then WidthInput; when both are empty, DataEmpty is returned and
            // formatted as such by the caller.
            if (input.Width != Distance.DataEmpty)
            {
                return input.Width;
            }
            else if (input.WidthInput != Distance.DataEmpty)
            {
                return input.WidthInput;
            }

            return Distance.DataEmpty;
        }

        #endregion

        /// <summary>
        /// 中心
        /// </summary>
        public static int Center { get { return m_Center; } }

        /// <summary>
        /// 幅杭
        /// </summary>
        public static int WidthWidth { get { return m_WidthWidth; } }

        /// <summary>
        /// 幅杭
        /// </summary>
        public static int WidthCenter { get { return m_WidthCenter; } }

        #endregion
    }
}
