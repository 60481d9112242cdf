/*
 * Converts road alignments between the app's database and SIMA-style text records, in both
 * directions. Export reads one alignment's IP points, element points, intermediate and break
 * points, cross sections and stake data, and builds CoordinateList, whose 1-based positions become
 * point numbers, and RoadList, which holds the IP, main, centre and stake lines; a chain of state
 * objects then turns this context into text lines. Import passes each recognised record line to
 * the current state, and the public Add and Set methods fill RoadList and CoordPointNoList around
 * a current edit number. RoadDataAddToDB then stores each road group in its own transaction and
 * waits for the alignment calculation to finish.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using Properties = ObveDex.Mobile.App.Properties;
using Tables = ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.DataExchange 
{
    /// <summary>
    /// Ｓｉｍａ道路取込み・取出し作成クラス
    /// </summary>
    public class SIMARoadContext : Context
    {
        #region Constructors & Destructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SIMARoadContext()
        {
            // All three lists start empty rather than null, so the Add methods, the export
            // builders and the final count check in Import can use them at once on a new context.
            this.RoadList = new List<SIMARoadData>();
            this.CoordinateList = new List<DbCoordinate>();
            this.CoordPointNoList = new List<CoordPointNo>();
            // CurrentNo 0 means no road has been added yet. AddToElementSection, SetRoadAttribute
            // and GetCurrentRoadData all look roads up by this number, so before the first
            // AddToRoadData they can only reach a road whose No is 0.
            this.CurrentNo = 0;
            // Import begins from this start state and replaces it with whatever each ImportExecute
            // returns. Export builds its own start state locally, so running an export does not
            // move the import state.
            this.m_State = new SIMARoadStartState();
            // Initialize runs only after every list, the edit number and the start state have been
            // set.
            this.Initialize();
        }

        #endregion

        #region Fields
        /// <summary>
        /// 座標格納ファイル
        /// </summary>
        private List<DbCoordinate> m_coordinateList;
        /// <summary>
        /// 道路情報格納ファイル
        /// </summary>
        private List<SIMARoadData> m_roadList;

        /// <summary>
        /// 線形計算完了待ちイベント
        /// </summary>
        private AutoResetEvent m_AutoReset = new AutoResetEvent(false);

        #endregion 

        #region Properties

        /// <summary>
        /// 状態プロパティ
        /// </summary>
        private SIMARoadBaseState m_State { get; set; }

        /// <summary>
        /// 座標格納ファイルプロパティ
        /// </summary>
        public List<DbCoordinate> CoordinateList
        {
            get
            {
                // The getter returns the backing field itself. RoadDataGetFormBD passes that field
                // by ref to its static helpers, which a property cannot be, so the property and
                // those ref calls always work on the same list object.
                return this.m_coordinateList;
            }

            set
            {
                // Assigning a list here replaces the field that the export helpers fill;
                // RoadDataGetFormBD only appends, so any entries already in an assigned list stay
                // in front of the exported points and shift their 1-based numbers.
                this.m_coordinateList = value;
            }
        }

        /// <summary>
        /// 点名と点番格納ファイルプロパティ
        /// </summary>
        internal List<CoordPointNo> CoordPointNoList { get; set; }

        /// <summary>
        /// 道路情報格納ファイルプロパティ
        /// </summary>
        public List<SIMARoadData> RoadList
        {
            get
            {
                // RoadList holds the roads built from the database on export and the roads read
                // from the file on import; neither Export nor Import clears it before adding.
                return this.m_roadList;
            }

            set
            {
                // The setter keeps no copy, so the caller's list is the one that AddToRoadData,
                // SetRoadAttribute and the export builders add to.
                this.m_roadList = value;
            }
        }
        
        /// <summary>
        /// 現在処理中の編集番プロパティ
        /// </summary>
        private int CurrentNo { get; set; }

        #endregion

        #region Constants

        /// <summary>
        /// タイムアウト
        /// </summary>
        private const int TIMEOUT = 3000;

        /// <summary>
        /// 測量座標点と道路中心線等の交点同等誤差
        /// </summary>
        private const double EquivalenceRange = 0.001;
        #endregion

        #region Events
        #endregion

        #region Interfaces
        #endregion

        #region Methods

        /// <summary>
        /// SIMA形式ファイルを取出ます
        /// </summary>
        /// <param name="param">パラメータ</param>
        /// <param name="stream">ファイル情報</param>
        public override void Export(DataExchangeParam param, DataStream stream)
        {
            // A null parameter or stream makes the call a no-op: no progress is reported, nothing
            // is gathered from the database and no exception is thrown.
            if((param == null) || (stream == null)) return;
            // The status text is set before any work so that the first progress report is shown
            // with the data-creation message.
            this.StateMessage = Properties.Resources.DataExchangeMessage_ExportCreateData;
            // The first progress span, 0 to 20, covers reading the alignment and building the
            // point and road lists in RoadDataGetFormBD.
            this.ProgressReport(0d, 20d);

            // This fills CoordinateList and RoadList on this instance. It must run before the
            // state loop, because each state is handed this context and builds its records from
            // those lists.
            this.RoadDataGetFormBD(param);

            // Every output line is collected here first; nothing is written to the stream until
            // the whole state chain has finished, so a cancel during the chain writes nothing.
            List<string> stringList = new List<string>();
            // A fresh start state is used on every export, independent of m_State, which only
            // import advances.
            SIMARoadBaseState state = new SIMARoadStartState();
            List<string> strDataList;
            // The chain ends when a state returns null. Lines are appended in the order the states
            // run, so that order is the record order of the output.
            while(state != null)
            {
                // ExportExecute returns the next state and hands its lines back through
                // strDataList; AddRange below needs a list from every state, even an empty one.
                state = state.ExportExecute(this, param, out strDataList);
                stringList.AddRange(strDataList);
                // Cancellation is checked after each state, so a cancel takes effect once the
                // current state has produced its lines rather than in the middle of one.
                this.CheckCancel();
            }

            // The second progress span starts at 20, where data gathering ended, and runs to 99
            // while the collected lines are written.
            this.ProgressReport(20d, 99d);
            // prevPer is the progress value before the first line is written; it is passed to
            // ExportFileMain together with the per-line step computed below.
            double prevPer = 20d;
            // The export range from 20 to 99 is split evenly over the output lines. For example,
            // 79 lines give 1 per line. With no lines the step is 99.
            double perMain = (stringList.Count == 0) ? 99d : (99d - prevPer) / stringList.Count;
            // ExportFileMain writes the collected lines to the stream, given the start value and
            // the per-line step computed above.
            this.ExportFileMain(stream, stringList, prevPer, perMain);

            // A serial export is closed by sending the terminal end code.
            if(stream.Type == StreamType.Serial)
            {
                Context.WriteEndCode(stream); // 端末終了記号送信
            }
        }

        /// <summary>
        /// SIMA形式ファイルを取込みます
        /// </summary>
        /// <param name="param">パラメータ</param>
        /// <param name="stream">ファイル情報</param>
        public override void Import(DataExchangeParam param, DataStream stream)
        {
            // As in Export, a null parameter or stream returns at once without reading anything or
            // throwing.
            if((param == null) || (stream == null)) return;

            // FileSize is kept on the context before reading starts; ImportProgressReport is then
            // given the stream after every record.
            this.FileSize = stream.FileSize;
            // readBuffer and line are both passed by ref to ImportProgressReport after each
            // record, so either may be changed by it between iterations.
            string readBuffer = string.Empty;
            string line = string.Empty;
            try
            {
                // The first line is read with Stream_ReadLine and later lines with StreamReadLine
                // and TIMEOUT. An empty string from either ends the loop.
                line = this.Stream_ReadLine(stream);
                // The loop runs while a non-empty line is in hand; a line that is only CR LF is
                // turned into an empty string below, which also stops it.
                while(line != string.Empty)
                {
                    // Only known record codes followed by a comma are passed to the state machine.
                    // A bare line break ends the reading; any other line is a format error.
                    if(new Regex("^\\s*((A0[01])|(A99)|(B0[1-4])|(C0[0-4])|(C99)|(D00)|(D99)|(E0[1-3])|(E99)|(F0[03])|(F99)|(H0[01])|(H99)|(I0[0-2])|(I99)|(J0[0-8])|(J99)|(L0[0-9])|(L1[0-6])|(L19)|(L99)|(G00)|(G99)|(Z0[01]))\\s*,").Match(line).Success)
                    {
                        // The current state handles the record and returns the state for the next
                        // one; the line is passed on exactly as read, including any leading spaces
                        // the pattern allows.
                        this.m_State = this.m_State.ImportExecute(this, param, line);
                        // ReadLine counts only recognised records; the blank line that ends
                        // reading and rejected lines are not counted.
                        this.ReadLine++;
                        // Progress is reported after each record and before the next line is
                        // requested.
                        this.ImportProgressReport(stream, ref readBuffer, ref line);
                        // A null state means that the final record was read, so no further line is
                        // requested.
                        if(this.m_State != null)
                        {
                            // StreamReadLine gets TIMEOUT, which is 3000, for every line after the
                            // first. A TimeoutException raised while reading is handled by the
                            // catch further down.
                            line = this.StreamReadLine(stream, TIMEOUT);
                        }
                    }
                    else if(line == "\r\n")
                    {
                        // A line holding only CR LF ends reading; anything after it on the stream
                        // is not read.
                        line = string.Empty;
                    }
                    else
                    {
                        // An unrecognised line aborts the whole import. Its Id is not the end
                        // code, so the DataExchangeException catch below rethrows it to the
                        // caller.
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                    }
                }

                // An end code on the stream is raised as an exception and caught just below, so it
                // ends reading without an error.
                if(stream.EndCode)
                {
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_SERIAL_END_CODE);
                }
            }
            catch(DataExchangeException ex)
            {
                // Only the end-code exception is swallowed here; every other
                // DataExchangeException, such as the format error above, goes on to the caller.
                if(ex.Id != DataExchangeException.DeExceptionID.ERR_SERIAL_END_CODE) throw;
            }
            catch(TimeoutException)
            {
                // A timeout ends reading only on a serial stream; on a file it is rethrown.
                if(stream.Type != StreamType.Serial) throw;
            }

            // Import needs at least one point and one road; otherwise it fails with a no-data
            // error.
            if((this.CoordPointNoList.Count == 0) || (this.RoadList.Count == 0))
            {
                // This check runs however reading ended, including a serial end code or a serial
                // timeout, so a stream cut off before any point or road arrived still fails here.
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }

            try
            {
                // Only File and Serial streams report progress at this point; any other stream
                // type goes straight on to storing.
                switch(stream.Type)
                {
                    case StreamType.File:
                        // For a file a single 0 to 99 span covers all the database work that
                        // follows.
                        this.ProgressReport(0d, 99d);
                        break;
                    case StreamType.Serial:
                        // For a serial stream the 0 to 1 span is reported first and then the same
                        // 0 to 99 span as for a file.
                        this.ProgressReport(0d, 1d);
                        this.ProgressReport(0d, 99d);
                        break;
                }

                // RoadDataAddToDB writes every road group and then blocks until the alignment
                // calculation signals, so Import returns only after both are done.
                this.RoadDataAddToDB(param);
            }
            catch(DataExchangeException)
            {
                // DataExchangeExceptions such as no data or road already exists are passed up with
                // their own Id; only other exceptions are turned into a format error below.
                throw;
            }
            catch(Exception)
            {
                // Any other failure while storing is reported as a format error.
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
            }
        }

        /// <summary>
        /// 道路情報を追加する
        /// </summary>
        /// <param name="roadData">道路情報</param>
        /// <returns>現在処理中の編集番</returns>
        public int AddToRoadData(SIMARoadData roadData)
        {
            // A null road or a null list adds nothing, leaves CurrentNo as it is and returns 0.
            if((roadData != null) && (this.RoadList != null))
            {
                // Roads are kept in arrival order. Road numbers are not checked for repeats; every
                // lookup by CurrentNo takes the first road with that number.
                this.RoadList.Add(roadData);
                // The new road becomes the current one, so later sections and attributes go to it
                // until the next road is added.
                this.CurrentNo = roadData.No;
                return this.CurrentNo;
            }

            return 0;
        }

        /// <summary>
        /// 現在処理中の道路情報に区間を追加する
        /// </summary>
        /// <param name="section">区間</param>
        public void AddToElementSection(SIMAElementSection section)
        {
            // Sections are attached to the current road, the first one whose No equals CurrentNo;
            // with no such road the section is dropped.
            if((this.RoadList != null) && (section != null))
            {
                foreach(SIMARoadData road in this.RoadList)
                {
                    // A section with fewer than two points is dropped without notice, even when
                    // the current road exists, so every stored section has a start and an end
                    // point.
                    if((road.No == this.CurrentNo) && (section.ElementPntList.Count > 1))
                    {
                        road.AddToSectionList(section);
                        // Only the first road with the current number receives the section.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 座標情報を追加する
        /// </summary>
        /// <param name="coordinate">座標</param>
        /// <param name="no">点番</param>
        /// <param name="prefixInfo">接頭語情報</param>
        public void AddToCoordinate(DbCoordinate coordinate, int no, PointPrefixInfo prefixInfo)
        {
            // The pair of point number and coordinate is built by the static helper, which adds it
            // to the list it is given.
            AsyncData data = AddToCoordinateMain(coordinate, no, prefixInfo, this.CoordPointNoList);
            if(data != null)
            {
                // AsyncData holds the very list it was given, so this assignment stores back the
                // list already in use; when any argument is null, data is null and nothing
                // changes.
                this.CoordPointNoList = data.CoordPointNoList;
            }
        }

        /// <summary>
        /// 座標情報を点名と点番格納ファイルへ追加する
        /// </summary>
        /// <param name="coordinate">座標</param>
        /// <param name="no">点番</param>
        /// <param name="prefixInfo">接頭語情報</param>
        /// <param name="coordPointNoList">点名と点番格納ファイル</param>
        /// <returns>追加後の情報</returns>
        private static AsyncData AddToCoordinateMain(DbCoordinate coordinate, int no, PointPrefixInfo prefixInfo, List<CoordPointNo> coordPointNoList)
        {
            // prefixInfo is only tested for null here; all three arguments must be present, or the
            // method returns null and adds nothing.
            if((coordinate != null) && (prefixInfo != null) && (coordPointNoList != null))
            {
                AsyncData data = new AsyncData(coordPointNoList);
                // The number from the file is kept as given. Numbers are not checked for repeats,
                // so FindCoordByPointNo later returns the first entry with a given number.
                CoordPointNo coordPointNo = new CoordPointNo(no, coordinate);
                // The entry goes into the caller's list itself, because AsyncData wraps that list
                // rather than a copy.
                data.CoordPointNoList.Add(coordPointNo);
                return data;
            }

            return null;
        }

        /// <summary>
        /// 現在処理中の道路情報に属性をセットする
        /// </summary>
        /// <param name="addDist">累加距離</param>
        /// <param name="stationPicth">距離標毎</param>
        /// <param name="middlePitch">複距離</param>
        public void SetRoadAttribute(double addDist, double stationPicth, double middlePitch)
        {
            if(this.RoadList != null)
            {
                // The current road is looked up by CurrentNo; with no such road, or a null list,
                // the call changes nothing.
                SIMARoadData road = this.RoadList.Find(delegate(SIMARoadData input)
                {
                    return (input.No == this.CurrentNo);
                });
                if(road != null)
                {
                    // The three values are stored as given. A middle pitch of 0 is kept here and
                    // only later, in SetDbHorizontal, taken to mean the station pitch.
                    road.StartAddDist = (Distance)addDist;
                    road.StationPitch = (Distance)stationPicth;
                    road.MiddlePitch = (Distance)middlePitch;
                }
            }
        }

        /// <summary>
        /// 現在処理中の道路情報を取得する
        /// </summary>
        /// <returns>道路情報</returns>
        public SIMARoadData GetCurrentRoadData()
        {
            if(this.RoadList != null)
            {
                // Returns the first road whose No equals CurrentNo, or null when none matches or
                // the list itself is null.
                return this.RoadList.Find(delegate(SIMARoadData input)
                {
                    return (input.No == this.CurrentNo);
                });
            }

            return null;
        }

        /// <summary>
        /// ①SIMA_road.exeで使用できるファイル形式。
        ///    ＢＤから路線情報取得処理を行う。
        /// </summary>
        /// <param name="param">DataExchangeParam</param>
        private void RoadDataGetFormBD(DataExchangeParam param)
        {
            // Without a connection or a current horizontal nothing is gathered, and the export
            // state chain then runs on whatever the lists already hold.
            if((param == null) || (param.DataCenter == null) || (param.DataCenter.DBConnection == null) || 
                (param.DataCenter.Horizontal == null)) return;
            DBConnection dbConnection = param.DataCenter.DBConnection;

            // The horizontal's ID is used as the alignment ID for every query below, so the
            // alignment, elements, points, profile and breaks all belong to one alignment.
            int alignmentID = param.DataCenter.Horizontal.HorizontalID;
            // The alignment's Name becomes the first part of every road name built below, joined
            // to the line name with a hyphen.
            DbAlignment alignment = DbAlignment.SearchDB(dbConnection, alignmentID);

            // 要素座標
            List<DbElementPnt> elementPntList = DbElementPnt.GetElementPntListFromDB(dbConnection, alignmentID);
            // 道路構成要素
            List<DbGmElement> gmElementList = DbGmElement.GetGmElementListFromDB(dbConnection, alignmentID);
            // 中間座標
            List<DbIntermediatePnt> intermediatePntList = DbIntermediatePnt.GetIntermediatePntListFromDB(dbConnection, alignmentID);
            // ＩＰ座標
            List<DbPI> piList = DbPI.GetPIListFromDB(dbConnection, alignmentID);
            // 距離標
            List<DbBrake> brakeList = DbBrake.GetBrakeListFromDB(dbConnection, alignmentID);

            // IP points are listed before element points, so shared names keep the IP entry and
            // its point number.
            AddPICoordToCoordinateList(param.DataCenter, piList, ref this.m_coordinateList);
            // Element points come second. A name already listed from the IPs is kept, and its
            // entry is replaced only when the element point supplies a height the IP lacked.
            AddElemPntCoordToCoordinateList(param.DataCenter, elementPntList, gmElementList, ref this.m_coordinateList);
            // Break points are computed onto the centre line and merged into the intermediate list
            // before that list is copied into the coordinates, so break stations get coordinates
            // and names too.
            AddBrakeCoordToIntrmediateList(param.DataCenter, brakeList, elementPntList, gmElementList, ref intermediatePntList);
            // Intermediate points, now including the break points, are added unless a point with
            // the same coordinate value is already listed.
            AddInterMediateCoordToCoordinateList(param.DataCenter, intermediatePntList, ref this.m_coordinateList);

            // Cancellation is checked once the plain points are gathered, before the slower
            // cross-section pass begins.
            this.CheckCancel();

            // Only the first cross-section set of the alignment is used; with none, offset points
            // are skipped here and CreateWidthPaling adds no stake lines.
            DbXSections xSections = GetXSections(param.DataCenter);
            List<DbXSection> xSectionList = null;
            if(xSections != null)
            {
                // Sections come back sorted by cumulative distance, so offset points enter the
                // coordinate list in chainage order and get rising point numbers.
                xSectionList = GetXSectionListFromDB(param.DataCenter, xSections);

                // 縦断座標
                List<DbPVIPnt> pviPntList = GetPVIPntListFromDB(param.DataCenter, xSections);

                if(xSectionList != null)
                {
                    // For every section, each form of the first cross-section type whose template
                    // is registered contributes its offset points and, at most once, its centre
                    // point.
                    foreach(DbXSection xSection in xSectionList)
                    {
                        this.CheckCancel();
                        // The type ID is the first one in the data centre's type list, or -1 when
                        // that list is empty or missing.
                        int templateTypeID = GetXsectTypeID(param.DataCenter);
                        // Forms are read for this section and type in the order the query returns
                        // them; unlike CreateWidthPaling, this pass does not sort them.
                        List<DbBuildForm> dbBuildFormList = DbBuildForm.GetBuildFormListFromDB(dbConnection, xSection.XSectionID, templateTypeID);
                        if(dbBuildFormList != null)
                        {
                            foreach(DbBuildForm buildForm in dbBuildFormList)
                            {
                                // 施工標準断面に登録されている施工面テンプレートかどうかチェックする
                                DbBuildFormTemplate findObject = param.DataCenter.XSectType.DbTemplateList.Find(delegate(DbBuildFormTemplate temp)
                                    {
                                        return (temp.TemplateID == buildForm.TemplateID);
                                    });
                                // Forms whose template is not in the data centre's template list
                                // are skipped with all their points.
                                if(findObject != null)
                                {
                                    // All composed points of the form, left and right together,
                                    // are read; each one gives one offset point below.
                                    List<DbComposedPnt> composedPntList = DbComposedPnt.GetComposedPntListFromDB(dbConnection, buildForm.BuildFormID);

                                    // 中心座標
                                    DbComposedPnt centerPoint = DbComposedPnt.GetCenterComposedPntFromDB(dbConnection, buildForm.BuildFormID);
                                    // The flag is reset for each form, so the centre is considered
                                    // once per form; the position check in the helper then keeps a
                                    // second copy at the same place out of the list.
                                    bool isExistCenterPnt = false;
                                    // A centre point at offset 0 on a section that starts an
                                    // element is marked as present, so no extra centre is added
                                    // for it.
                                    if(centerPoint != null && centerPoint.CLOffset == 0)
                                    {
                                        // The loop does not stop at the first match; any element
                                        // whose start distance equals the section distance sets
                                        // the flag.
                                        foreach(DbGmElement gm in gmElementList)
                                        {
                                            if(RoundCalc.Compare(gm.CumulativeDist, xSection.CumulativeDist) == 0)
                                            {
                                                isExistCenterPnt = true;
                                            }
                                        }
                                    }

                                    if(composedPntList != null)
                                    {
                                        foreach(DbComposedPnt pnt in composedPntList)
                                        {
                                            this.CheckCancel();
                                            // The offset point is computed at the section distance
                                            // from the element geometry and the section set's
                                            // profile, passing the section's XSectChg flag along.
                                            RoadPositionInfo info = RoadCalculator.CalcCoordinate(xSection.CumulativeDist, pnt.CLOffset, elementPntList, gmElementList, pviPntList, null, xSection.XSectChg);
                                            // A point whose position cannot be computed is
                                            // skipped; the rest of the form is still processed.
                                            if(info == null) continue;
                                            // The offset point is added unless its position is
                                            // already listed, with a station-plus-offset name made
                                            // unique by a counter.
                                            AddRoadCalcOffsetCoordToCoordinateList(param.DataCenter, info, xSection, brakeList, pnt, ref this.m_coordinateList);
                                            // This is called for every composed point, but the ref
                                            // flag lets the centre through only on the first call
                                            // for this form.
                                            AddRoadCalcCenterCoordToCoordinateList(param.DataCenter, info, xSection, brakeList, ref isExistCenterPnt, ref this.m_coordinateList);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            // ※以下の処理では座標格納ファイルの情報は変更しない。
            DbGmElement gmElementStart = Util.Find(gmElementList, 0);
            // When no first element is found, the export stops with a no-data error; by then the
            // coordinate list has already been filled.
            if(gmElementStart == null) throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            // Element points that neither start nor end an element are added to the intermediate
            // list here. This call also sorts gmElementList by element ID in place, so the IP,
            // main and centre lines below walk the elements in ID order.
            AddIPCoordToIntrmediateList(param.DataCenter, gmElementList, elementPntList, ref intermediatePntList);
            // ＩＰ線
            int roadIndex = 1;
            int ipLineIndex = 1;
            // elementType starts as the first element's type and is updated through ref by the
            // line builders; the first element's distance becomes StartAddDist of the main and
            // centre roads.
            LineElementType elementType = gmElementStart.LineType;
            double elementCumulativeDist = (double)gmElementStart.CumulativeDist;
            // The IP road takes a single Line section whose points run from the start point
            // through the IP points to the end point.
            SIMARoadData ipRoad = GetSIMARoadData(roadIndex, ipLineIndex, alignment.Name, Properties.Resources.DataExchangeSIMARoad_IP_LINE, SIMARoadData.RoadType.IP_LINE);
            SIMAElementSection ipLineSection = new SIMAElementSection(SIMAElementSection.SectionType.Line);

            // The IP road is added only when both the first element's start point and the last
            // element's end point could be read.
            if(CreateIPLine(param.DataCenter, gmElementList, piList, ref ipRoad, ref ipLineSection, this.m_coordinateList))
            {
                this.m_roadList.Add(ipRoad);
            }

            // 線形計算結果による道路中心線
            SIMARoadData mainRoad = GetSIMARoadData(roadIndex, ipLineIndex, alignment.Name, Properties.Resources.DataExchangeSIMARoad_MAIN_LINE, SIMARoadData.RoadType.MAIN_LINE);
            // StationPitch and MiddlePitch come from the horizontal's intervals; without a sub
            // interval both equal the main interval.
            SetStationPitch(param.DataCenter.Horizontal, (Distance)elementCumulativeDist, ref mainRoad);
            // The section starts null so that the first pass of the element loop has no earlier
            // section to store.
            SIMAElementSection mainLineSection = null;
            // The main line gets one section per element, each holding its start and end point
            // and, for curves, the signed radius or clothoid data.
            if(CreateMainLine(param.DataCenter, gmElementList, this.m_coordinateList, ref elementType, ref mainRoad, ref mainLineSection))
            {
                this.m_roadList.Add(mainRoad);
            }

            // 道路中心線（追加）
            if(intermediatePntList != null && intermediatePntList.Count > 0)
            {
                // With intermediate points, the centre line is built per element with those points
                // and the cross-section form points placed between the element's end points.
                SIMARoadData centerRoad = GetSIMARoadData(roadIndex, ipLineIndex, alignment.Name, Properties.Resources.DataExchangeSIMARoad_CENTER_LINE, SIMARoadData.RoadType.CENTER_LINE);
                SetStationPitch(param.DataCenter.Horizontal, (Distance)elementCumulativeDist, ref centerRoad);
                SIMAElementSection centerLineSection = null;
                if(CreateCenterLine(param.DataCenter, xSections, gmElementList, intermediatePntList, this.m_coordinateList, ref elementType, ref centerRoad, ref centerLineSection))
                {
                    this.m_roadList.Add(centerRoad);
                }
            }
            else
            {
                // Without intermediate points, the centre line is built by the same routine as the
                // main line, so both roads carry the same sections under different names.
                SIMARoadData centerRoad = GetSIMARoadData(roadIndex, ipLineIndex, alignment.Name, Properties.Resources.DataExchangeSIMARoad_CENTER_LINE, SIMARoadData.RoadType.CENTER_LINE);
                SetStationPitch(param.DataCenter.Horizontal, (Distance)elementCumulativeDist, ref centerRoad);
                SIMAElementSection centerLineSection = null;
                if (CreateMainLine(param.DataCenter, gmElementList, this.m_coordinateList, ref elementType, 
                    ref centerRoad, ref centerLineSection))
                {
                    this.m_roadList.Add(centerRoad);
                }
            }

            // 幅杭情報取得
            this.CreateWidthPaling(param.DataCenter, alignment, xSections, roadIndex);
        }

        /// <summary>
        /// PI座標点を座標一覧と名称一覧に追加
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="piList">PI座標ファイル</param>
        /// <param name="coordinateList">座標格納ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddPICoordToCoordinateList(DataCenter dataCenter, List<DbPI> piList, ref List<DbCoordinate> coordinateList)
        {
            // Returns false without change when any input is missing; an empty IP list returns
            // true with nothing added.
            if((dataCenter == null) || (dataCenter.DBConnection == null) || (piList == null) || (coordinateList == null)) return false;

            foreach(DbPI pi in piList)
            {
                // An IP is skipped when a point with its name, or with the prefix form of its
                // station name, is already listed.
                int searchNo = SearchElementByName(coordinateList, pi.PointCtrl.PointName, dataCenter.PointPrefixInfo);
                if(searchNo < 0)
                {
                    // The coordinate is read by the IP's own ID, which is used as its coordinate
                    // ID.
                    coordinateList.Add(DbCoordinate.SearchDB(dataCenter.DBConnection, pi.PI_ID));
                }
            }

            return true;
        }

        /// <summary>
        /// 要素点を座標一覧と名称一覧に追加
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="elementPntList">要素点ファイル</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="coordinateList">座標格納ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddElemPntCoordToCoordinateList(DataCenter dataCenter, List<DbElementPnt> elementPntList, List<DbGmElement> gmElementList, ref List<DbCoordinate> coordinateList)
        {
            // gmElementList is not checked here; it is only passed to SearchPoint when a height
            // has to be taken from the profile.
            if((dataCenter == null) || (dataCenter.DBConnection == null) || (elementPntList == null) || (coordinateList == null)) return false;
            // The profile is loaded once for all element points; it is null when no vertical with
            // points exists, and then no height is filled in.
            List<DbPVIPnt> pviPntList = GetDbPVIPntList(dataCenter);

            foreach(DbElementPnt elemPnt in elementPntList)
            {
                // The search uses the exact name and the prefix-based station form, so a point
                // already listed under either name counts as present.
                int searchNo = SearchElementByName(coordinateList, elemPnt.PointCtrl.PointName, dataCenter.PointPrefixInfo);                
                if(searchNo < 0)
                {
                    // The coordinate is read from the database by the element point ID.
                    DbCoordinate coordinate = DbCoordinate.SearchDB(dataCenter.DBConnection, elemPnt.ElementPntID);
                    // A point that starts or ends no element (a curve's SP) has no stored height
                    // (RoadSelect stores the profile's at element ends only); as the app reads it
                    // (IntermediatePnt.CreateElemMidList), it takes the profile's at its chainage.
                    RoadPositionInfo info = (coordinate.CoordValue.Z.HasValue || pviPntList == null) ? null : RoadCalculator.SearchPoint(coordinate.CoordValue,
                        dataCenter.Horizontal.CumulativeDist, dataCenter.Horizontal.CumulativeDist + dataCenter.Horizontal.Length, elementPntList, gmElementList, true);
                    // info is null when the point already has a height, there is no profile, or
                    // the point cannot be found on the alignment; the coordinate is then added as
                    // read.
                    if(info != null)
                    {
                        // N and E are kept and Z becomes the profile elevation at the chainage
                        // found for the point.
                        coordinate.CoordValue = new Coordinate((double)coordinate.CoordValue.N, (double)coordinate.CoordValue.E,
                            (double)RoadCalculator.CalcElevation(info.CumulativeDist, pviPntList, false));
                    }
                    coordinateList.Add(coordinate);
                }
                else
                {
                    // For a name already listed, the database coordinate is read only to see
                    // whether it adds a missing height.
                    DbCoordinate dbCoordinate = DbCoordinate.SearchDB(dataCenter.DBConnection, elemPnt.ElementPntID);
                    // searchNo is a 0-based list index here, not a 1-based point number.
                    DbCoordinate searchCoordinate = Util.Find(coordinateList, searchNo);
                    if(searchCoordinate == null) continue;
                    // An element point already listed by name replaces the listed entry only when
                    // it adds a height that the listed one lacks.
                    if(!searchCoordinate.CoordValue.Z.HasValue && dbCoordinate.CoordValue.Z.HasValue)
                    {
                        // The listed entry is replaced by the new object in the same slot, so it
                        // keeps its place and therefore its point number.
                        coordinateList[searchNo] = dbCoordinate;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 距離標情報を中間座標情報に追加
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="brakeList">距離標情報ファイル</param>
        /// <param name="elementPntList">要素座標ファイル</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="intermediatePntList">中間座標ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddBrakeCoordToIntrmediateList(DataCenter dataCenter, List<DbBrake> brakeList, 
            List<DbElementPnt> elementPntList, List<DbGmElement> gmElementList, ref List<DbIntermediatePnt> intermediatePntList)
        {
            // 縦断座標
            List<DbPVIPnt> pviPntList = GetDbPVIPntList(dataCenter);

            // The profile may be null; the other four lists must all be present, or nothing
            // changes and false is returned.
            if ((brakeList != null) && (intermediatePntList != null) && (elementPntList != null) && (gmElementList != null))
            {
                foreach(DbBrake bk in brakeList)
                {
                    // Each break is placed on the centre line, offset 0, at its cumulative
                    // distance, with the profile giving its height when there is one.
                    RoadPositionInfo info = RoadCalculator.CalcCoordinate(bk.CumulativeDist, 0, elementPntList, gmElementList, pviPntList);
                    if(info != null)
                    {
                        // The new point has no database ID, so
                        // AddInterMediateCoordToCoordinateList later builds its coordinate in
                        // memory instead of reading it.
                        DbIntermediatePnt brakePnt = new DbIntermediatePnt();
                        brakePnt.CoordValue = info.CenterCoord;
                        brakePnt.CumulativeDist = bk.CumulativeDist;
                        brakePnt.TangentAngle = info.TangentLineAngle;
                        // With offset 0 the name is the station name alone, formed with the whole
                        // break list taken into account.
                        brakePnt.PointCtrl.PointName = CreatePalingPointName(dataCenter, dataCenter.Horizontal, brakePnt.CumulativeDist, 0, brakeList);
                        // Only the first intermediate point at the same rounded distance is
                        // compared by name.
                        DbIntermediatePnt findObject = intermediatePntList.Find(delegate(DbIntermediatePnt mid)
                            {
                                return (RoundCalc.Compare(mid.CumulativeDist, bk.CumulativeDist) == 0);
                            });
                        // A break point is added unless a point with the same name already exists
                        // at the same distance.
                        if(findObject == null || brakePnt.PointCtrl.PointName != findObject.PointCtrl.PointName)
                        {
                            intermediatePntList.Add(brakePnt);
                        }
                    }
                }

                // Points are re-sorted by distance after the break points are appended.
                intermediatePntList.Sort(ComparsionByCumulativeDist);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 中間点を座標一覧と名称一覧に追加
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="intermediatePntList">中間点ファイル</param>
        /// <param name="coordinateList">座標格納ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddInterMediateCoordToCoordinateList(DataCenter dataCenter, List<DbIntermediatePnt> intermediatePntList, ref List<DbCoordinate> coordinateList)
        {
            // A missing list returns false; the data centre is used only to read stored points.
            if((intermediatePntList == null) || (coordinateList == null)) return false;

            foreach(DbIntermediatePnt mid in intermediatePntList)
            {
                // Points are deduplicated by coordinate value, not by name, so of two names at the
                // same position only the first listed one survives.
                if(!CheckCoordValue(coordinateList, mid.CoordValue))
                {
                    // A non-zero ID means a stored intermediate point, whose coordinate is read
                    // from the database.
                    if(mid.IntermediatePntID != 0)
                    {
                        coordinateList.Add(DbCoordinate.SearchDB(dataCenter.DBConnection, mid.IntermediatePntID));
                    }
                    else
                    {
                        // Points built in memory, such as the break points, get a new coordinate
                        // holding just their position and name.
                        DbCoordinate dbCoordinate = new DbCoordinate();
                        dbCoordinate.CoordValue = mid.CoordValue;
                        dbCoordinate.PointCtrl.PointName = mid.PointCtrl.PointName;
                        coordinateList.Add(dbCoordinate);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 法線方向の座標を座標一覧と名称一覧に追加
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="info">距離情報</param>
        /// <param name="xsection">標準断面情報ファイル</param>
        /// <param name="brakeList">距離標情報ファイル</param>
        /// <param name="composedPnt">施工面座標情報</param>
        /// <param name="coordinateList">座標格納ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddRoadCalcOffsetCoordToCoordinateList(DataCenter dataCenter, RoadPositionInfo info, 
            DbXSection xsection, List<DbBrake> brakeList, DbComposedPnt composedPnt, ref List<DbCoordinate> coordinateList)
        {
            // Any missing argument returns false and adds nothing.
            if((dataCenter == null) || (info == null) || (xsection == null) || (composedPnt == null) || (coordinateList == null)) return false;

            // A point already listed at the same coordinate value is not added again, and no name
            // is made for it.
            if(SearchElementByCoordValue(coordinateList, info.OffsetCoord) < 0)
            {
                DbCoordinate roadCalcCoordinate = new DbCoordinate();

                // The computed offset coordinate is the default and is kept as it is when the
                // centre has no height or the form gives no height difference.
                roadCalcCoordinate.CoordValue = info.OffsetCoord;

                if(info.CenterCoord.Z.HasValue) // DEMあり
                {
                    if(info.OffsetCoord.N.HasValue)
                    {
                        if(info.OffsetCoord.E.HasValue)
                        {
                            // The height of the offset point is the centre height plus the form's
                            // height difference, and only when a terrain height exists.
                            if(composedPnt.H.HasValue)
                            {
                                // 施工面未登録用に標高値変更
                                roadCalcCoordinate.CoordValue = new Coordinate((double)info.OffsetCoord.N, (double)info.OffsetCoord.E, 
                                    (double)(info.CenterCoord.Z + composedPnt.H));
                            }
                        }
                    }
                }

                // The name is the station name at the section distance followed by R or L and the
                // offset.
                roadCalcCoordinate.PointCtrl.PointName = CreatePalingPointName(dataCenter, dataCenter.Horizontal, xsection.CumulativeDist, info.OffsetDist, brakeList);

                // 名称の重複をチェック
                int minNo = 1;
                string orgName = roadCalcCoordinate.PointCtrl.PointName;
                while(SearchElementByName(coordinateList, roadCalcCoordinate.PointCtrl.PointName, dataCenter.PointPrefixInfo) >= 0)
                {
                    // A clashing name gets a counter suffix, for example "NAME-1", then "NAME-2",
                    // until no point in the list has that name.
                    roadCalcCoordinate.PointCtrl.PointName = orgName + "-" + minNo.ToString();
                    minNo++;
                }

                // The point is appended, so its point number is its position at the end of the
                // list.
                coordinateList.Add(roadCalcCoordinate);
            }

            return true;
        }

        /// <summary>
        /// 道路中心線の座標を座標一覧と名称一覧に追加
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="info">距離情報</param>
        /// <param name="xsection">標準断面情報ファイル</param>
        /// <param name="brakeList">距離標情報ファイル</param>
        /// <param name="isExistCenterPnt">中心ポイント既存チェック</param>
        /// <param name="coordinateList">座標格納ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddRoadCalcCenterCoordToCoordinateList(DataCenter dataCenter, RoadPositionInfo info, DbXSection xsection,
            List<DbBrake> brakeList, ref bool isExistCenterPnt, ref List<DbCoordinate> coordinateList)
        {
            // Any missing argument returns false and leaves the flag unchanged.
            if((dataCenter == null) || (info == null) || (xsection == null) || (coordinateList == null)) return false;

            if( !isExistCenterPnt )
            {
                // When a point with the same coordinate value is listed, nothing is added, but the
                // flag is still set below.
                if( SearchElementByCoordValue(coordinateList, info.CenterCoord) < 0 )
                {
                    DbCoordinate roadCalcCoordinate = new DbCoordinate();
                    roadCalcCoordinate.CoordValue = info.CenterCoord;
                    // The centre is named after its station alone, with no R or L part.
                    roadCalcCoordinate.PointCtrl.PointName = CreatePalingPointName(dataCenter, dataCenter.Horizontal, xsection.CumulativeDist, 0, brakeList);

                    int searchNo = SearchElementByName(coordinateList, roadCalcCoordinate.PointCtrl.PointName, dataCenter.PointPrefixInfo);
                    // An existing point with the centre name is moved to the computed position
                    // instead of being added again.
                    if( searchNo < 0 ) // 存在しなければ追加
                    {
                        coordinateList.Add(roadCalcCoordinate);
                    }
                    else // 置き換え
                    {
                        DbCoordinate replacement = Util.Find(coordinateList, searchNo);
                        if( replacement != null )
                        {
                            // The listed object is changed in place, so it keeps its point number
                            // but from now on matches name-and-position lookups only at the new
                            // position.
                            replacement.CoordValue = roadCalcCoordinate.CoordValue;
                        }
                    }
                }
                // After the first offset point, the centre for this section is marked as handled,
                // so it is added at most once.
                isExistCenterPnt = true;
            }

            return true;
        }

        /// <summary>
        /// IP座標点を中間座標情報に追加
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="elementPntList">要素座標ファイル</param>
        /// <param name="intermediatePntList">中間座標ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddIPCoordToIntrmediateList(DataCenter dataCenter, List<DbGmElement> gmElementList, List<DbElementPnt> elementPntList,
            ref List<DbIntermediatePnt> intermediatePntList)
        {
            // Any missing input returns false and leaves both lists as they were, including the
            // order of gmElementList.
            if( ( dataCenter == null ) || ( dataCenter.Horizontal == null ) || 
                ( gmElementList == null ) || ( elementPntList == null ) || ( intermediatePntList == null ) ) return false;

            // Elements are sorted by ID before searching; element points that are not the start or
            // end of any element become intermediate points.
            gmElementList.Sort(ComparsionByID);
            DbHorizontal horizontal = dataCenter.Horizontal;
            foreach(DbElementPnt elem in elementPntList)
            {
                // An element point counts as an end point when any element names it as its start
                // or end.
                DbGmElement findObject = gmElementList.Find(delegate(DbGmElement gm)
                        {
                            return (gm.StartPntID == elem.ElementPntID || gm.EndPntID == elem.ElementPntID);
                        });

                if( findObject == null )
                {
                    // The point is located on the alignment between the horizontal's start
                    // distance and its start distance plus length.
                    RoadPositionInfo info = RoadCalculator.SearchPoint(elem.CoordValue, horizontal.CumulativeDist, horizontal.CumulativeDist + horizontal.Length, elementPntList, gmElementList, true);
                    if( info != null )
                    {
                        // The new intermediate point is built from the element point and given the
                        // distance and tangent found for it.
                        DbIntermediatePnt intermediatePnt = new DbIntermediatePnt(elem);
                        intermediatePnt.CumulativeDist = info.CumulativeDist;
                        intermediatePnt.TangentAngle = info.TangentLineAngle;
                        intermediatePntList.Add(intermediatePnt);
                    }
                }
            }

            // The list is re-sorted by distance because the new points were appended at the end.
            intermediatePntList.Sort(ComparsionByCumulativeDist);

            return true;
        }

        /// <summary>
        /// ＤＢから縦断座標ファイルを取得
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <returns>縦断座標ファイル</returns>
        private static List<DbPVIPnt> GetDbPVIPntList(DataCenter dataCenter)
        {
            // Returns null when the connection or the current horizontal is missing.
            if((dataCenter == null) || (dataCenter.DBConnection == null) || (dataCenter.Horizontal == null)) return null;

            List<DbPVIPnt> pviPntList = null;
            // All verticals of the current horizontal are read.
            List<DbVertical> vertical = DbVertical.GetVerticalListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
            if(vertical != null)
            {

                foreach(DbVertical v in vertical)
                {
                    // Each pass overwrites the list, so after the loop it holds the points of the
                    // last vertical only.
                    pviPntList = DbPVIPnt.GetPVIPntListFromDB(dataCenter.DBConnection, v.VerticalID);
                }


                // Only the list of the last vertical is kept, and only if it has at least one
                // point.
                DbPVIPnt pviPnt = Util.Find(pviPntList, 0);
                if(pviPnt != null)
                {
                    return pviPntList;
                }
            }

            // Null also when there is no vertical list at all.
            return null;
        }

        /// <summary>
        /// ＤＢから標準断面情報を取得
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <returns>標準断面情報</returns>
        private static DbXSections GetXSections(DataCenter dataCenter)
        {
            if((dataCenter == null) || (dataCenter.DBConnection == null) || (dataCenter.Horizontal == null)) return null;

            // Cross-section sets are read for the current horizontal; only the first is returned,
            // or null when there is none.
            List<DbXSections> xsections = DbXSections.GetXSectionsListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
            if(xsections != null)
            {
                return Util.Find(xsections, 0);
            }

            return null;
        }

        /// <summary>
        /// ＤＢから標準断面種別取得
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <returns>標準断面種別</returns>
        private static int GetXsectTypeID(DataCenter dataCenter)
        {
            // The type comes from the data centre's in-memory list, not from the database.
            if( ( dataCenter != null ) && ( dataCenter.XSectType != null ) && ( dataCenter.XSectType.DbXSectTypeList != null ))
            {
                DbXSectType xSections = Util.Find(dataCenter.XSectType.DbXSectTypeList, 0);
                if(xSections != null)
                {
                    return xSections.XSectTypeID;
                }
            }

            // -1 means no type; callers still pass it on to the form queries.
            return -1;
        }

        /// <summary>
        /// ＤＢから標準断面情報のリストを取得
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xsections">DbXSections</param>
        /// <returns>標準断面情報一覧</returns>
        private static List<DbXSection> GetXSectionListFromDB(DataCenter dataCenter, DbXSections xsections)
        {
            if((dataCenter == null) || (dataCenter.DBConnection == null) || (xsections == null)) return null;

            // The sections of the set are read and sorted ascending by cumulative distance.
            List<DbXSection> xSectionList = DbXSection.GetXSectionListFromDB(dataCenter.DBConnection, xsections.XSectionsID);
            if(xSectionList != null)
            {
                xSectionList.Sort(ComparsionByCumulativeDist);
                return xSectionList;
            }

            return null;
        }

        /// <summary>
        /// ＤＢから縦断座標情報を取得
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xsections">DbXSections</param>
        /// <returns>縦断座標情報</returns>
        private static List<DbPVIPnt> GetPVIPntListFromDB(DataCenter dataCenter, DbXSections xsections)
        {
            if((dataCenter == null) || (dataCenter.DBConnection == null) || (xsections == null)) return null;

            // Profile points are read from the set's own vertical, or null when the set has none.
            if(xsections.VerticalID != null && xsections.VerticalID.HasValue)
            {
                return DbPVIPnt.GetPVIPntListFromDB(dataCenter.DBConnection, (xsections.VerticalID).Value);
            }

            return null;
        }

        /// <summary>
        /// ＤＢから標準断面情報取得
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xSection">DbXSection</param>
        /// <returns>標準断面情報一覧</returns>
        private static List<DbBuildForm> GetBuildFormList(DataCenter dataCenter, DbXSection xSection)
        {
            if((dataCenter == null) || (dataCenter.DBConnection == null) || (xSection == null)) return null;

            // The first cross-section type ID is used, as in the export's offset pass.
            int xsectTypeID = GetXsectTypeID(dataCenter);

            List<DbBuildForm> dbBuildFormList = DbBuildForm.GetBuildFormListFromDB(dataCenter.DBConnection, 
                xSection.XSectionID, xsectTypeID);

            if(dbBuildFormList != null)
            {
                // Forms are ordered by template ID and then by form ID, so forms sharing a
                // template sit next to each other.
                dbBuildFormList.Sort(delegate(DbBuildForm lhs, DbBuildForm rhs)
                {
                    return Compare(lhs, rhs);
                });

                return dbBuildFormList;
            }
            
            return null;
        }

        /// <summary>
        /// 標準断面情報比較
        /// </summary>
        /// <param name="lhs">DbBuildForm</param>
        /// <param name="rhs">DbBuildForm</param>
        /// <returns>0:同値 1:lhsが大 -1:rhsが大</returns>
        private static int Compare(DbBuildForm lhs, DbBuildForm rhs)
        {
            // Forms are ordered by template ID, then by form ID. The result is never 0, so equal
            // keys are not reported as equal.
            int templateIdDiff = lhs.TemplateID - rhs.TemplateID;
            // With equal templates the form ID decides, and equal form IDs fall through to 1.
            if(templateIdDiff == 0)
            {
                int buildFormIdDiff = lhs.BuildFormID - rhs.BuildFormID;
                if(buildFormIdDiff < 0)
                {
                    return -1;
                }

                return 1;
            }

            // Example: template 3 against 5 gives a difference of -2 and so -1; 5 against 3 gives
            // 1.
            if(templateIdDiff <= 0)
            {
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// 距離標毎、ステーション割り振り、単距離、複距離をセットする
        /// </summary>
        /// <param name="horizontal">水平線形情報</param>
        /// <param name="startAddDist">累加距離</param>
        /// <param name="roadData">道路情報</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool SetStationPitch(DbHorizontal horizontal, Distance startAddDist, ref SIMARoadData roadData)
        {
            // A missing horizontal or road returns false and changes nothing.
            if((horizontal == null) || (roadData == null)) return false;

            // 累加距離
            roadData.StartAddDist = startAddDist;

            // 距離標毎、ステーション割り振り
            if(horizontal.IntervalSub.HasValue) // 複距離あり
            {
                // 距離標毎
                roadData.StationPitch = horizontal.IntervalMain;

                // 複距離
                roadData.MiddlePitch = horizontal.IntervalSub;
            }
            else // 複距離なし
            {
                // 距離標毎
                roadData.StationPitch = horizontal.IntervalMain;

                // 複距離
                roadData.MiddlePitch = horizontal.IntervalMain;
            }
            
            // Both pitches are copied from the horizontal as stored, without a check for empty
            // values.
            return true;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="groupNo">グループ番</param>
        /// <param name="roadNo">路線番</param>
        /// <param name="roadName">道路名</param>
        /// <param name="lineName">線形名</param>
        /// <param name="roadType">道路種別</param>
        /// <returns>道路情報</returns>
        private static SIMARoadData GetSIMARoadData(int groupNo, int roadNo, string roadName, string lineName, SIMARoadData.RoadType roadType)
        {
            // Example: alignment name R1 and line name C give the road name R1-C.
            return new SIMARoadData(groupNo, roadNo, roadName + "-" + lineName, roadType);
        }

        /// <summary>
        /// IP線情報をセットする
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="piList">PI座標ファイル</param>
        /// <param name="ipRoad">IP線情報</param>
        /// <param name="ipLineSection">IP線情報</param>
        /// <param name="coordList">座標情報ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool CreateIPLine(DataCenter dataCenter, List<DbGmElement> gmElementList, List<DbPI> piList, 
            ref SIMARoadData ipRoad, ref SIMAElementSection ipLineSection, List<DbCoordinate> coordList)
        {
            // coordList is not checked; missing inputs return false before anything is added to
            // the section.
            if((dataCenter == null) || (dataCenter.DBConnection == null) || (gmElementList == null) || (piList == null)) return false;

            DbCoordinate firstDbCoordinate = null;
            // The start point is the start of the first element in the list's current order, which
            // AddIPCoordToIntrmediateList sorts by ID when it runs through.
            SIMAElementPoint start = GetSIMAElementPoint(dataCenter, gmElementList, coordList, false, out firstDbCoordinate);
            DbCoordinate lastDbCoordinate = null;
            // The end point is the end of the last element in the same order.
            SIMAElementPoint end = GetSIMAElementPoint(dataCenter, gmElementList, coordList, true, out lastDbCoordinate);
            // If either end cannot be read, the section stays empty and false is returned, so no
            // IP road is added.
            if((start != null) && (end != null))
            {
                // The point order is start point, IP points in piList order, end point.
                ipLineSection.AddToElementPoint(start);

                foreach(DbPI pi in piList)
                {
                    // Hairpin IPs are not written to the IP line.
                    if(pi.IPType != IPType.Hairpin)
                    {
                        // IP points that match the first or last point by name and plan position
                        // are left out, because those are added as the line ends.
                        if(!Compare(pi, firstDbCoordinate, lastDbCoordinate))
                        {
                            // The IP's number is looked up by name and plan position; an IP
                            // missing from the coordinate list gets -1.
                            ipLineSection.AddToElementPoint(new SIMAElementPoint(pi.PointCtrl.PointName, GetElementPntNo(pi, coordList), Distance.DataEmpty));
                        }

                    }
                }

                ipLineSection.AddToElementPoint(end);
                ipRoad.AddToSectionList(ipLineSection);

                return true;
            }
            
            return false;
        }

        /// <summary>
        /// SIMAの要素点情報を取得
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="coordList">座標情報ファイル</param>
        /// <param name="mode">取得モードtrue:終点座標を取得 false:始点座標を取得</param>
        /// <param name="coordinate">DbCoordinate</param>
        /// <returns>SIMAの要素点情報</returns>
        private static SIMAElementPoint GetSIMAElementPoint(DataCenter dataCenter, List<DbGmElement> gmElementList, 
            List<DbCoordinate> coordList, bool mode, out DbCoordinate coordinate)
        {
            // The out value is set first, so it is null on every early return.
            coordinate = null;
            if((dataCenter == null) || (dataCenter.DBConnection == null) || (gmElementList == null)) return null;

            // mode true takes the end point of the last element; false takes the start point of
            // the first element.
            int fromIndex = (mode) ? gmElementList.Count-1 : 0;

            // An empty element list gives no element and a null result.
            DbGmElement gmElement = Util.Find(gmElementList, fromIndex);
            if(gmElement != null)
            {
                int pntId = (mode) ? gmElement.EndPntID : gmElement.StartPntID;

                // The coordinate is read from the database by the point ID of the chosen end.
                coordinate = DbCoordinate.SearchDB(dataCenter.DBConnection, pntId);
                if(coordinate != null)
                {
                    // The number is the 1-based list position of the entry with the same name and
                    // plan position, or -1 when none matches.
                    int coordNo = GetElementPntNo(coordinate, coordList);
                    return new SIMAElementPoint(coordinate.PointCtrl.PointName, coordNo, Distance.DataEmpty);
                }
            }

            return null;
        }

        /// <summary>
        /// ＩＰ情報比較用
        /// </summary>
        /// <param name="pi">ＩＰ座標</param>
        /// <param name="startCoordinate">始点座標</param>
        /// <param name="endCoordinate">終点座標</param>
        /// <returns>true:一致 false:不一致</returns>
        private static bool Compare(DbPI pi, DbCoordinate startCoordinate, DbCoordinate endCoordinate)
        {
            // Both comparisons run; a match with either end marks the IP as one of the line ends.
            bool retStart = Compare(pi, startCoordinate);
            bool retEnd = Compare(pi, endCoordinate);

            return (retStart || retEnd);
        }

        /// <summary>
        /// IP情報と座標情報を比較する
        /// </summary>
        /// <param name="pi">ＩＰ座標</param>
        /// <param name="coordinate">座標情報</param>
        /// <returns>true:一致 false:不一致</returns>
        private static bool Compare(DbPI pi, DbCoordinate coordinate)
        {
            // A match needs the same name and the same plan position; heights are not compared.
            return (pi != null) && (pi.PointCtrl != null) && (coordinate != null) && (coordinate.PointCtrl != null) &&
                    ( ( pi.PointCtrl.PointName == coordinate.PointCtrl.PointName ) &&
                    ( RoundCalc.Equals2D( pi.CoordValue, coordinate.CoordValue ) ) );
        }

        /// <summary>
        /// 道路中心線をセットする
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="coordinateList">座標格納ファイル</param>
        /// <param name="elementType">区間END側と現在読み込んでいる区間側の要素タイプを比較することで特殊区間を判定する</param>
        /// <param name="mainRoad">道路中心線</param>
        /// <param name="mainLineSection">道路要素格納ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool CreateMainLine(DataCenter dataCenter, List<DbGmElement> gmElementList, List<DbCoordinate> coordinateList, 
            ref LineElementType elementType, ref SIMARoadData mainRoad, ref SIMAElementSection mainLineSection)
        {
            // Returns false when the data centre or the element list is missing, or the list has
            // no first element.
            if((dataCenter == null) || (gmElementList == null)) return false;

            DbGmElement gmElementStart = Util.Find(gmElementList, 0);
            if(gmElementStart != null)
            {
                // elementType starts as the first element's type; the loop updates it to the type
                // of the last element whose end points could be read.
                elementType = gmElementStart.LineType;

                return CreateMainLineLoop(dataCenter, gmElementList, coordinateList, ref elementType, ref mainRoad, ref mainLineSection);
            }

            return false;
        }

        /// <summary>
        /// 道路中心線ループ作成
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="coordList">座標情報ファイル</param>
        /// <param name="elementType">区間終端と始端の要素を比較することで特殊区間を判定する</param>
        /// <param name="mainRoad">道路中心線</param>
        /// <param name="mainLineSection">道路要素格納ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool CreateMainLineLoop(DataCenter dataCenter, List<DbGmElement> gmElementList, List<DbCoordinate> coordList, 
            ref LineElementType elementType, ref SIMARoadData mainRoad, ref SIMAElementSection mainLineSection)
        {
            // coordList and mainRoad are required as well; with any of them missing, nothing is
            // built.
            if((dataCenter == null) || (gmElementList == null) || (coordList == null) || (mainRoad == null)) return false;

            foreach(DbGmElement gmElement in gmElementList)
            {
                // The section built for the previous element is stored before a new one is made.
                // The last section is stored after the loop.
                if(mainLineSection != null) mainRoad.AddToSectionList(mainLineSection);

                switch(gmElement.LineType)
                {
                    case LineElementType.StraightLine:
                        // A straight element gives a Line section with no radius.
                        mainLineSection = new SIMAElementSection(SIMAElementSection.SectionType.Line);
                        break;
                    case LineElementType.CurveLine:
                        mainLineSection = new SIMAElementSection(SIMAElementSection.SectionType.radius);
                        // The single radius gets its sign from the direction through GetRadius.
                        mainLineSection.Radius = GetRadius(gmElement.Direction, gmElement.R1);
                        break;
                    case LineElementType.ClothoidCurveLine:
                        mainLineSection = new SIMAElementSection(SIMAElementSection.SectionType.clothoid);
                        // A clothoid section carries the parameter A and signed start and end
                        // radii.
                        mainLineSection.ParamA = gmElement.A.Value;
                        mainLineSection.StartRadius = GetRadius(gmElement.Direction, gmElement.R1);
                        mainLineSection.EndRadius = GetRadius(gmElement.Direction, gmElement.R2);
                        break;
                }

                // This assumes that the element has a line type handled above; otherwise the
                // section from the previous element is reused or is null.
                mainLineSection.TangentLineAngle = (double)gmElement.TangentAngle;

                // Both end points are read from the database for every element.
                DbCoordinate startDbCoordinate = DbCoordinate.SearchDB(dataCenter.DBConnection, gmElement.StartPntID);
                DbCoordinate endDbCoordinate = DbCoordinate.SearchDB(dataCenter.DBConnection, gmElement.EndPntID);
                // If either end cannot be read, the section is still stored, but with no points
                // and no distance.
                if( (startDbCoordinate != null) && (endDbCoordinate != null) )
                {
                    // Point numbers are 1-based list positions found by name and plan position; -1
                    // is written when a point is not listed.
                    int startNo = GetElementPntNo(startDbCoordinate, coordList);
                    int endNo = GetElementPntNo(endDbCoordinate, coordList);

                    // The start point's distance is the element's cumulative distance, and the end
                    // point's is that plus the element length.
                    mainLineSection.AddToElementPoint(new SIMAElementPoint(startDbCoordinate.PointCtrl.PointName, startNo, gmElement.CumulativeDist));
                    mainLineSection.AddToElementPoint(new SIMAElementPoint(endDbCoordinate.PointCtrl.PointName, endNo, gmElement.CumulativeDist + gmElement.Length));
                    mainLineSection.Distance = gmElement.Length;

                    // When the element refers to an IP, that IP becomes the section's reference
                    // point with distance 0, and the IP's type goes with it.
                    if(gmElement.PI_ID != null)
                    {
                        DbPI dbPI = DbPI.SearchDB(dataCenter.DBConnection, gmElement.PI_ID.Value);
                        int no = GetElementPntNo(dbPI, coordList);
                        SIMAElementPoint elementPoint = new SIMAElementPoint(dbPI.PointCtrl.PointName, no, 0);
                        mainLineSection.RefIP = elementPoint;
                        mainLineSection.IPType = dbPI.IPType;
                    }

                    elementType = gmElement.LineType;
                }
            }

            // The section for the last element, which the loop only creates, is stored here.
            mainRoad.AddToSectionList(mainLineSection);

            return true;
        }

        /// <summary>
        /// 半径に右回り、左回りのマイナス(-)を付ける
        /// </summary>
        /// <param name="direction">DirectionType</param>
        /// <param name="radius">半径</param>
        /// <returns>入出力半径</returns>
        private static Distance GetRadius(DirectionType? direction, Distance radius)
        {
            // A null direction gives an empty radius, whatever the radius value is.
            if(direction == null) return Distance.DataEmpty;

            if(direction != DirectionType.CCW)
            {
                // Any direction that is not CCW is written with a negative radius. A null
                // direction gives an empty radius.
                return -radius;
            }

            // A CCW direction keeps the sign. Example: radius 150 with CCW gives 150; with CW it
            // gives -150.
            return radius;
        }

        /// <summary>
        /// 道路中心線（追加）をセットして中間座標、加算距離もセットする
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xsections">標準断面情報ファイル</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="intermediatePntList">中間座標座標格納ファイル</param>
        /// <param name="coordinateList">座標格納ファイル</param>
        /// <param name="elementType">要素タイプ</param>
        /// <param name="centerRoad">道路中心線</param>
        /// <param name="centerLineSection">道路中心線区間</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool CreateCenterLine(DataCenter dataCenter, DbXSections xsections, List<DbGmElement> gmElementList, 
            List<DbIntermediatePnt> intermediatePntList, List<DbCoordinate> coordinateList, ref LineElementType elementType, 
            ref SIMARoadData centerRoad, ref SIMAElementSection centerLineSection)
        {
            // 準備＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞
            
            // 道路構成要素（最初の要素）のタイプを代入
            DbGmElement gmElementStart = Util.Find(gmElementList, 0);
            // An empty element list returns false before anything is read or built.
            if(gmElementStart == null) return false;
            elementType = gmElementStart.LineType;

            // 中間座標
            Distance intermediatePntcumulativeDist = Distance.DataEmpty;
            // This sorts the intermediate list by distance and takes its first distance as the
            // starting cursor value.
            GetIntermediatePntFirstCumulativeDist(ref intermediatePntList, out intermediatePntcumulativeDist);

            // 追加断面図座標
            Distance xsectionFormCumulativeDist = Distance.DataEmpty;
            List<DbXSectionFormData> xsectionFormDataList = null;
            // Form data at exactly the distance of an intermediate point is removed here, and the
            // first remaining distance becomes the second cursor.
            GetXSectionFormDataList(dataCenter, xsections, intermediatePntList, out xsectionFormDataList, out xsectionFormCumulativeDist);

            // 作成＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞＞
            List<DbBrake> brakeList = DbBrake.GetBrakeListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
            List<DbElementPnt> elementPntList = DbElementPnt.GetElementPntListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);

            // 道路中心線、座標更新
            int intermediatePntIndex = 0;
            int xsectionFormDataIndex = 0;
            foreach(DbGmElement gmElement in gmElementList)
            {
                // This stores the previous section and starts a new one for this element's line
                // type.
                CreateCenterLineSection(gmElement, ref centerRoad, ref centerLineSection);

                // Adds the element's start point and every intermediate point strictly inside the
                // element.
                AddToElementPoint_IntermediatePnt(dataCenter, gmElement, intermediatePntList, 
                    coordinateList, ref intermediatePntIndex, ref intermediatePntcumulativeDist, ref centerLineSection);

                // Adds the form points inside the element, re-sorts the section by distance, then
                // appends the end point and any reference IP.
                AddToElementPoint_XSectionFormData(dataCenter, gmElement, gmElementList, elementPntList, brakeList, xsectionFormDataList, 
                    coordinateList, ref xsectionFormDataIndex, ref xsectionFormCumulativeDist, ref centerLineSection);

                elementType = gmElement.LineType;
            }
            // The section built for the last element is stored after the loop.
            centerRoad.AddToSectionList(centerLineSection);

            return true;
        }

        /// <summary>
        /// 中間座標情報の最初の加算距離を取得する
        /// </summary>
        /// <param name="intermediatePntList">中間座標</param>
        /// <param name="intermediatePntcumulativeDist">中間座標の加算距離</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool GetIntermediatePntFirstCumulativeDist(ref List<DbIntermediatePnt> intermediatePntList, out Distance intermediatePntcumulativeDist)
        {
            if(intermediatePntList != null)
            {
                // The caller's list is sorted in place, which is why it is passed by ref.
                intermediatePntList.Sort(ComparsionByCumulativeDist);
                DbIntermediatePnt phase = Util.Find(intermediatePntList, 0);
                if(phase != null)
                {
                    // 中間座標の加算距離１レコード目をセット
                    intermediatePntcumulativeDist = phase.CumulativeDist;
                    return true;
                }
            }

            intermediatePntcumulativeDist = Distance.DataEmpty;
            // A null or empty list gives an empty distance and false.
            return false;
        }

        /// <summary>
        /// 横断図座標の加算距離一覧を取得する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xsections">標準断面情報ファイル</param>
        /// <param name="intermediatePntList">中間座標</param>
        /// <param name="xsectionFormDataList">横断図形状データ</param>
        /// <param name="xsectionFormCumulativeDist">横断図座標の加算距離</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool GetXSectionFormDataList(DataCenter dataCenter, DbXSections xsections, List<DbIntermediatePnt> intermediatePntList,
            out List<DbXSectionFormData> xsectionFormDataList, out Distance xsectionFormCumulativeDist)
        {
            // Both outputs start empty, so every early return leaves them defined.
            xsectionFormDataList = null;
            xsectionFormCumulativeDist = Distance.DataEmpty;
            if((dataCenter != null) && (dataCenter.DBConnection != null) && (xsections != null))
            {
                int xsectTypeID = GetXsectTypeID(dataCenter);
                // Form data for the whole set is read for the first cross-section type.
                xsectionFormDataList = DbXSectionFormData.GetList(dataCenter.DBConnection, xsections.XSectionsID, xsectTypeID, false);

                if(xsectionFormDataList != null)
                {
                    // 横断図に座標に相当する中間座標が存在するかをチェック
                    if(intermediatePntList != null)
                    {
                        foreach(DbIntermediatePnt mid in intermediatePntList)
                        {
                            DbXSectionFormData findObject = xsectionFormDataList.Find(delegate(DbXSectionFormData xsec)
                                {
                                    // Form data at exactly the same distance as an intermediate
                                    // point is removed, so the station point is not added twice.
                                    // This compares the values directly, without rounding.
                                    return (xsec.CumulativeDist == mid.CumulativeDist);
                                });
                            if(findObject != null)
                            {
                                // Only the first form entry at that distance is removed for each
                                // intermediate point.
                                xsectionFormDataList.Remove(findObject);
                            }
                        }
                    }

                    // The first remaining entry gives the starting cursor distance.
                    DbXSectionFormData xsecForm = Util.Find(xsectionFormDataList, 0);
                    if(xsecForm != null)
                    {
                        xsectionFormCumulativeDist = xsecForm.CumulativeDist;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 道路中心線情報を作る
        /// </summary>
        /// <param name="gmElement">道路構成要素ファイル</param>
        /// <param name="centerRoad">道路中心線</param>
        /// <param name="centerLineSection">道路中心線区間</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool CreateCenterLineSection(DbGmElement gmElement, ref SIMARoadData centerRoad, ref SIMAElementSection centerLineSection)
        {
            // A null element returns false and leaves the current section as it is.
            if(gmElement == null)
            {
                return false;
            }
            
            // The previous section is stored before the new one replaces it.
            if(centerLineSection != null)
            {
                centerRoad.AddToSectionList(centerLineSection);
            }

            switch(gmElement.LineType)
            {
                case LineElementType.StraightLine:
                    centerLineSection = new SIMAElementSection(SIMAElementSection.SectionType.Line);
                    break;
                case LineElementType.CurveLine:
                    centerLineSection = new SIMAElementSection(SIMAElementSection.SectionType.radius);
                    centerLineSection.Radius = GetRadius(gmElement.Direction, gmElement.R1);
                    break;
                case LineElementType.ClothoidCurveLine:
                    centerLineSection = new SIMAElementSection(SIMAElementSection.SectionType.clothoid);
                    centerLineSection.ParamA = gmElement.A.Value;
                    centerLineSection.StartRadius = GetRadius(gmElement.Direction, gmElement.R1);
                    centerLineSection.EndRadius = GetRadius(gmElement.Direction, gmElement.R2);
                    break;
            }
            // The tangent is copied from the element whichever section type was made.
            centerLineSection.TangentLineAngle = (double)gmElement.TangentAngle;

            return true;
        }

        /// <summary>
        /// 中間座標情報を取り込む
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="gmElement">道路構成要素ファイル</param>
        /// <param name="intermediatePntList">中間座標</param>
        /// <param name="coordinateList">座標情報</param>
        /// <param name="intermediatePntIndex">中間座標取り込みインデックスの参照値</param>
        /// <param name="intermediatePntcumulativeDist">中間座標取り込みの加算距離</param>
        /// <param name="centerLineSection">道路中心線区間</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddToElementPoint_IntermediatePnt(DataCenter dataCenter, DbGmElement gmElement, 
            List<DbIntermediatePnt> intermediatePntList, List<DbCoordinate> coordinateList, ref int intermediatePntIndex,
            ref Distance intermediatePntcumulativeDist, ref SIMAElementSection centerLineSection)
        {
            // Missing inputs return false, so no start point is added for this element.
            if( (dataCenter == null) || (dataCenter.Horizontal == null) || 
                (gmElement == null) || (intermediatePntList == null) || 
                (centerLineSection == null)) return false;

            // The start point is read from the database on every call.
            DbCoordinate dbCoordinate = DbCoordinate.SearchDB(dataCenter.DBConnection, gmElement.StartPntID);
            if(dbCoordinate == null) return false;

            // The start point is added even when its number is -1.
            int pointNo = GetElementPntNo(dbCoordinate, coordinateList);
            centerLineSection.AddToElementPoint(new SIMAElementPoint(dbCoordinate.PointCtrl.PointName, pointNo, gmElement.CumulativeDist));

            // This skips intermediate points at or before the start of this element. It stops at
            // the last index, so the index never runs past the list.
            while( ( (double)intermediatePntcumulativeDist <= (double)gmElement.CumulativeDist ) && ( intermediatePntIndex < intermediatePntList.Count-1 ))
            {
                intermediatePntIndex++;
                intermediatePntcumulativeDist = intermediatePntList[intermediatePntIndex].CumulativeDist;
            }

            // Only points strictly inside the element are added; points on its start or end are
            // added as element points instead.
            while( ( (double)gmElement.CumulativeDist < (double)intermediatePntcumulativeDist ) && ( (double)intermediatePntcumulativeDist < (double)(gmElement.CumulativeDist + gmElement.Length) ))
            {
                // Example: an element at 0 with length 50 and points at 0, 20 and 50. The first
                // loop moves the cursor to 20, this loop adds 20, then the cursor is 50, equal to
                // the element end, so it stops and 50 is left to the end point.
                DbIntermediatePnt intermediatePnt = Util.Find(intermediatePntList, intermediatePntIndex);
                if(intermediatePnt != null)
                {
                    // The number requires the point's name and plan position to be in the
                    // coordinate list.
                    int no = GetElementPntNo(intermediatePnt, coordinateList);
                    // Point numbers are 1-based, so only a positive number means the intermediate
                    // point is in the coordinate list.
                    if(no > 0)
                    {
                        centerLineSection.AddToElementPoint(new SIMAElementPoint(intermediatePnt.PointCtrl.PointName, no, intermediatePnt.CumulativeDist));
                    }

                    // The index advances even for a point that was not added, so each point is
                    // considered once.
                    intermediatePntIndex += 1;
                    intermediatePnt = Util.Find(intermediatePntList, intermediatePntIndex);
                    
                    // MaxValueを追加し、ループが終わるようにする
                    intermediatePntcumulativeDist = (intermediatePntIndex < intermediatePntList.Count) ?
                        intermediatePnt.CumulativeDist : (Distance)double.MaxValue;
                }
            }

            return true;
        }

        /// <summary>
        /// 追加断面図情報を取り込む
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="gmElement">道路構成要素ファイル</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="elementList">要素点ファイル</param>
        /// <param name="brakeList">距離標情報</param>
        /// <param name="xsectionFormDataList">標準断面形状情報</param>
        /// <param name="coordinateList">座標情報ファイル</param>
        /// <param name="xsectionFormDataIndex">追加断面形状情報取り込みインデックスの参照値</param>
        /// <param name="xsectionFormCumulativeDist">追加断面形状情報取り込みの加算距離</param>
        /// <param name="centerLineSection">道路中心線区間</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddToElementPoint_XSectionFormData(DataCenter dataCenter, DbGmElement gmElement, 
            List<DbGmElement> gmElementList, List<DbElementPnt> elementList, List<DbBrake> brakeList, 
            List<DbXSectionFormData> xsectionFormDataList, List<DbCoordinate> coordinateList, ref int xsectionFormDataIndex, 
            ref Distance xsectionFormCumulativeDist, ref SIMAElementSection centerLineSection)
        {
            // Inner points are added only when there is form data; the end point below is added
            // whenever the element's end can be read.
            if((dataCenter != null) && (dataCenter.Horizontal != null) && (gmElement != null) &&
                (xsectionFormDataList != null) && (centerLineSection != null))
            {
                // This advances the form data index in the same way as for intermediate points,
                // stopping at the last entry.
                while( ( (double)xsectionFormCumulativeDist <= (double)gmElement.CumulativeDist ) && ( ( xsectionFormDataIndex < xsectionFormDataList.Count-1 ) ))
                {
                    xsectionFormDataIndex++;
                    xsectionFormCumulativeDist = xsectionFormDataList[xsectionFormDataIndex].CumulativeDist;
                }

                while( ( (double)gmElement.CumulativeDist < (double)xsectionFormCumulativeDist ) && ( (double)xsectionFormCumulativeDist < (double)(gmElement.CumulativeDist + gmElement.Length) ))
                {
                    DbXSectionFormData xsecForm = Util.Find(xsectionFormDataList, xsectionFormDataIndex);
                    if(xsecForm != null)
                    {
                        // The form point is named after its station alone.
                        string pointName = CreatePalingPointName(dataCenter, dataCenter.Horizontal, xsecForm.CumulativeDist, 0, brakeList);

                        // Bit 16 of the form attributes is passed on to the coordinate calculation
                        // as a flag.
                        bool isBE = (xsecForm.BuildFormAttributes & 16) == 16;
                        // The centre position is computed with no profile; the attribute flag goes
                        // in as the last argument.
                        RoadPositionInfo info = RoadCalculator.CalcCoordinate(xsecForm.CumulativeDist, (Distance)0, elementList, gmElementList, null, true, isBE);
                        if(info != null)
                        {
                            // The point is used only when an entry with this name and plan
                            // position exists in the coordinate list.
                            int no = GetElementPntNo(pointName, info.CenterCoord, coordinateList);
                            if((no) > 0)
                            {
                                centerLineSection.AddToElementPoint(new SIMAElementPoint(pointName, no, xsecForm.CumulativeDist));
                            }
                        }

                        // The index advances whether or not the point was added.
                        xsectionFormDataIndex += 1;
                        xsecForm = Util.Find(xsectionFormDataList, xsectionFormDataIndex);

                        // MaxValueを追加し、ループが終わるようにする
                        xsectionFormCumulativeDist = (xsectionFormDataIndex < xsectionFormDataList.Count) ?
                            xsecForm.CumulativeDist : (Distance)double.MaxValue;
                    }
                }
                // Form data points and intermediate points are added by separate passes, so the
                // section is re-sorted by distance before the end point is appended.
                centerLineSection.SortByCumulativeDist();
            }

            if((dataCenter != null) && (gmElement != null) && (centerLineSection != null))
            {
                // The element's end point is read from the database and always appended last,
                // after the sort.
                DbCoordinate dbCoordinate = DbCoordinate.SearchDB(dataCenter.DBConnection, gmElement.EndPntID);
                if(dbCoordinate != null)
                {
                    int no = GetElementPntNo(dbCoordinate, coordinateList);
                    // The end point's distance is the element start plus its length, even when its
                    // number is -1.
                    centerLineSection.AddToElementPoint(new SIMAElementPoint(dbCoordinate.PointCtrl.PointName, no, gmElement.CumulativeDist + gmElement.Length));
                    centerLineSection.Distance = gmElement.Length;

                    if(gmElement.PI_ID != null)
                    {
                        // The reference IP is set as for the main line, with distance 0.
                        DbPI dbPI = DbPI.SearchDB(dataCenter.DBConnection, gmElement.PI_ID.Value);
                        int pino = GetElementPntNo(dbPI, coordinateList);
                        SIMAElementPoint elementPoint = new SIMAElementPoint(dbPI.PointCtrl.PointName, pino, 0);
                        centerLineSection.RefIP = elementPoint;
                        centerLineSection.IPType = dbPI.IPType;
                    }
                    return true;
                }
            }
            // False when the end point cannot be read; the section then has no end point.
            return false;
        }

        /// <summary>
        /// 幅杭情報を作る
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="alignment">DbAlignment</param>
        /// <param name="xsections">標準断面情報ファイル</param>
        /// <param name="roadIndex">道路インデックス</param>
        private void CreateWidthPaling(DataCenter dataCenter, DbAlignment alignment, DbXSections xsections, int roadIndex)
        {
            // Without a data centre, alignment or cross-section set no stake lines are made.
            if((dataCenter == null) || (alignment == null) || (xsections == null)) return;

            List<PallingData> pallingDataList = new List<PallingData>();
            List<SIMAElementSection> leftCrossSectionList = new List<SIMAElementSection>();
            List<SIMAElementSection> rightCrossSectionList = new List<SIMAElementSection>();

            List<SIMAElementSection> leftPalingSectionList = new List<SIMAElementSection>();
            List<SIMAElementSection> rightPalingSectionList = new List<SIMAElementSection>();

            // The profile comes from the set's own vertical, as in the export's offset pass.
            List<DbPVIPnt> pviPntList = GetPVIPntListFromDB(dataCenter, xsections);

            List<DbXSection> xsectionList = GetXSectionListFromDB(dataCenter, xsections);
            List<DbElementPnt> elementPntList = DbElementPnt.GetElementPntListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
            List<DbGmElement> gmElementList = DbGmElement.GetGmElementListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);

            // palingCount is shared by all forms; AddPallingDataList raises it at each form marked
            // as a template change start.
            int palingCount = 0;
            if(xsectionList != null)
            {
                // Sections are visited in distance order, so each stake line collects its points
                // in chainage order.
                foreach(DbXSection xsection in xsectionList)
                {
                    this.CheckCancel();

                    // Forms are sorted by template ID and then form ID, which fixes the order in
                    // which stake groups are created.
                    List<DbBuildForm> dbBuildFormList = GetBuildFormList(dataCenter, xsection);
                    
                    if(dbBuildFormList != null)
                    {
                        foreach(DbBuildForm buildForm in dbBuildFormList)
                        {
                            // 施工標準断面に登録されている施工面テンプレートかどうかチェックする
                            DbBuildFormTemplate findObject = dataCenter.XSectType.DbTemplateList.Find(delegate(DbBuildFormTemplate temp)
                            {
                                return (temp.TemplateID == buildForm.TemplateID);
                            });

                            if(findObject == null) continue;

                            // Left and right composed points are read separately and go to
                            // separate stake lines.
                            List<DbComposedPnt> leftCompesedPntList = DbComposedPnt.GetLeftComposedPntListFromDB(dataCenter.DBConnection, buildForm.BuildFormID);
                            List<DbComposedPnt> rightCompesedPntList = DbComposedPnt.GetRightComposedPntListFromDB(dataCenter.DBConnection, buildForm.BuildFormID);

                            // This points the two ref lists at the group for this form, creating
                            // the group when needed; it must run before the lists are filled
                            // below.
                            AddPallingDataList(buildForm, ref palingCount, ref pallingDataList, ref leftPalingSectionList, ref rightPalingSectionList);
                            
                            // The centre is computed at offset 0 with the profile and the
                            // section's XSectChg flag.
                            RoadPositionInfo info = RoadCalculator.CalcCoordinate(xsection.CumulativeDist, (Distance)0, 
                                elementPntList, gmElementList, pviPntList, null, xsection.XSectChg);
                            if(info == null) continue;

                            // An existing centre is reused; otherwise one is added or an existing
                            // name is moved, and the result is the listed object.
                            DbCoordinate centerCoord = GetCenterCoordinate(dataCenter, info.CenterCoord, xsection, gmElementList, ref this.m_coordinateList);
                            if(centerCoord == null) continue;

                            SIMAElementPoint center = new SIMAElementPoint();
                            center.PointName = centerCoord.PointCtrl.PointName;
                            // The centre's number is its 1-based list position, found by name and
                            // plan position.
                            center.PointNo = GetElementPntNo(centerCoord, this.m_coordinateList);

                            // Left points go to the left stake lines of the group chosen above.
                            AddCrossSectionList(xsection, elementPntList, gmElementList, pviPntList, this.m_coordinateList, center, leftCompesedPntList, ref leftCrossSectionList, ref leftPalingSectionList);
                            AddCrossSectionList(xsection, elementPntList, gmElementList, pviPntList, this.m_coordinateList, center, rightCompesedPntList, ref rightCrossSectionList, ref rightPalingSectionList);
                        }
                    }
                }


                if(pallingDataList != null)
                {
                    // Every group gives one road per stake line in it, left and right, all with
                    // the same road index.
                    foreach(PallingData pallingData in pallingDataList)
                    {
                        // Group number 4 is used for left stake lines and 3 for right stake lines.
                        AddSIMARoadData(4, roadIndex, dataCenter.Horizontal.StartAddDist, alignment, Properties.Resources.DataExchangeSIMARoad_WIDTH_PALING_LINE_LEFT, SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT, pallingData.LeftPalingSectionList, ref this.m_roadList);
                        AddSIMARoadData(3, roadIndex, dataCenter.Horizontal.StartAddDist, alignment, Properties.Resources.DataExchangeSIMARoad_WIDTH_PALING_LINE_RIGHT, SIMARoadData.RoadType.WIDTH_PALING_LINE_RIGHT, pallingData.RightPalingSectionList, ref this.m_roadList);
                    }
                }

                // Exists compares list objects, not contents; the current lists are written here
                // only when no group holds them.
                if(!pallingDataList.Exists(p => p.LeftPalingSectionList == leftPalingSectionList))
                {
                    AddSIMARoadData(4, roadIndex, dataCenter.Horizontal.StartAddDist, alignment, Properties.Resources.DataExchangeSIMARoad_WIDTH_PALING_LINE_LEFT, SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT, leftPalingSectionList, ref this.m_roadList);
                    AddSIMARoadData(3, roadIndex, dataCenter.Horizontal.StartAddDist, alignment, Properties.Resources.DataExchangeSIMARoad_WIDTH_PALING_LINE_RIGHT, SIMARoadData.RoadType.WIDTH_PALING_LINE_RIGHT, rightPalingSectionList, ref this.m_roadList);
                }
            }
        }

        /// <summary>
        /// 中心座標を座標格納ファイルに格納する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="centerCoord">中心座標</param>
        /// <param name="xsection">標準断面情報</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="coordinateList">座標情報</param>
        /// <returns>中心座標</returns>
        private static DbCoordinate GetCenterCoordinate(DataCenter dataCenter, Coordinate centerCoord, DbXSection xsection, 
            List<DbGmElement> gmElementList, ref List<DbCoordinate> coordinateList)
        {
            // Method A reuses a point; only when it finds none does method B create a named centre
            // or move an existing one.
            DbCoordinate retCoordinateA = GetCenterCoordinateA(dataCenter, centerCoord, xsection, gmElementList, coordinateList);
            if(retCoordinateA == null)
            {
                return GetCenterCoordinateB(dataCenter, centerCoord, xsection, ref coordinateList);
            }

            return retCoordinateA;
        }


        /// <summary>
        /// 中心座標を座標格納ファイルに格納する方法A
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="centerCoord">中心座標</param>
        /// <param name="xsection">標準断面情報</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="coordinateList">座標情報</param>
        /// <returns>DbCoordinate</returns>
        private static DbCoordinate GetCenterCoordinateA(DataCenter dataCenter, Coordinate centerCoord, DbXSection xsection, 
            List<DbGmElement> gmElementList, List<DbCoordinate> coordinateList)
        {
            // An existing point at the same position is reused. Failing that, the start point of
            // an element that begins at this section is used.
            int centerCoordNo = SearchElementByCoordValue(coordinateList, centerCoord);
            if(centerCoordNo >= 0)
            {
                // The listed object itself is returned, so its number can be found by name and
                // position.
                return coordinateList[centerCoordNo];
            }

            if(dataCenter != null && gmElementList != null && xsection != null)
            {
                foreach(DbGmElement gmElement in gmElementList)
                {
                    if(RoundCalc.Compare(xsection.CumulativeDist, gmElement.CumulativeDist) == 0)
                    {
                        // The element's start point is read from the database; its number is
                        // looked up in the list afterwards by name and position.
                        return DbCoordinate.SearchDB(dataCenter.DBConnection, gmElement.StartPntID);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 中心座標を座標格納ファイルに格納する方法B
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="centerCoord">中心座標</param>
        /// <param name="xsection">標準断面情報</param>
        /// <param name="coordinateList">座標情報</param>
        /// <returns>DbCoordinate</returns>
        private static DbCoordinate GetCenterCoordinateB(DataCenter dataCenter, Coordinate centerCoord, DbXSection xsection, 
            ref List<DbCoordinate> coordinateList)
        {
            if(dataCenter != null && dataCenter.Horizontal != null && xsection != null)
            {
                // Breaks are read again so that the centre name follows the same numbering as the
                // other stake names.
                List<DbBrake> bkList = DbBrake.GetBrakeListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                DbCoordinate roadCalcCoordinate = new DbCoordinate();
                roadCalcCoordinate.CoordValue = centerCoord;
                roadCalcCoordinate.PointCtrl.PointName = CreatePalingPointName(dataCenter, dataCenter.Horizontal, xsection.CumulativeDist, (Distance)0, bkList);

                // When the centre name already exists, that entry is moved to the computed centre
                // instead of adding a duplicate.
                int no = SearchElementByName(coordinateList, roadCalcCoordinate.PointCtrl.PointName, dataCenter.PointPrefixInfo);
                if(no < 0)
                {
                    coordinateList.Add(roadCalcCoordinate);
                    // The search is repeated to get the index of the entry just appended.
                    no = SearchElementByName(coordinateList, roadCalcCoordinate.PointCtrl.PointName, dataCenter.PointPrefixInfo);
                }
                else
                {
                    // The listed entry keeps its name and place but takes the computed position.
                    coordinateList[no].CoordValue = roadCalcCoordinate.CoordValue;
                }

                return coordinateList[no];
            }

            return null;
        }

        /// <summary>
        /// 杭情報格納するpallingListに追加する
        /// </summary>
        /// <param name="buildForm">標準断面情報</param>
        /// <param name="count">カウント数</param>
        /// <param name="pallingDataList">杭情報</param>
        /// <param name="leftPalingSectionList">幅杭ライン区間</param>
        /// <param name="rightPalingSectionList">幅杭ライン区間</param>
        /// <returns>常にfalse</returns>
        private static bool AddPallingDataList(DbBuildForm buildForm, ref int count, ref List<PallingData> pallingDataList, 
            ref List<SIMAElementSection> leftPalingSectionList, ref List<SIMAElementSection> rightPalingSectionList)
        {
            // Groups are keyed by form name plus the counter, so the same form name after a change
            // is kept apart.
            string buildFormTemplateString = buildForm.Name + count.ToString();
            // Example: forms A, A marked as a change start, then A. The first makes group A0; the
            // second raises the counter and makes A1; the third builds the key A1 and reuses that
            // group.
            bool isExistPalingData = false;
            if(pallingDataList != null)
            {
                // With no groups yet the loop is skipped, so a change-start mark on the very first
                // form does not raise the counter.
                foreach(PallingData palingData in pallingDataList)
                {
                    // A form marked as a template change start bumps the counter and gets a new
                    // stake group, even when a group with the same name exists.
                    if((buildForm.Attributes & (int)BFAttributes.xCtr) != 0)
                    {
                        count++;
                        break;
                    }
                    else if(palingData.TemplateString == buildFormTemplateString)
                    {
                        isExistPalingData = true;
                        leftPalingSectionList = palingData.LeftPalingSectionList;
                        rightPalingSectionList = palingData.RightPalingSectionList;
                        break;
                    }
                }
            }

            if(!isExistPalingData)
            {
                leftPalingSectionList = new List<SIMAElementSection>();
                rightPalingSectionList = new List<SIMAElementSection>();

                buildFormTemplateString = buildForm.Name + count.ToString();

                // The group stores the very lists handed back through the refs, so points added to
                // those lists fill the group.
                pallingDataList.Add(new PallingData(buildForm.TemplateID, leftPalingSectionList, rightPalingSectionList, buildFormTemplateString));
            }

            // The result is always false; the useful output is in the ref arguments.
            return false;
        }

        /// <summary>
        /// 横型情報を2.2.2.7.2.3.1　x断面列情報格納ファイルに格納する
        /// </summary>
        /// <param name="xsection">標準断面情報ファイル</param>
        /// <param name="elementPntList">要素点ファイル</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="pviPntList">縦断座標ファイル</param>
        /// <param name="coordinateList">座標情報</param>
        /// <param name="centerPoint">中心杭コード</param>
        /// <param name="composedPntList">施工面座標情報ファイル</param>
        /// <param name="crossSectionList">x断面列情報格納ファイル</param>
        /// <param name="palingSectionList">杭列情報siteライン区間格納ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddCrossSectionList(
            DbXSection xsection, List<DbElementPnt> elementPntList, List<DbGmElement> gmElementList, List<DbPVIPnt> pviPntList, List<DbCoordinate> coordinateList,
            SIMAElementPoint centerPoint,
            List<DbComposedPnt> composedPntList,
            ref List<SIMAElementSection> crossSectionList,
            ref List<SIMAElementSection> palingSectionList)
        {
            // A missing section or point list returns false; both ref lists must be present.
            if((xsection == null) || (composedPntList == null)) return false;

            // count indexes every composed point; outCount counts those with no template point.
            int count = 0, outCount = 0;
            for(count = 0; count < composedPntList.Count; count++)
            {
                // The offset keeps its sign for the calculation; only the stored offset is made
                // absolute.
                Distance offset = composedPntList[count].CLOffset;
                RoadPositionInfo info = RoadCalculator.CalcCoordinate(xsection.CumulativeDist, offset, elementPntList, gmElementList,
                    pviPntList, null, xsection.XSectChg);
                if(info != null)
                {
                    if(info.CenterCoord.Z.HasValue) // DEMあり
                    {
                        if(info.OffsetCoord.N.HasValue)
                        {
                            if(info.OffsetCoord.E.HasValue)
                            {
                                if(composedPntList[count].H.HasValue)
                                {
                                    // 座標リストに格納されている標高値と標準断面情報の比高値を足した値を
                                    // 標高値として採用
                                    info.OffsetCoord = new Coordinate((double)info.OffsetCoord.N, (double)info.OffsetCoord.E, 
                                        (double)(info.CenterCoord.Z + composedPntList[count].H));
                                }
                            }
                        }
                    }
                    int coordNo = SearchElementByCoordValue(coordinateList, info.OffsetCoord);
                    if(coordNo < 0) // 測量座標存在しない
                    {
                        // Every offset point must already be in the coordinate list from the
                        // earlier pass. A missing one ends the export with a no-data error.
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
                    }
                     
                    SIMAElementPoint centerPnt = new SIMAElementPoint();
                    // The name and number come from the listed point, not from the calculation.
                    centerPnt.PointName = coordinateList[coordNo].PointCtrl.PointName;
                    centerPnt.PointNo = GetElementPntNo(coordinateList[coordNo], coordinateList);
                    // Cross-section points store the absolute offset; the side is given by the
                    // left or right list they are added to.
                    centerPnt.Offset = (Distance)System.Math.Abs((double)offset);
                    centerPnt.AddDist = xsection.CumulativeDist;
                    // Every point of this call refers to the same centre point.
                    centerPnt.CenterPoint = centerPoint;

                    if(composedPntList[count].TemplatePnt == null)
                    {
                        // A point with no template point becomes its own one-point Line section in
                        // the cross-section list.
                        SIMAElementSection lineSection = new SIMAElementSection(SIMAElementSection.SectionType.Line);
                        lineSection.ElementPntList.Add(centerPnt);
                        crossSectionList.Add(lineSection);
                        outCount++;
                    }
                    else
                    {
                        // Points without a template point are counted in outCount, so count -
                        // outCount numbers only the templated points. The n-th templated point
                        // goes to the n-th stake line.
                        if(count - outCount >= palingSectionList.Count)
                        {
                            // The stake line list grows by at most one per point, because count -
                            // outCount rises by one for each templated point.
                            palingSectionList.Add(new SIMAElementSection(SIMAElementSection.SectionType.Line));
                        }

                        bool isExistPnt = true;
                        // A point whose name is already on this stake line is not added again.
                        foreach(SIMAElementPoint pnt in palingSectionList[count-outCount].ElementPntList)
                        {
                            if(pnt.PointName == centerPnt.PointName)
                            {
                                isExistPnt = false;
                                break;
                            }
                        }

                        if(isExistPnt)
                        {
                            palingSectionList[count-outCount].ElementPntList.Add(centerPnt);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 幅杭情報を追加する
        /// </summary>
        /// <param name="groupNo">グループ番</param>
        /// <param name="roadNo">路線番</param>
        /// <param name="startAddDist">累加距離</param>
        /// <param name="alignment">ＤＢ線形名情報</param>
        /// <param name="lineName">LineName</param>
        /// <param name="roadType">道路種別</param>
        /// <param name="crossSectionList">x断面列情報格納ファイル</param>
        /// <param name="roadList">道路情報</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddSIMARoadData(
            int groupNo, int roadNo, 
            Distance startAddDist, DbAlignment alignment, string lineName, SIMARoadData.RoadType roadType,
            List<SIMAElementSection> crossSectionList, ref List<SIMARoadData> roadList)
        {
            // A null list adds nothing and returns false; an empty list returns true with nothing
            // added.
            if(crossSectionList != null)
            {
                foreach(SIMAElementSection section in crossSectionList)
                {
                    // Each section becomes its own road, all sharing the group and road number
                    // given.
                    SIMARoadData walWidthPatingData = GetSIMARoadData(groupNo, roadNo, alignment.Name, lineName,roadType);

                    // Every stake road starts at the horizontal's StartAddDist.
                    walWidthPatingData.StartAddDist = startAddDist;

                    walWidthPatingData.AddToSectionList(section);

                    roadList.Add(walWidthPatingData);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 加算距離で比較する
        /// </summary>
        /// <param name="lhs">元</param>
        /// <param name="rhs">比較</param>
        /// <returns>0:同値 1:lhsが大 -1:rhsが大</returns>
        private static int ComparsionByCumulativeDist(DbGmElement lhs, DbGmElement rhs)
        {
            // Ascending by cumulative distance; only the sign of the difference is used.
            double phase = (double)(lhs.CumulativeDist - rhs.CumulativeDist);

            if(phase < 0) return -1;
            if(phase > 0) return 1;

            return 0;
        }

        /// <summary>
        /// IDで比較する
        /// </summary>
        /// <param name="lhs">元</param>
        /// <param name="rhs">比較</param>
        /// <returns>0:同値 1:lhsが大 -1:rhsが大</returns>
        private static int ComparsionByID(DbGmElement lhs, DbGmElement rhs)
        {
            // Ascending by element ID.
            double phase = lhs.GmElementID - rhs.GmElementID;

            if(phase < 0) return -1;
            if(phase > 0) return 1;

            return 0;
        }

        /// <summary>
        /// 加算距離で比較する
        /// </summary>
        /// <param name="lhs">元</param>
        /// <param name="rhs">比較</param>
        /// <returns>0:同値 1:lhsが大 -1:rhsが大</returns>
        private static int ComparsionByCumulativeDist(DbIntermediatePnt lhs, DbIntermediatePnt rhs)
        {
            double phase = (double)(lhs.CumulativeDist - rhs.CumulativeDist);

            if(phase < 0) return -1;
            if(phase > 0) return 1;

            return 0;
        }

        /// <summary>
        /// 側線距離で比較する
        /// </summary>
        /// <param name="lhs">元</param>
        /// <param name="rhs">比較</param>
        /// <returns>0:同値 1:lhsが大 -1:rhsが大</returns>
        private int ComparsionByCumulativeDist(SIMAElementPoint lhs, SIMAElementPoint rhs)
        {
            // Despite the name, this orders points by offset, ascending.
            double phase = (double)(lhs.Offset - rhs.Offset);

            if(phase < 0) return -1;
            if(phase > 0) return 1;

            return 0;
        }

        /// <summary>
        /// 加算距離で比較する
        /// </summary>
        /// <param name="lhs">元</param>
        /// <param name="rhs">比較</param>
        /// <returns>0:同値 1:lhsが大 -1:rhsが大</returns>
        private static int ComparsionByCumulativeDist(SIMAElementPaling lhs, SIMAElementPaling rhs)
        {
            // Ascending by stake distance; SupplimentComposedPont sorts with it before looking for
            // gaps.
            double phase = (double)(lhs.CumulativeDist - rhs.CumulativeDist);

            if(phase < 0) return -1;
            if(phase > 0) return 1;

            return 0;
        }

        /// <summary>
        /// 加算距離で比較する
        /// </summary>
        /// <param name="lhs">元</param>
        /// <param name="rhs">比較</param>
        /// <returns>0:同値 1:lhsが大 -1:rhsが大</returns>
        private static int ComparsionByCumulativeDist(DbXSection lhs, DbXSection rhs)
        {
            // Compares the values directly rather than subtracting, ascending by distance.
            if((double)lhs.CumulativeDist < (double)rhs.CumulativeDist) return -1;
            if((double)lhs.CumulativeDist > (double)rhs.CumulativeDist) return 1;

            return 0;
        }

        /// <summary>
        /// 点名と座標より点番を検索する
        /// </summary>
        /// <param name="name">点名</param>
        /// <param name="coordValue">点座標</param>
        /// <param name="coordianteList">座標情報格納クラス</param>
        /// <returns>点番（見つからない場合は-1）</returns>
        private static int GetElementPntNo(string name, Coordinate coordValue, List<DbCoordinate> coordianteList)
        {
            if(coordianteList != null)
            {
                for(int count = 0; count < coordianteList.Count; count++)
                {
                    // Entries are read by index, and a null entry is skipped.
                    DbCoordinate coord = Util.Find(coordianteList, count);
                    if((coord != null) && (coord.PointCtrl.PointName == name) && (RoundCalc.Equals2D(coord.CoordValue, coordValue)))
                    {
                        // Point numbers are the 1-based position in the coordinate list, so the
                        // order of the list fixes the numbers written out. Callers treat -1 as
                        // "not found".
                        return count+1;
                    }
                }
            }

            // -1 when the list is null or no entry matches both name and plan position.
            return -1;
        }

        /// <summary>
        /// 点名と座標より点番を検索する
        /// </summary>
        /// <param name="coord">検索する座標情報</param>
        /// <param name="coordianteList">座標情報格納クラス</param>
        /// <returns>点番（見つからない場合は-1）</returns>
        private static int GetElementPntNo(DbCoordBase coord, List<DbCoordinate> coordianteList)
        {
            if(coordianteList != null)
            {
                // The search runs from the start, so the first matching entry fixes the number.
                for(int count = 0; count < coordianteList.Count; count++)
                {
                    DbCoordinate cord = Util.Find(coordianteList, count);
                    if((cord != null) && (cord.PointCtrl.PointName == coord.PointCtrl.PointName) && 
                        (RoundCalc.Equals2D(cord.CoordValue, coord.CoordValue)))
                    {
                        // Matches need both the same name and the same plan position; the same
                        // name at another position does not match.
                        return count+1;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// 点名で点名と点番格納ファイルから座標を検索する
        /// </summary>
        /// <param name="prefixInfo">接頭語情報</param>
        /// <param name="coordPointNoList">点名と点番格納ファイル</param>
        /// <param name="name">点名</param>
        /// <returns>座標情報</returns>
        private static DbCoordinate SearchElementByName(PointPrefixInfo prefixInfo, List<CoordPointNo> coordPointNoList, string name)
        {
            // An exact name match is tried first; the prefix-based station name is the fallback.
            if(coordPointNoList != null)
            {
                CoordPointNo findObject = coordPointNoList.Find(delegate(CoordPointNo input)
                {
                    return (input.DbCoordinate.PointCtrl.PointName == name);
                });
                if(findObject != null)
                {
                    return findObject.DbCoordinate;
                }

                if(IsCheckIntermediatePnt(prefixInfo, name))
                {
                    int dotIndex = name.IndexOf(".");
                    // A dot at the very start does not count; the second search runs only when at
                    // least one character comes before the first dot.
                    if(dotIndex > 0)
                    {
                        // A station name is also looked up with its "No." part replaced by the
                        // prefix. For example, with prefix "K", "No.12" is also searched as "K12".
                        // Only the text after the first dot is kept.
                        string intermeidatename = prefixInfo.PrefixNO + name.Substring(dotIndex + 1);
                        findObject = coordPointNoList.Find(delegate(CoordPointNo input)
                        {
                            return (input.DbCoordinate.PointCtrl.PointName == intermeidatename);
                        });
                        if(findObject != null)
                        {
                            return findObject.DbCoordinate;
                        }
                    }
                }
            }

            // Null when the list is null or neither name is found.
            return null;
        }

        /// <summary>
        /// 点名で座標格納ファイルを検索する
        /// </summary>
        /// <param name="coordinateList">座標格納ファイル</param>
        /// <param name="name">点名</param>
        /// <param name="prefixInfo">接頭語情報</param>
        /// <returns>インデックス（見つからない場合は-1）</returns>
        private static int SearchElementByName(List<DbCoordinate> coordinateList, string name, PointPrefixInfo prefixInfo)
        {
            // Unlike the other overload, a null prefix info makes every search fail, even for an
            // exact name.
            if((coordinateList != null) && (prefixInfo != null))
            {
                for(int index = 0; index < coordinateList.Count; index++)
                {
                    // The first entry with the exact name wins.
                    if(coordinateList[index].PointCtrl.PointName == name)
                    {
                        return index;
                    }
                }

                if(IsCheckIntermediatePnt(name, prefixInfo))
                {
                    int dotIndex = name.IndexOf(".");
                    if(dotIndex > 0)
                    {
                        // This is the same alternate-name lookup as in the point-number search:
                        // the text after the first dot is put after the prefix.
                        string intermediateName = prefixInfo.PrefixNO + name.Substring(dotIndex + 1);
                        for(int index = 0; index < coordinateList.Count; index++)
                        {
                            if(coordinateList[index].PointCtrl.PointName == intermediateName)
                            {
                                return index;
                            }
                        }
                    }
                }
            }

            // -1 when neither the exact name nor the prefix form is found.
            return -1;
        }

        /// <summary>
        /// 座標値で座標格納ファイルを検索する
        /// </summary>
        /// <param name="coordinateList">座標格納ファイル</param>
        /// <param name="coordinate">座標値</param>
        /// <returns>インデックス（見つからない場合は-1）</returns>
        private static int SearchElementByCoordValue(List<DbCoordinate> coordinateList, Coordinate coordinate)
        {
            if(coordinateList != null)
            {
                for(int index = 0; index < coordinateList.Count; index++)
                {
                    // The first entry equal by RoundCalc.Equals gives the index, so the earliest
                    // point at a position wins.
                    if(RoundCalc.Equals(coordinateList[index].CoordValue, coordinate))
                    {
                        return index;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// 座標値が座標格納ファイルに存在するかチェックする
        /// </summary>
        /// <param name="coordinateList">座標格納ファイル</param>
        /// <param name="coordValue">座標値</param>
        /// <returns>true:存在する false:存在しない</returns>
        private static bool CheckCoordValue(List<DbCoordinate> coordinateList, Coordinate coordValue)
        {
            if(coordinateList != null)
            {
                foreach(DbCoordinate coordinate in coordinateList)
                {
                    // Same test as SearchElementByCoordValue, returning only whether a match
                    // exists.
                    if(RoundCalc.Equals(coordinate.CoordValue, coordValue))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 点名が測点名の書式かチェックする
        /// </summary>
        /// <param name="pointInfo">接頭語情報</param>
        /// <param name="pointName">点名</param>
        /// <returns>true:測点名 false:測点名でない</returns>
        public static bool IsCheckIntermediatePnt(PointPrefixInfo pointInfo, string pointName)
        {
            if((pointInfo != null) && !string.IsNullOrEmpty(pointName))
            {
                string prefix = pointInfo.PrefixNO;
                string pattern = string.Empty;
                if(prefix != string.Empty)
                {
                    // Dots in the prefix are escaped so that they match only a literal dot in the
                    // regular expression.
                    prefix = prefix.Replace(".", "\\.");
                    // The pattern is not anchored, so any name containing a station form matches.
                    // Example with prefix K: K3+12.5 and No.12 match, with quotient 3 or 12; No
                    // with no digits does not.
                    pattern = "(?:((No\\.)|(NO\\.)|(no\\.)|(NO)|(No)|(no)|(" + prefix + "))(?<quotient>-?[0-9]+)\\+?(?<overplus>[.0-9]+)?)";
                }
                else
                {
                    // With an empty prefix only the No forms are recognised.
                    pattern = "(?:((No\\.)|(NO\\.)|(no\\.)|(NO)|(No)|(no))(?<quotient>-?[0-9]+)\\+?(?<overplus>[.0-9]+)?)";
                }

                // A new Regex is built on every call.
                return new Regex(pattern).Match(pointName).Success;
            }

            // A null prefix info or an empty name is never a station name.
            return false;
        }

        /// <summary>
        /// 点名が測点名の書式かチェックする
        /// </summary>
        /// <param name="pointName">点名</param>
        /// <param name="prefixInfo">接頭語情報</param>
        /// <returns>true:測点名 false:測点名でない</returns>
        private static bool IsCheckIntermediatePnt(string pointName, PointPrefixInfo prefixInfo)
        {
            if(!string.IsNullOrEmpty(pointName) && (prefixInfo != null))
            {
                string prefix = prefixInfo.PrefixNO;
                string pattern = string.Empty;
                // Here a null prefix is treated like an empty one, so only the No forms are used.
                if(!string.IsNullOrEmpty(prefix))
                {
                    prefix = prefix.Replace(".", "\\.");
                    pattern = "(?:((No\\.)|(NO\\.)|(no\\.)|(NO)|(No)|(no)|(" + prefix + "))(?<quotient>-?[0-9]+)\\+?(?<overplus>[.0-9]+)?)";
                }
                else
                {
                    pattern = "(?:((No\\.)|(NO\\.)|(no\\.)|(NO)|(No)|(no))(?<quotient>-?[0-9]+)\\+?(?<overplus>[.0-9]+)?)";
                }

                // As in the public overload, the match may be anywhere in the name.
                return new Regex(pattern).Match(pointName).Success;
            }

            return false;
        }

        /// <summary>
        /// 杭の点名を作成する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">DbHorizontal</param>
        /// <param name="cumulativeDist">加算距離</param>
        /// <param name="offset">オフセット</param>
        /// <param name="brakeList">距離標情報</param>
        /// <returns>点名</returns>
        private static string CreatePalingPointName(DataCenter dataCenter, DbHorizontal horizontal, Distance cumulativeDist, Distance offset, List<DbBrake> brakeList)
        {
            string pointName = string.Empty;
            // An empty distance or a missing data centre or horizontal gives an empty name.
            if((dataCenter != null) && (horizontal != null) && (cumulativeDist != Distance.DataEmpty))
            {
                // Breaks are passed in so that the station number follows any chainage breaks.
                NumberPoint numberPoint = new NumberPoint(horizontal, brakeList);
                numberPoint.CalcStationNo(cumulativeDist);
                // The station part is formatted with the data centre's prefix and point display
                // style.
                pointName = RoadPointName.ToString(numberPoint.StationNO, numberPoint.AddDist, numberPoint.Pitch, dataCenter.PointPrefixInfo.PrefixNO, dataCenter.PointDspStyle);
                if((double)offset > 0)
                {
                    // The offset is appended to the station name with three decimals, R for
                    // positive and L for negative. For example, 3.5 gives "R3.500" and -2 gives
                    // "L2.000". A zero offset adds nothing.
                    pointName = pointName + "R" + string.Format("{0:0.000}", offset);
                }
                else if((double)offset < 0)
                {
                    Distance absOffset = (Distance)Math.Abs((double)offset);
                    pointName = pointName + "L" + string.Format("{0:0.000}", absOffset);
                }
            }

            // The name is empty only when the guard above failed or the formatter returned empty.
            return pointName;
        }

        /// <summary>
        /// 区間情報から線形要素を作成する
        /// </summary>
        /// <param name="section">区間情報</param>
        /// <returns>線形要素</returns>
        private static LineElement GetLineElement(SIMAElementSection section)
        {
            if(section != null)
            {
                switch(section.Type)
                {
                    case SIMAElementSection.SectionType.Line:
                        // A Line section becomes a plain straight element.
                        return new StraightLine();
                    case SIMAElementSection.SectionType.radius:
                    {
                        CurveLine curve = new CurveLine();
                        // On import the sign of the radius gives the direction back: positive
                        // means CCW and negative means CW. The stored radius is always made
                        // positive.
                        if((double)section.Radius > 0)
                        {
                            curve.Direction = DirectionType.CCW;
                            curve.Radius = section.Radius;
                        }
                        else
                        {
                            curve.Direction = DirectionType.CW;
                            // A radius of 0 is not positive, so it becomes CW with radius 0.
                            curve.Radius = -section.Radius;
                        }
                        return curve;
                    }
                    case SIMAElementSection.SectionType.clothoid:
                    {
                        ClothoidCurveLine clothoid = new ClothoidCurveLine();
                        // A clothoid counts as CCW if either radius is positive; otherwise both
                        // radii are negated.
                        if((double)section.StartRadius > 0 || (double)section.EndRadius > 0)
                        {
                            clothoid.Direction = DirectionType.CCW;
                            clothoid.StartRadius = section.StartRadius;
                            clothoid.EndRadius = section.EndRadius;
                        }
                        else
                        {
                            clothoid.Direction = DirectionType.CW;
                            clothoid.StartRadius = -section.StartRadius;
                            clothoid.EndRadius = -section.EndRadius;
                        }
                        clothoid.A = section.ParamA;
                        return clothoid;
                    }
                    default:
                        // Any other type throws a plain Exception; during import the group's
                        // transaction is rolled back and Import turns it into a format error.
                        throw new Exception();
                }
            }

            // A null section gives null.
            return null;
        }

        /// <summary>
        /// 点番から座標を検索する
        /// </summary>
        /// <param name="coordPointNoList">点名と点番格納ファイル</param>
        /// <param name="pointNo">点番</param>
        /// <returns>座標情報</returns>
        private static DbCoordinate FindCoordByPointNo(List<CoordPointNo> coordPointNoList, int pointNo)
        {
            if(coordPointNoList != null)
            {
                CoordPointNo findObject = coordPointNoList.Find(delegate(CoordPointNo input)
                {
                    // The first entry with the number wins. Supplementary stakes are stored with
                    // -1, so a search for -1 returns the first of them.
                    return (input.PointNo == pointNo);
                });
                if(findObject != null)
                {
                    return findObject.DbCoordinate;
                }
            }

            return null;
        }

        /// <summary>
        /// DataExchangeで点検索を行うため、プロパティは別クラス型にして、座標情報のプロパティと点番を持つ
        /// </summary>
        internal class CoordPointNo
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="pointNo">点番</param>
            /// <param name="dbCoordinate">DbCoordinate</param>
            public CoordPointNo(int pointNo, DbCoordinate dbCoordinate)
            {
                // The pair is fixed once built, since both setters are private.
                this.PointNo = pointNo;
                this.DbCoordinate = dbCoordinate;
            }

            /// <summary>
            /// DbCoordinateプロパティ
            /// </summary>
            public DbCoordinate DbCoordinate { get; private set; }

            /// <summary>
            /// 点番プロパティ
            /// </summary>
            public int PointNo { get; private set; }
        }

        #region 構築物
        /// <summary>
        /// 各形状情報格納用非同期クラス
        /// </summary>
        private class AsyncData
        {
            public AsyncData(List<CoordPointNo> coordPointNoList)
            {
                // The list reference is stored as given, not copied.
                this.CoordPointNoList = coordPointNoList;
            }

            /// <summary>
            /// 点名と点番格納ファイルプロパティ
            /// </summary>
            public List<CoordPointNo> CoordPointNoList { get; set; }
        }
        #endregion

        /// <summary>
        /// 杭情報格納用クラス
        /// </summary>
        private class PntData
        {
            public PntData(DBConnection dbConnection, DbXSection dbXSection, Tables.TblBuildForm tblBuildForm)
            {
                this.DbXSection = dbXSection;
                this.BuildForm = tblBuildForm;
                // Composed points are read from the database when the object is built, leaving out
                // cross points.
                this.ComposedPntList = DbComposedPnt.GetComposedPntListFromDbWithoutCrossPnt(dbConnection, tblBuildForm.BuildFormID);
            }

            public DbXSection DbXSection { get; private set; }

            public Tables.TblBuildForm BuildForm { get; private set; }

            public List<DbComposedPnt> ComposedPntList { get; private set; }
        }

        #region 閉じた区間の予備杭作成
        /// <summary>
        /// パターンが変わる始めより終点前の杭を挿入する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontalID">horizontalID</param>
        /// <param name="palingList">杭情報</param>
        /// <param name="coordPointNoList">座標ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool SupplimentComposedPont(DataCenter dataCenter, int horizontalID, List<SIMAElementPaling> palingList,
            ref List<CoordPointNo> coordPointNoList)
        {
            // Returns false for a missing data centre or stake list, or a non-positive horizontal
            // ID.
            if((dataCenter == null) || (horizontalID <= 0) || (palingList == null)) return false;

            // Stakes are ordered by distance before gaps are looked for.
            palingList.Sort(ComparsionByCumulativeDist);
            DbHorizontal horizontal = DbHorizontal.SearchDB(dataCenter.DBConnection, horizontalID);
            List<DbBrake> brakeList = DbBrake.GetBrakeListFromDB(dataCenter.DBConnection, horizontalID);
            List<DbGmElement> gmElementList = DbGmElement.GetGmElementListFromDB(dataCenter.DBConnection, horizontalID);
            List<DbElementPnt> elementPntList = DbElementPnt.GetElementPntListFromDB(dataCenter.DBConnection, horizontalID);
            
            // The last stake is never a starting point, since a gap needs a later stake to close
            // it.
            for(int index = 0; index < palingList.Count-1; index++)
            {
                // Each road number present at this stake is checked for gaps further on.
                List<int> roadNoList = palingList[index].GetRoadNoList();
                int roadNoPrev = -1;
                foreach(int roadNo in roadNoList)
                {
                    int endIndexTmp = -1;
                    // Example: road 5 is on stakes 0 and 3 but not on 1 and 2. Starting at 0,
                    // stake 1 opens the gap, stake 2 leaves it open and stake 3 closes it, so
                    // stakes 1 and 2 are filled.
                    for(int endIndex = index; endIndex < palingList.Count; endIndex++)
                    {
                        if(palingList[endIndex].isExistRoadNo(roadNo))
                        {
                            // A positive start index means a run of sections without this road
                            // number was found, and it has now ended. The stakes in that gap are
                            // filled in.
                            if(endIndexTmp > 0)
                            {
                                for(int supplimentIndex = endIndexTmp; supplimentIndex < endIndex; supplimentIndex++)
                                {
                                    // The offset for the filled stake comes from the previous road
                                    // number in this stake's list.
                                    SupplimentComposedPontMain(dataCenter, horizontal, brakeList, gmElementList, elementPntList, supplimentIndex, roadNo,
                                        roadNoPrev, ref palingList, ref coordPointNoList);
                                }
                                endIndexTmp = -1;
                            }
                        }
                        else
                        {
                            // This remembers where the run of sections missing this road number
                            // begins.
                            if(endIndexTmp < 0)
                            {
                                endIndexTmp = endIndex;
                            }
                        }
                        
                    }

                    // The road number just handled becomes the previous one for the next.
                    roadNoPrev = roadNo;
                }
            }

            return true;
        }

        /// <summary>
        /// 不足している杭情報を挿入する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">DbHorizontal</param>
        /// <param name="brakeList">距離標情報</param>
        /// <param name="gmElementList">道路構成要素</param>
        /// <param name="elementPntList">要素点</param>
        /// <param name="supplimentIndex">不足要素インデックス</param>
        /// <param name="roadNo">道路番</param>
        /// <param name="roadNoPrev">前の道路番</param>
        /// <param name="palingList">杭情報</param>
        /// <param name="coordPointNoList">座標ファイル</param>
        private static void SupplimentComposedPontMain(DataCenter dataCenter, DbHorizontal horizontal, List<DbBrake> brakeList, 
            List<DbGmElement> gmElementList, List<DbElementPnt> elementPntList, int supplimentIndex, int roadNo, int roadNoPrev, 
            ref List<SIMAElementPaling> palingList, ref List<CoordPointNo> coordPointNoList)
        {
            // A missing stake at that index leaves everything unchanged.
            SIMAElementPaling supplimentPaling = Util.Find(palingList, supplimentIndex);
            if(supplimentPaling != null)
            {
                Distance cumulativeDist = supplimentPaling.CumulativeDist;
                SIMAElementPoint pallingElem = new SIMAElementPoint();
                pallingElem.CenterPoint = supplimentPaling.CenterPoint;
                // The new point takes this stake's offset for roadNoPrev; for the first road
                // number roadNoPrev is -1.
                pallingElem.Offset = supplimentPaling.GetOffset(roadNoPrev);

                NumberPoint numberPoint = new NumberPoint(horizontal, null);
                // The station is calculated without breaks only to decide whether a name can be
                // made; the name itself uses the breaks.
                if(numberPoint.CalcStationNo(cumulativeDist))
                {
                    pallingElem.PointName = CreatePalingPointName(dataCenter, horizontal, cumulativeDist, pallingElem.Offset, brakeList);
                    // The point is recorded on the stake under roadNo.
                    supplimentPaling.AddComposedPoint(pallingElem, roadNo);

                    if(gmElementList != null && elementPntList != null)
                    {
                        // The offset coordinate is computed without a profile.
                        RoadPositionInfo info = RoadCalculator.CalcCoordinate(cumulativeDist, pallingElem.Offset, elementPntList, gmElementList, null);
                        DbCoordinate coordinate = new DbCoordinate();
                        // The supplementary stake takes the plan position of the nearest imported
                        // point, not the computed offset point.
                        Coordinate coord = FindNeaestCoord(coordPointNoList, info.OffsetCoord);
                        coordinate.CoordValue = coord;
                        coordinate.PointCtrl.PointName = pallingElem.PointName;
                        // -1 marks the entry as a supplementary stake, which FindNeaestCoord
                        // leaves out.
                        int pointNo = -1;
                        CoordPointNo coordPointNo = new CoordPointNo(pointNo, coordinate);
                        coordPointNoList.Add(coordPointNo);
                    }
                }
            }
        }

        /// <summary>
        /// 不足している杭情報を挿入する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">DbHorizontal</param>
        /// <param name="brakeList">距離標情報</param>
        /// <param name="gmElementList">道路構成要素</param>
        /// <param name="elementPntList">要素点</param>
        /// <param name="index">最初のインデックス</param>
        /// <param name="endIndex">最終インデックス</param>
        /// <param name="supplimentIndex">不足要素インデックス</param>
        /// <param name="roadNo">道路番</param>
        /// <param name="palingList">杭情報</param>
        /// <param name="coordPointNoList">座標ファイル</param>
        private static void SupplimentComposedPontMain(DataCenter dataCenter, DbHorizontal horizontal, List<DbBrake> brakeList, 
            List<DbGmElement> gmElementList, List<DbElementPnt> elementPntList, int index, int endIndex, int supplimentIndex, int roadNo, 
            ref List<SIMAElementPaling> palingList, ref List<CoordPointNo> coordPointNoList)
        {
            // endIndex - 1 is the last stake before the closing one; the interpolation uses it and
            // the stake at index.
            Distance supplimentDist = palingList[supplimentIndex].CumulativeDist;
            Distance endDist = palingList[endIndex-1].CumulativeDist;
            Distance currentDist = palingList[index].CumulativeDist;
            Distance endOffset = palingList[endIndex-1].GetOffset(roadNo);
            Distance currentOffset = palingList[index].GetOffset(roadNo);

            SIMAElementPoint pallingElem = new SIMAElementPoint();

            pallingElem.CenterPoint = palingList[supplimentIndex].CenterPoint;

            // The offset is interpolated linearly between the stakes at index and endIndex-1. For
            // example, offsets 5 at 100 and 7 at 140 give (5-7)*(120-140)/(100-140)+7 = 6 at 120.
            // If both distances are equal, the divisor is zero.
            pallingElem.Offset = (currentOffset - endOffset) * (supplimentDist - endDist) / (currentDist - endDist) + endOffset;

            NumberPoint numberPoint = new NumberPoint(horizontal, null);
            // As in the other overload, the station check gates both the name and the added point.
            if(numberPoint.CalcStationNo(supplimentDist))
            {
                pallingElem.PointName = CreatePalingPointName(dataCenter, horizontal, supplimentDist, pallingElem.Offset, brakeList);
                palingList[supplimentIndex].AddComposedPoint(pallingElem, roadNo);

                if(gmElementList != null && elementPntList != null)
                {
                    RoadPositionInfo info = RoadCalculator.CalcCoordinate(supplimentDist, pallingElem.Offset, elementPntList, gmElementList, null);
                    DbCoordinate coordinate = new DbCoordinate();
                    // Here the computed offset coordinate is used as it is, not the nearest
                    // imported point.
                    coordinate.CoordValue = info.OffsetCoord;
                    coordinate.PointCtrl.PointName = pallingElem.PointName;
                    int pointNo = -1;
                    CoordPointNo coordPointNo = new CoordPointNo(pointNo, coordinate);
                    coordPointNoList.Add(coordPointNo);
                }
            }
        }

        /// <summary>
        /// 指定した座標に最も近い座標を検索する。
        /// </summary>
        /// <param name="coordPointNoList">座標リスト</param>
        /// <param name="coord">指定座標</param>
        /// <returns>最も近い座標</returns>
        private static Coordinate FindNeaestCoord(List<CoordPointNo> coordPointNoList, Coordinate coord)
        {
            if(coordPointNoList != null)
            {
                // FindAll returns a list even when nothing matches, so the null test below always
                // passes.
                List<CoordPointNo> findList = coordPointNoList.FindAll(delegate(CoordPointNo input)
                {
                    // Entries added as supplementary stakes have the point number -1 and are left
                    // out, so only imported points are used as the nearest match.
                    return !(input.PointNo == -1);
                });
                if(findList != null)
                {
                    // With no usable entry the result is the CoordValue of this new, unfilled
                    // coordinate rather than the input.
                    DbCoordinate retCoord = new DbCoordinate();
                    double min = double.MaxValue;
                    foreach(CoordPointNo cp in findList)
                    {
                        // Entries without N or E cannot be measured and are skipped.
                        if(!cp.DbCoordinate.CoordValue.N.HasValue) continue;
                        if(!cp.DbCoordinate.CoordValue.E.HasValue) continue;
                        
                        Distance diff = cp.DbCoordinate.CoordValue.CalcHorizontalDistance(coord);
                        // Distances are compared by absolute value; min holds the rounded distance
                        // of the best entry so far.
                        if(System.Math.Abs((double)diff) < System.Math.Abs(min))
                        {
                            // The nearest distance is kept rounded with the equivalence tolerance
                            // of 0.001. A rounded zero means an exact hit and ends the search.
                            min = (double)RoundEx.Round(diff, ConstantData.DistanceUnit, EquivalenceRange);
                            retCoord = cp.DbCoordinate;
                            if(min == 0) break;
                        }
                    }

                    return retCoord.CoordValue;
                }
            }

            // A null list returns the input coordinate.
            return coord;
        }
        #endregion

        /// <summary>
        /// 道路情報をＤＢに登録する
        /// </summary>
        /// <param name="param">パラメータ</param>
        private void RoadDataAddToDB(DataExchangeParam param)
        {
            // Roads are sorted by group number so that grouping below only has to watch for a
            // change in the number.
            this.RoadList.Sort(SIMARoadData.CompareByGroupNo);
            // Example: group numbers 1, 1, 3 and 4 give three groups, each stored as its own
            // alignment and horizontal.
            List<List<SIMARoadData>> groupList = CreateRoadGroupList(this.RoadList);
            // horizontal keeps the last group's horizontal, and only that one is calculated after
            // the loop.
            DbHorizontal horizontal = null;
            for(int index = 0; index < groupList.Count; index++)
            {
                try
                {
                    // Each group is written in its own transaction. Any failure rolls back only
                    // the current group and is rethrown, so earlier groups stay committed.
                    param.DataCenter.DBConnection.BeginTransaction();
                    List<SIMARoadData> roadList = Util.Find(groupList, index);
                    // The alignment takes the name of the group's first centre or main road.
                    DbAlignment alignment = AddToDB_DbAlignment(param.DataCenter, roadList);
                    // The horizontal is made from the group's calculation road, and that road is
                    // written back into roadList after its distances are set.
                    horizontal = AddToDB_DbHorizontal(param.DataCenter, alignment, this.CoordPointNoList, ref roadList);
                    // messageDsp is reset per group, so the break-point warning can appear once
                    // per group.
                    bool messageDsp = false;
                    // Points are stored before elements, because building each element looks up
                    // its end points by name in the database.
                    AddToDB_Road(param.DataCenter, horizontal, roadList, this.CoordPointNoList, ref messageDsp);
                    // Elements are built from the calculation road's sections, and the IPs they
                    // refer to get curve or clothoid data.
                    AddToDB_GmElement(param.DataCenter, horizontal, roadList);

                    List<SIMAElementPaling> palingList = new List<SIMAElementPaling>();
                    // Stake lines are turned into stakes using the elements and points just
                    // stored.
                    GetPalingList(param.DataCenter, horizontal, roadList, this.CoordPointNoList, ref palingList);
                    if(palingList.Count > 0)
                    {
                        // Stakes are sorted by distance before the sections are built from them in
                        // order.
                        palingList.Sort(ComparsionByCumulativeDist);
                        // A cross-section set and one type are created only when the group has
                        // stakes.
                        DbXSections xsections = AddToDB_DbXSections(param.DataCenter, horizontal.HorizontalID);
                        DbXSectType xsectType = AddToDB_DbXSectType(param.DataCenter, xsections.XSectionsID);
                        AddToDB_XSection(param.DataCenter, horizontal.HorizontalID, xsections, xsectType, palingList, this.CoordPointNoList);
                    }

                    param.DataCenter.DBConnection.CommitTransaction();
                }
                catch
                {
                    param.DataCenter.DBConnection.RollBackTransaction();
                    throw;
                }
            }

            // A fresh event is made for each import. The wait below blocks until RoadDataCalc
            // signals that the alignment calculation is done.
            this.m_AutoReset = new AutoResetEvent(false);
            // Without an activity the event is set at once and no alignment calculation runs.
            if(MesBox.Activity != null)
            {
                // The calculation runs on the UI thread, while this thread waits on the event.
                MesBox.Activity.RunOnUiThread(new Action(async () =>
                {
                    // RoadDataCalc sets the event when the calculation ends, which releases the
                    // wait below.
                    await this.RoadDataCalc(param.DataCenter, horizontal);
                }));
            }
            else
            {
                this.m_AutoReset.Set();
            }
            // -1 waits without a time limit until the event is set.
            this.m_AutoReset.WaitOne(-1);
        }

        /// <summary>
        /// 道路情報をグループ毎に分ける
        /// </summary>
        /// <param name="list">道路情報</param>
        /// <returns>グループ毎の道路情報</returns>
        private static List<List<SIMARoadData>> CreateRoadGroupList(List<SIMARoadData> list)
        {
            List<List<SIMARoadData>> groupList = new List<List<SIMARoadData>>();
            List<SIMARoadData> roadList = new List<SIMARoadData>();
            // An empty input gives an empty group list.
            SIMARoadData first = Util.Find(list, 0);
            if(first != null)
            {
                int groupNo = first.GroupNo;
                foreach(SIMARoadData road in list)
                {
                    // A new group starts whenever the group number changes, so this relies on the
                    // sort by group number.
                    if(groupNo != road.GroupNo)
                    {
                        AddSimaRoadDataList(ref roadList, ref groupList);
                        groupNo = road.GroupNo;
                    }
                    roadList.Add(road);
                }
                // The last group is added after the loop.
                AddSimaRoadDataList(ref roadList, ref groupList);
            }

            return groupList;
        }

        /// <summary>
        /// 道路情報をグループ一覧に追加する
        /// </summary>
        /// <param name="roadList">道路情報</param>
        /// <param name="groupList">グループ一覧</param>
        /// <returns>true:追加 false:追加なし</returns>
        private static bool AddSimaRoadDataList(ref List<SIMARoadData> roadList, ref List<List<SIMARoadData>> groupList)
        {
            // An empty list is not added as a group.
            if(Util.Find(roadList, 0) != null)
            {
                if(groupList == null)
                {
                    groupList = new List<List<SIMARoadData>>();
                }
                groupList.Add(roadList);
                // A new list is started so that the stored group is not changed by later adds.
                roadList = new List<SIMARoadData>();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 線形名情報をＤＢに登録する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="roadList">道路情報</param>
        /// <returns>線形名情報</returns>
        private static DbAlignment AddToDB_DbAlignment(DataCenter dataCenter, List<SIMARoadData> roadList)
        {
            DbAlignment alignment = new DbAlignment();
            // The first centre or main road in the group gives the name; with neither, the
            // alignment keeps its default name.
            foreach(SIMARoadData road in roadList)
            {
                if(road.Type == SIMARoadData.RoadType.CENTER_LINE || road.Type == SIMARoadData.RoadType.MAIN_LINE)
                {
                    alignment.Name = road.Name;
                    break;
                }
            }

            try
            {
                alignment.AddToDB(dataCenter.DBConnection);
                return alignment;
            }
            catch
            {
                // Any failure to add the alignment is reported as a road that already exists.
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_ROADDATAEXIST);
            }
        }

        /// <summary>
        /// 水平線形情報をＤＢに登録する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="alignment">線形名情報</param>
        /// <param name="coordPointNoList">座標情報</param>
        /// <param name="roadList">道路情報</param>
        /// <returns>水平線形情報</returns>
        private static DbHorizontal AddToDB_DbHorizontal(DataCenter dataCenter, DbAlignment alignment, List<CoordPointNo> coordPointNoList, ref List<SIMARoadData> roadList)
        {
            if((dataCenter != null) && (alignment != null) && (roadList != null))
            {
                DbHorizontal horizontal = CreateDbHorizontal(alignment, roadList);
                int calcIndex = GetCalcCumulativeDistIndex(roadList);
                // A group with no centre or main road cannot give distances and fails with a
                // no-data error.
                if(calcIndex < 0)
                {
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
                }

                SIMARoadData road = Util.Find(roadList, calcIndex);
                Distance startAddDist = Distance.DataEmpty;
                // Sets the intervals, the start station and offset from the first point's name,
                // and the horizontal's cumulative distance.
                SetDbHorizontal(dataCenter, road, ref horizontal, ref startAddDist);
                // The tangent is emptied so that the first section in GetHorizontalLength sets it
                // from its own start and end points.
                horizontal.TangentAngle = Angle.DataEmpty;
                // Walks the sections to set each one's length, tangent and point distances, and
                // returns the total length.
                Distance length = GetHorizontalLength(dataCenter, coordPointNoList, startAddDist, ref road, ref horizontal);
                roadList[calcIndex] = road;

                horizontal.Length = length;
                // The end station is the whole number of main intervals in the start offset plus
                // the length, counted on from the start station. For example, a length of 345.6
                // with a start offset of 12.0 and an interval of 20 gives 357.6 / 20 = 17.88, so
                // 17 stations are added.
                horizontal.EndStationNO = (int)(double)((horizontal.Length + horizontal.StartAddDist) / horizontal.IntervalMain);
                horizontal.EndStationNO += horizontal.StartStationNO;
                // The leftover past the last full interval is stored as the end offset. In the
                // same example, 357.6 % 20 = 17.6.
                horizontal.EndAddDist = (horizontal.Length + horizontal.StartAddDist) % horizontal.IntervalMain;
                // The horizontal, marked undone during setup, is stored as centre-line done.
                horizontal.InputStat = InputStat.CenterDone;
                horizontal.AddToDB(dataCenter.DBConnection);
                return horizontal;
            }

            return null;
        }

        /// <summary>
        /// 水平線形情報のインスタンスを生成する
        /// </summary>
        /// <param name="alignment">線形名情報</param>
        /// <param name="roadList">道路情報</param>
        /// <returns>水平線形情報</returns>
        private static DbHorizontal CreateDbHorizontal(DbAlignment alignment, List<SIMARoadData> roadList)
        {
            DbHorizontal horizontal = new DbHorizontal();
            if(alignment != null)
            {
                // The horizontal reuses the alignment's ID.
                horizontal.HorizontalID = alignment.AlignmentID;
                // -1 is a placeholder; AddToDB_DbHorizontal empties the tangent before computing
                // it.
                horizontal.TangentAngle = (Angle)(-1d);
                horizontal.Name = alignment.Name;
                // The method chosen here decides which calculator runs after import.
                horizontal.Method = GetHorizontalMethod(roadList);
            }

            return horizontal;
        }

        /// <summary>
        /// 線形計算方法を取得する
        /// </summary>
        /// <param name="roadList">道路情報</param>
        /// <returns>線形計算方法</returns>
        private static HorizontalMethod GetHorizontalMethod(List<SIMARoadData> roadList)
        {
            HorizontalMethod method = HorizontalMethod.Element;
            if(roadList != null)
            {
                foreach(SIMARoadData road in roadList)
                {
                    // Any IP line makes the horizontal IP-coordinate based; otherwise it is
                    // element based.
                    if(road.Type == SIMARoadData.RoadType.IP_LINE)
                    {
                        method = HorizontalMethod.IPCoord;
                        break;
                    }
                }
            }

            return method;
        }

        /// <summary>
        /// 加算距離計算に使用する道路情報のインデックスを取得する
        /// </summary>
        /// <param name="roadList">道路情報</param>
        /// <returns>インデックス（見つからない場合は-1）</returns>
        private static int GetCalcCumulativeDistIndex(List<SIMARoadData> roadList)
        {
            int mainIndex = -1;
            if(roadList != null)
            {
                // Example: IP, MAIN, MAIN gives 2; IP, MAIN, CENTER also gives 2, from the centre
                // line; IP alone gives -1.
                for(int index = 0; index < roadList.Count; index++)
                {
                    // A CENTER_LINE is preferred to a MAIN_LINE for computing distances. If
                    // several MAIN_LINEs exist, the last one is used.
                    if(roadList[index].Type == SIMARoadData.RoadType.CENTER_LINE)
                    {
                        return index;
                    }

                    if(roadList[index].Type == SIMARoadData.RoadType.MAIN_LINE)
                    {
                        mainIndex = index;
                    }
                }
            }

            return mainIndex;
        }

        /// <summary>
        /// 水平線形情報に開始位置をセットする
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="road">道路情報</param>
        /// <param name="horizontal">水平線形情報</param>
        /// <param name="startAddDist">開始加算距離</param>
        /// <returns>true:成功</returns>
        private static bool SetDbHorizontal(DataCenter dataCenter, SIMARoadData road, ref DbHorizontal horizontal, ref Distance startAddDist)
        {
            // Intervals are set first because the name parser below needs IntervalMain.
            horizontal = SetDbHorizontal(dataCenter, horizontal, road);
            // The start offset defaults to 0 when the first point has no distance.
            startAddDist = (Distance)0d;
            SIMAElementPoint firstPoint = FindFirstSIMAElementPoint(road);
            if((firstPoint != null) && (firstPoint.AddDist != Distance.DataEmpty))
            {
                startAddDist = firstPoint.AddDist;
            }

            // An empty road start distance counts as 0.
            double roadStartAddDist = 0;
            if(road.StartAddDist != Distance.DataEmpty)
            {
                roadStartAddDist = (double)road.StartAddDist;
            }
            horizontal.CumulativeDist = (Distance)roadStartAddDist;

            string pointName = (firstPoint != null) ? firstPoint.PointName : string.Empty;
            // Only a first point with a station-form name can fix the start station.
            if(IsCheckIntermediatePnt(dataCenter.PointPrefixInfo, pointName))
            {
                RoadPointName roadPointName = new RoadPointName(dataCenter.PointPrefixInfo.PrefixNO, horizontal.IntervalMain, dataCenter.PointDspStyle);
                // An empty result from the parser leaves the start station and offset unchanged.
                if(!string.IsNullOrEmpty(roadPointName.ToString(pointName)))
                {
                    horizontal.StartStationNO = roadPointName.StationNO;
                    horizontal.StartAddDist = roadPointName.AddDist;
                }
            }
            else
            {
                // A first point with a non-station name starts at station 0 with offset 0.
                horizontal.StartStationNO = 0;
                horizontal.StartAddDist = (Distance)0d;
            }

            // When the station name of the first point cannot be parsed, the start station is
            // derived from the road's cumulative distance instead.
            if(!horizontal.StartAddDist.HasValue)
            {
                horizontal = SetDbHorizontalWhenError(horizontal, (Distance)roadStartAddDist);
            }

            return true;
        }

        /// <summary>
        /// 道路情報の最初の要素点を取得する
        /// </summary>
        /// <param name="road">道路情報</param>
        /// <returns>要素点</returns>
        private static SIMAElementPoint FindFirstSIMAElementPoint(SIMARoadData road)
        {
            if(road != null)
            {
                // Null when the road has no section or its first section has no point.
                SIMAElementSection section = Util.Find(road.SectionList, 0);
                if(section != null)
                {
                    return Util.Find(section.ElementPntList, 0);
                }
            }

            return null;
        }

        /// <summary>
        /// 水平線形情報に距離標間隔をセットする
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">水平線形情報</param>
        /// <param name="road">道路情報</param>
        /// <returns>水平線形情報</returns>
        private static DbHorizontal SetDbHorizontal(DataCenter dataCenter, DbHorizontal horizontal, SIMARoadData road)
        {
            // Missing inputs return the horizontal unchanged.
            if((dataCenter != null) && (road != null) && (horizontal != null))
            {
                horizontal.IntervalMain = road.StationPitch;
                if((int)dataCenter.PointDspStyle != 0)
                {
                    // With a non-zero point display style the main interval is set to 1.
                    horizontal.IntervalMain = (Distance)1d;
                }
                // A middle pitch of 0 (an empty F03 field) means stakes at the station pitch.
                horizontal.IntervalSub = (road.MiddlePitch.HasValue && road.MiddlePitch != 0.0) ? road.MiddlePitch : road.StationPitch;
                // The horizontal is marked undone here and is only marked done once its length is
                // set.
                horizontal.InputStat = InputStat.Undone;
            }

            return horizontal;
        }

        /// <summary>
        /// 点名から開始位置を取得できない場合に累加距離から開始位置をセットする
        /// </summary>
        /// <param name="horizontal">水平線形情報</param>
        /// <param name="roadStartAddDist">累加距離</param>
        /// <returns>水平線形情報</returns>
        private static DbHorizontal SetDbHorizontalWhenError(DbHorizontal horizontal, Distance roadStartAddDist)
        {
            // An empty distance leaves the horizontal unchanged.
            if((horizontal != null) && (roadStartAddDist != Distance.DataEmpty))
            {
                Distance addDist = roadStartAddDist;
                if((double)addDist > 0)
                {
                    // For a positive distance truncation equals rounding down, so the station is
                    // the number of whole intervals.
                    horizontal.StartStationNO = (int)(double)(addDist / horizontal.IntervalMain);
                }
                else
                {
                    // For a negative distance the cast truncates toward zero, so the station is
                    // stepped down by one whenever there is a remainder. For example, -30 / 20 =
                    // -1.5 truncates to -1, then becomes -2.
                    horizontal.StartStationNO = (int)(double)(addDist / horizontal.IntervalMain);
                    if(addDist % horizontal.IntervalMain != (Distance)0d)
                    {
                        horizontal.StartStationNO = horizontal.StartStationNO - 1;
                    }
                }

                if((double)addDist >= 0)
                {
                    // For a zero or positive distance the remainder is already the offset. For
                    // example, 45 with an interval of 20 gives station 2 and offset 5.
                    horizontal.StartAddDist = addDist % horizontal.IntervalMain;
                }
                else
                {
                    // For a negative distance a non-zero remainder is negative, so one interval is
                    // added to make the offset positive. In the example, -30 % 20 = -10, and 20 + (-10)
                    // = 10. This gives -2 * 20 + 10 = -30 again.
                    horizontal.StartAddDist = addDist % horizontal.IntervalMain;
                    if(horizontal.StartAddDist != (Distance)0d)
                    {
                        horizontal.StartAddDist = horizontal.IntervalMain + horizontal.StartAddDist;
                    }
                }
            }

            return horizontal;
        }

        /// <summary>
        /// 水平線形の延長を計算し、各区間の距離、接線方向角、加算距離をセットする
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="coordPointNoList">座標情報</param>
        /// <param name="startAddDist">開始加算距離</param>
        /// <param name="road">道路情報</param>
        /// <param name="horizontal">水平線形情報</param>
        /// <returns>延長</returns>
        private static Distance GetHorizontalLength(DataCenter dataCenter, List<CoordPointNo> coordPointNoList, Distance startAddDist, 
            ref SIMARoadData road, ref DbHorizontal horizontal)
        {
            // length is the running total of section distances, so each section starts at
            // startAddDist plus the lengths before it.
            Distance length = (Distance)0d;
            // prevTangentAngle carries the tangent at the end of each section into the next one.
            Angle prevTangentAngle = Angle.DataEmpty;
            for(int index = 0; index < road.SectionList.Count; index++)
            {
                SIMAElementSection section = Util.Find(road.SectionList, index);
                // The first and last points of the section give its end coordinates.
                SIMAElementPoint topPoint = section.GetTopElementPoint();
                SIMAElementPoint tailPoint = section.GetTailElementPoint();
                // End coordinates are found by point number in the imported list; the first entry
                // with that number wins.
                DbCoordinate startCoordinate = FindCoordByPointNo(coordPointNoList, topPoint.PointNo);
                DbCoordinate endCoordinate = FindCoordByPointNo(coordPointNoList, tailPoint.PointNo);

                // An unknown section type throws here.
                LineElement line = GetLineElement(section);
                line.CumulativeDist = startAddDist + length;
                Angle tangentAngle = horizontal.TangentAngle;
                // Only the first section, whose tangent is still empty, fixes the horizontal's
                // start tangent.
                if(!tangentAngle.HasValue)
                {
                    line.CalcLineParameters(startCoordinate.CoordValue, endCoordinate.CoordValue, false);
                    horizontal.TangentAngle = line.CalcTangentLineAngle(startCoordinate.CoordValue, endCoordinate.CoordValue, (Distance)0d);
                    prevTangentAngle = horizontal.TangentAngle;
                }

                // The line is computed again with the flag true to get the length and tangent used
                // for the section.
                line.CalcLineParameters(startCoordinate.CoordValue, endCoordinate.CoordValue, true);
                if(line.Length != (Distance)0d)
                {
                    line.TangentLineAngle = line.CalcTangentLineAngle(startCoordinate.CoordValue, endCoordinate.CoordValue, (Distance)0d);
                }
                else
                {
                    // A zero-length section takes the tangent carried from the previous section.
                    line.TangentLineAngle = prevTangentAngle;
                }

                section.TangentLineAngle = (double)line.TangentLineAngle;
                section.Distance = line.Length;

                // ヘアピンカーブの場合は長い方の円弧を採用する
                if((section.Type == SIMAElementSection.SectionType.radius) && (section.Radius != (Distance)0d) && (section.Radius != Distance.DataEmpty) &&
                    ((double)(tailPoint.AddDist - topPoint.AddDist) > Math.PI * Math.Abs((double)section.Radius)))
                {
                    // Example: radius 10 gives a half circle of about 31.42; if the file distances
                    // differ by more, the section length becomes 62.83 minus the short arc, so a
                    // short arc of 20 gives 42.83.
                    section.Distance = (Distance)(2 * Math.PI * Math.Abs((double)section.Radius)) - line.Length;
                    CurveLine hairpin = new CurveLine();
                    // The long arc runs the opposite way from the short one, so the direction and
                    // the sign of the radius are both flipped to compute its start tangent.
                    hairpin.Direction = ((double)section.Radius > 0) ? DirectionType.CW : DirectionType.CCW;
                    hairpin.Length = section.Distance;
                    hairpin.CumulativeDist = topPoint.AddDist;
                    // The radius sign is flipped to match the reversed direction.
                    hairpin.Radius = (Distance)(-1d) * section.Radius;
                    // The long arc starts from the tangent carried from the previous section.
                    hairpin.TangentLineAngle = prevTangentAngle;
                    tangentAngle = hairpin.CalcTangentLineAngle(startCoordinate.CoordValue, endCoordinate.CoordValue, (Distance)0d);
                    line.TangentLineAngle = tangentAngle;
                    section.TangentLineAngle = (double)tangentAngle;
                    line.Length = section.Distance;
                }

                // Point distances are set from the section's start distance and its final length.
                CalcCumulativeDist(dataCenter, horizontal, coordPointNoList, line, startCoordinate, endCoordinate, ref section);
                length += section.Distance;

                // The tangent at the end of this section, taken at its length, is carried to the
                // next.
                prevTangentAngle = line.CalcTangentLineAngle(startCoordinate.CoordValue, endCoordinate.CoordValue, line.Length);
                // After a long arc, the carried tangent is taken from end to start, so that the
                // next section starts from the reversed direction.
                if((section.Radius != (Distance)0d) && (section.Radius != Distance.DataEmpty) &&
                    ((double)(tailPoint.AddDist - topPoint.AddDist) > Math.PI * Math.Abs((double)section.Radius)))
                {
                    prevTangentAngle = line.CalcTangentLineAngle(endCoordinate.CoordValue, startCoordinate.CoordValue, (Distance)0d);
                }
            }

            return length;
        }

        /// <summary>
        /// 区間内の各要素点の加算距離を計算する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">水平線形情報</param>
        /// <param name="coordPointNoList">座標情報</param>
        /// <param name="line">線形要素</param>
        /// <param name="startCoordinate">始点座標</param>
        /// <param name="endCoordinate">終点座標</param>
        /// <param name="section">区間情報</param>
        private static void CalcCumulativeDist(DataCenter dataCenter, DbHorizontal horizontal, List<CoordPointNo> coordPointNoList, 
            LineElement line, DbCoordinate startCoordinate, DbCoordinate endCoordinate, ref SIMAElementSection section)
        {
            foreach(SIMAElementPoint point in section.ElementPntList)
            {
                // Points are compared by reference with the section's first and last points.
                if(point == section.GetTopElementPoint())
                {
                    point.AddDist = line.CumulativeDist;
                }
                else if(point == section.GetTailElementPoint())
                {
                    point.AddDist = line.CumulativeDist + section.Distance;
                }
                else
                {
                    // Inner points are found by number in the imported list.
                    DbCoordinate coordinate = FindCoordByPointNo(coordPointNoList, point.PointNo);
                    // An inner point at the start or end position takes that end's distance.
                    if(RoundCalc.Equals(startCoordinate.CoordValue, coordinate.CoordValue))
                    {
                        point.AddDist = line.CumulativeDist;
                    }
                    else if(RoundCalc.Equals(endCoordinate.CoordValue, coordinate.CoordValue))
                    {
                        point.AddDist = line.CumulativeDist + section.Distance;
                    }
                    else
                    {
                        // Other inner points are projected onto the element.
                        RoadPositionInfo info = line.SearchPoint(startCoordinate.CoordValue, endCoordinate.CoordValue, coordinate.CoordValue);
                        // Points off the element, by rounded offset, keep the distance they had.
                        if((info != null) && (RoundCalc.Round(info.OffsetDist) == (Distance)0d))
                        {
                            RoadPointName roadPointName = new RoadPointName(dataCenter.PointPrefixInfo.PrefixNO, horizontal.IntervalMain, dataCenter.PointDspStyle);
                            if(roadPointName.ToString(coordinate.PointCtrl.PointName) != string.Empty)
                            {
                                // A point whose station name places it within 0.002 of its
                                // computed distance is snapped to the distance in the name.
                                double diff = Math.Abs((double)(info.CumulativeDist - roadPointName.CumulativeDist));
                                // Example: a computed 120.001 and a name giving 120.000 differ by
                                // 0.001, so 120.000 is used.
                                point.AddDist = (diff <= 0.002) ? roadPointName.CumulativeDist : info.CumulativeDist;
                            }
                            else
                            {
                                point.AddDist = info.CumulativeDist;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 杭情報を追加
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">DbHorizontal</param>
        /// <param name="roadList">道路情報</param>
        /// <param name="coordPointNoList">座標情報</param>
        /// <param name="messageDsp">メッセージ表示</param>
        private static void AddToDB_Road(DataCenter dataCenter, DbHorizontal horizontal, List<SIMARoadData> roadList, 
            List<CoordPointNo> coordPointNoList, ref bool messageDsp)
        {
            foreach(SIMARoadData road in roadList)
            {
                // Fresh lists per road mean names are deduplicated only within one road here; the
                // database check when storing covers the rest.
                List<DbElementPnt> elementPntList = new List<DbElementPnt>();
                List<DbIntermediatePnt> intermediatePntList = new List<DbIntermediatePnt>();
                switch(road.Type)
                {
                    case SIMARoadData.RoadType.IP_LINE: // IP線
                        // IP line points are stored as IPs.
                        AddtoDB_DbPI(dataCenter, road, horizontal.HorizontalID, coordPointNoList);
                        break;
                    case SIMARoadData.RoadType.CENTER_LINE: // 道路中心線（追加）
                        // Centre line end points become element points and inner station points
                        // become intermediate points.
                        AddList_DbElementIntermediate(dataCenter, road, horizontal.HorizontalID, coordPointNoList, ref elementPntList, ref intermediatePntList);
                        break;
                    case SIMARoadData.RoadType.MAIN_LINE: // 道路中心線
                        // Every main line point becomes an element point.
                        AddList_DbElement(dataCenter, road, horizontal.HorizontalID, coordPointNoList, ref elementPntList);
                        break;
                    case SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT: // 幅杭ライン左ライン
                    case SIMARoadData.RoadType.WIDTH_PALING_LINE_RIGHT: // 幅杭ライン右ライン
                        // Stake lines store nothing here; GetPalingList handles them later.
                        break;
                    default: // 該当なし
                        // Any other road type aborts the group with a format error.
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
                }

                // Element points are stored, skipping names already in the database.
                AddToDB_DbElementPnt(dataCenter, horizontal.HorizontalID, elementPntList);

                // Intermediate points may become stored points and breaks.
                AddToDB_DbBrake(dataCenter, horizontal, intermediatePntList, ref messageDsp);
            }
        }

        /// <summary>
        /// ＩＰ情報格納ファイルへ登録
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="road">道路情報</param>
        /// <param name="horizontalID">水平線形ID</param>
        /// <param name="coordPointNoList">座標情報</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddtoDB_DbPI(DataCenter dataCenter, SIMARoadData road, int horizontalID, List<CoordPointNo> coordPointNoList)
        {
            // A missing data centre or road returns false.
            if((dataCenter == null) || (road == null)) return false;

            foreach(SIMAElementSection section in road.SectionList)
            {
                foreach(SIMAElementPoint elem in section.ElementPntList)
                {
                    // The first point of the first section is not registered as an IP.
                    if(elem != road.SectionList[0].GetTopElementPoint()) // 始点
                    {
                        // 交点座標
                        List<DbPI> pis = DbPI.SearchDbByName(dataCenter.DBConnection, horizontalID, elem.PointName);
                        DbPI pi = Util.Find(pis, 0);
                        if(pi == null)
                        {
                            // The coordinate is found by the point's number in the imported list.
                            DbCoordinate pntCoord = FindCoordByPointNo(coordPointNoList, elem.PointNo);
                            if(pntCoord != null)
                            {
                                // Only points with no usage that came from the upload are
                                // registered as new IPs.
                                if(pntCoord.PointType == PointUsage.NONE)
                                {
                                    if(pntCoord.DataSource == DataSource.Upload)
                                    {
                                        // A new IP starts as Normal with zero radius and
                                        // parameters; curve and clothoid values are filled in
                                        // later from the elements that refer to it.
                                        DbPI dbPI = new DbPI(pntCoord);
                                        dbPI.HorizontalID = horizontalID;
                                        dbPI.IPType = IPType.Normal;
                                        dbPI.A1 = 0;
                                        dbPI.A2 = 0;
                                        dbPI.R = 0;
                                        dbPI.AddToDB(dataCenter.DBConnection);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 道路中心線（追加）を二つのファイルに登録
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="road">道路情報</param>
        /// <param name="horizontalID">水平線形ID</param>
        /// <param name="coordPointNoList">座標情報座標情報</param>
        /// <param name="elementPntList">要素点</param>
        /// <param name="intermediatePntList">中間点</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddList_DbElementIntermediate(DataCenter dataCenter, SIMARoadData road, int horizontalID, 
            List<CoordPointNo> coordPointNoList, ref List<DbElementPnt> elementPntList, ref List<DbIntermediatePnt> intermediatePntList)
        {
            // Requires a positive horizontal ID; otherwise nothing is listed.
            if( ( dataCenter != null ) && ( road != null ) && ( horizontalID > 0 )) 
            {
                Distance cumulatvieDist = 0;
                foreach(SIMAElementSection section in road.SectionList)
                {
                    foreach(SIMAElementPoint point in section.ElementPntList)
                    {
                        // The coordinate is found by the point's number; the station test uses its
                        // name.
                        DbCoordinate coordinate = FindCoordByPointNo(coordPointNoList, point.PointNo);
                        bool isCheckIntermediatePnt = IsCheckIntermediatePnt(dataCenter.PointPrefixInfo, point.PointName);

                        // Section end points become element points; inner points with a station
                        // name become intermediate points.
                        if( ( section.GetTopElementPoint().PointName == point.PointName) || 
                            ( section.GetTailElementPoint().PointName == point.PointName ) )
                        {
                            // An element point is listed once per name.
                            DbElementPnt findObject = elementPntList.Find(delegate(DbElementPnt input)
                                {
                                    return (input.PointCtrl.PointName == point.PointName);
                                });
                            if(findObject == null)
                            {
                                DbElementPnt elementPnt = new DbElementPnt(coordinate);
                                elementPnt.HorizontalID = horizontalID;
                                elementPntList.Add(elementPnt);
                            }
                        }
                        else if(isCheckIntermediatePnt)
                        {
                            DbIntermediatePnt findObject = intermediatePntList.Find(delegate(DbIntermediatePnt input)
                                {
                                    // An intermediate point counts as a duplicate only when both
                                    // the name and the plan position match.
                                    return ( input.PointCtrl.PointName == point.PointName ) &&
                                        ( RoundCalc.Equals2D( input.CoordValue, coordinate.CoordValue ) );
                                });
                            if(findObject == null)
                            {
                                DbIntermediatePnt intermediatePnt = new DbIntermediatePnt(coordinate);
                                intermediatePnt.HorizontalID = horizontalID;
                                // The distance is the point's AddDist, which CalcCumulativeDist
                                // sets when this road is the calculation road.
                                intermediatePnt.CumulativeDist = point.AddDist;
                                intermediatePnt.TangentAngle = (Angle)section.TangentLineAngle;

                                intermediatePntList.Add(intermediatePnt);
                            }
                        }
                    }

                    cumulatvieDist = cumulatvieDist + section.Distance;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 道路中心線（追加）を一つのファイルに登録
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="road">道路情報</param>
        /// <param name="horizontalID">水平線形ID</param>
        /// <param name="coordPointNoList">座標情報</param>
        /// <param name="elementPntList">要素点</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddList_DbElement(DataCenter dataCenter, SIMARoadData road, int horizontalID, List<CoordPointNo> coordPointNoList,
            ref List<DbElementPnt> elementPntList)
        {
            if((dataCenter != null) && (road != null))
            {
                foreach(SIMAElementSection section in road.SectionList)
                {
                    foreach(SIMAElementPoint point in section.ElementPntList)
                    {
                        DbCoordinate coordinate = FindCoordByPointNo(coordPointNoList, point.PointNo);
                        // Points whose number is not in the imported list are skipped.
                        if(coordinate != null)
                        {
                            DbElementPnt findObject = elementPntList.Find(delegate(DbElementPnt input)
                            {
                                return (input.PointCtrl.PointName == point.PointName);
                            });

                            // Inner points are listed too, so every main line point becomes an
                            // element point.
                            if(findObject == null)
                            {
                                DbElementPnt elementPnt = new DbElementPnt(coordinate);
                                elementPnt.HorizontalID = horizontalID;
                                elementPntList.Add(elementPnt);
                            }
                        }
                    }
                }

                return true;
            }
            
            return false;
        }

        /// <summary>
        /// リストから14要素点ファイルを作成
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontalID">水平線形ID</param>
        /// <param name="elementPntList">要素点リスト</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddToDB_DbElementPnt(DataCenter dataCenter, int horizontalID, List<DbElementPnt> elementPntList)
        {
            if((dataCenter != null) && (elementPntList != null))
            {
                foreach(DbElementPnt elementPnt in elementPntList)
                {
                    // A name already stored for this horizontal is not stored again, so the first
                    // road to store a name wins.
                    List<DbElementPnt> keepElementPntList = DbElementPnt.SearchDbByName(dataCenter.DBConnection, horizontalID, elementPnt.PointCtrl.PointName);
                    if((keepElementPntList == null) || (keepElementPntList.Count == 0))
                    {
                        elementPnt.AddToDB(dataCenter.DBConnection);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// リストから25距離標情報ファイルを作成
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">DbHorizontal</param>
        /// <param name="intermediatePntList">中間点リスト</param>
        /// <param name="messageDsp">メッセージ表示</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddToDB_DbBrake(DataCenter dataCenter, DbHorizontal horizontal, 
            List<DbIntermediatePnt> intermediatePntList, ref bool messageDsp)
        {
            if((dataCenter != null) && (horizontal != null) && (intermediatePntList != null))
            {
                foreach(DbIntermediatePnt intermediatePnt in intermediatePntList)
                {
                    // Names already stored as intermediate points are skipped entirely.
                    List<DbIntermediatePnt> keepIntermediatePntList = DbIntermediatePnt.SearchDbByName(dataCenter.DBConnection, horizontal.HorizontalID, intermediatePnt.PointCtrl.PointName);
                    if((keepIntermediatePntList == null) || (keepIntermediatePntList.Count == 0))
                    {
                        RoadPointName pointName = new RoadPointName(dataCenter.PointPrefixInfo.PrefixNO, horizontal.IntervalMain, dataCenter.PointDspStyle);
                        // The parser returns an empty string for a name it cannot read as a
                        // station.
                        string name = pointName.ToString(intermediatePnt.PointCtrl.PointName);
                        // A non-zero offset parsed from the name marks a point past its station.
                        if(pointName.AddDist != 0)
                        {
                            NumberPoint numberPoint = new NumberPoint(horizontal, null);

                            if(numberPoint.CalcStationNo(intermediatePnt.CumulativeDist))
                            {
                                // The point is stored only when its own distance, counted without
                                // breaks, is also off a station.
                                if(RoundCalc.Round(numberPoint.AddDist) != 0)
                                {
                                    // &= 2 clears every attribute bit except the one with value 2
                                    // before storing.
                                    intermediatePnt.Attributes &= 2;
                                    intermediatePnt.AddToDB(dataCenter.DBConnection);
                                }
                            }
                        }

                        // An unreadable name is skipped, with a warning shown at most once per
                        // group.
                        if(string.IsNullOrEmpty(name))
                        {
                            if(!messageDsp)
                            {
                                MesBox.ShowWarningThread(Properties.Resources.DataExchangeMessage_CannotCreateBrakePoint);
                                messageDsp = true;
                            }
                            continue;
                        }

                        // Breaks are read again for each point, so a break stored earlier in the
                        // loop affects the next points.
                        List<DbBrake> brakeList = DbBrake.GetBrakeListFromDB(dataCenter.DBConnection, horizontal.HorizontalID);
                        NumberPoint brokenNoPoint = new NumberPoint(horizontal, brakeList);
                        if(brokenNoPoint.CalcStationNo(intermediatePnt.CumulativeDist))
                        {
                            // Both positions are expressed as station * main interval + offset, so
                            // the station in the name can be compared with the station reached
                            // through the existing breaks.
                            Distance pntPlace = (Distance)pointName.StationNO * horizontal.IntervalMain + pointName.AddDist;
                            Distance brokenPntPlace = (Distance)brokenNoPoint.StationNO * horizontal.IntervalMain + brokenNoPoint.AddDist;
                            // Example: with interval 20, a name No.5 gives 100, while the distance
                            // with breaks gives station 4 plus 18.5, so 98.5; they differ by 1.5,
                            // so a break is stored.
                            if(!Compare5mmOK(pntPlace, brokenPntPlace))
                            {
                                // The break maps the station before it, from the calculation, to
                                // the station after it, from the name.
                                DbBrake dbBrake = new DbBrake();
                                dbBrake.HorizontalID = horizontal.HorizontalID;
                                dbBrake.CumulativeDist = intermediatePnt.CumulativeDist;
                                dbBrake.AfterStationNO = pointName.StationNO;
                                dbBrake.AfterAddDist = pointName.AddDist;
                                dbBrake.BeforStationNO = brokenNoPoint.StationNO;
                                dbBrake.BeforAddDist = brokenNoPoint.AddDist;
                                dbBrake.AddToDB(dataCenter.DBConnection);
                            }
                        }
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 距離情報5mm以下
        /// </summary>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        /// <returns>true:同値 false:不一致</returns>
        private static bool Compare5mmOK(Distance a, Distance b)
        {
            // Equal by RoundCalc.Compare is enough on its own.
            if( RoundCalc.Compare(a, b) == 0 )
            {
                return true;
            }

            // Distances count as equal when they are within 0.005 after rounding. A break point is
            // stored only when the name distance and the distance with breaks differ by more than
            // this.
            return Math.Abs((double)RoundCalc.Round(a - b)) <= 0.005;
        }

        /// <summary>
        /// リストから17道路構成要素ファイルを作成
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">水平線形</param>
        /// <param name="roadList">道路リスト</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddToDB_GmElement(DataCenter dataCenter, DbHorizontal horizontal, List<SIMARoadData> roadList)
        {
            if((dataCenter != null) && (horizontal != null) && (roadList != null))
            {
                // Each element type is numbered separately from 1 for its name.
                int clotoidIndex = 1, curveIndex = 1, lineIndex = 1;
                List<DbGmElement> keepList = new List<DbGmElement>();

                // Elements come from the calculation road only: the first centre line or the last
                // main line.
                int calcCumulativeDistIndex = GetCalcCumulativeDistIndex(roadList);
                SIMARoadData roadData = Util.Find(roadList, calcCumulativeDistIndex);
                if(roadData != null)
                {
                    // Element distances start at the horizontal's cumulative distance and add up
                    // section lengths.
                    Distance gmElementCumulativeDist = horizontal.CumulativeDist;
                    foreach(SIMAElementSection ipSection in roadData.SectionList)
                    {
                        // One-point sections give no element.
                        if(ipSection.ElementPntList.Count <= 1) continue;
                        DbPI pi = null;
                        // The element's end points must already be stored, which is why points are
                        // stored before elements.
                        DbGmElement gmElement = CreateDbGmElement(dataCenter, horizontal, ipSection, ref pi);

                        switch(ipSection.Type)
                        {
                            case SIMAElementSection.SectionType.Line:
                                gmElement = SetDbGmElementLine(gmElement, ipSection, lineIndex, gmElementCumulativeDist);
                                lineIndex++;
                                gmElementCumulativeDist += ipSection.Distance;
                                break;
                            case SIMAElementSection.SectionType.radius:
                                gmElement = SetDbGmElementCurve(gmElement, ipSection, curveIndex, gmElementCumulativeDist);
                                // The IP that a curve refers to takes its direction and radius.
                                UpdateToDB_DbPICurve(dataCenter, gmElement, pi, ipSection);
                                curveIndex++;
                                gmElementCumulativeDist += ipSection.Distance;
                                break;
                            case SIMAElementSection.SectionType.clothoid:
                                gmElement = SetDbGmElementClothoid(gmElement, ipSection, clotoidIndex, gmElementCumulativeDist);
                                // The IP that a clothoid refers to takes its parameter and
                                // direction.
                                UpdateToDB_DbPIClothoid(dataCenter, gmElement, pi, ipSection);
                                clotoidIndex++;
                                gmElementCumulativeDist += ipSection.Distance;
                                break;
                            default:
                                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);                                
                        }
                        keepList.Add(gmElement);
                    }
                    // All elements are stored in one call after the loop.
                    DbGmElement.AddToDB(dataCenter.DBConnection, keepList);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 道路構成要素のインスタンスを生成する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">DbHorizontal</param>
        /// <param name="section">SIMAElementSection</param>
        /// <param name="pi">戻りのDbPI</param>
        /// <returns>道路構成要素</returns>
        private static DbGmElement CreateDbGmElement(DataCenter dataCenter, DbHorizontal horizontal, SIMAElementSection section, ref DbPI pi)
        {
            DbGmElement gmElement = new DbGmElement();
            if( ( dataCenter != null ) && ( horizontal != null ) && ( section != null ) )
            {
                // 水平線形ID
                gmElement.HorizontalID = horizontal.HorizontalID;
                SIMAElementPoint point = section.GetTopElementPoint();
                if( point != null )
                {
                    List<DbElementPnt> elementPntList = DbElementPnt.SearchDbByName(dataCenter.DBConnection, horizontal.HorizontalID, point.PointName);
                    // The first stored element point with the start name gives the start ID.
                    gmElement.StartPntID = elementPntList[ 0 ].ElementPntID;
                }

                point = section.GetTailElementPoint();
                if( point != null )
                {
                    List<DbElementPnt> elementPntList = DbElementPnt.SearchDbByName(dataCenter.DBConnection, horizontal.HorizontalID, point.PointName);
                    gmElement.EndPntID = elementPntList[ 0 ].ElementPntID;

                    if((section.RefIP != null) && (section.RefIP.PointName != null))
                    {
                        List<DbPI> pil = DbPI.SearchDbByName(dataCenter.DBConnection, horizontal.HorizontalID, section.RefIP.PointName);
                        // The reference IP is looked up by name; its first match gives the
                        // element's IP ID and is returned through pi.
                        gmElement.PI_ID = pil[0].PI_ID;
                        pi = Util.Find(pil, 0);
                    }
                }
            }
            return gmElement;
        }

        /// <summary>
        /// 道路構成要素（直線）をセットする
        /// </summary>
        /// <param name="gmElement">道路構成要素</param>
        /// <param name="section">SIMAElementSection</param>
        /// <param name="lineIndex">直線インデックス</param>
        /// <param name="gmElementCumulativeDist">道路構成要素の加算距離</param>
        /// <returns>道路構成要素情報</returns>
        private static DbGmElement SetDbGmElementLine(DbGmElement gmElement, SIMAElementSection section, int lineIndex, Distance gmElementCumulativeDist)
        {
            // Names are the line resource text followed by the index, so the third straight ends
            // in 3.
            if( ( gmElement != null ) && ( section != null ) )
            {
                // 道路構成要素名
                gmElement.ElementName = Properties.Resources.DataExchangeSIMARoad_LINE + lineIndex.ToString();
                // 線形種別
                gmElement.LineType = LineElementType.StraightLine;
                // 長さ
                gmElement.Length = section.Distance;
                // 接線方向角
                gmElement.TangentAngle = (Angle)section.TangentLineAngle;
                // 加算距離
                gmElement.CumulativeDist = gmElementCumulativeDist;
            }

            return gmElement;
        }

        /// <summary>
        /// 道路構成要素（曲線）をセットする
        /// </summary>
        /// <param name="gmElement">道路構成要素</param>
        /// <param name="section">SIMAElementSection</param>
        /// <param name="curveIndex">曲線インデックス</param>
        /// <param name="gmElementCumulativeDist">道路構成要索の加算距離</param>
        /// <returns>道路構成要素情報</returns>
        private static DbGmElement SetDbGmElementCurve(DbGmElement gmElement, SIMAElementSection section, int curveIndex, Distance gmElementCumulativeDist)
        {
            // Example: a section radius of -150 gives CW with R1 150; 150 gives CCW with R1 150.
            if( ( gmElement != null ) && ( section != null ) )
            {
                // 道路構成要素名
                gmElement.ElementName = Properties.Resources.DataExchangeSIMARoad_CURVE + curveIndex.ToString();
                // 線形種別
                gmElement.LineType = LineElementType.CurveLine;
                // 回転方向
                if( (double)section.Radius > 0 )
                {
                    gmElement.Direction = DirectionType.CCW;
                    gmElement.R1 = section.Radius;
                }
                else
                {
                    gmElement.Direction = DirectionType.CW;
                    gmElement.R1 = -section.Radius;
                }
                // 長さ
                gmElement.Length = section.Distance;
                // 接線方向角
                gmElement.TangentAngle = (Angle)section.TangentLineAngle;
                // 加算距離
                gmElement.CumulativeDist = gmElementCumulativeDist;
            }

            return gmElement;
        }

        /// <summary>
        /// 交点情報格納ファイルへ更新
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="gmElement">道路構成要素</param>
        /// <param name="pi">DbPI</param>
        /// <param name="section">SIMAElementSection</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool UpdateToDB_DbPICurve(DataCenter dataCenter, DbGmElement gmElement, DbPI pi, SIMAElementSection section)
        {
            if( ( dataCenter != null ) && ( pi != null ) && ( gmElement != null ) && ( section != null ) )
            {
                // The IP takes the element's direction and its positive radius.
                pi.Direction = gmElement.Direction;
                pi.R = gmElement.R1;

                // The same half-circle test is used to mark the IP as a hairpin when the section
                // is longer than pi*|R|.
                if(section.Radius != 0 && section.Radius != Distance.DataEmpty && (double)section.Distance > Math.PI * Math.Abs((double)section.Radius) )
                {
                    pi.IPType = IPType.Hairpin;
                }

                pi.UpdateToDB(dataCenter.DBConnection);

                return true;
            }

            return false;
        }

        /// <summary>
        /// 道路構成要素（クロソイド）をセットする
        /// </summary>
        /// <param name="gmElement">道路構成要素</param>
        /// <param name="section">SIMAElementSection</param>
        /// <param name="clothoidIndex">クロソイドインデックス</param>
        /// <param name="gmElementCumulativeDist">道路構成要素の加算距離</param>
        /// <returns>道路構成要素</returns>
        private static DbGmElement SetDbGmElementClothoid(DbGmElement gmElement, SIMAElementSection section, int clothoidIndex, Distance gmElementCumulativeDist)
        {
            // Example: start radius 0 and end radius -200 give CW with R1 0 and R2 200.
            if((gmElement != null) && (section != null))
            {
                // 道路構成要素名
                gmElement.ElementName = Properties.Resources.DataExchangeSIMARoad_CLOTHOID + clothoidIndex.ToString();
                // 線形種別
                gmElement.LineType = LineElementType.ClothoidCurveLine;
                // 回転方向
                if((double)section.StartRadius > 0 || (double)section.EndRadius > 0)
                {
                    gmElement.Direction = DirectionType.CCW;
                    gmElement.R1 = section.StartRadius;
                    gmElement.R2 = section.EndRadius;
                }
                else
                {
                    gmElement.Direction = DirectionType.CW;
                    gmElement.R1 = -section.StartRadius;
                    gmElement.R2 = -section.EndRadius;
                }
                // 大円点側クロソイドパラメータ
                gmElement.A = section.ParamA;
                // 長さ
                gmElement.Length = section.Distance;
                // 接線方向角
                gmElement.TangentAngle = (Angle)section.TangentLineAngle;
                // 加算距離
                gmElement.CumulativeDist = gmElementCumulativeDist;
            }

            return gmElement;
        }

        /// <summary>
        /// 交点情報格納ファイルへ更新
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="gmElement">道路構成要素</param>
        /// <param name="pi">DbPI</param>
        /// <param name="section">SIMAElementSection</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool UpdateToDB_DbPIClothoid(DataCenter dataCenter, DbGmElement gmElement, DbPI pi, SIMAElementSection section)
        {
            if((dataCenter != null) && (pi != null) && (gmElement != null) && (section != null))
            {
                // 小円点側
                if(section.EndRadius != 0)
                {
                    // Example: start radius 0 and end radius 200 set only A1; both non-zero set A1
                    // and A2.
                    pi.A1 = gmElement.A;
                }

                // 大円点側
                if(section.StartRadius != 0)
                {
                    pi.A2 = gmElement.A;
                }

                // 回転方向
                pi.Direction = gmElement.Direction;

                pi.UpdateToDB(dataCenter.DBConnection);

                return true;
            }

            return false;
        }

        /// <summary>
        /// 量杭派線候補点情報格納用プロバティにＩＰ情報をセットする
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">DbHorizontal</param>
        /// <param name="roadList">道路情報</param>
        /// <param name="coordPointNoList">点名と点番情報</param>
        /// <param name="palingList">杭情報</param>
        private static void GetPalingList(DataCenter dataCenter, DbHorizontal horizontal, List<SIMARoadData> roadList, 
            List<CoordPointNo> coordPointNoList, ref List<SIMAElementPaling> palingList)
        {
            // Elements and element points are read back from the database within the current
            // transaction.
            List<DbGmElement> gmElementList = DbGmElement.GetGmElementListFromDB(dataCenter.DBConnection, horizontal.HorizontalID);
            List<DbElementPnt> elementPntList = DbElementPnt.GetElementPntListFromDB(dataCenter.DBConnection, horizontal.HorizontalID);

            foreach(SIMARoadData road in roadList)
            {
                SIMARoadData.RoadType type = road.Type;
                // Only left and right stake roads give stakes.
                if(type == SIMARoadData.RoadType.WIDTH_PALING_LINE_LEFT || type == SIMARoadData.RoadType.WIDTH_PALING_LINE_RIGHT)
                {
                    foreach(SIMAElementSection section in road.SectionList)
                    {
                        foreach(SIMAElementPoint point in section.ElementPntList)
                        {
                            // A missing centre distance or offset is filled in by projecting the
                            // point onto the alignment.
                            SIMAElementPoint pallingPoint = CheckPallingPoint(dataCenter, horizontal, gmElementList, elementPntList, coordPointNoList, point);

                            if(pallingPoint != null)
                            {
                                if(AddPalingList(pallingPoint, road.No, ref palingList))
                                {
                                    // A point that matched no stake becomes a new stake.
                                    AddPalingList2(dataCenter, horizontal, gmElementList, elementPntList, coordPointNoList, pallingPoint, road.No, ref palingList);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 杭情報生成点を検査する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">DbHorizontal</param>
        /// <param name="gmElementList">道路構成要素</param>
        /// <param name="elementPntList">要素座標ファイル</param>
        /// <param name="coordPointNoList">座標情報</param>
        /// <param name="point">SIMAElementPoint</param>
        /// <returns>SIMAElementPoint</returns>
        private static SIMAElementPoint CheckPallingPoint(DataCenter dataCenter, DbHorizontal horizontal, 
            List<DbGmElement> gmElementList, List<DbElementPnt> elementPntList, List<CoordPointNo> coordPointNoList, SIMAElementPoint point)
        {
            // retPoint is the same object as point, so changes here write into the road's point.
            SIMAElementPoint retPoint = point;
            
            if((dataCenter != null) && (horizontal != null) && (coordPointNoList != null) && (point != null))
            {
                bool isSearch = false;
                if(point.CenterPoint != null)
                {
                    retPoint.CenterPoint = point.CenterPoint;
                }

                if(retPoint.CenterPoint != null)
                {
                    if(retPoint.CenterPoint.PointName == null)
                    {
                        isSearch = true;
                    }
                    if(retPoint.Offset == Distance.DataEmpty)
                    {
                        isSearch = true;
                    }
                }
                else
                {
                    isSearch = true;
                }

                // A search is needed when there is no centre, the centre has no name, or the
                // offset is empty.
                if(isSearch)
                {
                    // The point is found by name, with the prefix-based station form as fallback.
                    DbCoordinate coord = SearchElementByName(dataCenter.PointPrefixInfo, coordPointNoList, retPoint.PointName);
                    if(coord != null)
                    {
                        // The point is projected onto the alignment within the horizontal's range.
                        RoadPositionInfo info = RoadCalculator.SearchPoint(coord.CoordValue, horizontal.CumulativeDist, horizontal.Length+horizontal.CumulativeDist, elementPntList, gmElementList, true);

                        if(info != null)
                        {
                            if(retPoint.CenterPoint != null)
                            {
                                if(retPoint.CenterPoint.AddDist == Distance.DataEmpty)
                                {
                                    retPoint.CenterPoint.AddDist = info.CumulativeDist;
                                }
                            }
                            else
                            {
                                // A new centre carries only the distance, with no name.
                                SIMAElementPoint centerPoint = new SIMAElementPoint();
                                centerPoint.AddDist = info.CumulativeDist;
                                retPoint.CenterPoint = centerPoint;
                            }

                            if(retPoint.Offset == Distance.DataEmpty)
                            {
                                // The offset comes from the projection.
                                retPoint.Offset = info.OffsetDist;
                            }
                        }
                    }
                }
            }

            return retPoint;
        }

        /// <summary>
        /// 杭情報格納用プロパティに杭情報を追加
        /// </summary>
        /// <param name="pallingPoint">内杭情報</param>
        /// <param name="no">道路番</param>
        /// <param name="palingList">杭情報</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddPalingList(SIMAElementPoint pallingPoint, int no, ref List<SIMAElementPaling> palingList)
        {
            if(pallingPoint != null)
            {
                foreach(SIMAElementPaling paling in palingList)
                {
                    // With a named centre and a stake that has a centre, stakes match by centre
                    // name; otherwise by rounded distance.
                    if((paling.CenterPoint != null) && (pallingPoint.CenterPoint.PointName != null))
                    {
                        if(paling.CenterPoint.PointName == pallingPoint.CenterPoint.PointName)
                        {
                            if(!paling.isExistRoadNo(no))
                            {
                                paling.AddComposedPoint(pallingPoint, no);
                            }
                            // false means that the point was merged into an existing stake, so no
                            // new stake is created.
                            return false;
                        }
                    }
                    else
                    {
                        if(RoundCalc.Compare(paling.CumulativeDist, pallingPoint.CenterPoint.AddDist) == 0)
                        {
                            if(!paling.isExistRoadNo(no))
                            {
                                paling.AddComposedPoint(pallingPoint, no);
                            }
                            return false;
                        }
                    }
                }
                // true means no stake matched and the caller should make a new one.
                return true;
            }

            return false;
        }

        /// <summary>
        /// 杭情報格納用プロパティに杭情報を追加
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">DbHorizontal</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="elementPntList">要素点ファイル</param>
        /// <param name="coordPointNoList">座標情報</param>
        /// <param name="pallingPoint">内杭情報</param>
        /// <param name="no">道路番</param>
        /// <param name="palingList">杭コード情報</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddPalingList2(DataCenter dataCenter, DbHorizontal horizontal, 
            List<DbGmElement> gmElementList, List<DbElementPnt> elementPntList, List<CoordPointNo> coordPointNoList, 
            SIMAElementPoint pallingPoint, int no, ref List<SIMAElementPaling> palingList)
        {
            if(pallingPoint != null)
            {
                SIMAElementPaling newPaling = new SIMAElementPaling();
                // A named centre gives a stake at the centre's distance, or at its projected
                // distance when none is set.
                if(pallingPoint.CenterPoint.PointName != null)
                {
                    newPaling.CenterPoint = pallingPoint.CenterPoint;

                    if(pallingPoint.CenterPoint.AddDist != Distance.DataEmpty)
                    {
                        newPaling.CumulativeDist = pallingPoint.CenterPoint.AddDist;
                    }
                    else
                    {
                        if((dataCenter != null) && (horizontal != null) && (coordPointNoList != null))
                        {
                            // The centre is found by name in the imported list.
                            DbCoordinate coord = SearchElementByName(dataCenter.PointPrefixInfo, coordPointNoList, newPaling.CenterPoint.PointName);
                            RoadPositionInfo info = RoadCalculator.SearchPoint(coord.CoordValue, horizontal.CumulativeDist, horizontal.Length+horizontal.CumulativeDist, elementPntList, gmElementList, true);
                            if(info != null)
                            {
                                newPaling.CumulativeDist = info.CumulativeDist;
                            }
                        }
                    }

                    newPaling.AddComposedPoint(pallingPoint, no);
                }
                else if(pallingPoint.CenterPoint.AddDist != Distance.DataEmpty && (double)horizontal.CumulativeDist <= (double)pallingPoint.CenterPoint.AddDist && (double)pallingPoint.CenterPoint.AddDist <= (double)(horizontal.CumulativeDist + horizontal.Length))
                {
                    newPaling.CenterPoint = null;
                    // Such a stake has no centre point.
                    newPaling.AddComposedPoint(pallingPoint, no);
                    newPaling.CumulativeDist = pallingPoint.CenterPoint.AddDist;
                }

                // Stakes that got no distance are dropped.
                if(newPaling.CumulativeDist != Distance.DataEmpty)
                {
                    palingList.Add(newPaling);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 標準断面情報格納ファイルへ登録
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontalID">水平線形ID</param>
        /// <param name="xsections">標準断面情報</param>
        /// <param name="xsectType">標準断面種別情報</param>
        /// <param name="palingList">杭情報</param>
        /// <param name="coordPointNoList">座標情報</param>
        private static void AddToDB_XSection(DataCenter dataCenter, int horizontalID, DbXSections xsections, DbXSectType xsectType, 
            List<SIMAElementPaling> palingList, List<CoordPointNo> coordPointNoList)
        {
            DbBuildFormTemplate dbBuildFormTemplate = null; // 施工面テンプレート
            List<int> xsectionIndex = new List<int>(); // 標準断面
            List<int> patternList = new List<int>(); // パターンリスト
            // The pattern list starts with -1, which matches no stake, so the first stake always
            // opens a new template.
            patternList.Add(-1);
            // Templates are named Template1, Template2 and so on, in order of creation.
            int templateIndex = 1; // テンプレートインデックス

            for(int count = 0; count < palingList.Count; count++)
            {
                bool isCenterPnt = false;
                SIMAElementPaling paling = palingList[count];

                // 標準断面情報のインスト作成
                DbXSection xSection = AddToDB_DbXSection(dataCenter, xsections.XSectionsID, paling.CumulativeDist);
                if(xSection != null)
                {
                    int attributes = 0;
                    // A stake whose road numbers differ from the current pattern marks a template
                    // change. A new template is created and its pattern is adopted.
                    if(!paling.CheckRoadNoPattern(patternList))
                    {
                        xSection.XSectChg = true;
                        xSection.UpdateToDB(dataCenter.DBConnection);

                        // A new template is created at each pattern change, and later forms use it
                        // until the next change.
                        dbBuildFormTemplate = AddToDB_DbBuildFormTemplate(dataCenter, xsections.XSectionsID, templateIndex);
                        templateIndex++;
                        // The stake's road-number mask becomes the pattern that later stakes are
                        // compared with.
                        patternList = paling.MaskPatternList();
                        attributes = (int)BFAttributes.xCtr;
                    }

                    // The last stake is marked as the end, replacing a start mark set just above.
                    if(count + 1 == palingList.Count)
                    {
                        attributes = (int)BFAttributes.yCtr;
                    }

                    // Returns the section ID when a form was stored, or -1 when the stake had no
                    // points in the pattern.
                    int index = PalingAddToDBMain(dataCenter, horizontalID, xSection, dbBuildFormTemplate, paling, attributes, patternList, xsectType.XSectTypeID, coordPointNoList);
                    if(index > 0)
                    {
                        xsectionIndex.Add(index);
                        isCenterPnt = true;
                    }

                    // A section that got no form is removed again with its related data.
                    if(!isCenterPnt)
                    {
                        DbXSection.DeleteRelatedDataFromDB(dataCenter.DBConnection, xSection.XSectionID, false);
                    }
                }
            }
            
            // The first section that received a form is always marked as a change point.
            DbXSection xSectionF = DbXSection.SearchDB(dataCenter.DBConnection, xsectionIndex[0]);
            xSectionF.XSectChg = true;
            xSectionF.UpdateToDB(dataCenter.DBConnection);

            // Start, end and change marks are recomputed across all sections once every form
            // exists.
            SetChangingPointAttributes(dataCenter.DBConnection, xsections.XSectionsID);
        }

        /// <summary>
        /// 標準断面情報を作る
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xSectionsID">標準断面情報ID</param>
        /// <param name="cumulativeDist">累加距離</param>
        /// <returns>標準断面情報</returns>
        private static DbXSection AddToDB_DbXSection(DataCenter dataCenter, int xSectionsID, Distance cumulativeDist)
        {
            if((dataCenter != null) && (xSectionsID > 0) && (cumulativeDist != Distance.DataEmpty))
            {
                DbXSection dbXSection = new DbXSection();
                dbXSection.XSectionsID = xSectionsID;
                dbXSection.XSectChg = false;
                // The stored distance is rounded with RoundCalc.
                dbXSection.CumulativeDist = RoundCalc.Round(cumulativeDist);
                // Every imported section is stored as a control section.
                dbXSection.ControlSect = true;
                dbXSection.AddToDB(dataCenter.DBConnection);

                return dbXSection;
            }

            return null;
        }

        /// <summary>
        /// 標準断面情報格納ファイルを作る
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontalID">水平線形ID</param>
        /// <returns>標準断面情報格納ファイル</returns>
        private static DbXSections AddToDB_DbXSections(DataCenter dataCenter, int horizontalID)
        {
            if((dataCenter != null) && (horizontalID > 0))
            {
                DbXSections xsections = new DbXSections();
                // The horizontal ID is stored as the set's alignment ID.
                xsections.AlignmentID = horizontalID;
                xsections.AddToDB(dataCenter.DBConnection);
                return xsections;
            }

            return null;
        }

        /// <summary>
        /// 標準断面種別情報を作る
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xSectionsID">標準断面情報ID</param>
        /// <returns>標準断面種別情報</returns>
        private static DbXSectType AddToDB_DbXSectType(DataCenter dataCenter, int xSectionsID)
        {
            if((dataCenter != null) && (xSectionsID > 0))
            {
                DbXSectType xsectType = new DbXSectType();
                // 標準断面種別名
                xsectType.Name = String.Empty; // 空
                // 標準断面情報ID
                xsectType.XSectionsID = xSectionsID;
                // The type is stored with an empty name.
                xsectType.AddToDB(dataCenter.DBConnection);
                return xsectType;
            }

            return null;
        }

        /// <summary>
        /// 施工面テンプレート情報
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xSectionsID">標準断面情報ID</param>
        /// <param name="templateIndex">テンプレートインデックス</param>
        /// <returns>施工面テンプレート情報</returns>
        private static DbBuildFormTemplate AddToDB_DbBuildFormTemplate(DataCenter dataCenter, int xSectionsID, int templateIndex)
        {
            if((dataCenter != null) && (xSectionsID > 0))
            {
                DbBuildFormTemplate template = new DbBuildFormTemplate();
                template.XSectionsID = xSectionsID;
                // Example: index 2 gives Template2.
                template.Name = string.Format("Template{0}", templateIndex.ToString());
                template.AddToDB(dataCenter.DBConnection);
                return template;
            }

            return null;
        }

        /// <summary>
        /// 設定ポイント座標
        /// </summary>
        /// <param name="dataCenter">dataCenter</param>
        /// <param name="horizontalID">水平線形ID</param>
        /// <param name="xSection">標準断面情報格納ファイル</param>
        /// <param name="buildFormTemplate">施工面テンプレート情報</param>
        /// <param name="paling">杭情報</param>
        /// <param name="attributes">xsection属性　１：テンプレートを変更した時の始端　４：テンプレートを変更した時の終端</param>
        /// <param name="patternList">テンプレート情報のパターンリスト</param>
        /// <param name="xsectTypeID">標準断面種別ID</param>
        /// <param name="coordPointNoList">点情報</param>
        /// <returns>標準断面格納ファイルへ追加した数</returns>
        private static int PalingAddToDBMain(
            DataCenter dataCenter, int horizontalID, DbXSection xSection, DbBuildFormTemplate buildFormTemplate, 
            SIMAElementPaling paling, int attributes, List<int> patternList, int xsectTypeID, List<CoordPointNo> coordPointNoList)
        {
            if((paling != null) && (patternList != null))
            {
                // Only the stake's points whose road numbers are in the pattern are stored.
                List<SIMAElementPoint> pointList = paling.GetElementPointList(patternList);
                if(Util.Find(pointList, 0) == null)
                {
                    return -1;
                }

                // 施工面情報格納ファイルへの追加
                DbBuildForm buildForm = AddToDB_DbBuildForm(dataCenter, xSection, buildFormTemplate, attributes, xsectTypeID);

                // 施工面座標情報格納ファイルへの追加
                AddToDB_DbComposedPnt(dataCenter, buildFormTemplate, buildForm, LocationType.Center, 0, (Distance)0); 



                // 各リストの読み込む
                List<DbElementPnt> elementPntList = null;
                List<DbGmElement> dbGmElementList = null;
                List<DbPVIPnt> pviPntList = null;

                // Elements, element points and profile are read again for every stake.
                GetLoadData(dataCenter, horizontalID, ref elementPntList, ref dbGmElementList, ref pviPntList);

                // 中心座標格納
                Coordinate centerCoordinate = GetCenterCoordinate(dataCenter, xSection, paling, coordPointNoList, elementPntList, dbGmElementList, pviPntList);

                int rightCount = 1;
                int leftCount = 1;
                foreach(SIMAElementPoint point in pointList)
                {
                    // 座標点群がLRの格納先をセット
                    LocationType locationType = (((double)point.Offset) < 0) ? 
                        LocationType.Left : LocationType.Right;
                    // Left and right points are numbered separately from 1, in the order of the
                    // point list.
                    int locationNo = (locationType == LocationType.Right) ? rightCount : leftCount;

                    // Negative offsets go to the left and all others to the right.
                    DbComposedPnt composedPnt = AddToDB_DbComposedPnt(dataCenter, buildFormTemplate, buildForm, locationType, locationNo, point.Offset);
                    if(locationType == LocationType.Right)
                    {
                        rightCount++;
                    }
                    else
                    {
                        leftCount++;
                    }
                    // The stake's height, if any, is stored relative to the centre height.
                    UpdateToDB_DbComposedPnt(dataCenter, coordPointNoList, composedPnt, centerCoordinate, point);
                }

                //荷重
                AddToDB_DbFormCtrlTarget(dataCenter, buildForm);

                return xSection.XSectionID;
            }

            return -1;
        }

        /// <summary>
        /// 各リストの読み込む
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontalID">水平線形ID</param>
        /// <param name="elementPntList">要素点座標ファイル</param>
        /// <param name="dbGmElementList">道路構成要素ファイル</param>
        /// <param name="pviPntList">縦断座標ファイル</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool GetLoadData(DataCenter dataCenter, int horizontalID, 
            ref List<DbElementPnt> elementPntList, ref List<DbGmElement> dbGmElementList, ref List<DbPVIPnt> pviPntList)
        {
            if((dataCenter != null) && (horizontalID > 0))
            {
                elementPntList = DbElementPnt.GetElementPntListFromDB(dataCenter.DBConnection, horizontalID);
                dbGmElementList = DbGmElement.GetGmElementListFromDB(dataCenter.DBConnection, horizontalID);
                // As in GetDbPVIPntList, the last vertical's profile is kept, and it becomes null
                // when it has no points.
                List<DbVertical> vertical = DbVertical.GetVerticalListFromDB(dataCenter.DBConnection, horizontalID);
                if(Util.Find(vertical, 0) != null)
                {
                    foreach(DbVertical v in vertical)
                    {
                        pviPntList = DbPVIPnt.GetPVIPntListFromDB(dataCenter.DBConnection, v.VerticalID);
                    }

                    if(Util.Find(pviPntList, 0) == null)
                    {
                        pviPntList = null;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 標準断面テーブルへの登録
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xSection">標準断面情報格納ファイル</param>
        /// <param name="buildFormTemplate">施工面テンプレート情報</param>
        /// <param name="attributes">xsection属性　１：テンプレートを変更した時の始端　４：テンプレートを変更した時の終端</param>
        /// <param name="xsectTypeID">標準断面種別ID</param>
        /// <returns>標準断面情報格納ファイル</returns>
        private static DbBuildForm AddToDB_DbBuildForm(DataCenter dataCenter, DbXSection xSection, DbBuildFormTemplate buildFormTemplate, 
            int attributes, int xsectTypeID)
        {
            // A missing template gives no form, and the composed points that follow are then
            // skipped.
            if((dataCenter != null) && (xSection != null) && (buildFormTemplate != null))
            {
                DbBuildForm buildForm = new DbBuildForm();
                buildForm.XSectionID = xSection.XSectionID;
                buildForm.Template = buildFormTemplate;
                buildForm.Attributes = attributes;
                buildForm.XSectTypeID = xsectTypeID;
                buildForm.AddToDB(dataCenter.DBConnection);
                return buildForm;
            }

            return null;
        }

        /// <summary>
        /// 標準断面テーブルへの登録
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="buildFormTemplate">施工面テンプレート情報</param>
        /// <param name="buildForm">標準断面情報</param>
        /// <param name="locationType">格納位置</param>
        /// <param name="locationNo">格納位置の番号</param>
        /// <param name="clOffset">中心からのオフセット</param>
        /// <returns>施工面座標情報</returns>
        private static DbComposedPnt AddToDB_DbComposedPnt(DataCenter dataCenter, DbBuildFormTemplate buildFormTemplate, DbBuildForm buildForm, 
            LocationType locationType, int locationNo, Distance clOffset)
        {
            if((dataCenter != null) && (buildFormTemplate != null) && (buildForm != null))
            {
                // テンプレート座標
                DbTemplatePnt templatePnt = new DbTemplatePnt();
                templatePnt.TemplateID = buildFormTemplate.TemplateID;
                templatePnt.LocationType = locationType;
                templatePnt.LocationNumber = locationNo;
                // The CP code is made from the location type and number.
                templatePnt.CPCode = DbTemplatePnt.MakeCPCode(templatePnt.LocationType, templatePnt.LocationNumber);
                templatePnt.AddToDB(dataCenter.DBConnection);

                // 施工面座標
                DbComposedPnt composedPnt = new DbComposedPnt();
                composedPnt.BuildFormID = buildForm.BuildFormID;
                composedPnt.Existence = null;
                composedPnt.CLOffset = clOffset;
                composedPnt.SlopeType = SlopeType.PercentWidth;
                composedPnt.TemplatePnt = templatePnt;
                // H starts at 0 and is replaced when the stake point has a height.
                composedPnt.H = 0;
                composedPnt.AddToDB(dataCenter.DBConnection);
                return composedPnt;
            }

            return null;
        }

        /// <summary>
        /// 中心座標
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="xsection">標準断面情報格納ファイル</param>
        /// <param name="paling">杭情報</param>
        /// <param name="coordPointNoList">点情報</param>
        /// <param name="elementPntList">要素点座標ファイル</param>
        /// <param name="gmElementList">道路構成要素ファイル</param>
        /// <param name="pviPntList">縦断座標ファイル</param>
        /// <returns>中心座標</returns>
        private static Coordinate GetCenterCoordinate(DataCenter dataCenter, DbXSection xsection, SIMAElementPaling paling, 
            List<CoordPointNo> coordPointNoList, List<DbElementPnt> elementPntList, List<DbGmElement> gmElementList, 
            List<DbPVIPnt> pviPntList)
        {
            // The centre starts with empty values in case it can be neither found nor computed.
            Coordinate centerPos = new Coordinate((double)Distance.DataEmpty, (double)Distance.DataEmpty, (double)Distance.DataEmpty); 

            // A stake with a centre point takes that point's stored position.
            if(paling != null && paling.CenterPoint != null)
            {
                DbCoordinate dbCoordinate = SearchCenterPoint(dataCenter, coordPointNoList, paling.CenterPoint.PointName);
                if(dbCoordinate != null)
                {
                    centerPos = dbCoordinate.CoordValue;
                }
            }
            else if((elementPntList != null) && (gmElementList != null) && (xsection != null))
            {
                // A stake without a centre gets the position calculated at its distance with the
                // profile.
                RoadPositionInfo info = RoadCalculator.CalcCoordinate(paling.CumulativeDist, 0, elementPntList, gmElementList, pviPntList, null, xsection.XSectChg);
                if(info != null)
                {
                    centerPos = info.CenterCoord;
                }
            }

            return centerPos;
        }

        /// <summary>
        /// 中心座標を探索する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="coordPointNoList">座標</param>
        /// <param name="pointName">ポイント名</param>
        /// <returns>探索結果</returns>
        private static DbCoordinate SearchCenterPoint(DataCenter dataCenter, List<CoordPointNo> coordPointNoList, string pointName)
        {
            // The centre is found by name; with no match the result is null.
            DbCoordinate centerCoord = SearchElementByName(dataCenter.PointPrefixInfo, coordPointNoList, pointName);

            if(centerCoord != null)
            {
                // The "-1" suffix matches the names given to clashing stake points, so a stake at
                // the centre shares the centre name plus "-1".
                string formCoordName = string.Format("{0}-1", pointName);
                DbCoordinate formCoord = SearchElementByName(dataCenter.PointPrefixInfo, coordPointNoList, formCoordName);

                if(formCoord != null)
                {
                    Coordinate tmpCenter = new Coordinate((double)centerCoord.CoordValue.N, (double)centerCoord.CoordValue.E, (double)Distance.DataEmpty);
                    Coordinate tmpForm = new Coordinate((double)formCoord.CoordValue.N, (double)formCoord.CoordValue.E, (double)Distance.DataEmpty);
                    // Plan positions are compared with Z emptied. A "-1" point at the same plan
                    // position but with a different height is taken as the centre in its place.
                    if((RoundCalc.Equals(tmpCenter, tmpForm)))
                    {
                        if(RoundCalc.Equals(centerCoord.CoordValue, formCoord.CoordValue) == false)
                        {
                            // 施工面座標に取り消し線が入っているとき
                            return formCoord;
                        }
                        else
                        {
                            // 施工面座標が中心座標と一致する時
                            return centerCoord;
                        }
                    }
                    else
                    {
                        return centerCoord;
                    }
                }
                else
                {
                    return centerCoord;
                }
            }

            return null;
        }

        /// <summary>
        /// 施工面テーブルへの登録
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="coordPointNoList">座標情報</param>
        /// <param name="composedPnt">施工面座標情報</param>
        /// <param name="centerCoordinate">中心座標</param>
        /// <param name="point">杭座標</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool UpdateToDB_DbComposedPnt(
            DataCenter dataCenter, 
            List<CoordPointNo> coordPointNoList, DbComposedPnt composedPnt, Coordinate centerCoordinate,
            SIMAElementPoint point)
        {
            if((dataCenter != null) && (coordPointNoList != null))
            {
                // The stake point is found by name in the imported list.
                DbCoordinate dbCoordinate = SearchElementByName(dataCenter.PointPrefixInfo, coordPointNoList, point.PointName);
                if(dbCoordinate != null)
                {
                    // Example: a stake height 12.3 with a centre height 10.0 stores H 2.3.
                    Coordinate coord = dbCoordinate.CoordValue;
                    // 標高を更新
                    if(coord.Z.HasValue && composedPnt != null)
                    {
                        // Heights are stored relative to the centre height.
                        composedPnt.H = coord.Z - centerCoordinate.Z;
                        composedPnt.UpdateToDB(dataCenter.DBConnection);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 荷重テーブルへ登録
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="buildForm">標準断面情報</param>
        /// <returns>true:成功 false:失敗</returns>
        private static bool AddToDB_DbFormCtrlTarget(DataCenter dataCenter, DbBuildForm buildForm)
        {
            if((dataCenter != null) && (buildForm != null))
            {
                List<DbComposedPnt> composedPntList = DbComposedPnt.GetComposedPntListFromDB(dataCenter.DBConnection, buildForm.BuildFormID);
                if(composedPntList != null)
                {
                    // n composed points give n - 1 pairs, each linking neighbours in the list.
                    for(int index = 0; index < composedPntList.Count-1; index++)
                    {
                        DbFormCtrlTarget builFormCtrl = new DbFormCtrlTarget();

                        int id1, id2;
                        // Each pair is stored inner point first; on the left side the next entry
                        // is the inner one.
                        if(composedPntList[ index ].LocationType == LocationType.Left)
                        {
                            id1 = composedPntList[ index + 1].ComposedPntID;
                            id2 = composedPntList[ index ].ComposedPntID;
                        }
                        else
                        {
                            id1 = composedPntList[ index ].ComposedPntID;
                            id2 = composedPntList[ index+1 ].ComposedPntID;
                        }

                        builFormCtrl.BuildFormID = buildForm.BuildFormID;
                        builFormCtrl.ComposedPntID1 = id1;
                        builFormCtrl.ComposedPntID2 = id2;
                        // Each pair is stored as an inner-outer target.
                        builFormCtrl.TargetPntType = FormCtrlPntType.InnerOuter;
                        builFormCtrl.XSectionsID = buildForm.XSectionsID;
                        builFormCtrl.AddToDB(dataCenter.DBConnection);
                    }

                    return true;
                }
            }

            return false;
        }

        ///  <summary>
        ///  標準断面格納ファイルの変化点属性を再度チェックする
        ///  1.FormA
        ///    TitleTemp1
        ///    TitleTemp2
        ///  2.FormB
        ///    TitleTemp1
        ///    TitleTemp2 ->ここを消す（start）
        ///  3.FormC
        ///  4.FormD
        ///    TitleTemp3（start）
        ///    TitleTemp4
        ///  5.FormE
        ///    TitleTemp3
        ///    TitleTemp4
        ///  6.FormF（end）
        ///    TitleTemp3
        ///    TitleTemp4
        /// 
        ///  3.で変更がある場合　属性2,属性4を立てる
        ///  1.で変更がある場合　属性1,属性4を立てる
        ///  6.で変更がある場合　属性4を立てる
        ///  4.で変更がない場合　属性1,属性4を立てる
        ///  1.で変更がない場合　属性1を立てる
        ///  5.で変更がある場合　属性なし
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="xSectionsID">標準断面情報ID</param>
        private static void SetChangingPointAttributes(DBConnection dbConnection, int xSectionsID)
        {
            if((dbConnection != null) && (xSectionsID > 0))
            {
                // Each template is checked on its own across every section.
                List<int> templateIDList = GetTemplateIDList(dbConnection, xSectionsID);

                List<DbXSection> xSectionList = DbXSection.GetXSectionListFromDB(dbConnection, xSectionsID);

                // ３つの情報(DbXSectionクラス、TblBuildFormクラス、TblBuildFormクラス）を格納しておくリスト
                List<PntData> pntDataList = new List<PntData>(3);

                foreach(int templateID in templateIDList)
                {
                    // preBuildForm is the first form of this template at the previous section, or
                    // null.
                    Tables.TblBuildForm preBuildForm = null;
                    for(int index = 0; index < xSectionList.Count; index++)
                    {
                        DbXSection thisXSection = Util.Find(xSectionList, index);
                        List<Tables.TblBuildForm> thisBuildForm = GetBuildFormList(dbConnection, thisXSection, templateID);
                        Tables.TblBuildForm thisFirstBuildForm = Util.Find(thisBuildForm, 0);
                        // The first section where the template appears gets the start mark, and
                        // the comparison window starts fresh.
                        if(preBuildForm == null && thisFirstBuildForm != null)
                        {
                            //2.の属性更新
                            thisFirstBuildForm.Attributes |= (int)BFAttributes.xCtr;
                            thisFirstBuildForm.UpdateToDB(dbConnection);
                            pntDataList.Clear();
                        }
                        else if(preBuildForm != null && thisFirstBuildForm == null) 
                        {
                            //5.の属性更新
                            preBuildForm.Attributes |= (int)BFAttributes.yCtr;
                            preBuildForm.UpdateToDB(dbConnection);
                        }
                        else if(index == xSectionList.Count-1 && thisFirstBuildForm != null)
                        {
                            //6.の属性更新
                            thisFirstBuildForm.Attributes |= (int)BFAttributes.yCtr;
                            thisFirstBuildForm.UpdateToDB(dbConnection);
                        }
                        else if(preBuildForm != null && thisFirstBuildForm != null && ( thisFirstBuildForm.Attributes & 16 ) > 0)
                        {
                            //3.の属性更新
                            preBuildForm.Attributes = (preBuildForm.Attributes & ~7) | (int)BFAttributes.yCtr;
                            preBuildForm.UpdateToDB(dbConnection);
                            //1.の属性更新
                            thisFirstBuildForm.Attributes |= (int)BFAttributes.xCtr;
                            thisFirstBuildForm.UpdateToDB(dbConnection);
                        }

                        // T2の２～３番に同じTemplateIDが割り振られているときの属性追加
                        if( ( thisBuildForm != null ) && ( thisBuildForm.Count > 1 ) ) 
                        {
                            // When a section has a second form with the same template, that second
                            // form is also marked as a start.
                            thisBuildForm[1].Attributes |= (int)BFAttributes.xCtr;
                            thisBuildForm[1].UpdateToDB(dbConnection);
                        }

                        if(thisFirstBuildForm != null) 
                        {
                            // Each section's first form joins the window of three.
                            pntDataList.Add(new PntData(dbConnection, thisXSection, thisFirstBuildForm));

                            // A window of three consecutive forms is compared, then slides on by
                            // one.
                            if(pntDataList.Count == 3)
                            {
                                //4.の属性更新
                                AnalizeWidthAndHeight(dbConnection, pntDataList);
                                pntDataList.RemoveAt(0);
                            }
                        }

                        // This section's first form becomes the previous form for the next
                        // section.
                        preBuildForm = thisFirstBuildForm;
                    }
                }
            }
        }

        /// <summary>
        /// 標準断面情報IDに紐づいた施工面テンプレート情報を取得
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="xSectionsID">xSectionsID</param>
        /// <returns>施工面テンプレートID一覧</returns>
        private static List<int> GetTemplateIDList(DBConnection dbConnection, int xSectionsID)
        {
            if((dbConnection != null) && (xSectionsID > 0))
            {
                // Example: set 7 gives the filter XSectionsID = 7.
                string strFilterString = "XSectionsID = " + xSectionsID.ToString();
                return Tables.TblBuildFormTemplate.GetPrimarykeyList(dbConnection, strFilterString, false);
            }

            return null;
        }

        /// <summary>
        /// 標準断面情報一覧を取得
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="xSection">標準断面情報</param>
        /// <param name="templateID">施工面テンプレートID</param>
        /// <returns>施工面情報一覧</returns>
        private static List<Tables.TblBuildForm> GetBuildFormList(DBConnection dbConnection, DbXSection xSection, int templateID)
        {
            if((dbConnection != null) && (xSection != null))
            {
                // Forms are filtered by section and template ID.
                string strFilterString = "XSectionID = " + xSection.XSectionID.ToString() +" AND TemplateID = " + templateID.ToString();
                return Tables.TblBuildForm.SearchDB(dbConnection, strFilterString, null);
            }

            return null;
        }
        
        /// <summary>
        /// 中心からの深さ+標準断面最下部の深さ（高さ）に変化点があるか確認する
        /// 変化点があったとき、DBの該当ポイントの属性に0x02を設定
        /// </summary>
        /// <param name="dbConnection">DBConnection</param>
        /// <param name="pntDataList">PntDataのリスト数</param>
        private static void AnalizeWidthAndHeight(DBConnection dbConnection, List<PntData> pntDataList)
        {
            PntData pnt1 = Util.Find(pntDataList, 0);
            PntData pnt2 = Util.Find(pntDataList, 1);
            PntData pnt3 = Util.Find(pntDataList, 2);

            if( ( dbConnection != null ) && ( pnt1 != null ) && ( pnt2 != null ) && ( pnt3 != null ) )
            {
                // Skipped when the first and third sections are at the same rounded distance.
                if(RoundCalc.Round(pnt3.DbXSection.CumulativeDist - pnt1.DbXSection.CumulativeDist) != 0)
                {
                    bool isChanging = false;
                    // A different point count between the first two forms is a change.
                    if(pnt1.ComposedPntList.Count != pnt2.ComposedPntList.Count)
                    {
                        isChanging = true;
                    }
                    else
                    {
                        // This is the fraction of the way from section 1 to section 3 at which
                        // section 2 lies. For example, distances 0, 20 and 40 give 0.5. The check
                        // above keeps the divisor from being zero after rounding.
                        double externalLnterpolation = (double)((pnt2.DbXSection.CumulativeDist - pnt1.DbXSection.CumulativeDist) / (pnt3.DbXSection.CumulativeDist - pnt1.DbXSection.CumulativeDist));
                        // Points are compared by their position in the lists.
                        for(int count = 0; count < pnt1.ComposedPntList.Count; count++)
                        {
                            DbComposedPnt pntA = Util.Find(pnt1.ComposedPntList, count);
                            DbComposedPnt pntB = Util.Find(pnt2.ComposedPntList, count);
                            DbComposedPnt pntC = Util.Find(pnt3.ComposedPntList, count);
                            if(pntA == null || pntB == null || pntC == null)
                            {
                                break;
                            }
                            // Width and height are interpolated at section 2 from sections 1 and
                            // 3. If section 2 deviates from that straight line, it counts as a
                            // change point.
                            Distance widthValue = pntA.CLOffset + (pntC.CLOffset - pntA.CLOffset) * (Distance)externalLnterpolation;
                            Distance heightValue = pntA.H + (pntC.H - pntA.H) * (Distance)externalLnterpolation;
                            // The tolerance scales with the spacing of the first two sections:
                            // (d2-d1) * 0.001 / 20. For example, a spacing of 20 allows a
                            // deviation of 0.001.
                            Distance boundaryValue = (pnt2.DbXSection.CumulativeDist - pnt1.DbXSection.CumulativeDist) * (Distance)EquivalenceRange / (Distance)20d;

                            if(Math.Abs((double)(pntB.CLOffset - widthValue)) > (double)boundaryValue ||
                                Math.Abs((double)(pntB.H - heightValue)) > (double)boundaryValue)
                            {
                                isChanging = true;
                                break;
                            }
                        }
                    }
                    // The flag is only set when none of the low three attribute bits is set yet,
                    // so start and end marks set earlier are kept.
                    if((pnt2.BuildForm.Attributes & 7) == 0)
                    {
                        // When a change is found, bit 2 replaces the low three bits; otherwise
                        // those bits are cleared.
                        pnt2.BuildForm.Attributes = isChanging ? (pnt2.BuildForm.Attributes & ~7) | 2 : pnt2.BuildForm.Attributes & ~7;
                        pnt2.BuildForm.UpdateToDB(dbConnection);
                    }
                }
            }
        }

        /// <summary>
        /// 取り込んだ線形の線形計算を行い、完了を通知する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">水平線形情報</param>
        /// <returns>常にtrue</returns>
        private async Task<bool> RoadDataCalc(DataCenter dataCenter, DbHorizontal horizontal)
        {
            try
            {
                // Runs the calculation for the imported horizontal.
                await RoadDataCalcMain(dataCenter, horizontal);
            }
            finally
            {
                // Signals the waiting import thread once the calculation has ended, whether or
                // not it succeeded.
                this.m_AutoReset.Set();
            }
            // Always true; an exception from the calculation still propagates after the event is
            // set.
            return true;
        }

        /// <summary>
        /// 取り込んだ線形の線形計算を行う
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="horizontal">水平線形情報</param>
        /// <returns>true:成功 false:失敗</returns>
        private static async Task<bool> RoadDataCalcMain(DataCenter dataCenter, DbHorizontal horizontal)
        {
            // Missing inputs return false, and the horizontal is not swapped.
            if((dataCenter == null) || (horizontal == null)) return false;

            // The imported horizontal is swapped in for the calculation, and the current one is
            // set back afterwards.
            DbHorizontal current = dataCenter.Horizontal;
            dataCenter.Horizontal = horizontal;
            // The tool is built on the data centre while it holds the imported horizontal.
            CenterLineTool tool = new CenterLineTool(dataCenter);
            switch(horizontal.Method)
            {
                case HorizontalMethod.IPCoord:
                case HorizontalMethod.IPAngDist:
                    // For IP methods the result is stored only when the calculation succeeds.
                    if(await IPCalc.CalcCenterLine(tool))
                    {
                        IPCalc.CreateDataAddToDB(tool);
                    }
                    break;
                case HorizontalMethod.BearingDist:
                    // Bearing-distance horizontals use their own calculator.
                    BearingDistCalc.CalcCenterLine(tool);
                    break;
                case HorizontalMethod.Element:
                    ElementCalc.CalcCenterLine(tool);
                    break;
            }

            // The previous horizontal is put back once the calculator returns.
            dataCenter.Horizontal = current;
            return true;
        }
        #endregion
    }
}
