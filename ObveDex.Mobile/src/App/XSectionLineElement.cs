/*
 * Derives the geometry of one cross-section line segment from two composed points, each given by a
 * height and a centre-line length, and orders and groups such segments. CalcXSectionLineInfo
 * checks both points and returns null when data is missing; otherwise it fills the height
 * difference, horizontal distance, width, slope percentage and slope ratio.
 * CalcXSectionLineElement runs the same arithmetic without the check, and also keeps the target
 * point's slope type, its side and the point itself. CompareByLineNo orders elements by drawing
 * number, then side, then line number, and the side order depends on the job's structure type.
 * XSectType collects shape records and form templates, and exposes the IDs of the first entry in
 * each and a combined template name.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    // 横断面線要素情報
    public class XSectionLineInfo
    {
        public XSectionLineInfo()
        {
            // Every property starts at the DataEmpty sentinel, so a fresh instance reads as having
            // no calculated values.
            Clear();
        }

        // 横断面線要素情報の計算に必要なデータ
        // 長さ
        public Distance Length { get; set; }
        // 高さ
        public Distance Height { get; set; }
        // 線幅
        public Distance LineWidth { get; set; }

        // 以下は内部で計算する。

        // 法勾配
        public double Slope { get; set; }

        // 法長
        public double SlopeRatio { get; set; }

        // 横断面線要素情報を計算する関数
        // １番目が縦断面線の要素なので、２番目を渡す。
        public static XSectionLineInfo CalcXSectionLineInfo(ComposedPoint composedPointBase, ComposedPoint composedPoint)
        {

            // 入力チェック
            if (!InputErrorCheck(composedPointBase, composedPoint))
            {
                // Null means a point is null or lacks its height or centre-line length, so callers
                // must test for it before reading any value.
                return null;
            }

            //--------------
            // 横断面線要素計算
            //--------------
            XSectionLineInfo xsectionLineInfo = new XSectionLineInfo();

            Distance H1 = composedPointBase.Height;
            Distance L1 = composedPointBase.CLLength;
            Distance H2 = composedPoint.Height;
            Distance L2 = composedPoint.CLLength;

            // Coordinate receives the height first and the centre-line length second.
            Coordinate pointBase = new Coordinate(H1, L1);
            Coordinate point = new Coordinate(H2, L2);

            // 水平距離を算出します。
            Distance distance = pointBase.CalcHorizontalDistance(point);

            // 配筋基礎占位面幅
            double LineWidth = System.Math.Abs(L2 - L1);
            // 配筋基礎占位面高さ
            double LineHeight = H2 - H1;
            // 法勾配
            double slope = (LineHeight / LineWidth) * 100.0;
            // Slope above is the rise over the absolute run, times 100, so only the height
            // difference gives it a sign. Equal lengths make this double division give infinity,
            // or NaN when the heights are also equal. Example: a base at length 2.0, height 1.0
            // and a point at length 5.0, height 2.5 give width 3.0, rise 1.5 and slope 50.0.
            double slopeRatio;
            // The slope ratio is the horizontal run per unit of absolute rise. Left negates the
            // length difference, Right uses it unchanged, and any other side compares absolute
            // lengths. For the example above on the right, 3.0 / 1.5 = 2.0; mirrored on the left
            // at lengths -2.0 and -5.0, the negation also gives 2.0.
            switch (composedPoint.LocationType)
            {
                case LocationType.Left:
                    slopeRatio = -1.0 * (L2 - L1) / System.Math.Abs(LineHeight);
                    break;
                case LocationType.Right:
                    slopeRatio = (L2 - L1) / System.Math.Abs(LineHeight);
                    break;
                default:
                    slopeRatio = (System.Math.Abs(L2) - System.Math.Abs(L1)) / System.Math.Abs(LineHeight);
                    break;
            }
            xsectionLineInfo.Height = LineHeight;
            xsectionLineInfo.Length = distance;
            // The stored width keeps the sign of the length difference and is negated for Left, as
            // the ratio is. On the left, -5.0 - (-2.0) = -3.0 is stored as 3.0.
            xsectionLineInfo.LineWidth = L2 - L1;
            if (composedPoint.LocationType == LocationType.Left)
            {
                xsectionLineInfo.LineWidth *= -1.0;
            }
            xsectionLineInfo.Slope = slope;
            xsectionLineInfo.SlopeRatio = slopeRatio;

            return xsectionLineInfo;
        }

        #region ■　メンバー関数

        // 入力値チェック
        static private bool InputErrorCheck(ComposedPoint composedPointBase, ComposedPoint composedPoint)
        {
            // A null point, or a height or length equal to the DataEmpty sentinel, fails the
            // check, so the arithmetic only runs on points with both values set.
            if ((composedPointBase == null) || (composedPoint == null))
            {
                return false;
            }
            if (composedPointBase.CLLength == Distance.DataEmpty || composedPointBase.Height == Distance.DataEmpty)
            {
                return false;
            }
            if (composedPoint.CLLength == Distance.DataEmpty || composedPoint.Height == Distance.DataEmpty)
            {
                return false;
            }

            return true;
        }

        // 内容をクリアする。
        public void Clear()
        {
            // These are the same sentinel values that InputErrorCheck treats as missing. Slope and
            // SlopeRatio are doubles and receive the sentinel through conversion from Distance.
            this.Height = Distance.DataEmpty;
            this.Length = Distance.DataEmpty;
            this.LineWidth = Distance.DataEmpty;
            this.Slope = Distance.DataEmpty;
            this.SlopeRatio = Distance.DataEmpty;
        }

        #endregion
    }

    // 横断面線要素
    public class XSectionLineElement : XSectionLineInfo
    {
        // 横断面線要素情報の計算に必要なデータ

        // 以下は内部で計算する。

        // 勾配タイプ
        public SlopeType SlopeType { get; set; }

        // 左右
        public LocationType LocationType { get; set; }

        // 計算のベースのポイントデータ
        public ComposedPoint ComposedPoint { get; set; }

        // 横断線番号文字列
        public string LineNoString { get; set; }

        // 横断線番号
        public int LineNo { get; set; }

        // 横断面図番号
        public int BuildFormNo { get; set; }

        // 横断面線要素を計算する関数
        public static XSectionLineElement CalcXSectionLineElement(ComposedPoint composedPointBase, ComposedPoint composedPoint)
        {
            // 横断面線要素計算
            XSectionLineElement xsectionLineElement = new XSectionLineElement();

            // This repeats the CalcXSectionLineInfo arithmetic without its input check, so both
            // points must be non-null and have their height and length set. The two copies of the
            // formulas must be kept in step.
            Distance H1 = composedPointBase.Height;
            Distance L1 = composedPointBase.CLLength;
            Distance H2 = composedPoint.Height;
            Distance L2 = composedPoint.CLLength;

            Coordinate pointBase = new Coordinate(H1, L1);
            Coordinate point = new Coordinate(H2, L2);

            // 水平距離を算出します。
            Distance distance = pointBase.CalcHorizontalDistance(point);

            // 配筋基礎占位面幅
            double LineWidth = System.Math.Abs(L2 - L1);
            // 配筋基礎占位面高さ
            double LineHeight = H2 - H1;
            // 法勾配
            double slope = (LineHeight / LineWidth) * 100.0;
            double slopeRatio;
            switch (composedPoint.LocationType)
            {
                case LocationType.Left:
                    slopeRatio = -1.0 * (L2 - L1) / System.Math.Abs(LineHeight);
                    break;
                case LocationType.Right:
                    slopeRatio = (L2 - L1) / System.Math.Abs(LineHeight);
                    break;
                default:
                    slopeRatio = (System.Math.Abs(L2) - System.Math.Abs(L1)) / System.Math.Abs(LineHeight);
                    break;
            }
            xsectionLineElement.Height = LineHeight;
            xsectionLineElement.Length = distance;
            xsectionLineElement.LineWidth = L2 - L1;
            if (composedPoint.LocationType == LocationType.Left)
            {
                xsectionLineElement.LineWidth *= -1.0;
            }
            xsectionLineElement.Slope = slope;
            xsectionLineElement.SlopeRatio = slopeRatio;

            // Side and slope type come from the target point, not the base. LineNo, LineNoString
            // and BuildFormNo stay at their defaults for the caller to fill.
            xsectionLineElement.SlopeType = composedPoint.SlopeType;
            xsectionLineElement.LocationType = composedPoint.LocationType;
            xsectionLineElement.ComposedPoint = composedPoint;

            return xsectionLineElement;
        }

        // 横断面線番号によりリストをソートする関数
        public static int CompareByLineNo(XSectionLineElement lhs, XSectionLineElement rhs, DataCenter instance)
        {
            // Nulls sort before any element and compare equal to each other. The third DataCenter
            // parameter means the method cannot be passed directly as a Comparison, so a lambda
            // must supply it.
            if (lhs == null)
            {
                if (rhs != null)
                {
                    return -1;
                }
                return 0;
            }
            else
            {
                if (rhs == null)
                {
                    return 1;
                }
            }

            // The drawing number decides first, in ascending order.
            if (lhs.BuildFormNo < rhs.BuildFormNo)
            {
                return -1;
            }
            if (lhs.BuildFormNo > rhs.BuildFormNo)
            {
                return 1;
            }

            int result = 0;
            // River and PaviorRiver jobs put the side with the larger LocationType value first,
            // raise LineNo along Left and lower it on other sides; other structure types reverse
            // both. Example with equal BuildFormNo, both sides Left, LineNo 3 and 5: a river job
            // gives 3 - 5 = -2, so 3 comes first; any other job gives 5 - 3 = 2, so 5 comes first.
            if ((instance.JobInfo.StructureType == StructureType.River) || (instance.JobInfo.StructureType == StructureType.PaviorRiver))
            {
                // The side is read from ComposedPoint, not from the element's own LocationType, so
                // every element compared needs ComposedPoint set.
                result = (int)rhs.ComposedPoint.LocationType - (int)lhs.ComposedPoint.LocationType;
                if (result == 0)
                {
                    if (lhs.ComposedPoint.LocationType == LocationType.Left)
                    {
                        result = lhs.LineNo - rhs.LineNo;
                    }
                    else
                    {
                        result = rhs.LineNo - lhs.LineNo;
                    }
                }
            }
            else
            {
                result = (int)lhs.ComposedPoint.LocationType - (int)rhs.ComposedPoint.LocationType;
                if (result == 0)
                {
                    if (lhs.ComposedPoint.LocationType == LocationType.Left)
                    {
                        result = rhs.LineNo - lhs.LineNo;
                    }
                    else
                    {
                        result = lhs.LineNo - rhs.LineNo;
                    }
                }
            }
            return result;
        }
    }

    // 横断形状種別情報
    public class XSectType
    {
        /// <summary>
        /// Every constructor creates both lists, and the properties return them by reference, so
        /// callers fill them directly.
        /// </summary>
        private List<DbXSectType>       xsectTypeField;
        private string                  nameField       = string.Empty;
        private List<DbBuildFormTemplate> templateField;

        public XSectType()
        {
            xsectTypeField = new List<DbXSectType>();
            templateField = new List<DbBuildFormTemplate>();
        }

        // 従来方式で使っているのは下記コンストラクタ
        internal XSectType(DbBuildFormTemplate template)
        {
            // This starts with one template and no shape records, so XSectionsID stays 0 until
            // records are added.
            xsectTypeField = new List<DbXSectType>();
            templateField = new List<DbBuildFormTemplate>();
            templateField.Add(template);
        }

        // 横断形状一覧 
        public List<DbXSectType> DbXSectTypeList { get { return xsectTypeField; } }
        // 帳票テンプレート一覧
        public List<DbBuildFormTemplate> DbTemplateList { get { return templateField; } }

        // 帳票テンプレートＩＤ
        public int TemplateID { get { return (templateField.Count <= 0) ? 0 : templateField[0].TemplateID; } }

        // 横断形状ＩＤ
        public int XSectionsID { get { return (xsectTypeField.Count <= 0) ? 0 : xsectTypeField[0].XSectionsID; } }

        // 横断形状名
        public string Name
        {
            // The name is built lazily from the distinct template names, joined with "/" in list
            // order and cached in nameField; templates A, B, A give "A/B". While the result is
            // empty, each call scans again. Once it is non-empty, it is returned unchanged even if
            // the template list changes.
            get
            {
                if (nameField == string.Empty)
                {
                    List<DbBuildFormTemplate> namelist = new List<DbBuildFormTemplate>();
                    foreach(var template  in templateField)
                    {
                        // namelist holds one template per name already written, so a repeated name
                        // is skipped.
                        DbBuildFormTemplate tmp = namelist.Find(temp => temp.Name == template.Name);
                        if (tmp == null)
                        {
                            if (nameField.Length > 0)
                            {
                                nameField += "/";
                            }
                            nameField += template.Name;
                            namelist.Add(template);
                        }
                    }
                    return (nameField.Length <= 0) ? string.Empty : nameField;
                }
                else
                {
                    return nameField;
                }
            }
        }

        // 内容を破棄する
        public void Clear()
        {
            // Both lists are emptied in place, so references taken earlier from DbXSectTypeList
            // and DbTemplateList also see them empty.
            if (xsectTypeField != null)
            {
                xsectTypeField.Clear();
            }
            if (templateField != null)
            {
                templateField.Clear();
            }
        }
    }
}
