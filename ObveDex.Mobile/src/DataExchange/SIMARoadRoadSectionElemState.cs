/*
 * Collects the points listed between a curve's C00 and C99 records. Each B01 becomes a pending
 * point that is added when the next B01 or C99 arrives; a B03 instead gives it an added distance,
 * adds it, and hands over to SIMARoadRoadSectionElemAttributeState. C99 checks the road and
 * section types, adds the last pending point and moves to SIMARoadRoadSectionEndState. Other lines
 * are skipped.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.App;

    /// <summary>
    /// カーブ要素状態クラス
    /// </summary>
    internal class SIMARoadRoadSectionElemState : SIMARoadBaseState
    {
        private SIMAElementSection m_section;
        /// <summary>
        /// Last B01 point not yet added to the curve; null until the first B01.
        /// </summary>
        private SIMAElementPoint m_point;

        /// <summary>
        /// SIMARoadRoadSectionElemStateクラスのコンストラクタ
        /// </summary>
        /// <param name="section">路線ブロック線分情報SIMAElementSectionクラス</param>
        public SIMARoadRoadSectionElemState(SIMAElementSection section)
        {
            Type = StateType.SIMA_ROAD_ROAD_SECTION_ELEM;
            m_section = section;
            m_point = null;
        }

        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            Match match = new Regex(
                @"^(?:\s*(?<kind>B01)\s*,\s*(?<no>[0-9]{1,5})\s*,(?<name>[^,]*))" + "|" +
                @"^(?:\s*(?<kind>B03)\s*,(?<add>[^,]*))" + "|" +
                @"^(?:\s*(?<kind>C99)\s*,)").Match(strLine);
            if (match.Success)
            {
                string kind = GetString(match, KEY_KIND);
                if (kind == KIND_B01)
                {
                    //属性なし要素
                    int intPointNo = GetInt(match, KEY_NO);
                    string strPointName = GetString(match, KEY_NAME);
                    if (m_point != null)
                    {
                        // Example: for B01 P1, B01 P2, C99, P1 is added here when P2 arrives and
                        // P2 is added when C99 arrives, each with zero added distance.
                        m_section.AddToElementPoint(context, m_point);
                    }
                    m_point = new SIMAElementPoint(strPointName, intPointNo, (Distance)0.0);
                }
                else if (kind == KIND_B03)
                {
                    //属性あり要素
                    if (m_point != null)
                    {
                        // A B03 with no pending point is not an error; the state still changes,
                        // but nothing is added.
                        m_point.AddDist = GetDistance(match, KEY_ADD);
                        m_section.AddToElementPoint(context, m_point);
                    }
                    return new SIMARoadRoadSectionElemAttributeState(m_section);
                }
                else if (kind == KIND_C99)
                {
                    //カーブ終了
                    if (context.GetCurrentRoadData().Type != SIMARoadData.RoadType.CENTER_LINE)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    // Both checks run before the pending point is added, so a rejected C99 adds
                    // nothing to the curve.
                    if (m_section.Type != SIMAElementSection.SectionType.clothoid && m_section.Type != SIMAElementSection.SectionType.radius)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    //最後の杭は何もないときは登録しない
                    if (m_point != null)
                    {
                        m_section.AddToElementPoint(context, m_point);
                    }
                    // The end state receives the curve before it is passed to the context; that
                    // happens there, when the following B01 or B03 arrives.
                    return new SIMARoadRoadSectionEndState(m_section);
                }
            }
            return this;
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

    }//end of class SIMARoadRoadSectionElemState
}
