/*
 * Entered after a curve's C00 record and expects the first record of its element list. A B01 or
 * C99 is passed unchanged to a new SIMARoadRoadSectionElemState. Any other line is a format error
 * rather than being skipped.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.App;
    /// <summary>
    /// カーブセクション開始状態クラス
    /// </summary>
    internal class SIMARoadRoadSectionStartState : SIMARoadBaseState
    {
        /// <summary>
        /// Curve section carried from the C00 record.
        /// </summary>
        private SIMAElementSection m_section;

        /// <summary>
        /// SIMARoadRoadSectionStartStateクラスのコンストラクタ
        /// </summary>
        /// <param name="section">路線ブロック線分情報SIMAElementSectionクラス</param>
        public SIMARoadRoadSectionStartState(SIMAElementSection section)
        {
            Type = StateType.SIMA_ROAD_ROAD_SECTION_START;
            m_section = section;
        }

        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            Match match = new Regex(
                @"^(?:\s*(?<kind>B01)\s*,\s*(?<no>[0-9]{1,5})\s*,(?<name>[^,]*))" + "|" +
                @"^(?:\s*(?<kind>C99)\s*,)").Match(strLine);
            if (match.Success)
            {
                // A C99 straight after C00 means an empty element list; it is checked here and
                // again by the element state.
                if (GetString(match, KEY_KIND) == KIND_C99)
                {
                    //カーブ終了
                    if (context.GetCurrentRoadData().Type != SIMARoadData.RoadType.CENTER_LINE)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    if (m_section.Type != SIMAElementSection.SectionType.clothoid && m_section.Type != SIMAElementSection.SectionType.radius)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                }
                // The line is reprocessed, so a B01 becomes the element state's first pending
                // point, while a C99 ends the curve at once with no points added.
                return new SIMARoadRoadSectionElemState(m_section).ImportExecute(context, param, strLine);
            }
            throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

    }//end of class SIMARoadRoadSectionStartState
}
