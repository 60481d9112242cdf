/*
 * Handles the records that follow a B03 point inside a curve's element list, after that point has
 * already been added to the curve. Another B01 resumes SIMARoadRoadSectionElemState on the same
 * curve, and C99 ends the curve and moves to SIMARoadRoadSectionEndState. Other lines are skipped.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.App;

    /// <summary>
    /// カーブ要素属性状態クラス
    /// </summary>
    internal class SIMARoadRoadSectionElemAttributeState : SIMARoadBaseState
    {
        /// <summary>
        /// Curve section carried unchanged from the element state.
        /// </summary>
        private SIMAElementSection m_section;

        /// <summary>
        /// SIMARoadRoadSectionElemAttributeStateクラスのコンストラクタ
        /// </summary>
        /// <param name="section">路線ブロック線分情報SIMAElementSectionクラス</param>
        public SIMARoadRoadSectionElemAttributeState(SIMAElementSection section)
        {
            Type = StateType.SIMA_ROAD_ROAD_SECTION_ELEM_ATTRIBUTE;
            m_section = section;
        }

        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            Match match = new Regex(
                @"^(?:\s*(?<kind>B01)\s*,\s*(?<no>[0-9]{1,5})\s*,(?<name>[^,]*))" + "|" +
                @"^(?:\s*(?<kind>C99)\s*,)").Match(strLine);
            if (match.Success)
            {
                string kind = GetString(match, KEY_KIND);
                if (kind == KIND_B01)
                {
                    // The new element state starts with no pending point, so the reprocessed B01
                    // becomes its pending point.
                    return new SIMARoadRoadSectionElemState(m_section).ImportExecute(context, param, strLine);
                }
                else if (kind == KIND_C99)
                {
                    //カーブ終了
                    if (context.GetCurrentRoadData().Type != SIMARoadData.RoadType.CENTER_LINE)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    // C99 is valid only on a centre-line road and only when the section is a
                    // circular or clothoid curve. There is no pending point to flush, because the
                    // B03 point was already added.
                    if (m_section.Type != SIMAElementSection.SectionType.clothoid && m_section.Type != SIMAElementSection.SectionType.radius)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    return new SIMARoadRoadSectionEndState(m_section);
                }
            }
            return this;
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

    }//end of class SIMARoadRoadSectionElemAttributeState
}
