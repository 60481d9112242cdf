/*
 * Drives SIMA road import and export and writes the SIMA records. The base state casts the generic
 * State calls to typed methods on SIMARoadContext. On import, the start state skips lines until a
 * B01 or F03 record and hands that same line to the element or attribute state. On export, it
 * walks context.RoadList once, writing for each road Z00, F00, F03 where it applies and the
 * section records, closing each road with F99 and the file with G99. SIMAExportTool formats each
 * record as comma-separated text and appends it to the list it is given, and most of its writers
 * return false and write nothing when a needed input is missing.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// Base for the SIMA road states; subclasses implement only the typed methods that take
    /// SIMARoadContext.
    /// </summary>
    public abstract class SIMARoadBaseState : State
    {
        // SIMA record kinds and the group names of the patterns that read them
        protected const string KIND_A00 = "A00";
        protected const string KIND_A01 = "A01";
        protected const string KIND_A99 = "A99";
        protected const string KIND_B01 = "B01";
        protected const string KIND_B03 = "B03";
        protected const string KIND_B04 = "B04";
        protected const string KIND_C00 = "C00";
        protected const string KIND_C01 = "C01";
        protected const string KIND_C02 = "C02";
        protected const string KIND_C04 = "C04";
        protected const string KIND_C99 = "C99";
        protected const string KIND_F00 = "F00";
        protected const string KIND_F99 = "F99";
        /// <summary>
        /// The KEY_ values equal capture group names used in the record patterns, such as kind, no,
        /// name and add.
        /// </summary>
        protected const string KEY_KIND = "kind";
        protected const string KEY_NO = "no";
        protected const string KEY_NAME = "name";
        protected const string KEY_ADD = "add";
        protected const string KEY_OFFSET = "offset";
        protected const string KEY_RADIUS = "radius";
        protected const string KEY_GROUP_NO = "groupNo";
        protected const string KEY_ROAD_NAME = "roadName";
        protected const string KEY_ROAD_TYPE = "roadType";

        // The SIMA road states run on the SIMARoadContext that SIMARoadContext hands them.
        public override State ImportExecute(Context context, DataExchangeParam param, string strLine)
        {
            // The cast throws InvalidCastException if another Context type is passed, so these
            // states work only under a SIMARoadContext.
            return ImportExecute((SIMARoadContext)context, param, strLine);
        }

        public override State ExportExecute(Context context, DataExchangeParam param, out List<string> stringList)
        {
            return ExportExecute((SIMARoadContext)context, param, out stringList);
        }

        /// <summary>
        /// Implementations return the state that handles the next input line; returning this keeps
        /// the current state.
        /// </summary>
        public abstract SIMARoadBaseState ImportExecute(SIMARoadContext context,
            DataExchangeParam param, String strLine);

        /// <summary>
        /// Implementations put their lines in stringList and return the next export state; the
        /// start state writes everything and returns null.
        /// </summary>
        public abstract SIMARoadBaseState ExportExecute(SIMARoadContext context,
            DataExchangeParam param, out List<string> stringList);
    }

    /// <summary>
    /// First state of a SIMA road transfer: on import it waits for the first B01 or F03 record; on
    /// export it produces the whole file in one call.
    /// </summary>
    internal class SIMARoadRoadStartState : SIMARoadBaseState
    {
        public SIMARoadRoadStartState()
        {
            Type = StateType.SIMA_ROAD_ROAD_START;
        }

        public override SIMARoadBaseState ImportExecute(SIMARoadContext context,
            DataExchangeParam param, String strLine)
        {
            //入力ファイルの値を取得
            //B01(道路要素データ)
            //F03(移行設定データ)
            string pattern = @"^(?:\s*(?<kind>B01)\s*,\s*(?<no>[0-9]{1,5})\s*,(?<name>[^,]*))|^(?:\s*(?<kind>F03)\s*,(?<add>[^,]+),(?<station>[^,]*),(?<middle>[^,]*))";
            // A B01 line captures a point number of one to five digits and a name. An F03 line
            // captures an added distance, which must be non-empty, and station and middle pitches,
            // which may be empty. Lines matching neither leave the state unchanged.
            Match m = Regex.Match(strLine, pattern);
            if (m.Success)
            {
                String kind = GetString(m, "kind");
                // A B01 line is not consumed here; it goes straight to a new
                // SIMARoadRoadElemState, whose returned state becomes the current one.
                if (kind == "B01")
                {
                    //次に状態だけ変化させて，現在入力文字列を再度処理する
                    return new SIMARoadRoadElemState().ImportExecute(context, param, strLine);
                }
                else if (kind == "F03")
                {
                    String add = GetString(m, "add");
                    String station = GetString(m, "station");
                    String middle = GetString(m, "middle");
                    // Empty pitches fall back to defaults of 20.0 for station pitch and 0.0 for
                    // middle pitch; for example "F03,0.0,,", sets a 0.0 start distance, a 20.0
                    // station pitch and a 0.0 middle pitch.
                    if(station == String.Empty)
                    {
                        station = "20.0";
                    }
                    if(middle == String.Empty)
                    {
                        middle = "0.0";
                    }
                    // The three values go to the context as doubles; the same line is then handled
                    // by a new SIMARoadRoadAttributeState, whose result becomes the next state.
                    context.SetRoadAttribute((double)StringToDistance(add), (double)StringToDistance(station), (double)StringToDistance(middle));
                    return new SIMARoadRoadAttributeState().ImportExecute(context, param, strLine);
                }
            }

            // Any other line, such as header records, leaves this state waiting.
            return this;
        }

        public override SIMARoadBaseState ExportExecute(SIMARoadContext context,
            DataExchangeParam param, out List<string> stringList)
        {
            // The group number written in F00 is the road's 1-based position in RoadList, not
            // elem.GroupNo; the third road, for instance, writes "F00,3,...".
            stringList = new List<string>();
            int cnt = 1;
            foreach (SIMARoadData elem in context.RoadList)
            {
                //道路名の出力
                SIMAExportTool.Z00(GetRoadName(elem), ref stringList);
                //道路要素連結データ
                SIMAExportTool.F00(elem, cnt, ref stringList);
                //移行設定データ
                SIMAExportTool.F03(elem, ref stringList);

                //各道路区間の出力
                for (int i = 0; i < elem.SectionList.Count; i++)
                {
                    SIMAElementSection section = elem.SectionList.Find(i);
                    if (section != null)
                    {
                        //始点情報出力
                        if (i == 0)
                        {
                            // Only the first section writes its index-0 point. Both section
                            // writers start from index 1, so later sections never write their
                            // first point.
                            SIMAElementPoint topPoint = section.ElementPntList.Find(0);
                            LineMain(elem, topPoint, ref stringList);
                        }
                        //座標配列の出力
                        switch (section.Type)
                        {
                            case SIMAElementSection.SectionType.Line:
                                Line(elem, section, ref stringList);
                                break;
                            case SIMAElementSection.SectionType.clothoid:
                                // Arcs and clothoids share one writer, which chooses C01 or C02
                                // from section.Type.
                                RadiusClothoidMain(elem, section, ref stringList);
                                break;
                            case SIMAElementSection.SectionType.radius:
                                RadiusClothoidMain(elem, section, ref stringList);
                                break;
                        }
                    }
                }

                //道路要素終了　
                SIMAExportTool.F99(ref stringList);
                cnt++;
            }

            //ファイル終了
            SIMAExportTool.G99(ref stringList);
            // No further export state follows; every line is already in stringList.
            return null;
        }

        private static String GetRoadName(SIMARoadData roadData)
        {
            // Builds the Z00 name as the localized road-type label between slashes, "/label/"; a
            // null road or an unlisted type gives an empty name.
            String name = String.Empty;
            String pattern = "/{0}/";
            if (roadData != null)
            {
                switch (roadData.Type)
                {
                    case SIMARoadData.RoadType.IP_LINE:
                        name = String.Format(pattern, Resources.DataExchangeSIMARoad_IP_LINE);
                        break;
                    case SIMARoadData.RoadType.MAIN_LINE:
                        name = String.Format(pattern, Resources.DataExchangeSIMARoad_MAIN_LINE);
                        break;
                    case SIMARoadData.RoadType.CENTER_LINE:
                        name = String.Format(pattern, Resources.DataExchangeSIMARoad_CENTER_LINE);
                        break;
                    case SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT:
                        name = String.Format(pattern, Resources.DataExchangeSIMARoad_WIDTH_PALING_LINE_LEFT);
                        break;
                    case SIMARoadData.RoadType.WIDTH_PALING_LINE_RIGHT:
                        name = String.Format(pattern, Resources.DataExchangeSIMARoad_WIDTH_PALING_LINE_RIGHT);
                        break;
                }
            }
            return name;
        }

        private static Boolean Line(SIMARoadData roadData, SIMAElementSection section,
            ref List<String> stringList)
        {
            if (roadData != null && section != null && stringList != null)
            {
                // Writes points from index 1 to the end through LineMain, so a two-point line
                // writes only its end point.
                for (int i = 1; i < section.ElementPntList.Count; i++)
                {
                    SIMAElementPoint targetPoint = section.ElementPntList.Find(i);
                    LineMain(roadData, targetPoint, ref stringList);
                }
                return true;
            }
            return false;
        }

        private static Boolean LineMain(SIMARoadData roadData, SIMAElementPoint point,
            ref List<String> stringList)
        {
            if (roadData != null && point != null && stringList != null)
            {
                // Every point gets a B01 record. Center lines add B03 with the cumulative
                // distance, and width paling lines add B04 with the center point, distance and
                // offset. IP and main lines write B01 only.
                SIMAExportTool.B01(point,ref stringList);
                switch (roadData.Type)
                {
                    case SIMARoadData.RoadType.CENTER_LINE:
                        SIMAExportTool.B03(point, ref stringList);
                        break;
                    case SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT:
                    case SIMARoadData.RoadType.WIDTH_PALING_LINE_RIGHT:
                        SIMAExportTool.B04(point, ref stringList);
                        break;
                }
               
                return true;
            }
            return false;
        }

        private static Boolean RadiusClothoidMain(SIMARoadData roadData, SIMAElementSection section,
            ref List<String> stringList)
        {
            if (roadData != null && section != null && stringList != null)
            {
                //(1) C01(半径要素) or C02(クロソイド要素)
                switch (section.Type)
                {
                    case SIMAElementSection.SectionType.radius:
                        SIMAExportTool.C01(section, ref stringList);
                        break;
                    case SIMAElementSection.SectionType.clothoid:
                        SIMAExportTool.C02(section, ref stringList);
                        break;
                }

                //(2) C04(主要交角点データ)
                SIMAExportTool.C04(section, ref stringList);

                //(3) C00(ポリラインデータ)
                if (roadData.Type == SIMARoadData.RoadType.CENTER_LINE)
                {
                    SIMAExportTool.C00(ref stringList);
                }

                //(4) 終点以外のB01(ポリラインデータ)
                for (int i = 1; i < section.ElementPntList.Count - 1; i++)
                {
                    // Interior points are indexes 1 to Count - 2; with five points, indexes 1 to 3
                    // are written here and index 4 below, while index 0 is skipped. For a center
                    // line they sit between C00 and C99, which are written even when there are no
                    // interior points.
                    SIMAElementPoint elementPoint = section.ElementPntList.Find(i);
                    SIMAExportTool.B01(elementPoint, ref stringList);
                    if (roadData.Type == SIMARoadData.RoadType.CENTER_LINE)
                    {
                        SIMAExportTool.B03(elementPoint, ref stringList);
                    }
                }

                //(5) C99(ポリラインデータ終了)
                if (roadData.Type == SIMARoadData.RoadType.CENTER_LINE)
                {
                    SIMAExportTool.C99(ref stringList);
                }

                //(6) 終点のB01(ポリラインデータ)
                SIMAElementPoint tailPoint = section.ElementPntList.Find(section.ElementPntList.Count - 1);
                SIMAExportTool.B01(tailPoint, ref stringList);
                if (roadData.Type == SIMARoadData.RoadType.CENTER_LINE)
                {
                    SIMAExportTool.B03(tailPoint, ref stringList);
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Static writers, one per SIMA record, each passing its line through State.AddCRLF before
    /// appending it to stringList; the ref lists are only added to, never replaced.
    /// </summary>
    internal class SIMAExportTool
    {
        //Z00(道路名称)
        public static Boolean Z00(String input, ref List<String> stringList)
        {
            if (stringList != null)
            {
                // A null name is written as an empty field, giving "Z00,".
                String name = (input == null) ? String.Empty : input;
                String target = String.Format("Z00,{0:s}", name);
                stringList.Add(State.AddCRLF(target));
                return true;
            }
            return false;
        }

        //F00(道路要素連結データ)
        public static Boolean F00(SIMARoadData roadData, int groupNo, ref List<String> stringList)
        {
            if (roadData != null && stringList != null)
            {
                int typeInt = RoadTypeToInt(roadData.Type);
                // The second field is always 1 and the last is the code from RoadTypeToInt; a
                // center-line road named A written with group 2 gives "F00,2,1,A,3".
                String target = String.Format("F00,{0:d},1,{1:s},{2:d}",
                    groupNo, roadData.Name, typeInt);
                stringList.Add(State.AddCRLF(target));
                return true;
            }
            return false;
        }

        private static int RoadTypeToInt(SIMARoadData.RoadType type)
        {
            // Unlisted values keep -1 and are written as such.
            int kind = -1;
            switch (type)
            {
                case SIMARoadData.RoadType.IP_LINE:
                    kind = 1;
                    break;
                case SIMARoadData.RoadType.MAIN_LINE:
                    kind = 2;
                    break;
                case SIMARoadData.RoadType.CENTER_LINE:
                    kind = 3;
                    break;
                case SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT:
                    kind = 4;
                    break;
                case SIMARoadData.RoadType.WIDTH_PALING_LINE_RIGHT:
                    kind = 5;
                    break;
            }
            return kind;
        }

        // WIDTH_PALING_LINE_LEFT/RIGHTはF03無し
        public static Boolean F03(SIMARoadData roadData, ref List<String> stringList)
        {
            // Only main and center lines get F03; other types write nothing and return false. The
            // three distances go to State.ToStringOutput even when they still hold
            // Distance.DataEmpty.
            if (roadData.Type == SIMARoadData.RoadType.MAIN_LINE
                || roadData.Type == SIMARoadData.RoadType.CENTER_LINE)
            {
                String target = String.Format("F03,{0:s},{1:s},{2:s}",
                    State.ToStringOutput(roadData.StartAddDist),
                    State.ToStringOutput(roadData.StationPitch),
                    State.ToStringOutput(roadData.MiddlePitch));
                stringList.Add(State.AddCRLF(target));
                return true;
            }
            return false;
        }

        public static Boolean B01(SIMAElementPoint point, ref List<String> stringList)
        {
            if (point != null && stringList != null)
            {
                // The point number is right-aligned to five characters, so PointNo 12 becomes
                // "B01,   12,name".
                String target = String.Format("B01,{0,5},{1:s}", point.PointNo, point.PointName);
                stringList.Add(State.AddCRLF(target));
                return true;
            }
            return false;
        }

        public static Boolean B03(SIMAElementPoint point, ref List<String> stringList)
        {
            // Nothing is written when the point has no cumulative distance.
            if (point != null && stringList != null && point.AddDist != Distance.DataEmpty)
            {
                String target = String.Format("B03,{0:s}",
                    State.ToStringOutput(point.AddDist));
                stringList.Add(State.AddCRLF(target));
                return true;
            }
            return false;
        }

        public static Boolean B04(SIMAElementPoint point, ref List<String> stringList)
        {
            if (point != null && stringList != null)
            {
                // point.CenterPoint is read directly, so it must be set for width paling points;
                // the offset uses the coordinate formatter rather than the distance formatter.
                String target = String.Format("B04,{0,5},{1:s},{2:s},{3:s}",
                    point.CenterPoint.PointNo, point.CenterPoint.PointName,
                    State.ToStringOutput(point.AddDist), State.ToStringCoordOutput(point.Offset));
                stringList.Add(State.AddCRLF(target));
                return true;
            }
            return false;
        }

        public static Boolean C00(ref List<String> stringList)
        {
            return GetSimaData("C00", ref stringList);
        }

        /// <summary>
        /// Writes the bare record key as a whole line, used for the C00, C99, F99 and G99 markers.
        /// </summary>
        private static Boolean GetSimaData(String key, ref List<String> stringList)
        {
            if (stringList != null)
            {
                stringList.Add(State.AddCRLF(key));
                return true;
            }
            return false;
        }

        public static Boolean C01(SIMAElementSection section, ref List<String> stringList)
        {
            if (section != null && stringList != null)
            {
                String pattern = "C01,{0:d},{1:s}";
                // The flag is 1 for a hairpin IP, or when the section distance exceeds pi times
                // |R|. With R = -10, pi times 10 is about 31.42, so a distance of 40 sets 1 and a
                // distance of 30 leaves 0.
                int isHairpin = (section.IPType == IPType.Hairpin) ? 1 : 0;
                if (isHairpin == 0)
                {
                    double L = Math.PI * Math.Abs(section.Radius);
                    if (L < section.Distance)
                    {
                        isHairpin = 1;
                    }
                }                    
                String target = String.Format(pattern, isHairpin,
                                                State.ToStringOutput(section.Radius));
                stringList.Add(State.AddCRLF(target));
                return true;
            }
            return false;
        }

        public static Boolean C02(SIMAElementSection section, ref List<String> stringList)
        {
            if (section != null && stringList != null)
            {
                // ParamA is cast to Distance so that it shares the distance formatting used for
                // the two radii.
                String target = String.Format("C02,{0:s},{1:s},{2:s}",
                    State.ToStringOutput((Distance)section.ParamA),
                    State.ToStringOutput(section.StartRadius),
                    State.ToStringOutput(section.EndRadius));
                stringList.Add(State.AddCRLF(target));
                return true;
            }
            return false;
        }

        public static Boolean C04(SIMAElementSection section, ref List<String> stringList)
        {
            // Without a RefIP, no C04 is written.
            if (section != null && stringList != null && section.RefIP != null)
            {
                String target = String.Format("C04,{0,5},{1:s}",
                    section.RefIP.PointNo, section.RefIP.PointName);
                stringList.Add(State.AddCRLF(target));
                return true;
            }
            return false;
        }

        public static Boolean C99(ref List<String> stringList)
        {
            return GetSimaData("C99", ref stringList);
        }

        public static Boolean F99(ref List<String> stringList)
        {
            return GetSimaData("F99", ref stringList);
        }

        public static Boolean G99(ref List<String> stringList)
        {
            return GetSimaData("G99", ref stringList);
        }
    }
}
