/*
 * Reads the records that follow a curve's C04 record. C00 opens the curve's element list through
 * SIMARoadRoadSectionStartState. B01 ends the curve at that point and starts a straight run. Other
 * lines are skipped.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.App;

    /// <summary>
    /// カーブセクション属性状態クラス
    /// </summary>
    internal class SIMARoadRoadSectionAttributeState : SIMARoadBaseState
    {
        /// <summary>
        /// Curve section being built, carried in from SIMARoadRoadSectionState.
        /// </summary>
        private SIMAElementSection m_section;

        /// <summary>
        /// SIMARoadRoadSectionAttributeStateクラスのコンストラクタ
        /// </summary>
        /// <param name="section">路線ブロック線分情報SIMAElementSectionクラス</param>
        public SIMARoadRoadSectionAttributeState(SIMAElementSection section)
        {
            Type = StateType.SIMA_ROAD_ROAD_SECTION_ATTRIBUTE;
            m_section = section;
        }

        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            //切り上げ処理は終了時
            Match match = new Regex(
                @"^(?:\s*(?<kind>C00)\s*,)" + "|" +
                @"^(?:\s*(?<kind>B01)\s*,\s*(?<no>[0-9]{1,5})\s*,(?<name>[^,]*))").Match(strLine);
            if (match.Success)
            {
                string kind = GetString(match, KEY_KIND);
                if ( kind == KIND_C00)
                {
                    // C00 is accepted only on a centre-line road; any other road type is a format
                    // error.
                    if (context.GetCurrentRoadData().Type != SIMARoadData.RoadType.CENTER_LINE)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    return new SIMARoadRoadSectionStartState(m_section);
                }
                else if (kind == KIND_B01)
                {
                    int intNum = GetInt(match, KEY_NO);
                    string strName = GetString(match, KEY_NAME);
                    // The B01 point becomes the curve's last point and, because the same line is
                    // reprocessed below, the new straight section's first point. Example:
                    // "B01,7,P7" ends the curve at P7 and leaves P7 pending in the fresh element
                    // state.
                    m_section.AddToElementPoint(context, new SIMAElementPoint(strName, intNum, (Distance)0.0));

                    // The curve is passed to the context before the hand-off; the new element
                    // state holds no reference to it.
                    context.AddToElementSection(m_section);
                    return new SIMARoadRoadElemState().ImportExecute(context, param, strLine);
                }
            }
            return this;
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

    }//end of class SIMARoadRoadSectionAttributeState
}
