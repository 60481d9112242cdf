/*
 * Converts between a job database and TSF XML files in both directions. XmlWriteHelper turns
 * numbers, distances, angles, coordinates, times and enum values into the exact text written to
 * TSF, and some of its choices depend on the schema version. XmlImport either creates a new job
 * database or reuses an open one, then drives an XmlImportHelper through a fixed sequence of
 * conversion steps inside one transaction and rolls back on failure; it can also estimate a scale
 * factor from control points. XmlExport writes every section, in a fixed order, inside one root
 * element through XmlExportHelper. Both classes report progress through the checkpoints and the
 * ReportProgressPrm scaling in BaseXmlImportExport.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Xml;
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Static formatting helpers. Most enum mappers return string.Empty for values they do not
    /// list, so an unlisted value gives empty text rather than an exception. GetDirectionType,
    /// GetMeasureTarget and the pre-Version400 branch of GetSlopeType fall back to a fixed label
    /// instead.
    /// </summary>
    class XmlWriteHelper
    {
        /// <summary>
        /// int型
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToString(int? input)
        {
            // Null yields an empty string, so an absent optional integer becomes empty text rather
            // than being rendered by Nullable.
            if (input != null)
            {
                return input.ToString();
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// int型
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToString(int input)
        {
            return input.ToString();
        }

        /// <summary>
        /// Distance型をStringに変換するメソッド
        /// </summary>
        /// <param name="input"></param>
        /// <param name="roundType"></param>
        /// <returns></returns>
        public static string ToString(Distance input, RoundType roundType)
        {
            // The switch always replaces this initial value. The step is the rounding increment,
            // in meters, handed to RoundEx. XY coordinates keep 1e-06, while Z and every other
            // type get 0.0001, so RoundType.Normal is handled by the default branch.
            double resultRound = 1e-06;

            switch (roundType)
            {
                case RoundType.CoordXY:
                    resultRound = 1e-06;
                    break;

                case RoundType.CoordZ:
                    resultRound = 0.0001;
                    break;

                default:
                    resultRound = 0.0001;
                    break;
            }

            // Rounds and formats in meters. The final false argument is passed through unchanged
            // to RoundEx.ToString.
            return RoundEx.ToString(input, DistanceUnit.Meter, resultRound, false);
        }

        /// <summary>
        /// Distance型をStringに変換するメソッド
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToString(Distance input)
        {
            // Plain distances use RoundType.Normal, which means the 0.0001 m step.
            return ToString(input, RoundType.Normal);
        }

        /// <summary>
        /// Angle型をStringに変換するメソッド
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToString(Angle input)
        {
            // Rounds in the DMS unit with a step of 1.0, then formats degrees, minutes and seconds
            // separated by dashes, followed by a dot and the remaining part.
            Angle roundValue = RoundEx.Round(input, AngleUnit.DMS, 1.0);

            return roundValue.ToString("%d-%m-%s.%u");
        }
        /// <summary>
        /// Angle型Anglea小数点以下桁数指定型をStringに変換するメソッド
        /// 小数部切り捨て
        /// 10-09-00.00010101012
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToString(Angle input, double keta)
        {
            // Rounds in DMS with the caller's step. Only degrees and minutes come from the Angle
            // formatter; the seconds are rebuilt by hand so their fractional part is printed with
            // exactly the digit count that RoundEx.GetRountPrmKeta returns for that step.
            Angle roundValue = RoundEx.Round(input, AngleUnit.DMS, keta);
            string temp = roundValue.ToString("%d-%m");
            // Gives the total minutes as a double. Its fractional part times 60 gives the seconds,
            // which are split into whole seconds (byou) and the remaining fraction (kankaku).
            // Example: an angle whose seconds part is 5.25 gives byou 5 and kankaku about 0.25.
            double seki = roundValue.ToDegree() * 60;
            double kokoro = (seki - (int)seki) * 60;
            int byou = (int)kokoro;
            double kankaku = kokoro - byou;
            string format = "F";
            format += RoundEx.GetRountPrmKeta(keta);
            // At two digits, a fraction of 0.25 becomes "0.25". A fraction such as 0.996 rounds up
            // to "1.00", which is the only way the text can start with "1".
            string str = kankaku.ToString(format);
            if (str.StartsWith("1"))
            {
                // At 60 the carry is already in temp, which rounds to the next minute.
                byou = (byou + 1) % 60;
                // Resets the fraction to zero with the same digit count, so the carried value
                // prints as a whole second.
                str = 0.0.ToString(format);
            }
            // A format with zero digits produces no dot, so only whole seconds are appended.
            int tenn = str.IndexOf(".");
            if (tenn < 0)
            {
                return string.Format("{0}-{1:d2}", temp, byou);
            }
            // Keeps the digits after the dot and drops the leading "0". In the earlier example
            // this yields temp followed by "-05.25".
            string fractionDigits = str.Substring(tenn + 1, str.Length - (tenn + 1));
            return string.Format("{0}-{1:d2}.{2}", temp, byou, fractionDigits);
        }

        /// <summary>
        /// Coordinate型をStringに変換するメソッド
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToString(Coordinate input)
        {
            // Values are separated by single spaces in N, E, Z order. N and E use the 1e-06 step
            // and Z the 0.0001 step. When Z has no value, only N and E are written.
            if (input.Z.HasValue)
            {
                // NEZ（EN-EZ を想定している）
                return string.Format("{0} {1} {2}", ToString(input.N, RoundType.CoordXY), ToString(input.E, RoundType.CoordXY), ToString(input.Z, RoundType.CoordZ));
            }
            else
            {
                // NE
                return string.Format("{0} {1}", ToString(input.N, RoundType.CoordXY), ToString(input.E, RoundType.CoordXY));
            }
        }

        /// <summary>
        /// DateTime型をStringに変換するメソッド
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToLocalTime(DateTime input)
        {
            // Converts to local time and formats it with escaped dash and T literals. The result
            // is a date, a T and a 24-hour time, with no fractional seconds and no offset.
            return input.ToLocalTime().ToString("yyyy\\-MM\\-dd\\THH:mm:ss");
        }

        /// <summary>
        /// ドキュメントタイプをTSF出力用に変換
        /// </summary>
        /// <param name="statioType"></param>
        /// <returns></returns>
        public static string GetStationType(StationType stationType)
        {
            // Maps each listed station type to its TSF text. Cumulative uses a Japanese label
            // instead of a code.
            switch (stationType)
            {
                case StationType.NO:
                    return "NO";

                case StationType.SP:
                    return "SP";

                case StationType.STA:
                    return "STA";

                case StationType.Cumulative:
                    return "距離標";

                default:
                    return string.Empty;
            }
        }

        public static string GetVerticalPviType(VerticalPviType verticalPviType)
        {
            // Maps the position of a vertical PVI to its Japanese label for TSF.
            switch (verticalPviType)
            {
                case VerticalPviType.EndPoint:
                    return "終点";

                case VerticalPviType.IntermediatePoint:
                    return "中間点";

                case VerticalPviType.StartPoint:
                    return "始点";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 測定対象名称のStringを取得するメソッド
        /// </summary>
        /// <param name="measureTarget"></param>
        /// <returns></returns>
        public static string GetMeasureTarget(int measureTarget)
        {
            // NonPrism(1)
            if (measureTarget == 1)
            {
                return "NonPrism";

                // Prism(1以外) 
            }
            else
            {
                // Every value other than 1, including 0 and negative numbers, is written as Prism.
                return "Prism";


            }
        }

        /// <summary>
        /// 法種別を取得する
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        public static string GetHorizontalMethod(HorizontalMethod method, SchemaVersion schemaVersion)
        {
            // Only IPCoord depends on the schema. Versions strictly above Version400 get the label
            // without a space; Version400 and below get the spaced form. This comparison is
            // strict, unlike the >= tests used by the other schema-dependent mappers here.
            switch (method)
            {
                case HorizontalMethod.IPCoord:
                    if (schemaVersion > SchemaVersion.Version400)
                    {
                        return "IP法";
                    }
                    else
                    {
                        return "IP 法";
                    }
                case HorizontalMethod.Element:
                    return "要素法";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// EquipmentTypeのStringを取得するメソッド
        /// </summary>
        /// <param name="equipmentType"></param>
        /// <returns></returns>
        public static string GetEquipmentType(EquipmentType? equipmentType)
        {
            // Null is handled before the switch, so the switch only sees real values. Several
            // values share a label: None, Class3 and Class4 all give the 3級TS text, and Class1 and
            // Class2 give the 2級TS text.
            if (equipmentType == null)
            {
                return string.Empty;
            }

            switch (equipmentType)
            {
                case EquipmentType.None:
                    return "3級TS";

                case EquipmentType.Class1:
                    return "2級TS";

                case EquipmentType.Class2:
                    return "2級TS";

                case EquipmentType.Class3:
                    return "3級TS";

                case EquipmentType.Class4:
                    return "3級TS";

                case EquipmentType.RTK_GNSS:
                    return "RTK_GNSS";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 設置法のStringを取得するメソッド
        /// </summary>
        /// <param name="setupWay"></param>
        /// <returns></returns>
        public static string GetSetupWay(SetupWay? setupWay)
        {
            // Null returns empty before the switch. Each listed setup way maps to exactly one
            // Japanese label.
            if (setupWay == null)
            {
                return string.Empty;
            }

            switch (setupWay)
            {
                case SetupWay.Known:
                    return "既知点設置";

                case SetupWay.Resection:
                    return "後方交会法";

                case SetupWay.Localized:
                    return "ローカライゼーションあり";

                case SetupWay.Unlocalized:
                    return "ローカライゼーションなし";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 基準面コードからTSFのwirte用基準面コードを取得する
        /// </summary>
        /// <param name="refType"></param>
        /// <returns></returns>
        public static string GetRefType(RefType refType)
        {
            // Maps reference plane codes to 2D, BM or 3D.
            switch (refType)
            {
                case RefType.Ref_2D:
                    return "2D";

                case RefType.Ref_BM:
                    return "BM";

                case RefType.Ref_3D:
                    return "3D";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 施工管理項目種別からTSF出力用の文字列を返す
        /// </summary>
        /// <param name="formCtrlItemType"></param>
        /// <returns></returns>
        public static string GetFormCtrlItemType(FormCtrlItemType formCtrlItemType, SchemaVersion schemaVersion)
        {
            // SlopeLength, Width and Height are written under every schema; for other values the
            // schema decides. From Version400 on, five more items keep their own names. Below
            // Version400, DL, DWs, DWc, DHs and DHc are all written as Height. Anything not
            // matched falls through the break to the empty string.
            switch (formCtrlItemType)
            {
                case FormCtrlItemType.SlopeLength:
                    return "SlopeLength";

                case FormCtrlItemType.Width:
                    return "Width";

                case FormCtrlItemType.Height:
                    return "Height";

                default:
                    // Compares the underlying integers of the enum, so "later schema" means a
                    // larger numeric value.
                    if ((int)schemaVersion >= (int)SchemaVersion.Version400)
                    {
                        switch (formCtrlItemType)
                        {
                            case FormCtrlItemType.Length:
                                return "Length";
                            case FormCtrlItemType.Thickness:
                                return "Thickness";
                            case FormCtrlItemType.Depth:
                                return "Depth";
                            case FormCtrlItemType.XSectArea:
                                return "XSectArea";
                            case FormCtrlItemType.Area:
                                return "Area";
                        }
                    }
                    else
                    {
                        switch (formCtrlItemType)
                        {
                            case FormCtrlItemType.DL:
                            case FormCtrlItemType.DWs:
                            case FormCtrlItemType.DWc:
                            case FormCtrlItemType.DHs:
                            case FormCtrlItemType.DHc:
                                return "Height";
                        }
                    }
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// 施工管理点の種別からTSF出力用の文字列を返す
        /// </summary>
        /// <param name="formCtrlPntType"></param>
        /// <returns></returns>
        public static string GetFormCtrlPntType(FormCtrlPntType formCtrlPntType, SchemaVersion schemaVersion)
        {
            // The five types listed first are written under every schema. The paired ones get a
            // space between the two words; TargetPnt has none. UpperLower and LowerUpper are
            // written only from Version400 on; None and other values give an empty string.
            switch (formCtrlPntType)
            {
                case FormCtrlPntType.ShoulderToe:
                    return "Shoulder Toe";
                case FormCtrlPntType.ToeShoulder:
                    return "Toe Shoulder";
                case FormCtrlPntType.InnerOuter:
                    return "Inner Outer";
                case FormCtrlPntType.LeftRight:
                    return "Left Right";
                case FormCtrlPntType.TargetPnt:
                    return "TargetPnt";

                default:
                    if (schemaVersion >= SchemaVersion.Version400)
                    {
                        switch (formCtrlPntType)
                        {
                            case FormCtrlPntType.UpperLower:
                                return "Upper Lower";
                            case FormCtrlPntType.LowerUpper:
                                return "Lower Upper";
                            case FormCtrlPntType.None:
                            default:
                                return string.Empty;
                        }
                    }
                    else
                    {
                        switch (formCtrlPntType)
                        {
                            case FormCtrlPntType.ShoulderToe:
                            case FormCtrlPntType.ToeShoulder:
                            case FormCtrlPntType.InnerOuter:
                                return "ShoulderToe";
                        }
                    }
                    // Below Version400, any value that reaches this point ends as the empty string
                    // after the break.
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// 施工管理点の工事施工タイプからTSF出力用の文字列を返す
        /// </summary>
        /// <param name="formCtrlWorkType"></param>
        /// <returns></returns>
        public static string GetFormCtrlWorkType(FormCtrlWorkType formCtrlWorkType)
        {
            // Only cut and fill work types have a text; all others give empty.
            switch (formCtrlWorkType)
            {
                case FormCtrlWorkType.RE_CutWork:
                    return "RE_CutWork";
                case FormCtrlWorkType.RE_FillWork:
                    return "RE_FillWork";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 施工管理点の線形の位置からTSF出力用の文字列を返す
        /// </summary>
        /// <param name="locationType"></param>
        /// <returns></returns>
        public static string GetLocationType(LocationType locationType)
        {
            // Maps the alignment position to Center, Left or Right.
            switch (locationType)
            {
                case LocationType.Center:
                    return "Center";
                case LocationType.Left:
                    return "Left";
                case LocationType.Right:
                    return "Right";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// コンポーネントタイプからTSF出力用の文字列を返す
        /// </summary>
        /// <param name="componentType"></param>
        /// <returns></returns>
        public static string GetComponentType(ComponentType? componentType, SchemaVersion schemaVersion)
        {
            // Null gives empty. Only the exact Version200 schema keeps the Fill/Cut suffix, and
            // there the plain Roadbed, Slope and Berm values are written as their Fill form. Every
            // other schema drops the suffix, so the Fill, Cut and plain variants of each component
            // share one label. Other is written the same way under both.
            if (componentType == null)
            {
                return string.Empty;
            }
            if (schemaVersion == SchemaVersion.Version200)
            {
                switch (componentType.Value)
                {
                    case ComponentType.RoadbedFill:
                        return "Roadbed(Fill)";
                    case ComponentType.RoadbedCut:
                        return "Roadbed(Cut)";
                    case ComponentType.SlopeFill:
                        return "Slope(Fill)";
                    case ComponentType.SlopeCut:
                        return "Slope(Cut)";
                    case ComponentType.BermFill:
                        return "Berm(Fill)";
                    case ComponentType.BermCut:
                        return "Berm(Cut)";
                    case ComponentType.Other:
                        return "Other";
                    case ComponentType.Roadbed:
                        return "Roadbed(Fill)";
                    case ComponentType.Slope:
                        return "Slope(Fill)";
                    case ComponentType.Berm:
                        return "Berm(Fill)";

                    default:
                        return string.Empty;
                }
            }
            else
            {
                switch (componentType.Value)
                {
                    case ComponentType.RoadbedFill:
                    case ComponentType.RoadbedCut:
                    case ComponentType.Roadbed:
                        return "Roadbed";
                    case ComponentType.SlopeFill:
                    case ComponentType.SlopeCut:
                    case ComponentType.Slope:
                        return "Slope";
                    case ComponentType.BermFill:
                    case ComponentType.BermCut:
                    case ComponentType.Berm:
                        return "Berm";
                    case ComponentType.Other:
                        return "Other";

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// 勾配タイプからTSF出力用の文字列を返す
        /// </summary>
        /// <param name="slopeType"></param>
        /// <returns></returns>
        public static string GetSlopeType(SlopeType slopeType, SchemaVersion schemaVersion)
        {
            // From Version400 on, each slope type has its own label and Center gives empty.
            // Earlier schemas know only Rate and Percent.
            if (schemaVersion >= SchemaVersion.Version400)
            {
                switch (slopeType)
                {
                    case SlopeType.WidthHeight:
                        return "WidthHeight";
                    case SlopeType.PercentWidth:
                        return "Percent";
                    case SlopeType.RateHeight:
                        return "Rate";
                    case SlopeType.Center:
                    default:
                        return string.Empty;

                }
            }
            else
            {
                // Under the old schemas the enum's default (zero) value is written as empty. After
                // that, only RateHeight gives Rate; every other value, WidthHeight included, is
                // written as Percent.
                if (slopeType == default(SlopeType))
                {
                    return string.Empty;
                }

                switch (slopeType)
                {
                    case SlopeType.RateHeight:
                        return "Rate";
                    default:
                        return "Percent";
                }

            }
        }

        /// <summary>
        /// 標杭測方向区分からTSF出力用の文字列を返す
        /// </summary>
        /// <param name="direcionType"></param>
        /// <returns></returns>

        public static string GetDirectionType(DirectionType directionType)
        {
            // Only CCW gives "ccw"; every other value, including any unlisted one, is written as
            // "cw".
            switch (directionType)
            {
                case DirectionType.CCW:
                    return "ccw";

                default:
                    return "cw";
            }
        }

        /// <summary>
        /// TSF出力用に距離を丸める
        /// </summary>
        ///

        public static Distance Round(Distance input)
        {
            // Rounds a distance in meters to the 0.0001 step, the same step ToString uses for
            // RoundType.Normal, so the rounded value prints without further change.
            return RoundEx.Round(input, DistanceUnit.Meter, 0.0001);
        }

        /// <summary>
        /// 座標値を半角スペースで区切った文字列に変換したものを出力する
        /// Zの値によって有効無効を切り替える
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="coord"></param>
        /// <param name="Mode">引数のZ値を無効化する（無効化する場合はTrue）</param>
        /// <returns></returns>
        public static bool WriteCoord(XmlWriter writer, Coordinate coord)
        {
            // Passes true, so the Z attribute is included whenever Z is present.
            return WriteCoord(writer, coord, true);
        }
        public static bool WriteCoord(XmlWriter writer, Coordinate coord, bool mode)
        {
            // Writes N as attribute x, E as attribute y and Z as attribute E, each only when it is
            // non-null. Z also requires mode to be true, so passing false leaves out the
            // elevation. The attributes land on whatever start element the caller has open. A null
            // writer returns false and writes nothing.
            if (writer != null)
            {
                if (coord.N != null)
                {
                    writer.WriteAttributeString("x", ToString(coord.N, RoundType.CoordXY));
                }
                if (coord.E != null)
                {
                    writer.WriteAttributeString("y", ToString(coord.E, RoundType.CoordXY));
                }
                if (coord.Z != null && mode == true)
                {
                    writer.WriteAttributeString("E", ToString(coord.Z, RoundType.CoordZ));
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Selects the rounding step in ToString(Distance, RoundType).
        /// </summary>
        public enum RoundType
        {
            CoordXY = 0,
            CoordZ = 1,
            Normal = 2,
        }
    }

    /// <summary>
    /// XML(TSF)を読み込むクラス
    /// </summary>
    public class XmlImport : BaseXmlImportExport
    {
        /// <summary>
        /// XmlImportの動作確認用メソッド
        /// </summary>
        /// <param name="importParam"></param>
        /// <returns></returns>
        public static bool CreateJobDB_Test(XmlImportParam importParam)
        {
            // Runs a full import with no message or progress callbacks. On success the new
            // connection is closed here, so the result only tells whether the job file was created
            // and filled.
            var xmlImport = new XmlImport();
            var dbConnection = xmlImport.CreateJobDB(importParam, null, null);

            if (dbConnection != null)
            {
                dbConnection.Close();
            }

            return dbConnection != null ? true : false;
        }

        public DBConnection CreateJobDB(XmlImportParam importParam, MessageDelegate MessageCallBack, ProgressReportDelegate progressCallback)
        {
            try
            {
                // A null parameter object returns null without touching any file.
                if (importParam != null)
                {
                    var prm = new ReportProgressPrm(progressCallback);

                    // ジョブファイルを生成する
                    var dbConnection = new DBConnection();
                    // Creates a new database file at PathDataBase. If creation reports false, the
                    // method reaches the final return null.
                    if (dbConnection.Create(importParam.PathDataBase, importParam.DataBaseType) == true)
                    {
                        //JobInfo情報を付加
                        importParam.JobInfo.JobType = JobType.TSForm2006;
                        // The job type and UTC creation time are set, and JobInfo and the prefix
                        // settings are added, before the transaction begins. ImportXmlMain later
                        // updates these same records with the schema version and XML path.
                        importParam.JobInfo.JobCreationTime = DateTime.UtcNow;
                        importParam.JobInfo.AddToDB(dbConnection);
                        //PointPrefixInfo情報を付加
                        importParam.PointPrefixInfo.AddToDB(dbConnection);

                        // Reports the first stage, using the info and DOM checkpoints on the
                        // default 0–100 range.
                        ReportProgress(prm.SetPrm(ProgressInfo, ProgressDOM));
                        // Every conversion step runs inside one transaction. A false result is
                        // turned into an exception, so a single catch handles both kinds of
                        // failure.
                        try
                        {
                            // トランザクション開始
                            dbConnection.BeginTransaction();

                            if (ImportXml(dbConnection, importParam, MessageCallBack, prm, Distance.DataEmpty) == false)
                            {
                                // エラー即中止
                                throw new Exception();
                            }
                            // トランザクション終了
                            dbConnection.CommitTransaction();
                        }
                        catch
                        {
                            // On any failure the transaction is rolled back, the connection closed
                            // and the partly built job file deleted. The caller receives null and
                            // no job file remains.
                            dbConnection.RollBackTransaction();

                            // ジョブファイルをクローズする
                            dbConnection.Close();

                            File.Delete(importParam.PathDataBase);

                            return null;
                        }
                        ReportProgress(prm.SetPrm(100, 100));
                        // On success the connection is returned still open; the caller owns it and
                        // must close it.
                        return dbConnection;
                    }
                }
            }
            catch (Exception exc)
            {
                // Exceptions raised outside the inner try, such as while creating the file or
                // adding the job records, delete the database file and are then rethrown.
                File.Delete(importParam.PathDataBase);
                throw;
            }
            return null;
        }

        /// <summary>
        /// XMLのインポートを行う
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="importParam"></param>
        /// <param name="MessageCallBack"></param>
        /// <param name="progressCallback"></param>
        /// <returns></returns>
        private bool ImportXml(DBConnection dbConnection, XmlImportParam importParam, MessageDelegate MessageCallBack, ReportProgressPrm prm, Distance intervalSub)
        {
            // Loads the XML, checks its schema version and reference surface, decides whether
            // measured coordinates are imported, and passes everything to ImportXmlMain.
            if (importParam != null)
            {
                var conv = new XmlImportHelper(dbConnection);

                // LoadXML takes both the XML path and the schema path. A null result means loading
                // failed, and the import stops with false.
                if ((conv.LoadXML(importParam.PathXML, importParam.PathSchema)) == null)
                {
                    return false;
                }

                var schemaVersion = conv.GetSchemaVersion();
                if (!importParam.IsVer4)
                {
                    // When the parameters do not allow version 4 and a callback is given, a file
                    // with schema Version400 or later is reported as unusable and the import
                    // returns false.
                    if (schemaVersion >= (int)SchemaVersion.Version400)
                    {
                        if (MessageCallBack != null)
                        {
                            MessageCallBack(MessageType.CanNOTUseSchemaVersion4);
                            return false;
                        }
                    }
                }
                // 基準面情報のチェックのため下記メソッドは必須
                conv.CheckRefCRS();

                // Measured coordinates are imported only when ImportMeasurePnt is set, a callback
                // exists, the file contains measured points and the user confirms through
                // ConfirmImportMsrPnts. Every other path leaves the flag false.
                var importMsrCoordiante = false;
                if (importParam != null && importParam.ImportMeasurePnt == true)
                {
                    if (MessageCallBack != null)
                    {
                        if (conv.IsIncludeMeasurePnts() == true)
                        {
                            importMsrCoordiante = MessageCallBack.Invoke(MessageType.ConfirmImportMsrPnts);
                        }
                    }
                }
                else
                {
                    importMsrCoordiante = false;
                }

                // The numeric schema version read from the file is passed on, so later steps can
                // choose version-specific behaviour.
                return ImportXmlMain(dbConnection, importParam, MessageCallBack, prm, conv, schemaVersion, importMsrCoordiante, intervalSub);
            }

            return false;
        }

        private bool ImportXmlMain(DBConnection dbConnection, XmlImportParam importParam, MessageDelegate MessageCallBack, ReportProgressPrm prm, XmlImportHelper conv
            , uint schemaVersion, bool importMsrCoordiante, Distance intervalSub)
        {
            // All four references must be non-null; otherwise nothing is converted and false is
            // returned.
            if (dbConnection != null && importParam != null && prm != null && conv != null)
            {
                // Order matters here. File info and structure type are converted first; then, for
                // Version400 or later, InitializeImportParam reads the DbStructureInfo present in
                // the database at that point to choose station prefixes and the display style.
                conv.ConvertFileInfo();
                conv.ConvertStructureType();
                if (schemaVersion >= (int)SchemaVersion.Version400)
                {

                    InitializeImportParam(dbConnection, ref importParam);
                }
                // SchemaVersion/XmlPathの設定
                importParam.JobInfo.SchemaVersion = (int)schemaVersion;
                importParam.JobInfo.XmlPath = importParam.PathXML;
                // JobInfo and the prefix settings were added to the database when the job was
                // created. Here those records are updated with the schema version, the XML path
                // and any prefix changes made just above.
                importParam.JobInfo.UpdateDB(dbConnection);
                importParam.PointPrefixInfo.UpdateDB(dbConnection);

                conv.ConvertCRS();

                ReportProgress(prm.SetPrm(ProgressCRS, ProgressCtrlPT));

                // ラフ座標値を追加する

                conv.ConvertControlPoints(true);

                ReportProgress(prm.SetPrm(ProgressCtrlPT, ProgressRoadGM));

                // intervalSub is Distance.DataEmpty for a new job from CreateJobDB, and the
                // caller's value for a GTR import.
                conv.ConvertRoadGm(intervalSub);

                ReportProgress(prm.SetPrm(ProgressRoadGM, ProgressXSectionStart));

                // Cross sections and then survey sets are converted after the road geometry,
                // following the same order as the progress checkpoints.
                conv.ConvertXSections();

                ReportProgress(prm.SetPrm(ProgressXSectionStart, ProgressXSectionStart));

                conv.ConvertSurveySets();

                // Measured points are converted only when ImportMeasurePnt is set;
                // importMsrCoordiante separately decides whether their coordinates are taken. A
                // failure with a callback present is reported as a design-data exception and
                // returns false, which makes the caller roll back.
                if (importParam != null && importParam.ImportMeasurePnt == true)
                {
                    // 測定点の追加
                    if (conv.ConvertMsrPnts(importMsrCoordiante) == false
                        && MessageCallBack != null)
                    {
                        MessageCallBack(MessageType.Exception_DesignData);
                        return false;
                    }
                    ReportProgress(prm.SetPrm(ProgressXSectionEnd, ProgressMeasurePnt));
                }

                return true;
            }

            return false;
        }


        private static bool InitializeImportParam(DBConnection dbConnection
            , ref XmlImportParam importParam)
        {
            // Both arguments must be non-null and a DbStructureInfo must exist. Otherwise false is
            // returned and importParam is left unchanged.
            if (dbConnection != null && importParam != null)
            {
                DbStructureInfo dbStructureInfo = DbStructureInfo.SearchDB(dbConnection);
                if (dbStructureInfo != null)
                {
                    // JobInfo and PointPrefixInfo are properties, which cannot be passed by ref.
                    // They are therefore copied into locals, adjusted by SetStationType and
                    // assigned back.
                    var jobInfo = importParam.JobInfo;
                    var prefixInfo = importParam.PointPrefixInfo;
                    SetStationType(dbStructureInfo.StationType, ref jobInfo, ref prefixInfo);

                    importParam.JobInfo = jobInfo;
                    importParam.PointPrefixInfo = prefixInfo;

                    return true;
                }
            }

            return false;
        }

        private static void SetStationType(StationType stationType, ref JobInfo info, ref PointPrefixInfo prefix)
        {
           //Cドキュメンテーションの追加対応
            switch (stationType)
            {
                // Each station type sets the main prefix, the secondary prefix and the display
                // style. NO and STA use their own prefix with SP.; Cumulative has an empty main
                // prefix and cumulative distance display; SP uses SP with MC.; any other value
                // falls back to the NO settings.
                case StationType.NO:
                    prefix.PrefixNO = "NO.";
                    prefix.PrefixSP = "SP.";
                    info.PointDspStyle = PointDspStyle.NO_AddDist;
                    break;

                case StationType.STA:
                    prefix.PrefixNO = "STA.";
                    prefix.PrefixSP = "SP.";
                    info.PointDspStyle = PointDspStyle.NO_AddDist;
                    break;
                //Cドキュメンテーションの追加対応
                case StationType.Cumulative:
                    prefix.PrefixNO = "";
                    prefix.PrefixSP = "SP.";
                    info.PointDspStyle = PointDspStyle.CumulativeDist;
                    break;

                case StationType.SP:
                    prefix.PrefixNO = "SP";
                    prefix.PrefixSP = "MC.";
                    info.PointDspStyle = PointDspStyle.SP_CumulativeDist;
                    break;

                default:
                    prefix.PrefixNO = "NO.";
                    prefix.PrefixSP = "SP.";
                    info.PointDspStyle = PointDspStyle.NO_AddDist;
                    break;
            }
        }

        /// <summary>
        /// スケールの算出を行い、ImportParamを返す
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="importParam"></param>
        /// <returns></returns>
        public static XmlImportParam CalcScaleFactor(DBConnection dbConnection, XmlImportParam importParam)
        {
            // Every path returns the same parameter object. CalcScaleFactor is first set to
            // Distance.DataEmpty, so it stays empty unless a factor within range is found.
            if (dbConnection != null && importParam != null)
            {
                importParam.CalcScaleFactor = (double)Distance.DataEmpty;
                var conv = new XmlImportHelper(dbConnection);
                // The load result is not checked here. ConvertControlPoints(false) supplies the
                // control point list used for the estimate.
                conv.LoadXML(importParam.PathXML, importParam.PathSchema);
				var controlPointList = conv.ConvertControlPoints(false);
				if (importParam != null && importParam.IsCalcScaleFactor == true && controlPointList != null)
				{
					// GetScaleFactor returns 0 for every failure, so zero is treated as a failed
					// calculation with its own warning.
					importParam.SetCalcScaleFactor((Distance)XmlImport.GetScaleFactor(dbConnection, controlPointList));

					if (importParam.CalcScaleFactor == 0)
					{
						MesBox.ShowWarning(App.Properties.Resources.JobManagerMessage_ScaleCorrFailCalc);
						importParam.CalcScaleFactor = (double)Distance.DataEmpty;
						return importParam;
					}

					// Accepted factors lie within 0.9996 to 1.0004, inclusive. A value outside
					// that range gets the range warning and is reset to empty; for example 1.0005
					// is rejected while 1.0004 is kept.
					if (importParam.CalcScaleFactor < 0.9996 || importParam.CalcScaleFactor > 1.0004)
					{
						MesBox.ShowWarning(App.Properties.Resources.JobManagerMessage_ScaleCorrOverRange);
						importParam.CalcScaleFactor = (double)Distance.DataEmpty;
						return importParam;
					}
					return importParam;
				}
			}
			// Null arguments, IsCalcScaleFactor set to false, or a null point list all end here
			// with the failure warning.
			MesBox.ShowWarning(App.Properties.Resources.JobManagerMessage_ScaleCorrFailCalc);
			return importParam;
        }

        private static double GetScaleFactor(DBConnection dbConnection, List<DbControlPoint> controlrPntList)
        {
            // Reads the target CRS from the database. Without it, or with null arguments, the
            // result is 0.
            if (dbConnection != null && controlrPntList != null)
            {
                var dbCrs = DbCRS.SearchDB(dbConnection, CRSKind.TargetCrs);
                if (dbCrs != null)
                {

                    int zone = 0;
                    Boolean isTokyoDatum;
                    // Any geodetic datum text other than exactly "WGS84" sets isTokyoDatum.
                    isTokyoDatum = dbCrs.GeodeticDatum == "WGS84" ? false : true;
                    // The zone number is the text before the first "(" in HorizontalCoordSys; for
                    // example "9(...)" gives 9. With no "(", or with "(" at position 0, the result
                    // is 0. Non-numeric text before it makes int.Parse throw.
                    int iSpace = dbCrs.HorizontalCoordSys.IndexOf("(");

                    if (iSpace > 0)
                    {
                        zone = int.Parse(dbCrs.HorizontalCoordSys.Substring(0, iSpace));
                    }
                    else
                    {
                        return 0;
                    }
                    // An empty list, or a zone outside 1 to 19, gives 0.
                    if (controlrPntList.Count == 0 || zone < 1 || 19 < zone)
                    {
                        return 0;
                    }
                    Distance coordEastSum = (Distance)0.0;
                    int dataCount = 0;
                    // Only points with a non-null E value are summed and counted. Example: E
                    // values of 100.0 and 200.0 plus one null E give a sum of 300.0 and a count of
                    // 2.
                    foreach (var dotData in controlrPntList)
                    {
                        if (dotData.CoordValue.E != null)
                        {
                            coordEastSum += dotData.CoordValue.E;
                            dataCount++;
                        }
                    }

                    // The mean E value, 150.0 in that example, is passed as both coordinate
                    // arguments to ScaleFactor.GetPrm, together with the datum flag and the zone.
                    var meridianEquivalent = coordEastSum / (Distance)(double)dataCount;

                    return ScaleFactor.GetPrm(isTokyoDatum, zone, (double)meridianEquivalent, (double)meridianEquivalent);
                }
            }
            return 0;
        }



        /// <summary>
        /// GTRデータの取込みを行う
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xmlPath"></param>
        /// <param name="schemaPath"></param>
        /// <returns></returns>
        public DBConnection ImportGTR(App.DataCenter dataCenter, string xmlPath, string schemaPath, Distance intervalSub)
        {
            // Imports into the connection dataCenter already holds instead of creating a new job
            // file, with neither a message callback nor a progress callback, so the progress
            // reports here do nothing.
            try
            {
                // 工事の設定情報を取得
                var importParam = GetXmlImportParam(dataCenter, xmlPath, schemaPath);
                if (importParam != null)
                {
                    // Reuses the open connection; no database file is created or deleted by this
                    // method.
                    var dbConnection = dataCenter.DBConnection;

                    var prm = new ReportProgressPrm(null);

                    ReportProgress(prm.SetPrm(ProgressInfo, ProgressDOM));
                    // As in CreateJobDB, a failed step becomes an exception. Here rollback is the
                    // only cleanup, and the connection stays open under dataCenter.
                    try
                    {
                        // トランザクション開始
                        dbConnection.BeginTransaction();

                        if (ImportXml(dbConnection, importParam, null, prm, intervalSub) == false)
                        {
                            // エラー即中止
                            throw new Exception();
                        }
                        // トランザクション終了
                        dbConnection.CommitTransaction();
                    }
                    catch
                    {
                        dbConnection.RollBackTransaction();

                        return null;
                    }

                    ReportProgress(prm.SetPrm(100, 100));
                    return dbConnection;
                }
            }
            catch (Exception exc)
            {
                // Exceptions from building the parameters, or from outside the transaction block,
                // are rethrown unchanged.
                throw;
            }
            return null;
        }

        /// <summary>
        /// GTR取込みの設定値を取得する
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xmlPath"></param>
        /// <param name="schemaPath"></param>
        /// <returns></returns>
        static XmlImportParam GetXmlImportParam(App.DataCenter dataCenter, string xmlPath, string schemaPath)
        {
            // All three inputs must be present; otherwise null is returned, and ImportGTR then
            // returns null.
            if (dataCenter != null
                && !string.IsNullOrEmpty(xmlPath)
                && !string.IsNullOrEmpty(schemaPath))
            {
                // The database path, the job info and the prefix info are taken from dataCenter.
                // IsVer4 is also turned off alongside the two settings noted below.
                return new XmlImportParam(dataCenter.DBConnection.DBPath, DBConnection.DataBaseType.SQLight,
                                          xmlPath, schemaPath,
                                          dataCenter.JobInfo, dataCenter.PointPrefixInfo)
                                          {
                                              ImportMeasurePnt = false,                   // 測量データは取り込まない
                                              IsCalcScaleFactor = false,                  // スケールファクターの算出は行わない
                                              IsVer4 = false,
                                          };
            }

            return null;
        }

    }

    /// <summary>
    /// XML(TSF)を書き出すクラス
    /// </summary>
    public class XmlExport : BaseXmlImportExport
    {
        /// <summary>
        /// XmlExportの動作確認用メソッド
        /// </summary>
        /// <param name="xmlPath"></param>
        public static void ExportXml_Test(DBConnection dbConnection, string xmlPath)
        {
            // Exports without a progress callback.
            var xmlExport = new XmlExport();
            xmlExport.ExportXml(dbConnection, xmlPath, null);
        }

        /// <summary>
        /// XML出力用メソッド
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="xmlPath"></param>
        public void ExportXml(DBConnection dbConnection, string xmlPath, ProgressReportDelegate progressCallback)
        {
            var prm = new ReportProgressPrm(progressCallback);


            DbRoad dbRoad = null;
            DbCRS epsg = null;
            // Reads the road and the target CRS first. If that fails, the method returns before
            // any file is created.
            if (!XmlExportHelper.RadRoadData(dbConnection, out dbRoad, out epsg))
            {
                return;
            }
            string xmlns = string.Empty;        // xmlns属性値
            string xmlnsXsi = string.Empty;     // xmnls:xsi属性値
            string XsiSchemaLocation = string.Empty;    // xsi:schemaLocation属性値
            string xmlnsGm = string.Empty;
            SchemaVersion schemaVersion;        // xsdバージョン
            // Initialize supplies the schema version and the namespace strings used by the header
            // and by each section writer.
            XmlExportHelper.Initialize(dbConnection, out schemaVersion, out xmlns, out xmlnsGm, out XsiSchemaLocation, out xmlnsXsi);

            // Output is indented and uses CRLF line breaks.
            var settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineChars = "\r\n";

            // The using block disposes the writer, which closes the file even if a section writer
            // throws.
            using (var writer = XmlWriter.Create(xmlPath, settings))
            {
                // 最も外側の要素
                writer.WriteStartElement("tsf", "TSFormControlData", xmlns);

                // ファイルヘッダー部(<TSFormControlData～FileInfo>)
                XmlExportHelper.ExportHeader(dbConnection, writer, schemaVersion, xmlns, xmlnsGm, XsiSchemaLocation, xmlnsXsi);

                // Sections are written in a fixed order inside the single root element: header,
                // CRS and job information, control points, roads, cross sections, measured points,
                // and finally the point list. The progress checkpoints follow the same order.
                ReportProgress(prm.SetPrm(ProgressInfo, ProgressDOM));

                // 基準面情報出力から工事情報出力まで
                XmlExportHelper.ExportCRS(dbConnection, writer, xmlnsGm);

                ReportProgress(prm.SetPrm(ProgressCRS, ProgressCtrlPT));

                // 入力点出力（<ControlPointList>～</ControlPointList>）
                XmlExportHelper.ExportControlPoints(dbConnection, writer, epsg, xmlns);

                ReportProgress(prm.SetPrm(ProgressCtrlPT, ProgressRoadGM));

                // 路線出力（<RoadList>～</RoadList>）
                XmlExportHelper.ExportRoadGm(dbConnection, writer, dbRoad, epsg, schemaVersion, xmlnsGm);

                ReportProgress(prm.SetPrm(ProgressRoadGM, ProgressXSectionStart));

                // 横断出力（<XSectionSurveySetList>～</XSectionSurveySetList>）
                XmlExportHelper.ExportXSections(dbConnection, writer, schemaVersion, xmlns);

                ReportProgress(prm.SetPrm(ProgressXSectionStart, ProgressXSectionStart)); 

                // 出来形情報(<MeasuredPointList>～</MeasuredPointList>)
                XmlExportHelper.ExportMsrPnts(dbConnection, writer, schemaVersion, xmlns);

                ReportProgress(prm.SetPrm(ProgressXSectionEnd, ProgressMeasurePnt));

                // 計算基準杭(<PointList>～</PointList>)
                XmlExportHelper.ExportPnt(dbConnection, writer, xmlns);

                // Reports completion before the root element is closed.
                ReportProgress(prm.SetPrm(100, 100));

                // 最も外側の要素（閉じる）
                writer.WriteEndElement();

                // Flushes buffered output before the writer is disposed.
                writer.Flush();
            }
        }
    }

    /// <summary>
    /// インポート・エクスポートの基底クラス
    /// </summary>
    public class BaseXmlImportExport
    {
        // 進捗状況定義
        protected const int ProgressDB = 12;
        /// <summary>
        /// Checkpoints on a 0–100 scale in ascending order. Each stage reports the checkpoint it
        /// has reached and the next one.
        /// </summary>
        protected const int ProgressInfo = 14;
        protected const int ProgressDOM = 20;
        protected const int ProgressCRS = 24;
        protected const int ProgressCtrlPT = 26;
        protected const int ProgressRoadGM = 36;
        protected const int ProgressXSectionStart = 38;
        protected const int ProgressXSectionEnd = 92;
        /// <summary>
        /// Evaluates to 92 − 38 = 54.
        /// </summary>
        protected const int ProgressXSectionRange = ProgressXSectionEnd - ProgressXSectionStart;
        protected const int ProgressMeasurePnt = 96;

        /// <summary>
        /// Invokes the callback with both values when one is given; a null callback does nothing.
        /// </summary>
        protected void ReportProgress(ProgressReportDelegate progressCallback, int percentProgress, int percentNext)
        {
            if (progressCallback != null)
            {
                progressCallback.Invoke(percentProgress, percentNext);
            }
        }

        // DelegateParam
        protected void ReportProgress(ReportProgressPrm input)
        {
            // Passes on values already scaled by ReportProgressPrm. A null object or a null
            // delegate is ignored, so imports without a callback report nothing.
            if (input != null)
            {
                if (input.ProgressReportDelegate != null)
                {
                    input.ProgressReportDelegate.Invoke(input.PercentProgress, input.PercentNext);
                }
            }
        }

        /// <summary>
        /// Holds the callback and the latest pair of values set by SetPrm, and scales them into the
        /// Start–End range before they reach the callback.
        /// </summary>
        protected class ReportProgressPrm
        {
            public ReportProgressPrm(ProgressReportDelegate progressCallback)
            {
                this.ProgressReportDelegate = progressCallback;
                // The default range of 0 to 100 passes values through unchanged.
                Start = 0;
                End = 100;
            }

            public ReportProgressPrm(ProgressReportDelegate progressCallback, int start, int end)
            {
                this.ProgressReportDelegate = progressCallback;
                Start = start;
                End = end;
            }

            private int Start { get; set; }
            private int End { get; set; }

            /// <summary>
            /// Uses integer arithmetic with multiplication first. With Start 50 and End 100,
            /// Progress 20 gives 20 * 50 / 100 + 50 = 60; Progress 15 gives 750 / 100 = 7 after
            /// truncation, so 57.
            /// </summary>
            public int PercentProgress { get { return Progress * Range / 100 + Start; } }
            private int Range { get { return End - Start; } }
            private int Progress { get; set; }
            private int Next { get; set; }
            public int PercentNext { get { return Next * Range / 100 + Start; } }
            public ProgressReportDelegate ProgressReportDelegate { get; set; }

            public ReportProgressPrm SetPrm(int progress, int next)
            {
                // Overwrites the previous pair, so one object is reused for every stage. Returning
                // this lets the call sit directly inside ReportProgress.
                Progress = progress;
                Next = next;

                return this;
            }
        }
    }
}
