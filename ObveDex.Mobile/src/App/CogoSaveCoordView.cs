/*
 * Shows the result of a coordinate calculation so it can be saved as survey points, and writes
 * those points to the database and the survey log. Initialize fills the controls from the first
 * calculated coordinate. For division results it swaps the point-name field for a read-only name
 * prefix plus a user-entered name. DoWork then either records the coordinates one at a time,
 * stepping Index through CoordCalcList and reloading the controls after each save, or records all
 * division points at once inside one log block. Default names are built from the control points in
 * the database, skipping road and division reference points, and division names follow the form
 * head:group sign count.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 計算結果
    /// </summary>
    public class CogoSaveCoordView : BaseCoordInputView
    {
        /// <summary>
        /// Position in CoordCalcList of the coordinate shown in the controls for single saving. It
        /// starts at 0 and goes up by one after each successful save when the list holds more than
        /// one entry, so each RecordSingle call handles the next entry.
        /// </summary>
        private int Index;

        public CogoSaveCoordView(DataCenter dataCenter)
            : base(dataCenter)
        {
            ViewTitle = Resources.CommonDetail_CalcResult;
            LayoutType = Common.LayoutType.Normal;
        }

        /// <summary>
        /// Set only when DoWork succeeds, to the data passed in after CogoSaveCoordTool.Clear has
        /// been applied to it.
        /// </summary>
        public CogoAllLogic AllData { get; private set; }

        /// <summary>
        /// 坐標計算機能を使う
        /// </summary>
        /// <param name="cogoLogic">ｽﾃｯｶｽﾃﾞｰﾀ</param>
        /// <returns>初期化に成功するかどうか</returns>
        public bool Initialize(CogoLogic cogoLogic)
        {
            if (cogoLogic != null)
            {
                // Only the first calculated coordinate is shown at start; RecordSingle later loads
                // the remaining entries through Index.
                var coord = Util.Find(cogoLogic.CoordCalcList, 0);
                if (coord != null)
                {
                    var pointName = coord.PointName;
                    if (string.IsNullOrEmpty(pointName))
                    {
                        // An unnamed result gets the next free name derived from the control
                        // points in the database, or the CC text if no point qualifies.
                        pointName = GetDefaultPointName(DataCenter);
                    }

                    //座標設定
                    SetCoordinateControls(coord, true);

                    // For division results the group number comes from the first point's name
                    // (e.g. A:12+3 gives 12) and is shown in the read-only prefix. The user field
                    // can rename the whole set at save time, so the single name field is hidden.
                    if (cogoLogic.CogoLogicType == CogoLogic.CogoType.Division)
                    {
                        DivisionDefaultGroupNo = GetDivisionGroupNo(pointName);
                        ViewAddString.Item = GetDivisionHeadName(DivisionDefaultGroupNo);

                        ViewPointName.Visible = false;
                        ViewAddString.Visible = true;
                        ViewUserInput.Visible = true;
                    }
                    else
                    {
                        ViewPointName.Item = pointName;
                        ViewAddString.Visible = false;
                        ViewUserInput.Visible = false;
                        // Only the single-point path lets the user edit Z.
                        ViewCoordZ.ReadOnly = false;
                    }

                    //編集ﾃﾞｰﾀを許可しない
                    ViewClass.Visible = false;
                    return true;
                }
            }

            // Returns false and leaves the controls untouched when there is no logic or its list
            // has no entry at index 0.
            return false;
        }

        #region PointName
        private static string GetDefaultPointName(DataCenter dataCenter)
        {
            if (dataCenter != null)
            {
                var pointName = string.Empty;
                // Only control points serve both as the base for a new name and as the set checked
                // for collisions.
                var dbCoordList = DbCoordinate.SearchDbByType(dataCenter.DBConnection, SurveyCoordinate.PointType.ControlPoint);
                if (dbCoordList != null)
                {
                    //第1は一番若い点名により、大きいのIDで
                    dbCoordList.Sort((lhs, rhs) => rhs.PointCtrl.PointID.CompareTo(lhs.PointCtrl.PointID));

                    // Reads the naming settings; prm.Increment is the step passed to
                    // IncrementPointName.
                    var prm = new NamePrmIO();
                    prm.Read();

                    for (int i = 0; i < dbCoordList.Count; i++)
                    {
                        var dbCoord = dbCoordList[i];
                        //参照ポイントは飛びます
                        var roadNameFlg = CheckRoadPointName(dataCenter, dbCoord.PointCtrl.PointName);
                        var divisionNameFlg = StakeoutDivisionLineReferencePositionView.CheckDivitionPointName(dbCoord.PointCtrl.PointName);
                        // Road reference points and division points are never used as a base, so a
                        // default name does not continue such a series.
                        if (roadNameFlg || divisionNameFlg)
                        {
                            continue;
                        }

                        for (int j = 0; j < dbCoordList.Count; j++)
                        {
                            // The candidate depends only on this point's name and prm.Increment.
                            // If a control point already has that name, the search moves to the
                            // point with the next lower ID. When every point is skipped or taken,
                            // the CC text is returned.
                            pointName = PointNameUtility.IncrementPointName(dbCoord.PointCtrl.PointName, prm.Increment);
                            var find = dbCoordList.Find((DbCoordinate input) => input.PointCtrl.PointName == pointName);
                            if (find == null)
                            {
                                return pointName;
                            }
                        }
                    }
                }
            }

            // 存在しない場合は、CC を返す
            return Resources.CommonCoordType_CC;
        }

        private static bool CheckRoadPointName(DataCenter dataCenter, string pointName)
        {
            if (dataCenter != null)
            {
                // Finds the first R, L or comma in the name, since the character class holds all
                // three. E.g. for A1R12.5 the match is the R at index 2.
                var mat = new Regex("[R,L]{1}").Match(pointName);
                if (mat.Success)
                {
                    // The text before the match must itself be a road point name (for A1R12.5 that
                    // is A1). A match at index 0 gives an empty prefix, which
                    // CheckRoadPointNameMain rejects, so the method returns false.
                    var firstPt = pointName.Substring(0, mat.Index);
                    if (CheckRoadPointNameMain(dataCenter, firstPt))
                    {
                        var indexStart = (mat.Index + 1);
                        var indexLength = (pointName.Length - mat.Index - 1);
                        // indexStart equals pointName.Length only when the match is the last
                        // character, e.g. A1R, which counts as a road point with no number after
                        // it. Otherwise indexLength is at least 1, so title is not empty here.
                        if (0 <= indexStart && indexStart < pointName.Length &&
                            0 <= indexLength && indexLength <= pointName.Length)
                        {
                            var title = pointName.Substring(indexStart, indexLength);
                            if (!string.IsNullOrEmpty(title))
                            {
                                // The remainder must be digits with at most one decimal point, so
                                // 12.5 and 12 pass while 12a fails.
                                mat = new Regex(@"^(?<num>\d*\.{0,1}\d*)$").Match(title);
                                return mat.Success;
                            }
                            return false;  // 場所名＋数字がない
                        }
                        return true;        // 場所名がない
                    }
                }
                else
                {
                    // A name without R, L or comma is checked as a whole.
                    return CheckRoadPointNameMain(dataCenter, pointName);
                }
            }
            return false;
        }

        private static bool CheckRoadPointNameMain(DataCenter dataCenter, string pointName)
        {
            // Empty names are never treated as road points.
            if (dataCenter != null && !string.IsNullOrEmpty(pointName))
            {
                var rdPointName = new RoadPointName(dataCenter);
                // A name counts as a road point if RoadPointName yields non-empty text for it, or
                // if it appears among the ListEM element points of the coordinate control list.
                if (!string.IsNullOrEmpty(rdPointName.ToString(pointName)))
                {
                    return true;
                }

                // 路線図参照ポイントを絞る
                var find = dataCenter.CoordinateControlList.ListEM.Find((DbElementPnt input) => input.PointCtrl.PointName == pointName);
                if (find != null)
                {
                    return true;
                }
            }

            return false;
        }

        private static string GetDefaultPointName(DataCenter dataCenter, string defaultPointName)
        {
            if (dataCenter != null)
            {
                var dbCoordList = DbCoordinate.SearchDbByType(dataCenter.DBConnection, SurveyCoordinate.PointType.ControlPoint);
                if (dbCoordList != null)
                {
                    var prm = new NamePrmIO();
                    prm.Read();

                    // At most Count checks are made. Each hit advances the name by prm.Increment
                    // and the first free name is returned. After Count hits in a row, the last
                    // advanced name is returned without being checked.
                    for (int i = 0; i < dbCoordList.Count; i++)
                    {
                        var find = dbCoordList.Find((DbCoordinate input) => input.PointCtrl.PointName == defaultPointName);
                        if (find != null)
                        {
                            defaultPointName = PointNameUtility.IncrementPointName(defaultPointName, prm.Increment);
                        }
                        else
                        {
                            return defaultPointName;
                        }
                    }
                }
            }

            return defaultPointName;
        }
        #endregion

        private static int GetDivisionGroupNo(string pointName)
        {
            var strHead = string.Empty;
            var grpNo = 0;
            var strSgn = string.Empty;
            var count = 0;

            // A name that does not fit head:group sign count leaves grpNo at 0, which
            // GetDivisionHeadName turns into a prefix with no group.
            GetDivisionNameInfo(pointName, ref strHead, ref grpNo, ref strSgn, ref count);
            return grpNo;
        }
        #region record

        public async Task<bool> DoWork(CogoLogic cogoLogic, CogoAllLogic allData)
        {
            var done = false;
            if (cogoLogic.CogoLogicType == CogoLogic.CogoType.Division)
            {
                // Division points are saved all at once and synchronously. Other results go
                // through RecordSingle, which returns false until the last coordinate of the list
                // has been saved.
                done = RecordList(DataCenter, cogoLogic, allData.StakeoutDivisionLogic);
            }
            else
            {
                done = await RecordSingle(DataCenter, cogoLogic, allData);
            }

            if (done)
            {
                // Clearing and storing AllData happen only after the whole result is saved, so a
                // partial single save keeps the calculation data for the next call.
                CogoSaveCoordTool.Clear(cogoLogic, ref allData);
                AllData = allData;
                return true;
            }
            return false;
        }

        private async Task<bool> RecordSingle(DataCenter dataCenter, CogoLogic cogoLogic, CogoAllLogic allData)
        {
            if (cogoLogic.CoordCalcList != null)
            {
                var list = cogoLogic.CoordCalcList;
                // Index selects the coordinate currently shown; a missing or empty one ends the
                // save with the calculation-failed warning.
                var coord = Util.Find(list, Index);
                if (coord != null && !coord.IsEmpty())
                {
                    if (await AddToDB(dataCenter, cogoLogic, allData) == false)
                        return false;
                }
                else
                {
                    MesBox.ShowWarning(Resources.CommonMessage_CalculationFailed);
                    return false;
                }

                // With several results, next is true only when the entry just saved was the last
                // one. E.g. with three results, the calls at Index 0 and 1 load the following
                // coordinate and return false, and the call at Index 2 returns true. A one-entry
                // list returns true at once.
                if (list.Count > 1)
                {
                    var next = ((list.Count - 1) == Index);
                    Index++;
                    if (next != true)
                    {
                        coord = Util.Find(list, Index);
                        if (coord != null)
                        {
                            // Each following coordinate gets a freshly computed default name,
                            // ignoring any name the calculation gave it.
                            ViewPointName.Item = GetDefaultPointName(dataCenter);
                            SetCoordinateControls(coord, true);
                        }
                    }
                    return next;
                }

                return true;
            }

            return false;
        }

        private async Task<bool> AddToDB(DataCenter dataCenter, CogoLogic cogoLogic, CogoAllLogic allData)
        {
            // The coordinate is read back from the controls, so user edits such as Z in single
            // mode are what gets saved, together with the name, code and note fields.
            var input = GetCoordinate();
            var coord = CogoSaveCoordTool.GetCoordinate(input, ViewPointName.Item, ViewPointCode.Item, ViewNote.Item);

            // 座標値チェック
            if (CheckInputCoordData(coord.Coordinate))
            {
                // 参照点・同名点チェック
                if (await ReferencePotionRecordTool.CheckSameName(dataCenter, coord))
                {
                    // Reached only after the coordinate values pass CheckInputCoordData and the
                    // awaited same-name and reference-point check passes. The database record, the
                    // log entry and the record message then follow in this order.
                    CoordinateControl.RecordToDB_Coordinate(dataCenter, coord);
                    CogoSaveCoordTool.LogWrite(dataCenter, coord, cogoLogic, allData);
                    MesBox.ShowRecordMessage();
                    return true;
                }
            }
            return false;
        }

        private bool RecordList(DataCenter dataCenter, CogoLogic cogoLogic, BaseStakeoutDivisionLogic stakeoutDivisionLogic)
        {
            // Every calculated coordinate is converted with the shared point code and note; names
            // are then replaced using the user's entry if one was given.
            var coords = CogoSaveCoordTool.GetCoordinates(cogoLogic.CoordCalcList, string.Empty, ViewPointCode.Item, ViewNote.Item);
            coords = GetDivisionCoordinates(coords, ViewUserInput.Item);

            // The && keeps AddsToDB from running when any check fails, so nothing is written
            // unless all checks pass.
            if (CheckCoordinates(dataCenter, coords) && AddsToDB(dataCenter, coords, stakeoutDivisionLogic))
                return true;
            return false;
        }

        private static List<SurveyCoordinate> GetDivisionCoordinates(List<SurveyCoordinate> list, string userInput)
        {
            // With an empty user entry the same list is returned unchanged; otherwise a new list
            // with the same length and order is built.
            if (string.IsNullOrEmpty(userInput) == false)
            {
                var newList = new List<SurveyCoordinate>();
                foreach (var item in list)
                {
                    var newItem = GetDivisionNewCoordinate(item, userInput);
                    newList.Add(newItem);
                }
                return newList;
            }

            return list;
        }

        private static SurveyCoordinate GetDivisionNewCoordinate(SurveyCoordinate coordinate, string userInput)
        {
            if (coordinate != null)
            {
                if (string.IsNullOrEmpty(userInput) == false)
                {
                    var head = string.Empty;
                    var grpNo = 0;
                    var sgn = string.Empty;
                    var count = 0;

                    // Only names of the form head:group sign count are renamed; all others are
                    // returned as given. A null coordinate yields null.
                    if (GetDivisionNameInfo(coordinate.PointName, ref head, ref grpNo, ref sgn, ref count))               // 分割数量あり(line & curve)
                    {
                        return GetDivisionTempCoordinate(coordinate, head, userInput, sgn, count);
                    }

                    return coordinate; // line(分割距離)
                }
                else
                {
                    return coordinate;                 // line(分割距離) 
                }
            }
            return null;
        }

        private static SurveyCoordinate GetDivisionTempCoordinate(SurveyCoordinate coordinate, string head, string userInputName, string sgn, int count)
        {
            var newCoordinate = new SurveyCoordinate(coordinate);
            // The group number is replaced by the user text while head, sign and count are kept,
            // e.g. A:12+3 with user text X becomes A:X+3.
            newCoordinate.PointName = string.Format("{0}:{1}{2}{3}", head, userInputName, sgn, count);

            return newCoordinate;
        }

        private static bool GetDivisionNameInfo(string pointName, ref string strHead, ref int grpNo, ref string strSgn, ref int count)
        {
            // The name is reversed so the regex reads it from its end. A:12+3 reversed is 3+21:A,
            // giving num 3, sign +, grp 21 and head A, which are reversed back to 3, 12 and A. The
            // head may hold only word characters, and a single colon must separate it from the
            // digits.
            var newPointName = StringToolDivide.StrRev(pointName);
            var mat = new Regex(@"^(?<num>\d+)(?<sgn>[-+])(?<grp>\d+)[:](?<head>\w*)$").Match(newPointName);
            if (mat.Success)
            {
                var str_num = mat.Groups["num"].Value;
                str_num = StringToolDivide.StrRev(str_num);
                // The ref outputs are assigned only on a match; otherwise the caller's values stay
                // as they were and false is returned.
                count = int.Parse(str_num);

                strSgn = mat.Groups["sgn"].Value;

                var str_grp = mat.Groups["grp"].Value;
                str_grp = StringToolDivide.StrRev(str_grp);
                grpNo = int.Parse(str_grp);

                strHead = mat.Groups["head"].Value;
                strHead = StringToolDivide.StrRev(strHead);
                return true;
            }

            return false;
        }

        private static string GetDivisionHeadName(int groupNo)
        {
            // E.g. group 12 gives prefix:12, while 0 or -1 gives prefix: with nothing after the
            // colon.
            return (groupNo > 0) ? string.Format("{0}:{1}", Resources.StakeoutDivision_PointName, groupNo) : string.Format("{0}:", Resources.StakeoutDivision_PointName);
        }


        private void userInput_SelectedChanged(object sender, EventArgs e)
        {
            var viewString = sender as ViewString;
            if (viewString != null)
            {
                // While the user field is empty, the prefix shows the group number from the first
                // point's name. Once text is entered, -1 drops the number, because the user text
                // takes the group's place in each saved name.
                var groupNo = (viewString.Item == string.Empty) ? DivisionDefaultGroupNo : -1;
                ViewAddString.Item = GetDivisionHeadName(groupNo);
            }
        }

        /// <summary>
        /// Group number read from the first point's name in Initialize; it is restored in the
        /// prefix whenever the user field is cleared.
        /// </summary>
        private int DivisionDefaultGroupNo
        {
            get;
            set;
        }

        private bool CheckCoordinates(DataCenter dataCenter, List<SurveyCoordinate> list)
        {
            // All coordinate values are checked before any name is looked up, and the first
            // invalid coordinate stops the check.
            foreach (var item in list)
            {
                if (CheckInputCoordData(item.Coordinate) == false)
                {
                    return false;
                }
            }

            if (CheckExistSameNameCoordinateByInput(dataCenter, list) == false)
            {
                MesBox.ShowWarning(Resources.CommonMessage_AlreadySamePoint);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when no coordinate in the list has a name that CoordinateControl finds
        /// already existing. It returns false on null input or on the first name found.
        /// </summary>
        private static bool CheckExistSameNameCoordinateByInput(DataCenter dataCenter, List<SurveyCoordinate> list)
        {
            if (dataCenter != null && list != null)
            {
                foreach (var item in list)
                {
                    SurveyCoordinate coordDb = new SurveyCoordinate();
                    if (CoordinateControl.CheckExistSameNameCoordinateByInput(dataCenter, item, out coordDb))
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        private static bool AddsToDB(DataCenter dataCenter, List<SurveyCoordinate> list, BaseStakeoutDivisionLogic data)
        {
            if (dataCenter != null && list != null)
            {
                // One LogRecord holds a single division block: LogStart, the geometry attributes
                // for the division type, the division parameters, then each saved point as its own
                // RefPtData entry, then LogEnd.
                var lg = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                // A line division logs its two defining coordinates. Any division type other than
                // line, circle or curve returns false without writing any points.
                if (data is StakeoutDivisionLineLogic)
                {
                    lg.LogStart(TagNo.CogoDivision);
                    lg.LogOutAtrb(AtrNo.CogoCP_SLineDef, (int)AtrCogoCP_SLineDef.ByCoord);
                    lg.LogOutCoordP1(data.CoordP1, true);
                    lg.LogOutCoordP2(data.CoordP2, true);
                    LogWrite_DivisionPrm(data, lg);

                    AddToDBMain(dataCenter, list, lg);

                    lg.LogEnd();
                    MesBox.ShowRecordMessage();
                    return true;
                }
                else if (data is StakeoutDivisionCircleLogic)                                                                                 // circle
                {
                    var div_circle = (StakeoutDivisionCircleLogic)data;
                    // A circle division is logged by its P1 coordinate and its radius.
                    lg.LogStart(TagNo.CogoDivisionCircle);
                    lg.LogOutCoordP1(div_circle.CoordP1, true);
                    lg.LogOutValue(AtrNo.SvOfsC_Radius, div_circle.Radius);
                    LogWrite_DivisionPrm(data, lg);

                    AddToDBMain(dataCenter, list, lg);

                    lg.LogEnd();
                    MesBox.ShowRecordMessage();
                    return true;
                }
                else if (data is StakeoutDivisionCurveLogic)                                                                                  // curve
                {
                    var div_curve = (StakeoutDivisionCurveLogic)data;
                    var curveLogic = div_curve.StakeoutCurveOffsetLogic;
                    lg.LogStart(TagNo.CogoDivisionCurve);
                    lg.LogOutAtrb(AtrNo.SvOfsC_DefCurve, (int)curveLogic.CurvePrmWay);
                    lg.LogOutAtrb(AtrNo.SvOfsL_CPointCoordSetting, (int)curveLogic.SelectWayCoord);
                    // The curve angles pass through BasicCalc2D.TurnHAngle before logging; radius
                    // and arc length are logged as computed.
                    lg.LogOutValue(AtrNo.SvOfsC_HA1, BasicCalc2D.TurnHAngle(curveLogic.CurveOffsetResult.HA1));
                    lg.LogOutValue(AtrNo.SvOfsC_HA2, BasicCalc2D.TurnHAngle(curveLogic.CurveOffsetResult.HA2));
                    lg.LogOutValue(AtrNo.SvOfsC_Radius, curveLogic.CurveOffsetResult.Radius);
                    lg.LogOutValue(AtrNo.SvOfsC_ArcLeng, curveLogic.CurveOffsetResult.ArcLength);

                    lg.LogOutCoordP1(curveLogic.CoordP1, true);
                    lg.LogOutCoordP2(curveLogic.CoordP2, true);
                    LogWrite_DivisionPrm(data, lg);

                    AddToDBMain(dataCenter, list, lg);

                    lg.LogEnd();
                    MesBox.ShowRecordMessage();
                    return true;
                }
            }
            return false;
        }

        private static void AddToDBMain(DataCenter dataCenter, List<SurveyCoordinate> list, LogRecord lg)
        {
            foreach (var item in list)
            {
                // Each point is stored and then logged right away, so database and log order both
                // follow the list.
                CoordinateControl.RecordToDB_Coordinate(dataCenter, item);
                lg.LogStart(TagNo.RefPtData);
                lg.LogOutDbCoord(item, string.Empty);
                lg.LogEnd();
            }
        }

        private static void LogWrite_DivisionPrm(BaseStakeoutDivisionLogic data, LogRecord lg)
        {
            lg.LogOutAtrb(AtrNo.CogoDiv_Way, (int)data.DivisionWay);
            // Only the value that defines the division is logged: the count for Division,
            // otherwise the pitch.
            if (data.DivisionWay == BaseStakeoutDivisionLogic.Division_Way.Division)
            {
                lg.LogOutValue<int>(AtrNo.CogoDiv_Num, data.DivisionNum);
            }
            else
            {
                lg.LogOutValue(AtrNo.CogoDiv_Pitch, data.DivisionPitch);
            }
        }
        #endregion

        #region forms

        protected override void OnInitialize()
        {
            // The base views are built first. The two division views are appended after them and
            // stay hidden until Initialize shows them for a division result.
            base.OnInitialize();

            ViewAddString = new ViewString();
            ViewAddString.TextMain = Resources.CommonDetail_AddPointName;
            ViewAddString.ReadOnly = true;
            ViewAddString.Visible = false;
            ViewList.Add(ViewAddString);

            ViewUserInput = new ViewString();
            ViewUserInput.TextMain = Resources.CommonDetail_PointName;
            ViewUserInput.Visible = false;
            // Empty input is allowed so the user can clear the field, which makes
            // userInput_SelectedChanged restore the group number in the prefix.
            ViewUserInput.AcceptEmpty = true;
            ViewUserInput.SelectedChanged += new EventHandler(userInput_SelectedChanged);
            ViewList.Add(ViewUserInput);
        }

        public ViewString ViewAddString
        {
            get;
            private set;
        }

        public ViewString ViewUserInput
        {
            get;
            private set;
        }
        #endregion
    }
}
