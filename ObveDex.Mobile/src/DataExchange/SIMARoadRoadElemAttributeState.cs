/*
 * Handles the records that follow a B03 point on a straight section, after that point has already
 * been added to the section this state was given. A further B01 returns to SIMARoadRoadElemState
 * on the same section. C01 or C02 hands the straight section to the context and opens a circular
 * or clothoid curve section. F99 hands the section over and ends the road. Lines of other kinds
 * are skipped.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.App;

    /// <summary>
    /// 路線要素属性状態クラス
    /// </summary>
    internal class SIMARoadRoadElemAttributeState : SIMARoadBaseState
    {
        /// <summary>
        /// Straight section shared with the SIMARoadRoadElemState that created this state; its last
        /// point is the B03 point.
        /// </summary>
        SIMAElementSection m_section;

        /// <summary>
        /// SIMARoadRoadElemAttributeStateクラスのコンストラクタ
        /// </summary>
        /// <param name="section">SIMA路線ブロック線分情報(SIMAElementSection)</param>
        public SIMARoadRoadElemAttributeState(SIMAElementSection section)
        {
            Type = StateType.SIMA_ROAD_ROAD_ELEM_ATTRIBUTE;
            m_section = section;
        }

        /// <summary>
        /// 路線要素属性インポート処理
        /// </summary>
        /// <param name="context">SIMA路線コンテキスト</param>
        /// <param name="param">データ交換用パラメータクラス</param>
        /// <param name="strLine">入力データ</param>
        /// <returns>処理後の状態インスタンス</returns>
        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            Match match = new Regex(
                @"^(?:\s*(?<kind>B01)\s*,\s*(?<no>[0-9]{1,5})\s*,(?<name>[^,]*))" + "|" +
                @"^(?:\s*(?<kind>F99)\s*,)" + "|" +
                @"^(?:\s*(?<kind>C01)\s*,\s*(?<div>[01])\s*,(?<radius>[^,]*))" + "|" +
                @"^(?:\s*(?<kind>C02)\s*,\s*(?<paramA>-?[.0-9]+)\s*,\s*(?<start>-?[.0-9]+)\s*,\s*(?<end>-?[.0-9]+)\s*)").Match(strLine);
            if (match.Success)
            {
                // CheckCancel runs once for each recognized record, before any section is changed.
                CheckCancel(context);
                string kind = GetString(match, KEY_KIND);
                // The B01 line is reprocessed by an element state built on this same section, so
                // the new point continues the section instead of starting another.
                if (kind == KIND_B01)
                {
                    //前と同じ杭1つ追加
                    return new SIMARoadRoadElemState(m_section).ImportExecute(context, param, strLine);
                }
                else if (kind == KIND_C01)
                {
                    //円曲線
                    context.AddToElementSection(m_section);
                    // A curve needs a current road; if there is none, the record is a format
                    // error.
                    SIMARoadData roadData = context.GetCurrentRoadData();
                    if (roadData == null)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    if ((roadData.Type == SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT) || (roadData.Type == SIMARoadData.RoadType.WIDTH_PALING_LINE_RIGHT))
                    {
                        //幅杭データには円曲線はなし
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    string curveDiv = GetString(match, "div");
                    SIMAElementSection section = new SIMAElementSection(SIMAElementSection.SectionType.radius);
                    section.Radius = GetDistance(match, KEY_RADIUS);
                    // Seeding the curve with the straight section's last point makes the two
                    // sections share that point; if the straight section is empty, the curve
                    // starts with no points.
                    if (m_section.ElementPntList.Count > 0)
                    {
                        section.AddToElementPoint(context, m_section.GetTailElementPoint());
                    }
                    // The next records (C00, C04 or B01) are read by SIMARoadRoadSectionState.
                    return new SIMARoadRoadSectionState(section);
                }
                else if (kind == KIND_C02)
                {
                    //クロソイド曲線
                    context.AddToElementSection(m_section);
                    SIMARoadData roadData = context.GetCurrentRoadData();
                    if (roadData == null)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    if ((roadData.Type == SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT) || (roadData.Type == SIMARoadData.RoadType.WIDTH_PALING_LINE_RIGHT))
                    {
                        //幅杭データにはクロソイド曲線はなし
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                    SIMAElementSection section = new SIMAElementSection(SIMAElementSection.SectionType.clothoid);
                    // ParamA is cast to double, while both radii stay as Distance values.
                    section.ParamA = (double)GetDistance(match, "paramA");
                    section.StartRadius = GetDistance(match, "start");
                    section.EndRadius = GetDistance(match, "end");
                    // The clothoid shares the straight section's last point in the same way the
                    // circular curve does.
                    if (m_section.ElementPntList.Count > 0)
                    {
                        section.AddToElementPoint(context, m_section.GetTailElementPoint());
                    }
                    return new SIMARoadRoadSectionState(section);
                }
                else if (kind == KIND_F99)
                {
                    //切り上げて終了
                    context.AddToElementSection(m_section);
                    // This state has no pending point, so passing the section to the context is
                    // all F99 needs before the road ends.
                    return new SIMARoadStartState();
                }
            }
            return this;
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    }//end of class SIMARoadRoadElemAttributeState
}
