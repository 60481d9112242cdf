/*
 * Static helpers that read typed values from the attributes of an XmlNode. Each getter falls back
 * to a default when the node is null, the node has no attribute collection, the attribute name is
 * empty or the attribute is absent. Otherwise it converts the attribute text. Most typed readers
 * call GetAttrString and then either parse the text (int, Distance, DateTime) or match it against
 * fixed literals to give an enum value. Unmatched text usually yields the value -1 cast to the
 * enum, though some readers return Unknown, None or null instead. Literal matching is exact and
 * case-sensitive. The parsing readers do not catch errors, so malformed text is not replaced by
 * the default.
 */
using System;
using System.Xml;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// XMLヘルパークラス
    /// </summary>
    class XmlReadHelper
    {
        /// <summary>
        /// booleanを取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>真偽値</returns>
        public static bool GetAttrBool(XmlNode xmlNode, string input)
        {
            // A missing attribute therefore reads as false.
            return XmlReadHelper.GetAttrBool(xmlNode, input, false);
        }

        /// <summary>
        /// booleanを取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <param name="defaultValue">デフォルト値</param>
        /// <returns>真偽値</returns>
        public static bool GetAttrBool(XmlNode xmlNode, string input, bool defaultValue)
        {
            // The cast to bool? makes this call pick the nullable overload. Without the cast,
            // overload resolution would choose this same method and it would recurse until the
            // stack overflows.
            bool? ret = XmlReadHelper.GetAttrBool(xmlNode, input, (bool?)defaultValue);
            if(ret == null)
            {
                return defaultValue;
            }
            return (bool)ret;
        }

        /// <summary>
        /// booleanを取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <param name="defaultValue">デフォルト値</param>
        /// <returns>真偽値</returns>
        public static bool? GetAttrBool(XmlNode xmlNode, string input, bool? defaultValue)
        {
            if(xmlNode != null && xmlNode.Attributes != null && !string.IsNullOrEmpty(input))
            {
                XmlAttribute xn = xmlNode.Attributes[input];
                if(xn != null)
                {
                    // Only the exact text "true" gives true. "True", "1" or " true" give false,
                    // and an attribute that is present never falls back to the default, whatever
                    // its value.
                    return (xn.Value == "true");
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// stringを取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>文字列</returns>
        public static string GetAttrString(XmlNode xmlNode, string input)
        {
            // A missing attribute yields null.
            return XmlReadHelper.GetAttrString(xmlNode, input, (string)null);
        }

        /// <summary>
        /// stringを取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <param name="defaultValue">デフォルト値</param>
        /// <returns>文字列</returns>
        public static string GetAttrString(XmlNode xmlNode, string input, string defaultValue)
        {
            // An attribute that exists with an empty value returns "", not the default. The typed
            // readers below test with IsNullOrEmpty, so for them empty and missing behave the
            // same.
            if(xmlNode != null && xmlNode.Attributes != null && !String.IsNullOrEmpty(input))
            {
                XmlAttribute xn = xmlNode.Attributes[input];
                if(xn != null)
                {
                    return xn.Value;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// intを取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>数値</returns>
        public static int GetAttrInt(XmlNode xmlNode, string input)
        {
            // The default 0 is non-null, so .Value cannot fail on the fallback path. A missing or
            // empty attribute gives 0.
            return XmlReadHelper.GetAttrInt(xmlNode, input, (int?)0).Value;
        }

        /// <summary>
        /// intを取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <param name="defaultValue">デフォルト値</param>
        /// <returns>数値</returns>
        public static int? GetAttrInt(XmlNode xmlNode, string input, int? defaultValue)
        {
            // Both a missing and an empty attribute reach the defaultValue branch, because
            // GetAttrString returns null for missing and the check also catches "".
            string temp = XmlReadHelper.GetAttrString(xmlNode, input);
            if(String.IsNullOrEmpty(temp))
            {
                return defaultValue;
            }
            // int.Parse uses the current culture and throws on bad text. For example, "12" gives
            // 12, while "12.5" or a value beyond int range raises an exception instead of
            // returning defaultValue.
            return int.Parse(temp);
        }

        /// <summary>
        /// Distanceを取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>距離</returns>
        public static Distance GetAttrDistance(XmlNode xmlNode, string input)
        {
            // Distance.DataEmpty marks an absent value, so callers can tell a missing attribute
            // apart from a real distance.
            return XmlReadHelper.GetAttrDistance(xmlNode, input,Distance.DataEmpty);
        }

        /// <summary>
        /// Distanceを取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <param name="defaultValue">デフォルト値</param>
        /// <returns>距離</returns>
        public static Distance GetAttrDistance(XmlNode xmlNode, string input, Distance defaultValue)
        {
            string temp = XmlReadHelper.GetAttrString(xmlNode, input);
            if(String.IsNullOrEmpty(temp))
            {
                return defaultValue;
            }
            // There is no try/catch here: any text that Distance.Parse cannot handle propagates to
            // the caller rather than becoming defaultValue.
            return Distance.Parse(temp);
        }

        /// <summary>
        /// Angleを取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <param name="defaultValue">デフォルト値</param>
        /// <returns>角度</returns>
        public static Angle? GetAttrAngle(XmlNode xmlNode, string input, Angle? defaultValue = null)
        {
            // Unlike the other typed readers, this one reads the attribute directly. An attribute
            // that is present but empty is therefore handed to Angle.Parse instead of returning
            // defaultValue. The text is always interpreted in DMS units.
            if(xmlNode != null && xmlNode.Attributes != null && !String.IsNullOrEmpty(input))
            {
                XmlAttribute xn = xmlNode.Attributes[input];
                if(xn != null)
                {
                    return Angle.Parse(xn.Value, AngleUnit.DMS);
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Coordinateを取得 欠損値扱い
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <returns>座標</returns>
        public static Coordinate GetAttrCoordinate(XmlNode xmlNode)
        {
            // Each of the attributes "x", "y" and "E" falls back to Distance.DataEmpty on its own,
            // so a coordinate can be partly filled, e.g. x and y read but E empty when the node
            // lacks "E".
            if(xmlNode != null)
            {
                Distance posX  = GetAttrDistance(xmlNode, "x");
                Distance posY  = GetAttrDistance(xmlNode, "y");
                Distance posZ  = GetAttrDistance(xmlNode, "E");
                return new Coordinate((double)posX, (double)posY, (double)posZ);
            }
            // A null node gives a coordinate whose three components are all the empty marker.
            return new Coordinate((double)Distance.DataEmpty, (double)Distance.DataEmpty, (double)Distance.DataEmpty);
        }

        /// <summary>
        /// 線形位置種別を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>線形位置種別</returns>
        public static LocationType GetAttrLocationType(XmlNode xmlNode, string input)
        {
            // Missing, empty and unrecognised text all give LocationType.Unknown rather than -1.
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    case "Center":
                        return LocationType.Center;
                    case "Left":
                        return LocationType.Left;
                    case "Right":
                        return LocationType.Right;
                    default:
                        return LocationType.Unknown;
                }
            }
            return LocationType.Unknown;
        }
        /// <summary>
        /// 構成要素種別を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>構成要素種別</returns>
        public static ComponentType GetAttrComponentType(XmlNode xmlNode, string input)
        {
            // The switch has no default branch, so unmatched text falls through to the -1 result.
            // The plain "Roadbed", "Slope" and "Berm" are separate values from their (Fill) and
            // (Cut) forms. Matching is exact, so "roadbed(fill)" or "Roadbed (Fill)" gives -1.
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    case "Roadbed(Fill)":
                        return ComponentType.RoadbedFill;
                    case "Roadbed(Cut)":
                        return ComponentType.RoadbedCut;
                    case "Slope(Fill)":
                        return ComponentType.SlopeFill;
                    case "Slope(Cut)":
                        return ComponentType.SlopeCut;
                    case "Berm(Fill)":
                        return ComponentType.BermFill;
                    case "Berm(Cut)":
                        return ComponentType.BermCut;
                    case "Other":
                        return ComponentType.Other;
                    case "Roadbed":
                        return ComponentType.Roadbed;
                    case "Slope":
                        return ComponentType.Slope;
                    case "Berm":
                        return ComponentType.Berm;
                }
            }
            // The cast yields -1 whether or not the enum names that value, so callers must treat
            // -1 as unrecognised or missing text.
            return (ComponentType)(-1);
        }

        /// <summary>
        /// 法面情報種別を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>法面情報種別</returns>
        public static SlopeType GetAttrSlopeType(XmlNode xmlNode, string input)
        {
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    // The XML labels are shorter than the enum names: "Percent" maps to
                    // PercentWidth and "Rate" maps to RateHeight.
                    case "Percent":
                        return SlopeType.PercentWidth;
                    case "Rate":
                        return SlopeType.RateHeight;
                    case "WidthHeight":
                        return SlopeType.WidthHeight;
                    default:
                        return (SlopeType)(-1);
                }
            }
            return (SlopeType)(-1);
        }

        /// <summary>
        /// 平面線形要素法を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>平面線形要素法</returns>
        public static HorizontalMethod GetAttrHorizontalMethod(XmlNode xmlNode, string input)
        {
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    // Both the spelling with a space and the one without map to IPCoord. Any other
                    // text, including a different spacing, gives -1.
                    case "IP 法":
                    case "IP法":
                        return HorizontalMethod.IPCoord;
                    case "要素法":
                        return HorizontalMethod.Element;
                    default:
                        return (HorizontalMethod)(-1);
                }
            }
            return (HorizontalMethod)(-1);
        }

        /// <summary>
        /// 縦断線形PVI点種類を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>縦断線形PVI点種類</returns>
        public static VerticalPviType GetAttrVerticalPviType(XmlNode xmlNode, string input)
        {
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    // The Japanese start, intermediate and end labels map to the three PVI kinds.
                    // Anything else, and a missing attribute, give -1.
                    case "始点":
                        return VerticalPviType.StartPoint;
                    case "中間点":
                        return VerticalPviType.IntermediatePoint;
                    case "終点":
                        return VerticalPviType.EndPoint;
                    default:
                        return (VerticalPviType)(-1);
                }
            }
            return (VerticalPviType)(-1);
        }

        /// <summary>
        /// DateTimeを取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>日時</returns>
        public static DateTime GetAttrDateTime(XmlNode xmlNode, string input)
        {
            // The fallback DateTime.Today is returned as is, so a missing attribute yields the
            // local date at midnight, not converted to UTC, while parsed values are converted.
            return XmlReadHelper.GetAttrDateTime(xmlNode, input, (DateTime?)DateTime.Today).Value;
        }

        /// <summary>
        /// DateTimeを取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <param name="defaultValue">デフォルト値</param>
        /// <returns>日時</returns>
        public static DateTime? GetAttrDateTime(XmlNode xmlNode, string input, DateTime? defaultValue)
        {
            string temp = XmlReadHelper.GetAttrString(xmlNode, input);
            if(String.IsNullOrEmpty(temp))
            {
                return defaultValue;
            }
            // DateTime.Parse uses the current culture and throws on unparseable text.
            // ToUniversalTime treats text without an offset as local time, so "09:00" read on a
            // machine at UTC+9 becomes 00:00 UTC. Text with an explicit offset is shifted by that
            // offset instead.
            return DateTime.Parse(temp).ToUniversalTime();
        }

        /// <summary>
        /// 機械種類を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>機械種類</returns>
        public static EquipmentType GetAttrEquipmentType(XmlNode xmlNode, string input)
        {
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    // Only these three labels are recognised. With no default branch, any other
                    // text, such as "1級TS", falls through to -1.
                    case "2級TS":
                        return EquipmentType.Class2;
                    case "3級TS":
                        return EquipmentType.Class3;
                    case "RTK-GNSS":
                        return EquipmentType.RTK_GNSS;
                }
            }
            return (EquipmentType)(-1);
        }

        /// <summary>
        /// 設置方式を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>設置方式</returns>
        public static SetupWay GetAttrSetupWay(XmlNode xmlNode, string input)
        {
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    // The four Japanese labels map to the known-point, resection, localized and
                    // unlocalized setups. Any other text gives -1.
                    case "既知点設置":
                        return SetupWay.Known;
                    case "後方交会法":
                        return SetupWay.Resection;
                    case "ローカライゼーションあり":
                        return SetupWay.Localized;
                    case "ローカライゼーションなし":
                        return SetupWay.Unlocalized;
                }
            }
            return (SetupWay)(-1);
        }

        /// <summary>
        /// 基準点種類を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>基準点種類</returns>
        public static RefType GetAttrRefType(XmlNode xmlNode, string input)
        {
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    // Matching is case-sensitive, so "2d" or "bm" give -1.
                    case "2D":
                        return RefType.Ref_2D;
                    case "BM":
                        return RefType.Ref_BM;
                    case "3D":
                        return RefType.Ref_3D;
                }
            }
            return (RefType)(-1);
        }

        /// <summary>
        /// 目標物種類を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>目標物種類</returns>
        public static int? GetAttrTargetTypeNo(XmlNode xmlNode, string input)
        {
            // This reader returns a numeric code rather than an enum: "Prism" gives 0 and
            // "NonPrism" gives 1. Missing or unknown text gives null, so callers can tell "not
            // given" apart from code 0.
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    case "Prism":
                        return 0;
                    case "NonPrism":
                        return 1;
                }
            }
            return null;
        }

        /// <summary>
        /// 帳票作成工種を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>帳票作成工種</returns>
        public static FormCtrlWorkType GetAttrFormCtrlWorkType(XmlNode xmlNode, string input)
        {
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    // Only the cut and fill work types are recognised. Everything else gives -1.
                    case "RE_CutWork":
                        return FormCtrlWorkType.RE_CutWork;
                    case "RE_FillWork":
                        return FormCtrlWorkType.RE_FillWork;
                }
            }
            return (FormCtrlWorkType)(-1);
        }

        /// <summary>
        /// 帳票作成項目種別を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>帳票作成項目種別</returns>
        public static FormCtrlItemType GetAttrFormCtrlItemType(XmlNode xmlNode, string input)
        {
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    // There are eight recognised item labels, each matching its enum name exactly.
                    // Other text gives -1.
                    case "SlopeLength":
                        return FormCtrlItemType.SlopeLength;
                    case "Width":
                        return FormCtrlItemType.Width;
                    case "Height":
                        return FormCtrlItemType.Height;
                    case "Length":
                        return FormCtrlItemType.Length;
                    case "Thickness":
                        return FormCtrlItemType.Thickness;
                    case "Depth":
                        return FormCtrlItemType.Depth;
                    case "XSectArea":
                        return FormCtrlItemType.XSectArea;
                    case "Area":
                        return FormCtrlItemType.Area;
                }
            }
            return (FormCtrlItemType)(-1);
        }

        /// <summary>
        /// 帳票作成点種別を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>帳票作成点種別</returns>
        public static FormCtrlPntType GetAttrFormCtrlPntType(XmlNode xmlNode, string input)
        {
            // Unlike most readers here, missing, empty and unknown text all give
            // FormCtrlPntType.None rather than -1. The paired labels are two words separated by
            // one space, so "ShoulderToe" without the space gives None.
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    case "Shoulder Toe":
                        return FormCtrlPntType.ShoulderToe;
                    case "Toe Shoulder":
                        return FormCtrlPntType.ToeShoulder;
                    case "Inner Outer":
                        return FormCtrlPntType.InnerOuter;
                    case "Left Right":
                        return FormCtrlPntType.LeftRight;
                    case "TargetPnt":
                        return FormCtrlPntType.TargetPnt;
                    case "Upper Lower":
                        return FormCtrlPntType.UpperLower;
                    case "Lower Upper":
                        return FormCtrlPntType.LowerUpper;
                    case "":
                        return FormCtrlPntType.None;
                }
            }
            return FormCtrlPntType.None;
        }

        /// <summary>
        /// 測点種類を取得
        /// </summary>
        /// <param name="xmlNode">XMLノード</param>
        /// <param name="input">XML属性名</param>
        /// <returns>測点種類</returns>
        public static StationType GetAttrStationType(XmlNode xmlNode, string input)
        {
            // "NO", "SP" and "STA" must be uppercase. The Japanese distance-marker label maps to
            // Cumulative, and any other text gives -1.
            string temp = GetAttrString(xmlNode, input);
            if(!String.IsNullOrEmpty(temp))
            {
                switch(temp)
                {
                    case "NO":
                        return StationType.NO;
                    case "SP":
                        return StationType.SP;
                    case "STA":
                        return StationType.STA;
                    case "距離標":
                        return StationType.Cumulative;
                }
            }
            return (StationType)(-1);
        }
    }
}
