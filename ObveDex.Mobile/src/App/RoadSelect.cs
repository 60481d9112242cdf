/*
 * Loads a chosen road alignment into the shared DataCenter, reconciles its database records and
 * rebuilds the CAD data. SetSelectRoad runs a fixed chain: it sets the horizontal and its
 * sub-interval, loads cross-sections and the GM, EM and IP coordinate lists, drops duplicate IP
 * points, orders and measures the element points, loads the vertical, PVI and brake lists,
 * recalculates element-point elevations, then regenerates intermediate stakes before setting up
 * CAD. Every step reads lists that earlier steps stored on the DataCenter, so the call order
 * matters. Elevation and stake writes each run in their own transaction that rolls back if an
 * exception is thrown. CalcCenterLineElevation and SetupCadRoadData rerun parts of the same chain.
 */
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// アラインメント、横断データの格納とCad用データを作成する
    /// </summary>
    class RoadSelect
    {
        /// <summary>
        /// 道路情報、横断データを選択する
        /// </summary>
        /// <param name="dc">データセンター</param>
        /// <param name="alignment">平面線形</param>
        /// <param name="horizontal">水平</param>
        /// <param name="xSectType">横断データ</param>
        /// <returns></returns>
        public static bool SetSelectRoad(ref DataCenter dc, DbAlignment alignment, DbHorizontal horizontal, XSectType xSectType)
        {
            // Any exception from a database load or calculation is swallowed and the method
            // returns false at the bottom; whatever earlier steps already assigned to dc stays
            // assigned.
            try
            {
                // dc, alignment and horizontal are required; xSectType may be null, which is
                // stored as is and recorded as -1 below.
                if (dc == null)
                {
                    return false;
                }

                if (alignment == null)
                {
                    return false;
                }

                if (horizontal == null)
                {
                    return false;
                }

                //水平の取得
                dc.Horizontal = horizontal;
                // The horizontal takes the alignment's ID, so every later query keyed on
                // HorizontalID (vertical, brakes, GM elements, intermediate points) runs against
                // the alignment's ID.
                dc.Horizontal.HorizontalID = alignment.AlignmentID;
                // A property cannot be passed by ref in C#, so the reference goes through a local;
                // GetIntervalSub only mutates the object, so the write-back stores the same
                // instance.
                DbHorizontal hrtEdt = dc.Horizontal;
                GetIntervalSub(dc.DBConnection, ref hrtEdt);
                dc.Horizontal = hrtEdt;

                //横断線形の取得
                dc.XSections = GetXSections(dc.DBConnection, alignment);

                //横断データの取得
                dc.XSectType = xSectType;

                //座標リストの取得
                dc.CoordinateControlList.GetListGMFromDB(dc.DBConnection, dc.Horizontal);
                // The GM list is loaded first because SortListEM ranks element points by GM order,
                // and the EM and IP lists must both be present before RemoveFromIPList compares
                // them.
                dc.CoordinateControlList.GetListEMFromDB(dc.DBConnection, dc.Horizontal);
                // IP points are read last so the EM list is already there to prune them against.
                dc.CoordinateControlList.GetListIPFromDB(dc.DBConnection, dc.Horizontal);

                //IP点リストから中心線要素点リストへ含まれる点を取り除く
                RemoveFromIPList(dc);

                //要素点の格納順番を整列する
                SortListEM(dc);

                //Add the cumulative distance of the Element Pnts to the member in order to shorten the arithmetic time
                AddListEMDist(dc);

                //垂直の取得
                DbVertical vertical = GetVertical(dc.DBConnection, dc.Horizontal);
                // With no vertical record the ID falls back to 0, and the PVI query below then
                // runs for ID 0.
                if (vertical != null)
                {
                    dc.Vertical.VerticalID = vertical.VerticalID;
                }
                else
                {
                    dc.Vertical.VerticalID = 0;
                }
                //Update the PI point list
                dc.PVIPntList = DbPVIPnt.GetPVIPntListFromDB(dc.DBConnection, dc.Vertical.VerticalID);

                //Update the brake
                dc.BrakeList = DbBrake.GetBrakeListFromDB(dc.DBConnection, dc.Horizontal.HorizontalID);
                // Elevations are recalculated only when a PVI list came back; ClacElmZ also marks
                // the horizontal Done, which decides the intermediate-point branch just below.
                if (dc.PVIPntList != null)
                {
                    //標高の再計算
                    ClacElementPntElevation(dc, dc.PVIPntList);
                }

                //中間点を追加する
                if (dc.Horizontal.InputStat != InputStat.Undone)
                {
                    // Stakes are regenerated and written to the database only for horizontals
                    // whose input state is not Undone.
                    AddIntermediatePoint(dc);
                }
                else
                {
                    // An Undone horizontal only has its in-memory intermediate list emptied; no
                    // database rows are touched.
                    ClearIntermediatePoint(dc);
                }

                //ROADCADデータの作成
                dc.RoadCadControl.SetupRoadData(dc);
                dc.DevelopmentCadControl = new DevelopmentCadControl();
                dc.DevelopmentCadControl.SetupData(dc);

                FormCtrlXSectionPrmIO.Clear();

                // 最後に選択した道路情報を登録
                //Save the paragraph that was selected last time
                JobReturnPrmIO.WriteRoadSelectedIndex(alignment.AlignmentID);
                //Save the type of horizontal face that was selected last time
                if (xSectType != null)
                {
                    // The template ID of the chosen cross-section type is saved so the same type
                    // can be preselected next time.
                    JobReturnPrmIO.WriteXSectTypeSelectedIndex(xSectType.TemplateID);
                }
                else
                {
                    // -1 is saved when no cross-section type was chosen.
                    JobReturnPrmIO.WriteXSectTypeSelectedIndex(-1);
                }

                dc.RoadSpanClear();

                // true is returned only when the whole chain ran without an exception.
                return true;
            }
            catch
            {
                // finish
            }

            return false;
        }

        /// <summary>
        /// 区間の取得
        /// </summary>
        private static Distance GetIntervalSub(DBConnection dbConnection, ref DbHorizontal horizontal)
        {
            // Returns DataEmpty and leaves the horizontal untouched when either argument is null.
            if (dbConnection != null && horizontal != null)
            {
                Distance interval = Distance.DataEmpty;

                // A stored sub-interval always wins; the defaulting below runs only while none is
                // stored.
                if (horizontal.IntervalSub.HasValue == true)
                {
                    interval = horizontal.IntervalSub;
                }
                else
                {
                    // Examples: IntervalMain 1.0 and Length 350.0 give 20.0; IntervalMain 1.0 and
                    // Length 15.0 give 1.0; IntervalMain 20.0 gives 20.0 at any length.
                    if ((horizontal.IntervalMain == 1.0) &&
                        (horizontal.Length > 20.0))
                    {
                        // Only the stakes go every 20.0; the main interval stays the road's
                        // station pitch, which its station numbers are counted in.
                        interval = 20.0;
                    }
                    else
                    {
                        interval = horizontal.IntervalMain;
                    }
                }

                // Writing the result back means later calls take the HasValue branch;
                // SetSelectRoad ignores the return value and relies on this write.
                horizontal.IntervalSub = interval;

                return interval;
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// 横断データの取得
        /// </summary>
        private static DbXSections GetXSections(DBConnection dbConnection, DbAlignment alignment)
        {
            // Only the first cross-section set of the alignment, taken through Util.Find with
            // index 0, is used; null comes back when either argument or the query result is null.
            if (dbConnection != null && alignment != null)
            {
                List<DbXSections> lstDbXsc = DbXSections.GetXSectionsListFromDB(dbConnection, alignment.AlignmentID);
                if (lstDbXsc != null)
                {
                    return Util.Find(lstDbXsc, 0);
                }
            }
            return null;
        }

        /// <summary>
        /// 垂直の取得
        /// </summary>
        private static DbVertical GetVertical(DBConnection dbConnection, DbHorizontal horizontal)
        {
            if (dbConnection != null && horizontal != null)
            {
                // Only the first vertical of the horizontal is used.
                List<DbVertical> lstDbVer = DbVertical.GetVerticalListFromDB(dbConnection, horizontal.HorizontalID);
                if (lstDbVer != null)
                {
                    // An empty list yields null, which makes SetSelectRoad use VerticalID 0.
                    if (lstDbVer.Count == 0)
                    {
                        return null;
                    }

                    return lstDbVer[0];
                }
            }

            return null;
        }

        /// <summary>
        /// IP点リストから中心線要素点リストへ含まれる点を取り除く
        /// </summary>		
        private static void RemoveFromIPList(DataCenter dc)
        {
            if (dc != null)
            {
                List<DbPI> lstIp = dc.CoordinateControlList.ListIP;
                if (lstIp != null)
                {
                    // Walking backwards keeps RemoveAt(i) from shifting entries that are still to
                    // be visited.
                    for (int i = lstIp.Count - 1; i >= 0; i--)
                    {
                        if (0 <= i && i < lstIp.Count)
                        {
                            DbPI dbIp = lstIp[i];
                            SurveyCoordinate coordIp = new SurveyCoordinate((double)dbIp.CoordValue.N, (double)dbIp.CoordValue.E,
                                (double)dbIp.CoordValue.Z, dbIp.PointCtrl.PointName);
                            // An IP point is dropped only when some element point has the same
                            // plan position (Equals2D, so Z is ignored) and the same point name;
                            // the break stops the scan once the IP entry is gone.
                            if (dc.CoordinateControlList.ListEM != null)
                            {
                                foreach (DbElementPnt dbEm in dc.CoordinateControlList.ListEM)
                                {
                                    SurveyCoordinate coordEm = new SurveyCoordinate((double)dbEm.CoordValue.N, (double)dbEm.CoordValue.E,
                                    (double)dbEm.CoordValue.Z, dbEm.PointCtrl.PointName);
                                    // 平面位置比較
                                    if (coordIp.Equals2D(coordEm) && coordEm.PointName == coordIp.PointName)
                                    {
                                        lstIp.RemoveAt(i);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 要素点の格納順番を整列する
        /// Direct1へ反映
        /// </summary>
        /// <param name="dc"></param>
        private static void SortListEM(DataCenter dc)
        {
            // Each element point is ranked by the index of the GM element whose StartPntID equals
            // its CoordID (the last such index if several match); the comparer reads ListGM, so GM
            // must be loaded before sorting.
            dc.CoordinateControlList.ListEM.Sort(delegate (DbElementPnt elem1, DbElementPnt elem2)
            {
                int eleme1 = 0, eleme2 = 0;
                // flg records only whether elem1 matched; an unmatched elem2 keeps rank 0.
                // Example: elem1 starts GM[3], elem2 matches none, so 3 > 0 and elem1 is placed
                // after elem2.
                bool flg = false;
                for (int i = 0; i < dc.CoordinateControlList.ListGM.Count; i++)
                {
                    if (elem1.CoordID == dc.CoordinateControlList.ListGM[i].StartPntID)
                    {
                        eleme1 = i;
                        flg = true;
                    }

                    if (elem2.CoordID == dc.CoordinateControlList.ListGM[i].StartPntID)
                    {
                        eleme2 = i;
                    }
                }

                if (flg == true)
                {
                    if (eleme1 > eleme2)
                    {
                        return 1;
                    }
                    else if (eleme1 < eleme2)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }

                // An element point that starts no GM element always compares as greater, whatever
                // elem2 is.
                return 1;
            });
        }

        /// <summary>
        /// Add the cumulative distance of the Element Pnts to the member in order to shorten the arithmetic time
        /// </summary>
        /// <param name="dc"></param>
        private static void AddListEMDist(DataCenter dc)
        {
            // The list is cleared first so selecting a road again does not stack entries from the
            // previous road.
            dc.CoordinateControlList.ListEMDist.Clear();

            // The projection range is the horizontal's own span; example: CumulativeDist 100.0 and
            // Length 250.0 give 100.0 to 350.0.
            Distance fromCumulativeDist = dc.Horizontal.CumulativeDist;
            Distance toCumulativeDist = dc.Horizontal.CumulativeDist + dc.Horizontal.Length;

            for (int ii = 0; ii < dc.CoordinateControlList.ListEM.Count; ii++)
            {
                DbElementPnt dbElementPnt = dc.CoordinateControlList.ListEM[ii];

                // Points for which CalcAsBuilt returns null are skipped, so ListEMDist can be
                // shorter than ListEM and is matched by name, not by index.
                RoadPosition rdPos = RoadCalc.CalcAsBuilt(dc, dbElementPnt.CoordValue, fromCumulativeDist, toCumulativeDist);
                if (rdPos != null)
                {
                    CoordinateControlList.ElementPnt elementPntDist = new CoordinateControlList.ElementPnt();
                    elementPntDist.CumulativDist = rdPos.CumulativeDist;
                    elementPntDist.Name = dbElementPnt.PointCtrl.PointName;
                    dc.CoordinateControlList.ListEMDist.Add(elementPntDist);
                }
            }
        }

        /// <summary>
        /// 標高の再計算
        /// </summary>
        internal static void ClacElementPntElevation(DataCenter dc, List<DbPVIPnt> pviList)
        {
            // All per-point updates and the horizontal update are one transaction; on an exception
            // the database is rolled back and the caller is not told, while objects already
            // changed in memory keep their new values.
            try
            {
                dc.DBConnection.BeginTransaction();

                // Z座標の再計算処理
                ClacElmZ(dc, pviList);

                // コミットする
                dc.DBConnection.CommitTransaction();
            }
            catch
            {
                // finish
                dc.DBConnection.RollBackTransaction();
            }
        }

        /// <summary>
        /// 標高の再計算
        /// </summary>
        private static void ClacElmZ(DataCenter dc, List<DbPVIPnt> pviList)
        {
            // Each element point is looked up as the start of a GM element, else as its end, to
            // find its cumulative distance; each lookup is a database query.
            foreach (DbElementPnt dbElem in dc.CoordinateControlList.ListEM)
            {
                Distance Z = dbElem.CoordValue.Z;
                Distance cumulativeDist = Distance.DataEmpty;

                //中心線要素の数値点か？
                List<DbGmElement> dbGmElList = DbGmElement.SearchDbByStartPntID(dc.DBConnection, dc.Horizontal.HorizontalID, dbElem.ElementPntID);
                // At a GM element's start the elevation is taken at that element's cumulative
                // distance.
                if (dbGmElList != null && dbGmElList.Count > 0)
                {
                    cumulativeDist = dbGmElList[0].CumulativeDist;
                    if (pviList != null && pviList.Count > 1)
                    {
                        //terminal point
                        Z = RoadCalculator.CalcElevation(dbGmElList[0].CumulativeDist, pviList, false);
                    }
                }
                else
                {
                    // At a GM element's end the distance is start plus length; example:
                    // CumulativeDist 120.0 and Length 80.0 give 200.0.
                    dbGmElList = DbGmElement.SearchDbByEndPntID(dc.DBConnection, dc.Horizontal.HorizontalID, dbElem.ElementPntID);
                    if (dbGmElList != null && dbGmElList.Count > 0)
                    {
                        cumulativeDist = dbGmElList[0].CumulativeDist + dbGmElList[0].Length;
                        if (pviList != null && pviList.Count > 1)
                        {
                            //if it is a general point,update the elevation 
                            //terminal point
                            Z = RoadCalculator.CalcElevation(cumulativeDist, pviList, false);
                        }
                    }
                }

                // N and E are kept and only Z may change; a point found in neither lookup, or with
                // fewer than two PVIs, keeps its old Z.
                Coordinate coord = new Coordinate((double)dbElem.CoordValue.N, (double)dbElem.CoordValue.E, (double)Z);
                // Only points whose coordinate actually changed are written, so unchanged points
                // cost no update.
                if (dbElem.CoordValue.Equals(coord) == false)
                {
                    dbElem.CoordValue = coord;
                    dbElem.UpdateToDB(dc.DBConnection);
                }
            }

            // The horizontal is marked Done whenever this runs, even when no Z changed, which lets
            // SetSelectRoad go on to generate intermediate points.
            if (dc.Horizontal.InputStat != InputStat.Done)
            {
                dc.Horizontal.InputStat = InputStat.Done;
            }

            dc.Horizontal.UpdateToDB(dc.DBConnection);

            // EM is reloaded from the database and then sorted again, because a fresh load does
            // not carry the GM-based order.
            dc.CoordinateControlList.GetListEMFromDB(dc.DBConnection, dc.Horizontal);
            SortListEM(dc);
        }

        /// <summary>
        /// 中央杭を削除
        /// </summary>
        private static bool ClearIntermediatePoint(DataCenter dataCente)
        {
            // Only the in-memory list is emptied; false means the DataCenter, its coordinate list
            // or ListMid was null.
            if (dataCente != null)
            {
                if (dataCente.CoordinateControlList != null)
                {
                    if (dataCente.CoordinateControlList.ListMid != null)
                    {
                        dataCente.CoordinateControlList.ListMid.Clear();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 中間点を追加
        /// </summary>
        public static void AddIntermediatePoint(DataCenter dc)
        {
            // Same pattern as the elevation step: one transaction for all stake writes, rolled
            // back and swallowed on an exception.
            try
            {
                dc.DBConnection.BeginTransaction();

                //  中間点モジュールを実行
                IntermediatePointModule(dc);

                dc.DBConnection.CommitTransaction();
            }
            catch
            {
                dc.DBConnection.RollBackTransaction();
            }
        }

        /// <summary>
        /// 中間点の設定
        /// </summary>
        private static bool IntermediatePointModule(DataCenter dc)
        {
            if (dc != null)
            {
                // The stake list is computed first and then reconciled with the stored stakes, so
                // the database is the source for ListMid afterwards.
                List<DbIntermediatePnt> midList = CalcMid(dc, dc.PVIPntList, dc.BrakeList);

                //中間点の更新
                UpdateIntermediatePnt(dc, midList);

                //横断線形形状の整合
                List<DbElementPnt> listEM = dc.CoordinateControlList.ListEM;
                // Cross-sections are rebuilt only when the first element point's data source is
                // not Design.
                if (listEM != null &&
                    listEM.Count > 0 &&
                    listEM[0].DataSource != DataSource.Design)
                {
                    UpdateXSection(dc);
                }

                // A null listEM here throws, which AddIntermediatePoint catches and answers with a
                // rollback.
                foreach (DbElementPnt dbElem in listEM)
                {
                    List<DbIntermediatePnt> dbMidList = dc.CoordinateControlList.ListMid;
                    if (dbMidList != null)
                    {
                        // For each element point, the first stake at the same plan position is
                        // dropped from the in-memory list only; its database row stays.
                        DbIntermediatePnt dbMid = dbMidList.Find(pt => RoundCalc.Equals2D(dbElem.CoordValue, pt.CoordValue));
                        if (dbMid != null)
                        {
                            dbMidList.Remove(dbMid);
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 中間点リストの算出
        /// </summary>
        /// <returns>中間杭リスト</returns>
        private static List<DbIntermediatePnt> CalcMid(DataCenter dc, List<DbPVIPnt> pviList, List<DbBrake> brakeList)
        {
            // Start as a station distance; example: StartStationNO 3, IntervalMain 20.0 and
            // StartAddDist 5.0 give 65.0.
            Distance startCumulativeDist = ((double)dc.Horizontal.StartStationNO * dc.Horizontal.IntervalMain) + dc.Horizontal.StartAddDist;
            Distance endCumulativeDist = RoundCalc.RoundRoad(startCumulativeDist + dc.Horizontal.Length);
            // Stakes are spaced by the sub-interval that GetIntervalSub filled in.
            Distance interval = dc.Horizontal.IntervalSub;

            List<DbIntermediatePnt> midList = new List<DbIntermediatePnt>();

            //No intermediate point
            if (interval == 0.0 ||
                interval.HasValue == false)
            {
                return midList;
            }

            //ブレークが存在するなら、起点0セットによる再整合
            if (brakeList != null &&
                brakeList.Count > 0)
            {
                // With brakes, the start is recomputed from the station number that NumberPoint
                // gives for the horizontal's cumulative distance.
                NumberPoint dbNoPnt = new NumberPoint(dc.Horizontal, brakeList);
                dbNoPnt.CalcStationNo(dc.Horizontal.CumulativeDist);

                startCumulativeDist = ((double)dbNoPnt.StationNO * dc.Horizontal.IntervalMain) + dbNoPnt.AddDist;
            }

            //计算步点
            Distance orgIncr = dc.Horizontal.CumulativeDist - startCumulativeDist;
            // iLoop is the index of the first stake strictly past the start. Example: start 65.0,
            // interval 20.0 gives floor 3, and 60.0 <= 65.0 moves it to 4, so the first stake is
            // 80.0; a start of exactly 60.0 also gives 4.
            Distance iLoop = (Distance)Math.Floor((double)(startCumulativeDist / interval));
            if ((double)iLoop >= 0.0)
            {
                Distance temp = RoundCalc.RoundRoad(iLoop * interval);
                if ((double)startCumulativeDist >= (double)temp)
                {
                    iLoop += 1.0;
                }
            }
            else
            {
                // Negative starts always add one; example: start -15.0 gives floor -1, then 0, so
                // the first stake is at 0.0.
                iLoop += 1.0;
            }

            //起点の中間点を作る
            DbIntermediatePnt startMid = CalcIntermidiate(dc, startCumulativeDist, interval, pviList, brakeList);
            midList.Add(startMid);
            Distance calclmt = startCumulativeDist;

            // The loop end is replaced by the brake-aware value from GetEndCumulativeDist.
            endCumulativeDist = GetEndCumulativeDist(dc.Horizontal, brakeList);

            // The test uses the previous calclmt, so one stake past the end can be computed; the
            // IsInsideCenterLine check near the bottom filters it out.
            for (int dNum = (int)(double)iLoop; (double)calclmt <= (double)endCumulativeDist; dNum = dNum + 1)//MP880を使用時、作成中の線形が実線形より長くなる障害の対応
            {
                DbIntermediatePnt mid = null;

                // Example: dNum 4 with interval 20.0 asks for the stake at 80.0.
                calclmt = (double)dNum * interval;

                mid = CalcIntermidiate(dc, calclmt, interval, pviList, brakeList);
                // A null stake means the coordinate could not be computed, which ends generation.
                if (mid == null)
                {
                    break;
                }

                // A mismatch between the requested and resolved distance comes from brakes or the
                // start offset, and triggers gap filling or overlap removal.
                if (RoundCalc.Compare(mid.CumulativeDist, calclmt) != 0)
                {
                    DbBrake dbBrake = NumberPoint.SearchNearestDist(mid.CumulativeDist, dc.BrakeList);

                    //起点近傍の杭を参照
                    Distance startNearPnt = calclmt;
                    // With a brake nearby, filling continues from the last stake already in the
                    // list instead of from calclmt.
                    if (midList.Count > 0 &&
                        dbBrake != null)
                    {
                        startNearPnt = midList[midList.Count - 1].CumulativeDist;
                    }

                    // A positive difference after removing the start offset means the resolved
                    // stake lies past the requested one, leaving a gap; example: calclmt 80.0, mid
                    // 100.0 and orgIncr 0.0 leave 20.0.
                    if ((double)RoundCalc.Subtract(mid.CumulativeDist - orgIncr, calclmt) > 0.0)
                    {

                        if (midList.Count > 0) //既存の中間点の位置から以降を加算
                        {
                            int cnt = dNum;
                            // Filling starts one sub-interval after the reference stake and stops
                            // before mid or at the end of the centre line.
                            startNearPnt = startNearPnt + interval;

                            while ((double)startNearPnt < (double)mid.CumulativeDist && dc.Horizontal.IsInsideCenterLine(startNearPnt))
                            {
                                List<DbBrake> brkLst = new List<DbBrake>();
                                Distance brakeAddDist = startNearPnt;
                                // Every brake at or before the fill point joins brkLst, and
                                // brakeAddDist follows the last one in list order; example: brake
                                // at 150.0 with AfterStationNO 10, AfterAddDist 0.0, interval 20.0
                                // and fill point 160.0 gives 160.0 + (200.0 - 150.0) = 210.0.
                                if (dc.BrakeList != null)
                                {
                                    foreach (DbBrake dbBrk in dc.BrakeList)
                                    {
                                        if ((double)RoundCalc.Round(dbBrk.CumulativeDist) <= (double)RoundCalc.Round(startNearPnt))
                                        {
                                            brkLst.Add(dbBrk);

                                            //ブレーク後の測点との差を加算
                                            brakeAddDist = startNearPnt + ((double)dbBrk.AfterStationNO * interval + dbBrk.AfterAddDist - dbBrk.CumulativeDist);
                                        }
                                    }
                                }

                                //起点オフセット分を戻す
                                brakeAddDist = brakeAddDist - orgIncr;

                                //km post 작성
                                DbIntermediatePnt tmpMid = CalcIntermidiate(dc, brakeAddDist, dc.Horizontal.IntervalMain, pviList, brkLst);
                                // A fill stake is kept only when its resolved distance lies inside
                                // the centre line.
                                if (dc.Horizontal.IsInsideCenterLine(tmpMid.CumulativeDist))
                                {
                                    midList.Add(tmpMid);
                                }
                                startNearPnt = startNearPnt + interval;
                                cnt++;
                            }
                        }
                        else //New Advanced Mid Points
                        {
                            // With no earlier stakes, a stake is made at calclmt without brakes;
                            // whether it is kept depends on mid lying inside the centre line.
                            DbIntermediatePnt mid100m = CalcIntermidiate(dc, calclmt, dc.Horizontal.IntervalMain, pviList, null);
                            if (dc.Horizontal.IsInsideCenterLine(mid.CumulativeDist))
                            {
                                midList.Add(mid100m);
                            }
                        }
                    }
                    else if (midList.Count > 0)
                    {
                        // When the resolved stake is at or before the requested one, every stored
                        // stake at or past mid is removed so it is not listed twice.
                        for (int i = midList.Count - 1; i >= 0; i--)
                        {
                            if ((double)RoundCalc.Subtract(mid.CumulativeDist, midList[i].CumulativeDist) <= 0.0)
                            {
                                midList.RemoveAt(i);
                            }
                        }

                        int cnt = dNum;
                        List<DbBrake> brkLst = new List<DbBrake>();
                        Distance brakeAddDist = startNearPnt;
                        if (dc.BrakeList != null)
                        {
                            foreach (DbBrake dbBrk in dc.BrakeList)
                            {
                                if ((double)RoundCalc.Round(dbBrk.CumulativeDist) <= (double)RoundCalc.Round(startNearPnt))
                                {
                                    brkLst.Add(dbBrk);

                                    //ブレーク後の測点との差を加算
                                    brakeAddDist = startNearPnt + ((double)dbBrk.AfterStationNO * interval + dbBrk.AfterAddDist - dbBrk.CumulativeDist);
                                }
                            }
                        }

                        //起点オフセット分を戻す
                        brakeAddDist = brakeAddDist - orgIncr;

                        //km post 작성
                        DbIntermediatePnt tmpMid = CalcIntermidiate(dc, brakeAddDist, dc.Horizontal.IntervalMain, pviList, brkLst);
                        // If the brake-adjusted stake lies at least one sub-interval past calclmt,
                        // mid is not added for this step.
                        if ((double)RoundCalc.Subtract(tmpMid.CumulativeDist, calclmt) >= (double)interval)
                        {
                            //Non-overlapping km posts can be left as is
                            continue;
                        }
                    }
                }

                // Stakes without a distance or outside the centre line are dropped; this also runs
                // after gap filling, so mid itself is added after its fill stakes.
                if (mid.CumulativeDist.HasValue && dc.Horizontal.IsInsideCenterLine(mid.CumulativeDist))
                {
                    midList.Add(mid);
                }
            }

            // The start stake is removed so only stakes after the start are returned.
            midList.Remove(startMid);

            return midList;
        }

        /// <summary>
        /// End as the larger of the horizontal's true end and its station-based equivalent;
        /// example: end 350.0 resolving to station 17 plus 12.0 at IntervalMain 20.0 gives 352.0,
        /// which is returned. DataEmpty comes back when the horizontal is null or no station can be
        /// found.
        /// </summary>
        private static Distance GetEndCumulativeDist(DbHorizontal horizontal, List<DbBrake> brakeList)
        {
            if (horizontal != null)
            {
                Distance endCumulative = horizontal.CumulativeDist + horizontal.Length;

                NumberPoint numPoint = new NumberPoint(horizontal, brakeList);
                if (numPoint.CalcStationNo(endCumulative))
                {
                    Distance  endStcAdd = (double)numPoint.StationNO * horizontal.IntervalMain + numPoint.AddDist;
                    return Math.Max((double)endCumulative, (double)endStcAdd);
                }
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// 中間点の算出
        /// </summary>
        private static DbIntermediatePnt CalcIntermidiate(DataCenter dc, Distance cumulative, Distance pitch, List<DbPVIPnt> pviList, List<DbBrake> brakeList)
        {
            // NumberPoint, built with the given brakes, resolves the requested distance into its
            // own CumulativeDist, StationNO, AddDist and Pitch; null comes back when that or the
            // coordinate calculation fails.
            if (dc != null && cumulative.HasValue && pitch.HasValue)
            {
                NumberPoint numPnt = new NumberPoint(dc.Horizontal, brakeList);
                if (numPnt.CalcCumulativeDistForSP(cumulative, dc.Horizontal.IntervalMain))
                {
                    RoadPositionInfo rdPos = CalcInterMediateCoordinate(dc, numPnt.CumulativeDist, pviList, brakeList);
                    if (rdPos != null)
                    {
                        // The name is built from the resolved station number, added distance and
                        // pitch with the DataCenter's prefix and display style, so it follows
                        // brake renumbering.
                        string pntName = RoadPointName.ToString(numPnt.StationNO, numPnt.AddDist, numPnt.Pitch, dc.PointPrefixInfo.PrefixNO, dc.PointDspStyle);
                        // The ATR_USE_CENTERLINE attribute marks the stake as generated from the
                        // centre line, which UpdateDeleteIntermediatePnt uses to decide what may
                        // be deleted.
                        DbIntermediatePnt dbMid = new DbIntermediatePnt()
                        {
                            PointCtrl =
                            {
                                PointName = pntName
                            },
                            CoordValue = new Coordinate((double)rdPos.CenterCoord.N, (double)rdPos.CenterCoord.E, (double)rdPos.CenterCoord.Z),
                            CumulativeDist = rdPos.CumulativeDist,
                            TangentAngle = rdPos.TangentLineAngle,
                            HorizontalID = dc.Horizontal.HorizontalID,
                            Attributes = DbIntermediatePnt.ATR_USE_CENTERLINE
                        };
                        return dbMid;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 中間点の座標を算出
        /// </summary>
        private static RoadPositionInfo CalcInterMediateCoordinate(DataCenter dc, Distance CumulativeDist, List<DbPVIPnt> pviList, List<DbBrake> brakeList)
        {
            RoadPositionInfo rdPos = null;
            if (dc != null && CumulativeDist.HasValue)
            {
                // 縦断線形の作成
                List<DbPVIPnt> pviLst = (pviList != null && pviList.Count > 1) ? pviList : null;

                //Object in center line
                // コレクション用
                List<DbElementPnt> dbElmPnt = dc.CoordinateControlList.ListEM;
                // 道路中心線の用意
                List<DbGmElement> dbGmElements = dc.CoordinateControlList.ListGM;

                // Calculator exceptions are swallowed and give null, which makes CalcIntermidiate
                // return null and ends CalcMid's loop.
                try
                {
                    rdPos = RoadCalculator.CalcCoordinate(
                        CumulativeDist, 0.0, dbElmPnt, dbGmElements,
                        pviLst, dc.AlignmentValid, false);
                }
                catch
                {
                }
            }
            return rdPos;
        }

        /// <summary>
        /// 中間点の更新
        /// </summary>
        private static void UpdateIntermediatePnt(DataCenter dc, List<DbIntermediatePnt> midList)
        {
            if (dc != null)
            {
                // Stored stakes are loaded first, reconciled against the new list, then loaded
                // again so ListMid matches the database rows just written.
                dc.CoordinateControlList.GetListMidFromDB(dc.DBConnection, dc.Horizontal);
                List<DbIntermediatePnt> listMid = dc.CoordinateControlList.ListMid;
                if (listMid != null)
                {
                    //更新する中間点の削除を行う
                    UpdateDeleteIntermediatePnt(dc, midList, ref listMid);
                    //中間点の追加を行う
                    AddIntermediatePnt(dc, midList, ref listMid);
                }
                dc.CoordinateControlList.GetListMidFromDB(dc.DBConnection, dc.Horizontal);

                // Stakes are sorted by cumulative distance after the reload.
                dc.CoordinateControlList.ListMid.Sort(DbIntermediatePnt.CompareByCumulativeDist);
            }
        }

        /// <summary>
        /// 更新する中間点の削除を行う
        /// </summary>
        private static bool UpdateDeleteIntermediatePnt(DataCenter dc, List<DbIntermediatePnt> midList, ref List<DbIntermediatePnt> listMid)
        {
            if (dc != null && midList != null && listMid != null)
            {
                // Walking backwards lets RemoveAt run during the loop; stakes appended at the end
                // are past index i and are not revisited.
                for (int i = listMid.Count - 1; i >= 0; i--)
                {
                    DbIntermediatePnt dbMid = listMid[i];

                    // A stored stake matches a new one when their cumulative distances agree after
                    // RoundCalc's subtraction.
                    DbIntermediatePnt mid = midList.Find(
                        pt => RoundCalc.Subtract(dbMid.CumulativeDist, pt.CumulativeDist) == 0.0);

                    if (mid != null)
                    {
                        // A matched stake is written only when some compared field differs.
                        if (CheckUpdateIntermediatePnt(dbMid, mid))
                        {
                            //Update intermediate point
                            UpdateToDB_IntermediatePnt(dc.DBConnection, dbMid, mid);
                        }
                    }
                    else if (dc.Horizontal.IsOnCenterLine(dbMid.CumulativeDist) == false)
                    {
                        // An unmatched stake that is not on the centre line is deleted.
                        DbIntermediatePnt.DeleteFromDB(dc.DBConnection, dbMid.CoordID, true);
                        listMid.RemoveAt(i);
                    }
                    else if ((dbMid.Attributes & DbIntermediatePnt.ATR_USE_CENTERLINE) != 0)
                    {
                        // An unmatched generated stake is deleted because the new list no longer
                        // has it.
                        DbIntermediatePnt.DeleteFromDB(dc.DBConnection, dbMid.CoordID, true);
                        listMid.RemoveAt(i);
                    }
                    else if (((dbMid.Attributes & DbIntermediatePnt.ATR_NO_NUMBER) != 0) ||
                             (dbMid.Attributes == 0))
                    {
                        //道路中心線上の座標を計算
                        RoadPosition rdPos = RoadCalc.CalcCoordinate(dc, dbMid.CumulativeDist, 0.0);
                        if (rdPos != null)
                        {
                            // The new record carries ATR_NO_NUMBER, so a stored stake with
                            // attributes 0 always differs and is converted into a manually input
                            // ATR_NO_NUMBER stake at the recomputed position.
                            DbIntermediatePnt midCoord = GetDbIntermediatePnt(rdPos, dc.Horizontal.HorizontalID);
                            if (midCoord != null && CheckUpdateIntermediatePnt(dbMid, midCoord))
                            {
                                //Update intermediate point
                                DbIntermediatePnt.DeleteFromDB(dc.DBConnection, dbMid.CoordID, true);
                                listMid.RemoveAt(i);

                                RoadPositionInfo pos = new RoadPositionInfo(midCoord.CumulativeDist, 0.0, midCoord.CoordValue, midCoord.CoordValue, midCoord.TangentAngle);
                                midCoord = PlusRecordControl.AddToDBIntermidiatePnt(
                                    dc, pos, midCoord.PointCtrl.PointName, DataSource.ManuallyInput, DbIntermediatePnt.ATR_NO_NUMBER);

                                // The re-added stake replaces the deleted one in the in-memory
                                // list; stakes with other attributes are left untouched.
                                listMid.Add(midCoord);
                            }
                        }
                        else
                        {
                            // A manual stake whose centre-line position cannot be computed is
                            // deleted.
                            DbIntermediatePnt.DeleteFromDB(dc.DBConnection, dbMid.CoordID, true);
                            listMid.RemoveAt(i);
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 中間点の更新チェック
        /// </summary>
        private static bool CheckUpdateIntermediatePnt(DbIntermediatePnt oldPnt, DbIntermediatePnt newPnt)
        {
            if (oldPnt == null || newPnt == null)
            {
                return false;
            }

            // Any difference in name, coordinate, tangent angle, distance, horizontal ID or
            // attributes counts as a change; coordinates, angle and distance are compared through
            // RoundCalc.
            bool bRet = false;
            if (oldPnt.PointCtrl.PointName != newPnt.PointCtrl.PointName)
            {
                bRet = true;
            }

            if (RoundCalc.Equals(oldPnt.CoordValue, newPnt.CoordValue) == false)
            {
                bRet = true;
            }

            if (RoundCalc.Compare(oldPnt.TangentAngle, newPnt.TangentAngle) != 0)
            {
                bRet = true;
            }

            if (RoundCalc.Compare(oldPnt.CumulativeDist, newPnt.CumulativeDist) != 0)
            {
                bRet = true;
            }

            if (oldPnt.HorizontalID != newPnt.HorizontalID)
            {
                bRet = true;
            }

            if (oldPnt.Attributes != newPnt.Attributes)
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// 中間点の更新
        /// </summary>
        private static bool UpdateToDB_IntermediatePnt(DBConnection dbConnection, DbIntermediatePnt dbMid, DbIntermediatePnt mid)
        {
            if (dbConnection != null && dbMid != null && mid != null)
            {
                // The stored record keeps its own identity and takes the new stake's values.
                dbMid.PointCtrl.PointName = mid.PointCtrl.PointName;
                dbMid.CoordValue = new Coordinate((double)mid.CoordValue.N, (double)mid.CoordValue.E, (double)mid.CoordValue.Z);
                dbMid.CumulativeDist = mid.CumulativeDist;
                dbMid.TangentAngle = mid.TangentAngle;

                // Attributes are set to ATR_USE_CENTERLINE whatever the new stake carries.
                dbMid.Attributes = DbIntermediatePnt.ATR_USE_CENTERLINE;
                dbMid.UpdateToDB(dbConnection);
                return true;
            }
            return false;
        }

        private static DbIntermediatePnt GetDbIntermediatePnt(RoadPosition pos1, int horizontalID)
        {
            // A null position or horizontal ID 0 gives null.
            if (pos1 != null && horizontalID != 0)
            {
                DbIntermediatePnt pnt = new DbIntermediatePnt()
                {
                    PointCtrl =
                    {
                        PointName = pos1.Name
                    },
                    CoordValue = new Coordinate((double)pos1.CenterCoord.N, (double)pos1.CenterCoord.E, (double)pos1.CenterCoord.Z),
                    CumulativeDist = pos1.CumulativeDist,
                    TangentAngle = pos1.TangentLineAngle,
                    Attributes = DbIntermediatePnt.ATR_NO_NUMBER,
                    HorizontalID = horizontalID
                };
                return pnt;
            }
            return null;
        }

        private static bool AddIntermediatePnt(DataCenter dc, List<DbIntermediatePnt> midList, ref List<DbIntermediatePnt> listMid)
        {
            if (dc != null && midList != null && listMid != null)
            {
                foreach (DbIntermediatePnt pnt in midList)
                {
                    // Only stakes with no stored stake at the same distance are inserted; a second
                    // entry in midList at the same distance finds the first one just appended and
                    // is skipped.
                    if (listMid.Find(pt => (RoundCalc.Subtract(pnt.CumulativeDist, pt.CumulativeDist) == 0.0)) == null)
                    {
                        // Inserted stakes are marked as generated from the centre line before
                        // AddToDB.
                        pnt.Attributes = DbIntermediatePnt.ATR_USE_CENTERLINE;
                        pnt.AddToDB(dc.DBConnection);
                        listMid.Add(pnt);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 横断線形の最新化
        /// </summary>
        public static void UpdateXSection(DataCenter dc)
        {
            // 中心線
            try
            {
                // 横断構築化列に追加する
                List<DbXSection> dbxsecList = XSectionControl.GetDbXSectionList(dc);
                // A null XSectType or any other exception in this method is caught by the outer
                // catch, leaving the cross-sections as they are.
                List<XSection> xsecs = XSectionControl.GetXSectionListByXSectType(dc, dbxsecList, dc.XSectType);	//横断形状とキャリブレーションセクションがダブル検出される
                if (xsecs != null &&
                    xsecs.Count > 0)
                {
                    // Type ID 0 is used when the type has no entries.
                    int xSectTypeID = 0;
                    if (dc.XSectType.DbXSectTypeList.Count > 0)
                    {
                        xSectTypeID = dc.XSectType.DbXSectTypeList[0].XSectTypeID;
                    }

                    // get list of form-data:formdataーのリストを取得する
                    List<DbXSectionFormData> dbChgs = DbXSectionFormData.GetList(
                        dc.DBConnection, XSectionControl.GetXSectionsID(dc), true);
                    // Only form data of the current type counts as a cross-section change.
                    List<DbXSectionFormData> chgs = dbChgs.FindAll(chg => chg.XSectTypeID == xSectTypeID);

                    // 横断形状の変更が無い場合は横断線形を削除する
                    if (chgs.Count == 0)
                    {
                        // With no changes for this type, non-calibration sections are removed:
                        // completely when no form data refers to them, otherwise only their build
                        // forms of this type.
                        foreach (XSection xsec in xsecs)
                        {
                            if ((xsec.Attributes & XSection.ATR_CALIBRATE) == 0)//MIL2&MIL8キャリブレーション区画を削除しない）
                            {
                                if (dbChgs.Find(chg => chg.XSectionID == xsec.DbXSection.XSectionID) == null)
                                {
                                    DbXSection.DeleteRelatedDataFromDB(
                                        dc.DBConnection, xsec.DbXSection.XSectionID, true);
                                }
                                else
                                {
                                    List<DbBuildForm> dbbfs =
                                        DbBuildForm.GetBuildFormListFromDB(
                                        dc.DBConnection, xsec.DbXSection.XSectionID);
                                    foreach (DbBuildForm dbbf in dbbfs)
                                    {
                                        if (dbbf.XSectTypeID == xSectTypeID)
                                        {
                                            DbBuildForm.DeleteRelatedDataFromDB(
                                                dc.DBConnection, dbbf.BuildFormID, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // 中心線要素の用意
                        if (dc.CoordinateControlList.ListGM.Count == 0)
                        {
                            // The GM list is loaded from the database if it is empty.
                            dc.CoordinateControlList.ListGM =
                                DbGmElement.GetGmElementListFromDB(dc.DBConnection, dc.Horizontal.HorizontalID);
                        }

                        // 終点は最後の中心線要素の終端から計算する
                        Distance endCumulativeDist;
                        if (dc.CoordinateControlList.ListGM.Count > 0)
                        {
                            // Example: a last GM element at 1200.0 with Length 300.0 gives an end
                            // of 1500.0.
                            endCumulativeDist =
                                RoundCalc.Round(dc.CoordinateControlList.ListGM[dc.CoordinateControlList.ListGM.Count - 1].CumulativeDist
                                    + dc.CoordinateControlList.ListGM[dc.CoordinateControlList.ListGM.Count - 1].Length);
                        }
                        else
                        {
                            endCumulativeDist = dc.Horizontal.CumulativeDist;
                        }

                        // 変更の無い横断形状を削除する
                        foreach (XSection xsec in xsecs)
                        {
                            // Only sections that are not change points themselves are candidates
                            // for deletion.
                            if (chgs.Find(chg => chg.XSectionID == xsec.DbXSection.XSectionID) == null)
                            {
                                // 横断形状に変更が無い場合
                                DbXSectionFormData chg = null;
                                bool bSw = true;
                                // Change entries are walked in list order, keeping the previous
                                // one; a section strictly between two consecutive entries of the
                                // same template, where the later one is not edited, is kept.
                                // Example: entries at 100.0 and 300.0 with one template keep a
                                // section at 200.0.
                                foreach (DbXSectionFormData dbchg in chgs)
                                {
                                    if (chg != null)
                                    {
                                        if (chg.TemplateID == dbchg.TemplateID)
                                        {
                                            if (RoundCalc.Compare(chg.CumulativeDist, xsec.CumulativDist) < 0 &&
                                                RoundCalc.Compare(dbchg.CumulativeDist, xsec.CumulativDist) > 0 &&
                                                ((dbchg.BuildFormAttributes & DbBuildForm.ATR_EDITED) == 0))
                                            {
                                                bSw = false;
                                                break;
                                            }
                                        }
                                    }

                                    chg = dbchg;
                                }

                                // Sections that are not kept are deleted by the same rules as in
                                // the no-change branch.
                                if (bSw == true)
                                {
                                    if ((xsec.Attributes & XSection.ATR_CALIBRATE) == 0)//MIL2&MIL8キャリブレーション区画を削除しない）
                                    {
                                        if (dbChgs.Find(chg1 => chg1.XSectionID == xsec.DbXSection.XSectionID) == null)
                                        {
                                            DbXSection.DeleteRelatedDataFromDB(
                                                dc.DBConnection, xsec.DbXSection.XSectionID, true);
                                        }
                                        else
                                        {
                                            List<DbBuildForm> dbbfs =
                                                DbBuildForm.GetBuildFormListFromDB(
                                                dc.DBConnection, xsec.DbXSection.XSectionID);
                                            foreach (DbBuildForm dbbf in dbbfs)
                                            {
                                                if (dbbf.XSectTypeID == xSectTypeID)
                                                {
                                                    DbBuildForm.DeleteRelatedDataFromDB(
                                                        dc.DBConnection, dbbf.BuildFormID, true);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // 道路中心線の構築
                        foreach (DbGmElement dbGmEl in dc.CoordinateControlList.ListGM)
                        {
                            // Sections are rebuilt at the start of every GM element and at the end
                            // of the last one.
                            XSectionBuilder.MakeupXSection(dc, chgs, dbGmEl.CumulativeDist, XSectionBuilder.MODE_CENTERL, 0);
                        }
                        XSectionBuilder.MakeupXSection(dc, chgs, endCumulativeDist, XSectionBuilder.MODE_CENTERL, 0);

                        // 横断線形変更点の作成
                        Distance endChgCumulativeDist = (Distance)double.MinValue;
                        Distance startChgCumulativeDist = (Distance)double.MaxValue;
                        // Sections are also built at every change point of this type.
                        foreach (DbXSectionFormData chg in chgs)
                        {
                            XSectionBuilder.MakeupXSection(dc, chgs, chg.CumulativeDist, XSectionBuilder.MODE_CENTERL, 0);
                            endChgCumulativeDist = (Distance)Math.Max((double)endChgCumulativeDist, (double)chg.CumulativeDist);
                            startChgCumulativeDist = (Distance)Math.Min((double)startChgCumulativeDist, (double)chg.CumulativeDist);
                        }

                        // 中間点の作成

                        //IPは除く
                        foreach (DbIntermediatePnt midPnt in dc.CoordinateControlList.ListMid)
                        {
                            // Stakes without ATR_NO_NUMBER are built in intermediate mode, the
                            // others in IP mode.
                            if ((midPnt.Attributes & DbIntermediatePnt.ATR_NO_NUMBER) == 0)
                            {
                                XSectionBuilder.MakeupXSection(dc, chgs, midPnt.CumulativeDist, XSectionBuilder.MODE_INTERMED, 0);
                            }
                            else
                            {
                                XSectionBuilder.MakeupXSection(dc, chgs, midPnt.CumulativeDist, XSectionBuilder.MODE_IP, 0);
                            }
                        }
                    }
                }
            }
            catch
            {
                // finish
            }
        }

        /// <summary>
        /// 中心線のZ座標を計算
        /// </summary>
        public static bool CalcCenterLineElevation(DataCenter dataCenter)
        {
            // Element points are reloaded before the recalculation; ClacElmZ sorts them again
            // after its own reload.
            if (dataCenter != null && dataCenter.CoordinateControlList != null)
            {
                //座標リストのデータをDbから取得
                dataCenter.CoordinateControlList.GetListEMFromDB(dataCenter.DBConnection, dataCenter.Horizontal);
                
                //縦断線形データを取得
                List<DbPVIPnt> pviList = dataCenter.PVIPntList;
                // The cached PVI list is used without a new query; when it is null nothing is
                // recalculated, yet true is still returned.
                if (pviList != null)
                {
                    //標高の再計算
                    ClacElementPntElevation(dataCenter, pviList);
                    //中間点の再生成
                    AddIntermediatePoint(dataCenter);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// ROADCAD用データの作成
        /// </summary>
        public static bool SetupCadRoadData(DataCenter dataCenter)
        {
            // Reruns the CAD steps that end SetSelectRoad, but returns false when the DataCenter
            // or its RoadCadControl is null.
            if (dataCenter != null &&
                dataCenter.RoadCadControl != null)
            {
                dataCenter.RoadCadControl.SetupRoadData(dataCenter);

                //TransparentCADデータ
                dataCenter.DevelopmentCadControl = new DevelopmentCadControl();
                dataCenter.DevelopmentCadControl.SetupData(dataCenter);
                return true;
            }
            return false;
        }
    }
}
