/*
 * Builds a coordinate entry screen as an ordered list of view objects and holds the checks that
 * run before a point is stored. The constructor fills the list through Initialize, calling the
 * OnInitialize hook first. Derived screens then load a point with InitializeControls or
 * SetCoordinateControls, and they read the entered values back with GetCoordinate. The checks are
 * layered: a required name and at least one axis, then range limits, then rules tied to the
 * selected class (benchmark or control point), then duplicate-name lookups against the DataCenter.
 * Most checks show their own MesBox warning and return false, so callers only need the boolean,
 * while CheckSameNameOverWrite asks the user and reports the answer through AsyncData.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Abstract base for coordinate input screens. The public view properties hold the same
    /// instances that Initialize adds to ViewList, so derived code can work through either one.
    /// </summary>
    public abstract class BaseCoordInputView : Common.BaseView
    {
        #region 各表示物宣言
        /// <summary>
        /// Point name row. The missing-name check runs only while this row is Visible, so a derived
        /// screen that hides it also skips that check.
        /// </summary>
        public Common.ViewString ViewPointName { get; set; }
        /// <summary>
        /// First and second axis rows take their captions and loaded values from
        /// CoordinateResources' first and second accessors. GetCoordinate swaps them back when the
        /// axis label setting is YXZ, so ViewCoordN does not always feed the returned N.
        /// </summary>
        public Common.ViewDistance ViewCoordN { get; set; }
        public Common.ViewDistance ViewCoordE { get; set; }
        /// <summary>
        /// Height row. SetDimention hides it for 2D. InitializeControls copies Z into it directly,
        /// while SetCoordinateControls goes through GetCoordinateThird.
        /// </summary>
        public Common.ViewDistance ViewCoordZ { get; set; }
        /// <summary>
        /// Attribute row. It is always created but joins ViewList only when the import/export
        /// display setting is on, so it is never null even when it is not shown.
        /// </summary>
        public Common.ViewString ViewPointCode { get; set; }
        public Common.ViewString ViewNote { get; set; }
        /// <summary>
        /// Class selector. Its Item drives GetPointType for the class-specific checks. It is
        /// visible only for Muramasa jobs, and OnInitialzeView hides it again for measured or GNSS
        /// points.
        /// </summary>
        public View_Class ViewClass { get; set; }
        #endregion

        #region プロパティ
        /// <summary>
        /// Source for all duplicate-name lookups. When it is null, Initialize hides the class
        /// selector and CheckSameNameNotExist returns false.
        /// </summary>
        protected DataCenter DataCenter { get; set; }
        /// <summary>
        /// Point being edited, read by OnInitialzeView. Nothing in this class assigns it, so while
        /// it stays null that method changes nothing.
        /// </summary>
        protected SurveyCoordinate CoordInput { get; set; }
        #endregion

        #region 定数
        /// <summary> 各線型の最大値 </summary>
        protected static class CoordLimits
        {
            /// <summary> 座標値最大 </summary>
            public const double CoordinateMax = 9999999.99D;
            /// <summary> 座標値最小 </summary>
            public const double CoordinateMin = -9999999.99D;

            /// <summary> 高さ最大 </summary>
            public const double HeightMax = 9999.99D;
            /// <summary> 高さ最小 </summary>
            public const double HeightMin = -999.99D;
        }
        #endregion


        // --- Rev1.50 ここから ---
        /// <summary> 点名重複時に選択された処理 </summary>
        public enum PointNameStatus
        {
            /// <summary> 一意 </summary>
            UniquePointName,
            /// <summary> 重複あり </summary>
            ExsitSamePointName,
            /// <summary> 上書き</summary>
            OverWrite
        }

        /// <summary> 点名重複の非同期判定処理における戻り値データ </summary>
        public class AsyncData
        {
            /// <summary> 
            /// コンストラクタ。
            /// </summary>
            private AsyncData()
            {
            }
            /// <summary> 
            /// コンストラクタ。
            /// </summary>
            /// <param name="coordinate">座標データ。</param>
            public AsyncData(SurveyCoordinate coordinate)
            {
                // Keeps a reference to the caller's own coordinate object, so the CoordID that
                // CheckSameNameOverWrite writes on overwrite is also seen through the reference
                // the caller passed in.
                this.Coordinate = coordinate;
                // The default result assumes a conflict, so a path that never sets Result reads as
                // "name already used" rather than as safe to store.
                this.Result = PointNameStatus.ExsitSamePointName;
            }
            /// <summary> 座標データ </summary>
            public SurveyCoordinate Coordinate { get; set; }

            /// <summary> 点名重複判定結果 </summary>
            public PointNameStatus Result { get; set; }
        }
        // --- Rev1.50 ここまで ---


        #region 各表示物：線型種類可変
        public class View_Class : Common.ViewObject
        {
            /// <summary>
            /// Builds the options in display order, which is not the numeric enum order: the second
            /// option is Class4ControlPoint (4), not Class1ControlPoint (1). Each entry carries the
            /// enum value as its data together with its localized text, so Item can read the value
            /// back without parsing text.
            /// </summary>
            public View_Class()
            {
                this.StackList.Add(GetSelectItemData(Class_Type.None));
                this.StackList.Add(GetSelectItemData(Class_Type.Class4ControlPoint));
                this.StackList.Add(GetSelectItemData(Class_Type.Class3ControlPoint));
                this.StackList.Add(GetSelectItemData(Class_Type.Class2ControlPoint));
                this.StackList.Add(GetSelectItemData(Class_Type.Class1ControlPoint));
                this.StackList.Add(GetSelectItemData(Class_Type.ClassSimplifiedBenchmark));
                this.StackList.Add(GetSelectItemData(Class_Type.Class4BenchMark));
                this.StackList.Add(GetSelectItemData(Class_Type.Class3BenchMark));
                this.StackList.Add(GetSelectItemData(Class_Type.Class2BenchMark));
                this.StackList.Add(GetSelectItemData(Class_Type.Class1BenchMark));
                //=== レベル座標対応 ここから ===
                this.StackList.Add(GetSelectItemData(Class_Type.Grade4Trypod));
                this.StackList.Add(GetSelectItemData(Class_Type.Grade3Trypod));
                this.StackList.Add(GetSelectItemData(Class_Type.Grade2Trypod));
                this.StackList.Add(GetSelectItemData(Class_Type.Grade1Trypod));
                this.StackList.Add(GetSelectItemData(Class_Type.Grade3BenchMark));
                this.StackList.Add(GetSelectItemData(Class_Type.Grade2BenchMark));
                this.StackList.Add(GetSelectItemData(Class_Type.Grade1BenchMark));
                //=== レベル座標対応 ここまで ===
                ViewControlType = Common.ViewControlType.Select;
            }

            /// <summary>
            /// Uses the same text as ToString(Class_Type), so the label on a list entry and the
            /// text written by the Item setter stay identical.
            /// </summary>
            private static Common.SelectItemData GetSelectItemData(Class_Type classType)
            {
                return new Common.SelectItemData(classType, ToString(classType));
            }

            /// <summary>
            /// The getter casts the selected entry's data back to Class_Type, which only works
            /// because every entry was built from a Class_Type by GetSelectItemData. The setter
            /// passes both the value and its localized text to SetData.
            /// </summary>
            public Class_Type Item
            {
                get { return (Class_Type)SelectItemData.Data; }
                set { SetData(value, ToString(value)); }
            }
            /// <summary>
            /// Returns the text of the current selection rather than a type name. CoordinateLog
            /// writes this text into the log.
            /// </summary>
            public override string ToString()
            {
                return SelectItemData.Text;
            }

            /// <summary>
            /// Maps each of the seventeen enum values to its resource string. Any other value, such
            /// as the -1 that ToClassType returns, falls past the switch and yields an empty
            /// string.
            /// </summary>
            public static string ToString(Class_Type classType)
            {
                switch (classType)
                {
                    case Class_Type.None:
                        //=== リソース対応1328(20130625) ここから ===
                        return Properties.Resources.DataOperationCoordinate_ClassNone;
                        //=== リソース対応1328(20130625) ここまで ===

                    case Class_Type.Class1BenchMark:
                        //=== リソース対応1328(20130625) ここから ===
                        return Properties.Resources.DataOperationCoordinate_Class1BenchMark;
                        //=== リソース対応1328(20130625) ここまで ===

                    case Class_Type.Class2BenchMark:
                        //=== リソース対応1328(20130625) ここから ===
                        return Properties.Resources.DataOperationCoordinate_Class2BenchMark;
                        //=== リソース対応1328(20130625) ここまで ===

                    case Class_Type.Class3BenchMark:
                        //=== リソース対応1328(20130625) ここから ===
                        return Properties.Resources.DataOperationCoordinate_Class3BenchMark;
                        //=== リソース対応1328(20130625) ここまで ===

                    case Class_Type.Class4BenchMark:
                        //=== リソース対応1328(20130625) ここから ===
                        return Properties.Resources.DataOperationCoordinate_Class4BenchMark;
                        //=== リソース対応1328(20130625) ここまで ===

                    case Class_Type.Class1ControlPoint:
                        //=== リソース対応1328(20130625) ここから ===
                        return Properties.Resources.DataOperationCoordinate_Class1ControlPoint;
                        //=== リソース対応1328(20130625) ここまで ===

                    case Class_Type.Class2ControlPoint:
                        //=== リソース対応1328(20130625) ここから ===
                        return Properties.Resources.DataOperationCoordinate_Class2ControlPoint;
                        //=== リソース対応1328(20130625) ここまで ===

                    case Class_Type.Class3ControlPoint:
                        //=== リソース対応1328(20130625) ここから ===
                        return Properties.Resources.DataOperationCoordinate_Class3ControlPoint;
                        //=== リソース対応1328(20130625) ここまで ===

                    case Class_Type.Class4ControlPoint:
                        //=== リソース対応1328(20130625) ここから ===
                        return Properties.Resources.DataOperationCoordinate_Class4ControlPoint;
                        //=== リソース対応1328(20130625) ここまで ===

                    case Class_Type.ClassSimplifiedBenchmark:
                        //=== リソース対応1328(20130625) ここから ===
                        return Properties.Resources.DataOperationCoordinate_ClassSimplifiedBenchmark;
                        //=== リソース対応1328(20130625) ここまで ===

                    //=== レベル座標対応 ここから ===
                    case Class_Type.Grade1BenchMark:
                        return Properties.Resources.DataOperationCoordinate_Grade1BenchMark;

                    case Class_Type.Grade1Trypod:
                        return Properties.Resources.DataOperationCoordinate_Grade1Trypod;
                    case Class_Type.Grade2Trypod:
                        return Properties.Resources.DataOperationCoordinate_Grade2Trypod;
                    case Class_Type.Grade3Trypod:
                        return Properties.Resources.DataOperationCoordinate_Grade3Trypod;
                    case Class_Type.Grade4Trypod:
                        return Properties.Resources.DataOperationCoordinate_Grade4Trypod;

                    case Class_Type.Grade3BenchMark:
                        return Properties.Resources.DataOperationCoordinate_Grade3BenchMark;
                    case Class_Type.Grade2BenchMark:
                        return Properties.Resources.DataOperationCoordinate_Grade2BenchMark;

                    //=== レベル座標対応 ここまで ===
                }
                //=== リソース対応1328(20130625) ここから ===
                return string.Empty;
                //=== リソース対応1328(20130625) ここまで ===
            }
            /// <summary>
            /// Reverse of ToString, using exact ordinal string equality against the current
            /// resource texts and checked in the order written. Text that matches none of them
            /// gives (Class_Type)(-1), which belongs to no enum member and which GetPointType
            /// treats as PointType.None.
            /// </summary>
            public static Class_Type ToClassType(string input)
            {

                if (Properties.Resources.DataOperationCoordinate_ClassNone == input)
                {
                    return Class_Type.None;
                }
                else if (Properties.Resources.DataOperationCoordinate_Class1BenchMark == input)
                {
                    return Class_Type.Class1BenchMark;
                }
                else if (Properties.Resources.DataOperationCoordinate_Class2BenchMark == input)
                {
                    return Class_Type.Class2BenchMark;
                }
                else if (Properties.Resources.DataOperationCoordinate_Class3BenchMark == input)
                {
                    return Class_Type.Class3BenchMark;
                }
                else if (Properties.Resources.DataOperationCoordinate_Class4BenchMark == input)
                {
                    return Class_Type.Class4BenchMark;
                }

                else if (Properties.Resources.DataOperationCoordinate_Class1ControlPoint == input)
                {
                    return Class_Type.Class1ControlPoint;
                }
                else if (Properties.Resources.DataOperationCoordinate_Class2ControlPoint == input)
                {
                    return Class_Type.Class2ControlPoint;
                }
                else if (Properties.Resources.DataOperationCoordinate_Class3ControlPoint == input)
                {
                    return Class_Type.Class3ControlPoint;
                }
                else if (Properties.Resources.DataOperationCoordinate_Class4ControlPoint == input)
                {
                    return Class_Type.Class4ControlPoint;
                }

                else if (Properties.Resources.DataOperationCoordinate_ClassSimplifiedBenchmark == input)
                {
                    return Class_Type.ClassSimplifiedBenchmark;
                }
                //=== レベル座標対応 ここから ===
                else if (Properties.Resources.DataOperationCoordinate_Grade1BenchMark == input)
                {
                    return Class_Type.Grade1BenchMark;
                }
                else if (Properties.Resources.DataOperationCoordinate_Grade2BenchMark == input)
                {
                    return Class_Type.Grade2BenchMark;
                }
                else if (Properties.Resources.DataOperationCoordinate_Grade3BenchMark == input)
                {
                    return Class_Type.Grade3BenchMark;
                }
                else if (Properties.Resources.DataOperationCoordinate_Grade1Trypod == input)
                {
                    return Class_Type.Grade1Trypod;
                }
                else if (Properties.Resources.DataOperationCoordinate_Grade2Trypod == input)
                {
                    return Class_Type.Grade2Trypod;
                }
                else if (Properties.Resources.DataOperationCoordinate_Grade3Trypod == input)
                {
                    return Class_Type.Grade3Trypod;
                }
                else if (Properties.Resources.DataOperationCoordinate_Grade4Trypod == input)
                {
                    return Class_Type.Grade4Trypod;
                }
                //=== レベル座標対応 ここまで ===

                return (Class_Type)(-1);
            }
        }
        /// <summary>
        /// Values are fixed explicitly. GetPointType groups 1–4 and 10–13 as control points, groups
        /// 5–9 and 14–16 as benchmarks, and treats 0 as no class. A new member has to be added to
        /// the selector list, to both string mappings and to one of the two group arrays.
        /// </summary>
        public enum Class_Type
        {
            None = 0,
            Class1ControlPoint = 1,
            Class2ControlPoint = 2,
            Class3ControlPoint = 3,
            Class4ControlPoint = 4,
            Class1BenchMark = 5,
            Class2BenchMark = 6,
            Class3BenchMark = 7,
            Class4BenchMark = 8,
            ClassSimplifiedBenchmark = 9,
            Grade1Trypod = 10,
            Grade2Trypod = 11,
            Grade3Trypod = 12,
            Grade4Trypod = 13,
            Grade1BenchMark = 14,
            Grade2BenchMark = 15,
            Grade3BenchMark = 16,
        }
        #endregion

        #region 点型
        /// <summary>
        /// Coarse grouping derived from Class_Type by GetPointType. It decides which input rule and
        /// which duplicate lookup apply.
        /// </summary>
        protected enum PointType
        {
            None,
            BenchMark,
            Control
        }
        #endregion

        // --- Rev1.50 ここから ---
        #region エリア外判定対応
        /// <summary>
        /// 座標の範囲チェックを行います。
        /// </summary>
        /// <param name="coord">チェック対象データ。</param>
        /// <returns>エラーがある項目があるかどうかを示す値（エラーがない場合はtrue）。</returns>
        public static bool CheckCoordOverRange(Common.Coordinate coord)
        {
            bool result = true;
            // A single error dialog covers all three axes. For example, N = 10000000.00 together
            // with Z = 10000.00 still shows one message, and the method returns false.
            result = CheckCoordOverRangeModule(coord);
            if (!result)
            {
                Common.MesBox.ShowError(Properties.Resources.DataOperationMessage_CoordOverRange);
            }
            return result;
        }

        /// <summary>
        /// 測量座標の範囲チェックを行います。
        /// </summary>
        /// <param name="coord">チェック対象データ。</param>
        /// <returns>エラーがある項目があるかどうかを示す値（エラーがない場合はtrue）。</returns>
        private static bool CheckCoordOverRangeModule(Common.Coordinate coord)
        {
            // Each axis is tested even after an earlier one fails, so the result is false if any
            // axis is outside its limits. N and E use ±9999999.99, and Z uses 9999.99 down to
            // -999.99.
            bool result = true;

            if (!CheckCoordOverRange(coord.N, CoordLimits.CoordinateMax, CoordLimits.CoordinateMin))
            {
                result = false;
            }

            if (!CheckCoordOverRange(coord.E, CoordLimits.CoordinateMax, CoordLimits.CoordinateMin))
            {
                result = false;
            }

            if (!CheckCoordOverRange(coord.Z, CoordLimits.HeightMax, CoordLimits.HeightMin))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 座標の範囲チェックを行います。
        /// </summary>
        /// <param name="input">入力値</param>
        /// <param name="max">最大値</param>
        /// <param name="min">最小値</param>
        /// <returns>エラーがある項目があるかどうかを示す値（エラーがない場合はtrue）。</returns>
        private static bool CheckCoordOverRange(Common.Distance input, double max, double min)
        {
            // 長さ未入力時はチェック不要
            if (input == Common.Distance.DataEmpty)
            {
                // An empty axis counts as in range, so a coordinate with a blank height or a blank
                // plane axis passes this check. Deciding whether anything was entered at all is
                // left to CheckCoordinate.
                return true;
            }

            // When the distance unit setting is international or US feet, the value is converted
            // with ToIFeet or ToUFeet before the comparison, so the limits are compared against
            // the converted number. Metre and any other setting compare the value as it is.
            switch (Common.ConstantData.DistanceUnit)
            {
                case Common.DistanceUnit.IFeet:
                    input = input.ToIFeet();
                    break;
                case Common.DistanceUnit.UFeet:
                    input = input.ToUFeet();
                    break;
                case Common.DistanceUnit.Meter:
                default:
                    break;
            }
            // Both bounds are inclusive: a height of exactly 9999.99 or -999.99 passes, while
            // 9999.991 fails.
            return !((double)input > max) && !((double)input < min);
        }
        #endregion
        // --- Rev1.50 ここまで ---

        #region 表示物初期化
        public BaseCoordInputView(DataCenter dataCenter)
        {
            // Stored before Initialize runs, because Initialize reads DataCenter to decide whether
            // the class selector is visible.
            this.DataCenter = dataCenter;
            Initialize();
        }
        private void Initialize()
        {
            CoordinateResources tempResources = new CoordinateResources();

            // ViewList is recreated here, so the order of the Add calls below is the row order on
            // screen: name, first axis, second axis, height, optional attribute, note, class.
            ViewList = new List<Common.BaseViewObject>();
            //=== リソース対応1328(20130625) ここから ===
            ViewTitle = Properties.Resources.DataExchangeType_Coordinate;
            //=== リソース対応1328(20130625) ここまで ===
            LayoutType = Common.LayoutType.Normal;

            // The virtual hook runs before any row object exists and, because it is called from
            // the base constructor, before the derived constructor body. An override sees
            // ViewList, ViewTitle and LayoutType already set, but the row properties are still
            // null. Any rows it adds come before the point name, and changes it makes to ViewTitle
            // or LayoutType are not overwritten afterwards.
            OnInitialize();

            ViewPointName = new Common.ViewString();
            //=== リソース対応1328(20130625) ここから ===
            ViewPointName.TextMain = Properties.Resources.CommonDetail_PointName;
            //=== リソース対応1328(20130625) ここまで ===
            ViewList.Add(ViewPointName);

            ViewCoordN = new Common.ViewDistance();
            ViewCoordN.TextMain = tempResources.GetLabelFirstAxis();
            // Axes start as DataEmpty, which CheckCoordOverRange accepts. Whether at least one
            // axis was filled is checked later by CheckInputCoordData.
            ViewCoordN.Item = Common.Distance.DataEmpty;
            ViewList.Add(ViewCoordN);

            ViewCoordE = new Common.ViewDistance();
            ViewCoordE.TextMain = tempResources.GetLabelSecondAxis();
            ViewCoordE.Item = Common.Distance.DataEmpty;
            ViewList.Add(ViewCoordE);

            ViewCoordZ = new Common.ViewDistance();
            ViewCoordZ.TextMain = tempResources.GetLabelThird();            
            ViewCoordZ.Item = Common.Distance.DataEmpty;
            // --- Rev1.50 ここから ---
            ViewCoordZ.Max = CoordLimits.HeightMax;
            ViewCoordZ.Min = -9999.99D;
            // The control accepts a blank height, consistent with the range check treating
            // DataEmpty as in range.
            ViewCoordZ.AcceptEmpty = true;
            // --- Rev1.50 ここまで ---
            ViewList.Add(ViewCoordZ);

            // Created even when the attribute row is not listed, so InitializeControls and its
            // null guard still find an object here.
            ViewPointCode = new Common.ViewString();

            //-------------SIM2203 ここから-------
            InportExportPrmIO inoutPrmIO = new InportExportPrmIO();
            // Settings are read each time a view is built. DspCode alone decides whether the
            // attribute row is added to ViewList.
            inoutPrmIO.Read();
            //表示画面 属性のon/off
            if (inoutPrmIO.DspCode)
            {
                //=== リソース対応1328(20130625) ここから ===
                ViewPointCode.TextMain = Properties.Resources.CommonDetail_Attribute;
                //=== リソース対応1328(20130625) ここまで ===
                ViewPointCode.Item = string.Empty;
                ViewPointCode.ImageItemMenu = App.AppResources.GetImage(Resource.Drawable.Icon_More);
                ViewList.Add(ViewPointCode);
            }
            //SIM2203 ここまで
            ViewNote = new Common.ViewString();
            //=== リソース対応1328(20130625) ここから ===
            ViewNote.TextMain = Properties.Resources.CommonDetail_Note;
            //=== リソース対応1328(20130625) ここまで ===
            ViewNote.Item = string.Empty;
            ViewList.Add(ViewNote);

            ViewClass = new View_Class();

            // --- Rev1.50 ここから ---
            // ムラマサの場合
            bool visible = (this.DataCenter != null && this.DataCenter.JobInfo.JobType == DBManager.JobType.Muramasa);
            // 線形表示項目の設定
            // --- Rev1.50 ここまで ---
            //=== リソース対応1328(20130625) ここから ===
            ViewClass.TextMain = Properties.Resources.Commondetail_Class;
            //=== リソース対応1328(20130625) ここまで ===
            ViewClass.Item = Class_Type.None;
            ViewList.Add(ViewClass);
            // The selector is added to ViewList for every job type, and only its Visible flag
            // differs. A null DataCenter leaves it hidden.
            ViewClass.Visible = visible;
        }
        #endregion

        #region 次元
        /// <summary>
        /// 線型点の次元対応
        /// </summary>
        /// <param name="dimention">次元</param>
        public void SetDimention(Dimention dimention)
        {
            // Only the height row's visibility changes, and only for the 2D and 3D values. Any
            // other Dimention value leaves it as it was.
            switch (dimention)
            {
                case Dimention.Dimention_2D:
                    this.ViewCoordZ.Visible = false;
                    break;
                case Dimention.Dimention_3D:
                    this.ViewCoordZ.Visible = true;
                    break;
            }
        }
        #endregion

        #region 入力データ確認
        protected bool CheckInputCoordData(Common.Coordinate coord)
        {
            // Passes this view's own name row, so the name check follows that row's current
            // visibility.
            return CheckInputCoordDataMain(ViewPointName, coord);
        }

        // --- Rev1.50 ここから ---
        /// <summary>
        /// 入力データ確認メイン処理を行います。
        /// </summary>
        /// <param name="viewPointName">チェック対象の点名。</param>
        /// <param name="coord">チェック対象データ。</param>
        /// <returns>エラーがない場合はtrue、それ以外はfalse。</returns>
        private static bool CheckInputCoordDataMain(Common.ViewString viewPointName, Common.Coordinate coord)
        {
            // 点名未入力
            if ((viewPointName != null) && (viewPointName.Visible == true))
            {
                // A null or empty name fails here. The method returns at the first failure, so the
                // user sees at most one warning per call.
                if (string.IsNullOrEmpty(viewPointName.Item))
                {
                    Common.MesBox.ShowWarning(Properties.Resources.CommonMessage_InputPointName);
                    return false;
                }
            }

            // 座標が一つも入力されていない
            if (!CoordinateControl.CheckCoordinate(coord))
            {
                // Reached with a non-empty name or a hidden name row.
                // CoordinateControl.CheckCoordinate decides whether the entered axes are enough to
                // store.
                Common.MesBox.ShowWarning(Properties.Resources.CommonMessage_CheckInputData);
                return false;
            }
            return true;
        }
        // --- Rev1.50 ここまで ---
        #endregion

        #region 点種類によって判定
        protected bool CheckInputCoordDataWithPointType(Common.Coordinate coord)
        {
            // Always passes true for both flags. From this entry point, a height-only control
            // point gets InputCoordWhenControlPt and a benchmark without a full or height-only
            // entry gets NoRecordNoHeight. The NoChange messages need a false flag.
            return CheckInputCoordDataWithPointTypeMain(coord, this.ViewClass.Item, true, true);
        }
        private static bool CheckInputCoordDataWithPointTypeMain(Common.Coordinate coord, Class_Type classType, bool enabledXY, bool enabledZ)
        {
            // Class None, or any value outside both group arrays, matches neither case and returns
            // true without a dimension check.
            PointType pointType = GetPointType(classType);
            switch (pointType)
            {
                case PointType.Control:
                    // For a control point, only a height-only entry (dimension 1) is refused;
                    // every other dimension falls to the break and passes. enabledXY chooses which
                    // warning is shown.
                    if (CoordinateControl.CheckCoordinateDimension(coord) == 1/*Z値のみ入力*/ &&
                        enabledXY)
                    {
                        //=== リソース対応1328(20130625) ここから ===
                        Common.MesBox.ShowWarning(Properties.Resources.DataOperationMessage_InputCoordWhenControlPt);
                        //=== リソース対応1328(20130625) ここまで ===
                        return false;
                    }
                    else if (CoordinateControl.CheckCoordinateDimension(coord) == 1/*Z値のみ入力*/ &&
                        !enabledXY)
                    {
                        //=== リソース対応1328(20130625) ここから ===
                        Common.MesBox.ShowWarning(Properties.Resources.DataOperationMessage_NoChangeControl);
                         //=== リソース対応1328(20130625) ここまで ===
                        return false;
                    }
                    break;
                case PointType.BenchMark:
                    // A benchmark accepts a full three-axis entry (3) or height only (1). Any
                    // other dimension value is refused, with the warning chosen by enabledZ.
                    int dimension = CoordinateControl.CheckCoordinateDimension(coord);
                    if (dimension == 3/*X,Y,Z値が入力されている*/ ||
                        dimension == 1/*Z値のみ入力*/)
                    {
                        return true;
                    }
                    else if (dimension != 3/*X,Y,Z値が入力されているでない*/ &&
                        enabledZ)
                    {
                        //=== リソース対応1328(20130625) ここから ===
                        Common.MesBox.ShowWarning(Properties.Resources.DataOperationMessage_NoRecordNoHeight);
                        //=== リソース対応1328(20130625) ここまで ===
                        return false;
                    }
                    else if (dimension != 3/*X,Y,Z値が入力されているでない*/ &&
                        !enabledZ)
                    {
                        //=== リソース対応1328(20130625) ここから ===
                        Common.MesBox.ShowWarning(Properties.Resources.DataOperationMessage_NoChangeBM);
                        //=== リソース対応1328(20130625) ここまで ===
                        return false;
                    }
                    break;
            }
            return true;
        }
        #endregion

        #region 点名の重複確認
        protected bool CheckSameNameNotExist(SurveyCoordinate coordinate)
        {
            // Uses this view's DataCenter. A null DataCenter or a null coordinate returns false,
            // which callers read the same as "name already used".
            return CheckSameNameNotExistMain(DataCenter, coordinate);
        }
        private static bool CheckSameNameNotExistMain(DataCenter dataCenter, SurveyCoordinate coordinate)
        {
            // --- Rev1.50 ここから ---
            if(dataCenter != null && coordinate != null)
            {
                // Placeholder only: the out parameter replaces it before use.
                SurveyCoordinate lowerUpperCoordinate = new SurveyCoordinate();
                if(CoordinateControl.CheckExistSameNameCoordinateByInput(dataCenter, coordinate, out lowerUpperCoordinate))
                {
                    // Compares the two names without regard to case to choose the message. Input
                    // "p1" against a stored "P1" shows the case-specific warning naming both,
                    // while an identical match shows the plain same-name warning. Both cases
                    // return false.
                    if (coordinate.PointName.ToUpper() == lowerUpperCoordinate.PointName.ToUpper())
                    {
                        Common.MesBox.ShowWarning(string.Format(Properties.Resources.DataOperationMessage_FailRecordSameNameUpperLower, coordinate.PointName, lowerUpperCoordinate.PointName));
                    }
                    else
                    {
                        Common.MesBox.ShowWarning(Properties.Resources.DataOperationMessage_FailRecordSameName);
                    }
                    return false;
                }
                return true;
            }
            // --- Rev1.50 ここまで ---
            return false;
        }
        #endregion

        #region 水準点と基準点の点名重複確認
        /// <summary>
        /// 指定した水準点または基準点が既に存在している場合はfalseを返します。
        /// </summary>
        /// <param name="coord"></param>
        /// <returns>記録可能な場合はtrue</returns>
        protected bool CheckSameNameNotExistBM_CP(SurveyCoordinate coord)
        {
            // The point type comes from the selected class in the selector, not from the type
            // stored on the coordinate.
            return CheckSameNameNotExistBM_CPMain(this.DataCenter, coord, this.ViewClass.Item);
        }
        private static bool CheckSameNameNotExistBM_CPMain(DataCenter dataCenter, SurveyCoordinate coord, Class_Type classType)
        {
            if ((dataCenter != null) && (coord != null))
            {
                // Only benchmark and control classes are looked up. Class None, or an unknown
                // value, returns true without touching the database.
                PointType pointType = GetPointType(classType);
                switch (pointType)
                {
                    case PointType.BenchMark:
                        // Type code 2 fetches stored benchmarks and code 1 fetches stored control
                        // points. A benchmark that shares a name with a stored control point, or
                        // the reverse, is not refused by this method.
                        if (CheckSamenameFromDBMain(dataCenter, coord, 2/*水準点*/))
                        {
                            //=== リソース対応1328(20130625) ここから ===
                            Common.MesBox.ShowWarning(Properties.Resources.DataOperationMessage_FailRecordSameName);
                            //=== リソース対応1328(20130625) ここまで ===
                        return false;
                    }
                        break;
                    case PointType.Control:
                        if (CheckSamenameFromDBMain(dataCenter, coord, 1/*基準点*/))
                        {
                            //=== リソース対応1328(20130625) ここから ===
                            Common.MesBox.ShowWarning(Properties.Resources.DataOperationMessage_FailRecordSameName);
                            //=== リソース対応1328(20130625) ここまで ===
                            return false;
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// 指定したデータが既に存在しているかチェック
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="coord">対象座標</param>
        /// <param name="pointType">種別</param>
        /// <returns></returns>
        private static bool CheckSamenameFromDBMain(DataCenter dataCenter, SurveyCoordinate coord, int pointType)
        {
            if ((dataCenter != null) && (coord != null))
            {
                // DBから同じ点種（水準点・既知点等）の記録済みデータを取得
                List<SurveyCoordinate> list = CoordinateControl.SearchCoordinateByType(dataCenter, pointType);
                
                if (list != null)
                {
                    // 同じ点名があれば条件付きで
                    foreach (SurveyCoordinate temp in list)
                    {
                        // Name equality here is exact and case-sensitive, and the CoordID test
                        // skips the record being edited. Editing ID 12 named "BM1" with only that
                        // record stored finds no conflict, while another "BM1" stored under ID 15
                        // is a conflict.
                        if (temp.PointName == coord.PointName && temp.CoordID != coord.CoordID)
                        {
                            return true;
                        }
                    }
                }
            }
            // Null inputs or a null list also give false, meaning no duplicate is reported.
            return false;
        }
        #endregion

        #region 点種
        protected static PointType GetPointType(Class_Type classType)
        {
            // Tested in order: None, then the benchmark array, then the control array. The arrays
            // share no member, so each class maps to exactly one type, and anything in neither
            // array, such as -1, becomes None.
            if (CheckClassNone(classType))
            {
                return PointType.None;
            }
            else if (CheckClassBenchmark(classType))
            {
                return PointType.BenchMark;
            }
            else if (CheckClassControlPoint(classType))
            {
                return PointType.Control;
            }
            return PointType.None;
        }
        private static bool CheckClassNone(Class_Type classType)
        {
            return classType == Class_Type.None;
        }
        private static bool CheckClassControlPoint(Class_Type classType)
        {
            // The array is rebuilt on every call and searched linearly. It holds the four control
            // classes and the four tripod grades.
            Class_Type[] tempArray = new Class_Type[]
            {
                Class_Type.Class4ControlPoint,
                Class_Type.Class3ControlPoint,
                Class_Type.Class2ControlPoint,
                Class_Type.Class1ControlPoint,
                // --- Rev1.50 ここから ---
                Class_Type.Grade4Trypod,
                Class_Type.Grade3Trypod,
                Class_Type.Grade2Trypod,
                Class_Type.Grade1Trypod
                // --- Rev1.50 ここまで ---
            };
            foreach (Class_Type temp in tempArray)
            {
                if (temp == classType)
                {
                    return true;
                }
            }
            return false;
        }
        private static bool CheckClassBenchmark(Class_Type classType)
        {
            // Holds the simplified benchmark, the four benchmark classes and three benchmark
            // grades. A class missing from both arrays skips every class-specific check.
            Class_Type[] tempArray = new Class_Type[]
            {
                Class_Type.ClassSimplifiedBenchmark,
                Class_Type.Class4BenchMark,
                Class_Type.Class3BenchMark,
                
                Class_Type.Class2BenchMark,
                Class_Type.Class1BenchMark,
                // --- Rev1.50 ここから ---
                Class_Type.Grade3BenchMark,
                Class_Type.Grade2BenchMark,
                Class_Type.Grade1BenchMark
                // --- Rev1.50 ここまで ---
            };
            foreach (Class_Type temp in tempArray)
            {
                if (temp == classType)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 初期化
        protected bool InitializeControls(SurveyCoordinate coordInput)
        {
            // C# cannot pass properties by ref, so each row property is read into a local before
            // the call.
            Common.ViewString viewPointName = ViewPointName;
            Common.ViewDistance viewCoordN = ViewCoordN;
            Common.ViewDistance viewCoordE = ViewCoordE;
            Common.ViewDistance viewCoordZ = ViewCoordZ;
            Common.ViewString viewPointCode = ViewPointCode;
            Common.ViewString viewPointNote = ViewNote;
            bool ok = InitializeComboBoxInputDataMain(coordInput, ref viewPointName, ref viewCoordN, ref viewCoordE, ref viewCoordZ, ref viewPointCode, ref viewPointNote);

            return ok;
        }
        private static bool InitializeComboBoxInputDataMain(SurveyCoordinate coordInput,
            ref Common.ViewString viewPointName,
            ref Common.ViewDistance viewCoordN,
            ref Common.ViewDistance viewCoordE,
            ref Common.ViewDistance viewCoordZ,
            ref Common.ViewString viewPointCode,
            ref Common.ViewString viewPointNote)
        {
            // Returns false and changes nothing unless the coordinate and all six rows exist. The
            // attribute row always exists, so hiding it does not block loading.
            if (coordInput != null &&
                viewPointName != null &&
                viewCoordN != null &&
                viewCoordE != null &&
                viewCoordZ != null &&
                viewPointCode != null &&
                viewPointNote != null)
            {
                if (!string.IsNullOrEmpty(coordInput.PointName))
                {
                    viewPointName.Item = coordInput.PointName;
                }
                else
                {
                    // With no stored name, the name row's current text is stepped by the NamePrmIO
                    // increment. The suggestion therefore builds on what the row already held, not
                    // on coordInput.
                    NamePrmIO tempNamePrmIO = new NamePrmIO();
                    tempNamePrmIO.Read();
                    viewPointName.Item = Common.PointNameUtility.IncrementPointName(viewPointName.Item, tempNamePrmIO.Increment);
                }

                CoordinateResources tempResources = new CoordinateResources();

                // N and E pass through CoordinateResources' first and second accessors, while Z is
                // copied straight from the coordinate.
                viewCoordN.Item = tempResources.GetCoordinateFirst(coordInput.Coordinate);
                viewCoordE.Item = tempResources.GetCoordinateSecond(coordInput.Coordinate);
                viewCoordZ.Item = coordInput.Coordinate.Z;

                // For points that pass the combined control/benchmark type test, N and E are
                // locked. Z stays editable only for benchmarks, so a control point ends with all
                // three axes locked. ReadOnly is only ever set to true here, never cleared.
                if (CoordinateControl.CheckPointTypeT(coordInput.Type, SurveyCoordinate.PointType.ControlPoint | SurveyCoordinate.PointType.BenchMarkPoint))
                {
                    viewCoordN.ReadOnly = true;
                    viewCoordE.ReadOnly = true;
                    //高さが入っていることを確認
                    if (!CoordinateControl.CheckPointTypeT(coordInput.Type, SurveyCoordinate.PointType.BenchMarkPoint))
                    {
                        viewCoordZ.ReadOnly = true;
                    }
                }

                // Attribute and note are copied even when the attribute row is not in ViewList.
                viewPointCode.Item = coordInput.PointCode;
                viewPointNote.Item = coordInput.Note;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike InitializeControls, this sets Z through GetCoordinateThird and writes ReadOnly
        /// both ways, so it can also unlock the three axes.
        /// </summary>
        protected void SetCoordinateControls(SurveyCoordinate coordinate, bool readOnly)
        {
            CoordinateResources temp = new CoordinateResources();
            ViewCoordN.Item = temp.GetCoordinateFirst(coordinate);
            ViewCoordE.Item = temp.GetCoordinateSecond(coordinate);
            ViewCoordZ.Item = temp.GetCoordinateThird(coordinate);
            ViewCoordN.ReadOnly = readOnly;
            ViewCoordE.ReadOnly = readOnly;
            ViewCoordZ.ReadOnly = readOnly;
        }
        #endregion

        #region ゲット
        protected Common.Coordinate GetCoordinate()
        {
            // Takes the rows as shown, then returns them in N, E, Z order. Under the YXZ label
            // setting the first row is treated as E: rows 100, 200 and 5 give N=200, E=100, Z=5,
            // and otherwise N=100, E=200.
            Common.Coordinate coordinate = new Common.Coordinate(ViewCoordN.Item, ViewCoordE.Item, ViewCoordZ.Item);
            Common.Coordinate order = new Common.Coordinate(coordinate.N, coordinate.E, coordinate.Z);
            Common.CoordinatePrmIO coordinatePrmIO = new Common.CoordinatePrmIO();
            // The setting is read on every call, so a change takes effect without rebuilding the
            // view.
            coordinatePrmIO.Read();
            if (coordinatePrmIO.DspLabel == Common.CoordinatePrmIO.TypeLabel.YXZ)
            {
                order = new Common.Coordinate(coordinate.E, coordinate.N, coordinate.Z);
            }

            return order;
        }
        protected string GetDefualtMeasurePointName(DBManager.RecordedFunction recordFunc)
        {
            // Finds the last measured name for that recorded function and steps it by the
            // NamePrmIO increment. When nothing is found the result is an empty string, never
            // null.
            string result = CoordinateControl.GetLastMeasurePointNameByRecordedFunction(DataCenter, recordFunc);
            if (!string.IsNullOrEmpty(result))
            {
                NamePrmIO temp = new NamePrmIO();
                temp.Read();
                result = Common.PointNameUtility.IncrementPointName(result, temp.Increment);
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }
        #endregion

        #region 点名重複確認
        public async static Task<AsyncData> CheckSameNameOverWrite(DataCenter instance, SurveyCoordinate coordinate)
        {
            // The result starts as ExsitSamePointName and holds the caller's coordinate. Each
            // branch below sets Result explicitly before returning.
            AsyncData result = new AsyncData(coordinate);
            SurveyCoordinate search = new SurveyCoordinate();
            // The placeholder search object is replaced by the out parameter. The method does not
            // guard against a null DataCenter or coordinate before this lookup.
            if (CoordinateControl.CheckExistSameNameCoordinateByInput(instance, coordinate, out search))
            {
                // Overwrite is offered only when both the recorded function and the data source
                // match the stored record. A mismatch in either shows UseInOtherMeasure without
                // asking.
                if (coordinate.RecordedFunction == search.RecordedFunction)
                {
                    if (coordinate.DataSource == search.DataSource)
                    {
                        // The only awaited step in the method. Answering yes copies the stored
                        // record's CoordID onto the passed coordinate, so it now carries that
                        // record's identity.
                        if (await Common.MesBox.ShowQuestionAsync(Properties.Resources.DataOperationMessage_OverWriteSameCoordinate))
                        {
                            result.Coordinate.CoordID = search.CoordID;
                            result.Result = PointNameStatus.OverWrite;
                            return result;
                        }
                        else
                        {
                            result.Result = PointNameStatus.ExsitSamePointName;
                            return result;
                        }
                    }
                    else
                    {
                        Common.MesBox.ShowWarning(Properties.Resources.DataOperationMessage_UseInOtherMeasure);
                        result.Result = PointNameStatus.ExsitSamePointName;
                        return result;
                    }
                }
                else
                {
                    Common.MesBox.ShowWarning(Properties.Resources.DataOperationMessage_UseInOtherMeasure);
                    result.Result = PointNameStatus.ExsitSamePointName;
                    return result;
                }
            }


            // Reached only when the lookup found no record with the same name.
            result.Result = PointNameStatus.UniquePointName;
            return result;
        }
        #endregion

        #region デバッグ用
        /// <summary>
        /// Logs the coordinate together with the selector's displayed text, which is a localized
        /// label rather than the enum value.
        /// </summary>
        protected void CoordinateLog(SurveyCoordinate coord)
        {
            //ここでログを作成する 
            LogRecord.CoordinateLog(DataCenter, coord, ViewClass.ToString());
        }
        #endregion

        #region オーバーライド
        /// <summary>
        /// Empty by default. See the constructor path for when it runs and which members exist at
        /// that moment.
        /// </summary>
        protected virtual void OnInitialize()
        {
        }
        public override void OnInitialzeView()
        {
            // Hides the class selector for points from measurement or GNSS sources. It does
            // nothing while CoordInput is null and never makes the selector visible again, so
            // otherwise the job-type rule set in Initialize stands.
            if (this.CoordInput != null)
            {
                if (this.CoordInput.DataSource == SurveyCoordinate.DataSourceT.Measure
                    || this.CoordInput.DataSource == SurveyCoordinate.DataSourceT.Gnss)
                {
                    this.ViewClass.Visible = false;
                }
            }
        }
        #endregion
    }
}
