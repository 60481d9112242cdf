/*
 * Main import state for a road's straight runs of points. Each B01 becomes a pending point that is
 * added to the current section only when the next record decides. Another B01 adds it with zero
 * added distance. B03 sets its added distance and moves to SIMARoadRoadElemAttributeState. B04
 * attaches width-pile data. C01 or C02 closes the straight section and starts a curve in
 * SIMARoadRoadSectionState, and F99 flushes everything. Each closed section is passed to the
 * context, and the next section begins with the previous one's last point, so neighbouring
 * sections share it.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.App;

    /// <summary>
    /// 路線要素状態クラス
    /// </summary>
    internal class SIMARoadRoadElemState : SIMARoadBaseState
    {
        /// <summary>
        /// Section being filled; CreateLineSection replaces it with a new Line section whenever it
        /// splits the run.
        /// </summary>
        SIMAElementSection m_section;
        /// <summary>
        /// Last B01 point not yet added to m_section. It is null before the first B01, including
        /// after the constructor that takes a section, because that constructor leaves it at its
        /// default.
        /// </summary>
        SIMAElementPoint m_point;

        /// <summary>
        /// SIMARoadRoadElemStateクラスのコンストラクタ
        /// </summary>
        public SIMARoadRoadElemState()
        {
            Type = StateType.SIMA_ROAD_ROAD_ELEM;
            // A state built by this constructor starts a new straight section.
            m_section = new SIMAElementSection(SIMAElementSection.SectionType.Line);
            m_point = null;
        }

        /// <summary>
        /// SIMARoadRoadElemStateクラスのコンストラクタ
        /// </summary>
        /// <param name="section">SIMA路線ブロック線分情報(SIMAElementSection)</param>
        public SIMARoadRoadElemState(SIMAElementSection section)
        {
            Type = StateType.SIMA_ROAD_ROAD_ELEM;
            // Continues an existing section, as the attribute state and the curve-end state do.
            m_section = section;
        }

        public override SIMARoadBaseState ImportExecute(SIMARoadContext context, DataExchangeParam param, string strLine)
        {
            // All B04 fields are optional, so a line such as "B04,,,,2.5" still matches with empty
            // groups, and SetWidthData decides which combinations are valid. The offset takes
            // digits and dots only, with no sign.
            Match match = new Regex(
                @"^(?:\s*(?<kind>B01)\s*,\s*(?<no>[0-9]{1,5})\s*,(?<name>[^,]*))" + "|" +
                @"^(?:\s*(?<kind>B03)\s*,(?<add>[^,]*))" + "|" +
                @"^(?:(?<kind>B04),(?:\s*(?<no>[0-9]{0,5})\s*)?,(?:\s*(?<name>[^,]*)\s*)?,(?:\s*(?<add>[^,]*)\s*)?,(?:\s*(?<offset>[.0-9]*)\s*)?)" + "|" +
                @"^(?:\s*(?<kind>C01)\s*,\s*(?<div>[01])\s*,(?<radius>[^,]*))" + "|" +
                @"^(?:\s*(?<kind>C02)\s*,\s*(?<paramA>-?[.0-9]+)\s*,\s*(?<start>-?[.0-9]+)\s*,\s*(?<end>-?[.0-9]+)\s*)" + "|" +
                @"^(?:\s*(?<kind>F99)\s*,)").Match(strLine);
            if (match.Success)
            {
                string kind = GetString(match, KEY_KIND);
                if (kind == KIND_B01)
                {

                    int intPointNo = GetInt(match, KEY_NO);
                    string strPointName = GetString(match, KEY_NAME);
                    // The previous pending point is added first so that CreateLineSection below
                    // sees it as the section's tail.
                    if (m_point != null)
                    {
                        m_section.AddToElementPoint(context, m_point);
                    }
                    CreateLineSection(param.DataCenter, context);
                    // The new point waits with zero added distance until a B03 sets its distance
                    // or a later record adds it as it is.
                    m_point = new SIMAElementPoint(strPointName, intPointNo, (Distance)0.0);
                }
                else if (kind == KIND_B03)
                {
                    if (m_point == null)
                    {
                        //B01のないB03は異常データ
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }

                    //属性付き要素
                    m_point.AddDist = GetDistance(match, KEY_ADD);

                    //登録して属性読み込み状態へ
                    m_section.AddToElementPoint(context, m_point);
                    // Control moves on with the point already in the section, so the attribute
                    // state has no pending point to flush.
                    return new SIMARoadRoadElemAttributeState(m_section);
                }
                else if (kind == KIND_B04)
                {
                    //幅杭・杭番号・杭名称・追加距離・オフセットXY
                    SIMARoadData.RoadType type = context.GetCurrentRoadData().Type;    //現在の路線種別
                    // On other road types a B04 line is accepted but changes nothing.
                    if ((type == SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT) || (type == SIMARoadData.RoadType.WIDTH_PALING_LINE_RIGHT))
                    {
                        //路線種別が幅杭のときのみ常にB04データを持つ幅杭を登録
                        SetWidthData(match, type, ref m_point);
                    }
                }
                //C01とC02は属性なしでもありそう
                else if (kind == KIND_C01)
                {
                    //円曲線
                    SIMAElementSection section = GetNewSection(context, SIMAElementSection.SectionType.radius, m_point, m_section);
                    // If a point was pending, GetNewSection has already passed the straight
                    // section to the context and seeded the curve with its last point.
                    section.Radius = GetDistance(match, KEY_RADIUS);
                    return new SIMARoadRoadSectionState(section);
                }
                else if (kind == KIND_C02)
                {
                    //クロソイド曲線
                    SIMAElementSection section = GetNewSection(context, SIMAElementSection.SectionType.clothoid, m_point, m_section);
                    if (section != null)
                    {
                        section.ParamA = (double)GetDistance(match, "paramA");
                        section.StartRadius = GetDistance(match, "start");
                        section.EndRadius = GetDistance(match, "end");
                        return new SIMARoadRoadSectionState(section);
                    }
                }
                else if (kind == KIND_F99)
                {
                    //終了
                    if (m_point != null)
                    {
                        m_section.AddToElementPoint(context, m_point);
                    }
                    // A section with one point or none is not passed on; for example, a fresh
                    // state that reads a single B01 and then F99 holds a one-point section, which
                    // is dropped.
                    if (m_section.ElementPntList.Count > 1)
                    {
                        context.AddToElementSection(m_section);
                    }
                    return new SIMARoadStartState();
                }
            }
            return this;
        }

        /// <summary>
        /// Splits the straight section at its last point unless IsCheckIntermediatePnt classes that
        /// point's name as intermediate. Only Line sections with at least two points are
        /// considered. Example: with points P1 and P2, where P2 is not intermediate, [P1, P2] is
        /// passed to the context and a new section starts as [P2]; if P2 is intermediate, the
        /// section keeps growing.
        /// </summary>
        private void CreateLineSection(ObveDex.Mobile.App.DataCenter dataCenter, SIMARoadContext context)
        {
            //直線要素の時はIP杭の処理のため途中で区切れる
            if ((m_section.Type == SIMAElementSection.SectionType.Line) &&
                (m_section.ElementPntList.Count > 1))
            {
                SIMAElementPoint point = m_section.GetTailElementPoint();
                if (SIMARoadContext.IsCheckIntermediatePnt(dataCenter.PointPrefixInfo, point.PointName))
                {
                }
                else
                {
                    context.AddToElementSection(m_section);

                    m_section = new SIMAElementSection(SIMAElementSection.SectionType.Line);
                    // The tail point is carried into the new section so the two straight runs meet
                    // at a shared point.
                    m_section.AddToElementPoint(context, point);
                }
            }
        }

        /// <summary>
        /// 幅杭データの登録
        /// </summary>
        /// <param name="match">Matchデータ</param>
        /// <param name="type">路線タイプ</param>
        /// <param name="point">路線ブロック点情報SIMAElementPointクラスのポインタ</param>
        private static void SetWidthData(Match match, SIMARoadData.RoadType type, ref SIMAElementPoint point)
        {
            if (point == null)
            {
                //初めてのB04の時は中心杭の情報がない
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }
            //B01とB04はどちらかが必須
            if ((match.Groups[KEY_NO].Value == "") && (match.Groups[KEY_OFFSET].Value == ""))
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }
            // Fields left empty in the B04 line keep these markers: number -1, name null, and
            // Distance.DataEmpty for both added distance and offset.
            int intCenterNo = -1;
            string strCenterName = null;
            Distance centerAddDist = Distance.DataEmpty;
            Distance offset = Distance.DataEmpty;
                
            if (match.Groups[KEY_NO].Value != "")
            {
                intCenterNo = GetInt(match, KEY_NO);
            }
            if (match.Groups[KEY_NAME].Value != "")
            {
                strCenterName = GetString(match, KEY_NAME);
            }
            if (match.Groups[KEY_ADD].Value != "")
            {
                centerAddDist = GetDistance(match, KEY_ADD);
            }
            if (match.Groups[KEY_OFFSET].Value != "")
            {
                offset = GetDistance(match, KEY_OFFSET);
            }
            //中心杭生成
            point.CenterPoint = new SIMAElementPoint(strCenterName, intCenterNo, centerAddDist);
            //オフセット設定(正負で左右を判断)
            if (type == SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT)
            {
                // The offset is read without a sign, so the side is encoded here: an offset of 3.5
                // becomes -3.5 on a left width-pile road and stays 3.5 on a right one.
                point.Offset = -offset;
            }
            else
            {
                point.Offset = offset;
            }
        }

        /// <summary>
        /// Sectionデータを取得
        /// </summary>
        /// <param name="context">SIMA路線コンテキスト</param>
        /// <param name="type">路線ブロック線分の種類を表す定数</param>
        /// <param name="point">路線ブロック点情報SIMAElementPointクラスのポインタ</param>
        /// <param name="inputInformation">路線ブロック線分情報SIMAElementSectionクラス</param>
        /// <returns>路線ブロック線分情報SIMAElementSectionクラス</returns>
        private static SIMAElementSection GetNewSection(SIMARoadContext context, SIMAElementSection.SectionType type, SIMAElementPoint point, SIMAElementSection inputInformation)
        {
            SIMARoadData roadData = context.GetCurrentRoadData();
            if (roadData == null)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }
            if ((roadData.Type == SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT) || (roadData.Type == SIMARoadData.RoadType.WIDTH_PALING_LINE_RIGHT))
            {
                //幅杭データには円曲線はクロソイド曲線はなし
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }

            // Only when a point is pending is the straight section completed and passed to the
            // context; without one, it is not passed on here.
            if (point != null)
            {
                inputInformation.AddToElementPoint(context, point);
                context.AddToElementSection(inputInformation);
            }
            SIMAElementSection section = new SIMAElementSection(type);
            // Example: with straight points P1 and P2 and P3 pending, P3 is added, [P1, P2, P3] is
            // passed to the context, and the returned curve section starts as [P3].
            if (inputInformation.ElementPntList.Count > 0)
            {
                section.AddToElementPoint(context, inputInformation.GetTailElementPoint());
            }
            return section;
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context, DataExchangeParam param, out List<string> stringList)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

    }//end of class SIMARoadRoadElemState
}
