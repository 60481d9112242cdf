/*
 * First state after a C01 or C02 record opens a curve section. It accepts C00 to open the curve's
 * element list, C04 to record the curve's IP point, or B01 to end the curve at that point and
 * resume straight sections. Any other line is a format error.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.App;

    /// <summary>
    /// カーブ状態クラス
    /// </summary>
    internal class SIMARoadRoadSectionState : SIMARoadBaseState
    {
        /// <summary>
        /// Curve section created by the element or element-attribute state; it may already hold the
        /// point it shares with the preceding straight section.
        /// </summary>
        private SIMAElementSection m_section;

        /// <summary>
        /// SIMARoadRoadSectionStateクラスのコンストラクタ
        /// </summary>
        /// <param name="section">路線ブロック線分情報SIMAElementSectionクラス</param>
        public SIMARoadRoadSectionState(SIMAElementSection section)
        {
            Type = StateType.SIMA_ROAD_ROAD_SECTION;
            m_section = section;
        }

        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            Match match = new Regex(
                @"^(?:\s*(?<kind>C00)\s*,)" + "|" +
                @"^(?:\s*(?<kind>B01)\s*,\s*(?<no>[0-9]{1,5})\s*,(?<name>[^,]*))" + "|" +
                @"^(?:\s*(?<kind>C04)\s*,\s*(?<no>[0-9]{1,5})\s*,(?<name>[^,]*))").Match(strLine);
            if (match.Success)
            {
                string kind = GetString(match, KEY_KIND);
                if (kind == KIND_B01)
                {
                    //後続属性なし要素
                    int intNum = GetInt(match, KEY_NO);
                    string strName = GetString(match, KEY_NAME);
                    // The B01 point closes the curve, and because a fresh element state
                    // reprocesses the same line, it also opens the next straight section. Example:
                    // "B01,9,P9" makes P9 the curve's last point and the next section's pending
                    // point.
                    m_section.AddToElementPoint(context, new SIMAElementPoint(strName, intNum, (Distance)0.0));

                    context.AddToElementSection(m_section);
                    return new SIMARoadRoadElemState().ImportExecute(context, param, strLine);
                }
                else if (kind == KIND_C00)
                {
                    // C00 requires a centre-line road and a circular or clothoid section.
                    if (context.GetCurrentRoadData().Type != SIMARoadData.RoadType.CENTER_LINE)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    if (m_section.Type != SIMAElementSection.SectionType.clothoid && m_section.Type != SIMAElementSection.SectionType.radius)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    return new SIMARoadRoadSectionStartState(m_section);
                }
                else if (kind == KIND_C04)             //IPの属性と任意属性
                {
                    // Unlike C00, C04 does not check the road type; it only requires a curve
                    // section.
                    if (m_section.Type != SIMAElementSection.SectionType.clothoid && m_section.Type != SIMAElementSection.SectionType.radius)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    //IPの情報
                    int curveNum = GetInt(match, KEY_NO);
                    string curveName = GetString(match, KEY_NAME);
                    SIMAElementPoint pointData = new SIMAElementPoint(curveName, curveNum, (Distance)0.0);
                    // SetPointName receives the point by reference and may replace it; whatever it
                    // leaves there is stored as RefIP.
                    SIMAElementSection.SetPointName(context, ref pointData);
                    m_section.RefIP = pointData;
                    return new SIMARoadRoadSectionAttributeState(m_section);
                }
            }
            else
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }
            return this;
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

    }//end of class SIMARoadRoadSectionState
}
