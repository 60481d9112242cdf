/*
 * Closes a curve after C99 by deciding where it ends. The first B01 after C99 is held. A second
 * B01, or a B03, adds the held point to the curve, passes the curve to the context, and opens a
 * new Line section that begins at that same point, continuing in SIMARoadRoadElemState. Other
 * lines, and a B03 before any B01, are skipped.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
    using ObveDex.Mobile.Common;

    /// <summary>
    /// カーブ終了状態クラス
    /// </summary>
    internal class SIMARoadRoadSectionEndState : SIMARoadBaseState
    {
        /// <summary>
        /// Point from the first B01 after C99, and null until then; it becomes both the curve's end
        /// and the straight section's start.
        /// </summary>
        private SIMAElementPoint m_point;
        /// <summary>
        /// Curve section received from the C99 handler, not yet passed to the context.
        /// </summary>
        private SIMAElementSection m_section;

        /// <summary>
        /// SIMARoadRoadSectionEndStateクラスのコンストラクタ
        /// </summary>
        /// <param name="section">路線ブロック線分情報SIMAElementSectionクラス</param>
        public SIMARoadRoadSectionEndState(SIMAElementSection section)
        {
            Type = StateType.SIMA_ROAD_ROAD_SECTION_END;
            m_section = section;
        }

        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            Match match = new Regex(
                @"^(?:\s*(?<kind>B01)\s*,\s*(?<no>[0-9]{1,5})\s*,(?<name>[^,]*))" + "|" +
                @"^(?:\s*(?<kind>B03)\s*,(?<add>[^,]*))").Match(strLine);
            if (match.Success)
            {
                string kind = GetString(match, KEY_KIND);
                if (kind == KIND_B01)
                {
                    //後続が属性なし要素のとき
                    if (m_point == null)
                    {
                        int num = GetInt(match, KEY_NO);
                        string name = GetString(match, KEY_NAME);
                        m_point = new SIMAElementPoint(name, num, (Distance)0.0);
                    }
                    else
                    {
                        //B01の登録はB03かA00の前に行う
                        //登録して直線線分生成&抜ける
                        //B01が来たら直前の点までで区切って次の線分へ
                        m_section.AddToElementPoint(m_point);
                        // Example: for C99, B01 5 P5, B01 6 P6, P5 is appended to the curve, the
                        // curve goes to the context, a Line section [P5] is created, and P6 is
                        // handled next.
                        context.AddToElementSection(m_section);
                        SIMAElementSection section = new SIMAElementSection(SIMAElementSection.SectionType.Line);
                        section.AddToElementPoint(m_point);
                        // The second B01 goes on to the straight section's state, where it is held
                        // until the next record decides how it is stored.
                        return new SIMARoadRoadElemState(section).ImportExecute(context, param, strLine);
                    }
                }
                else if (kind == KIND_B03)
                {
                    //後続が属性あり要素のとき
                    if (m_point == null)
                    {
                        // A B03 that arrives before any B01 has no point to take its distance, so
                        // it is ignored.
                        return this;
                    }

                    // The held point gets its added distance before it is stored in both sections.
                    m_point.AddDist = GetDistance(match, KEY_ADD);
                    m_section.AddToElementPoint(context, m_point);
                    context.AddToElementSection(m_section);

                    //引き続き属性付きで要素追加
                    SIMAElementSection section = new SIMAElementSection(SIMAElementSection.SectionType.Line);
                    section.AddToElementPoint(context, m_point);
                    // Unlike the B01 branch, nothing is forwarded: the B03 line is fully used
                    // here, and the element state starts with no pending point.
                    return new SIMARoadRoadElemState(section);
                }
            }
            return this;
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

    }//end of class SIMARoadRoadSectionEndState
}
