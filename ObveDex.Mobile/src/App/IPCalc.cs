/*
 * Builds the horizontal centre line of a road from its list of intersection points (IPs).
 * CalcCenterLine walks the IPs three at a time (previous, current, next). For each IP the zero
 * pattern of its radius R and clothoid values A1/A2 picks a layout: a straight bend, a circular
 * curve or a clothoid combination. The helpers compute the coordinates, cumulative distance and
 * tangent angle of every key point and record them in the CenterLineTool, which also carries the
 * running IP angle and turn direction between IPs. Overlaps between neighbouring curves show up as
 * negative straight lengths and are put to the user in message boxes. CreateDataAddToDB then turns
 * the recorded points into database element points, geometry elements, IP coordinates and an
 * updated horizontal record. Positions advance by cos on N and sin on E, so angles are radians
 * measured from the N axis toward E.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{



    /// <summary>
    /// Holds only constants and static methods; all working state lives in the CenterLineTool and
    /// DataCenter passed in and in the database rows updated along the way.
    /// </summary>
    internal class IPCalc
    {
        /// <summary>
        /// 重合量最大値
        /// </summary>
        private const double OverlapDistLimitation = -5.0 / 1000;
        /// <summary>
        /// 重合量丸め値
        /// </summary>
        private const double OverlapDistRound = 1.0 / 10000;

        /// <summary>
        /// 中心線要素情報作成
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async static Task<bool> CalcCenterLine(CenterLineTool data)
        {
            // Returns false when data is null, when the start point cannot be set, or as soon as
            // one IP fails, which includes the user declining an overlap; elements already
            // recorded for earlier IPs are not removed here.
            if (data != null)
            {
                // prevHelem always describes the end of the last element built, which is where the
                // next IP's layout starts; SetStartPoint fills it through ref with the start
                // point.
                var prevHelem = new HelemData();
                // Resets the carried direction and IP angle and empties HelemList, so a second run
                // starts from scratch instead of appending to old results.
                Initialize(ref data);

                // Copied to locals because properties cannot be passed by ref; they are written
                // back after SetStartPoint, which may insert a start IP and add the start element.
                var ipList = data.IPList;
                var helemList = data.HelemList;
                var ipAngle = data.IPAngle;

                //始点情報(HelemData)設定
                if (SetStartPoint(data.DataCenter, data.ElemPntList, ref prevHelem, ref ipList, ref helemList, ref ipAngle))
                {
                    data.IPList = ipList;
                    data.HelemList = helemList;
                    data.IPAngle = ipAngle;

                    //IP要素情報を算出＆保存
                    for (var index = 0; index < data.IPList.Count - 1; index++)
                    {
                        //要素No(index)以下、IDを別変数に代入
                        DbPI prevIP, prdIP, nextIP;
                        // The loop runs Count-1 times and reads Count after SetStartPoint may have
                        // inserted the start IP. With [S, IP1, IP2, E] there are three passes with
                        // current IP IP1, IP2 and E; for E, GetDbIP returns the same object as
                        // next IP, which makes GetProdPrm treat it as a plain end point.
                        GetDbIP(data.IPList, index, out prevIP, out prdIP, out nextIP);

                        //偏角・距離法算出
                        var tmpHelemData = await CalcWriteIP(data, prevHelem, prevIP, prdIP, nextIP);
                        // A failed IP ends the whole calculation; later IPs are not processed.
                        if (!tmpHelemData.Result)
                            return false;

                        // A fresh object each pass keeps prevHelem from being the same instance as
                        // the HelemData CalcWriteIP returned, because helpers such as CalcLb_Ii
                        // write the tangent angle of the object they receive as the previous
                        // element.
                        prevHelem = new HelemData();
                        CopyHelemData(tmpHelemData.HelemData, ref prevHelem);
                    }

                    //戻り値セット
                    return true;
                }
            }
            // Reached when data is null or SetStartPoint returns false.
            return false;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="data"></param>
        private static void Initialize(ref CenterLineTool data)
        {
            // A null data is ignored silently.
            if (data != null)
            {
                data.Direction = 0;
                data.IPAngle = 0;
                if (data.HelemList == null)
                    data.HelemList = new List<HelemData>();
                // Clearing after the null check leaves an empty list whether it was just created
                // or held a previous run's elements.
                data.HelemList.Clear();
            }
        }
        

        /// <summary>
        /// 開始点情報(HelemData)を登録
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="elemPntList"></param>
        /// <param name="startHelem"></param>
        /// <param name="ipList"></param>
        /// <param name="helemList"></param>
        /// <returns></returns>
        private static bool SetStartPoint(DataCenter dataCenter, List<DbElementPnt> elemPntList, ref HelemData startHelem, ref List<DbPI> ipList, ref List<HelemData> helemList, ref double ipAngle)
        {
            // Sets up the first element and, when needed, a synthetic first IP. It returns false
            // when the horizontal record or the first element point is missing. It returns true
            // with nothing added when the IP list has no first entry.
            if (dataCenter != null && dataCenter.Horizontal != null)
            {
                var method = dataCenter.Horizontal.Method;

                //始点IP要素取得(DbPI)
                var dbIP = Util.Find(ipList, 0);
                // An empty IP list is not an error; CalcCenterLine's loop then has nothing to
                // process.
                if (dbIP == null)
                    return true;

                //始点座標要素取得(DbElementPnt)
                var dbElementPnt = Util.Find(elemPntList, 0);
                // Position and cumulative distance of the start element come from the first
                // element point and the horizontal record's starting cumulative distance.
                if (dbElementPnt != null)
                {
                    //始点情報の取得
                    startHelem.N = dbElementPnt.CoordValue.N;
                    startHelem.E = dbElementPnt.CoordValue.E;
                    startHelem.CumulativeDist = dataCenter.Horizontal.CumulativeDist;
                    startHelem.Name = dbElementPnt.PointCtrl.PointName;

                    // Coordinate method: the start tangent is the bearing from the start point to
                    // the first IP. It is also stored on the horizontal record and written to the
                    // database. When the first IP is a hairpin, no bearing is computed and the
                    // start element is not added to helemList.
                    if (method == HorizontalMethod.Coord)
                    {
                        if (dbIP != null && dbIP.IPType != IPType.Hairpin)
                        {
                            startHelem.TangentAngle = dbElementPnt.CoordValue.CalcDirectionAngle(dbIP.CoordValue);
                            ipAngle = startHelem.TangentAngle;
                            dataCenter.Horizontal.TangentAngle = startHelem.TangentAngle;
                            // Persisting here means the horizontal record already holds the start
                            // tangent that AddToDBGmElement later reads as its initial angle.
                            dataCenter.Horizontal.UpdateToDB(dataCenter.DBConnection);
                            helemList.Add(startHelem);
                        }
                    }
                    else
                    { 
                        // Angle-based methods take the start tangent that is already stored on the
                        // horizontal record instead of computing it.
                        startHelem.TangentAngle = dataCenter.Horizontal.TangentAngle;
                        ipAngle = dataCenter.Horizontal.TangentAngle;
                        helemList.Add(startHelem);
                    }

                    //始点時点をIPListに登録
                    if (dbIP.PointCtrl.PointName != dbElementPnt.PointCtrl.PointName)
                    {
                        // When the first IP is a different point from the start point, a synthetic
                        // IP with zero A1, A2 and R is placed at position 0. The loop can then use
                        // the start point as the previous IP of the first real one. When the names
                        // match, the first IP already plays that role.
                        var addIP = new DbPI();
                        addIP.A1 = addIP.A2 = addIP.R = 0;
                        addIP.PointCtrl.PointName = dbElementPnt.PointCtrl.PointName;
                        addIP.CoordValue = dbElementPnt.CoordValue;
                        if (method == HorizontalMethod.IPAngDist)
                        {
                            // For IPAngDist the synthetic IP carries the start tangent as IA and
                            // the horizontal record's LengthToIP as Distance, so CalcBend and
                            // CalcLb read it like any other IP; with zero R and A values,
                            // CalcClothoidTsd gives it zero tangent lengths.
                            addIP.IA = startHelem.TangentAngle;
                            addIP.Distance = dataCenter.Horizontal.LengthToIP;
                            addIP.IPType = IPType.Normal;
                        }
                        else
                        { 
                            // Other methods tag it with PPPP.IPTypeUndefined; CalcWriteIP compares
                            // prevIP against this type in its hairpin checks.
                            addIP.IPType = PPPP.IPTypeUndefined;
                        }
                        // Inserting at the front shifts every other IP up by one, which is why the
                        // loop reads Count only after this call.
                        ipList.Insert(0, addIP);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 指定された要素に該当するデータを返します
        /// </summary>
        /// <param name="ipList"></param>
        /// <param name="index"></param>
        /// <param name="prevIP"></param>
        /// <param name="prdIP"></param>
        /// <param name="nextIP"></param>
        private static void GetDbIP(List<DbPI> ipList, int index, out DbPI prevIP, out DbPI prdIP, out DbPI nextIP)
        {
            // Gives the IPs at positions index, index+1 and index+2; all three stay null when
            // ipList is null.
            prevIP = prdIP = nextIP = null;
            if (ipList != null)
            {
                prevIP = Util.Find(ipList, index);

                prdIP = Util.Find(ipList, index + 1);
                // Past the end of the list nextIP is the current IP itself; GetProdPrm and
                // CalcBendIPCD use this sameness to recognise the last IP.
                nextIP = (index + 2) < ipList.Count ? Util.Find(ipList, index + 2) : prdIP;
            }
        }


        /// <summary>
        /// 指定したIP要素と前IP要素情報から算出して、DBに出力(偏角距離法*偏角法と曲線半径)
        /// </summary>
        /// <param name="data"></param>
        /// <param name="prevIP">前IP要素</param>
        /// <param name="ip">着目IP要素</param>
        /// <param name="nextIP">次IP要素</param>
        /// <returns>Treu:登録完了,False:登録エラー</returns>
        private async static Task<AsyncData5> CalcWriteIP(CenterLineTool data, HelemData prevHelem, DbPI prevIP, DbPI prdIP, DbPI nextIP)
        {
            //偏角法でのみ変更が生じます。
            double ipAngle = data.IPAngle;
            // Lays out one IP. GetProdPrm supplies R, A1, A2 and the name suffix and may change
            // the carried angle and direction. The zero pattern of R, A1 and A2 then picks a
            // layout. The matching helper computes its key points, which are named and recorded,
            // and the layout's last point is returned as the start for the next IP. ret.Result
            // stays false on every early return.
            int direction = data.Direction;

            double R, A1, A2;
            string nameTail;
            //算出に必要なパラメータ
            GetProdPrm(data.DataCenter, ref ipAngle, ref direction, ref prdIP, nextIP, out R, out A1, out A2, out nameTail);

            // Written back right away because the layout helpers read data.IPAngle and
            // data.Direction, not these locals.
            data.IPAngle = ipAngle;
            data.Direction = direction;

            var ret = new AsyncData5();
            var lastHelem = new HelemData();
            // lastHelem begins as a copy of the previous end point; in the curve and clothoid
            // branches this copy is what gets recorded when a hairpin follows a start IP.
            CopyHelemData(prevHelem, ref lastHelem);

            //IP交角算出
            if (R == 0 && A1 == 0 && A2 == 0)
            {
                // All of R, A1 and A2 are zero, which also holds for the last IP: no curve is laid
                // out and the IP becomes a point where the straight changes direction.
                if (data.Method == HorizontalMethod.Coord)
                {
                    //座標法
                    var tmpCD = await CalcBendIPCD(data, prevHelem, prevIP, prdIP, nextIP);
                    if (!tmpCD.Result)
                    {
                        return ret;
                    }
                    lastHelem = tmpCD.HelemData;
                }
                else
                {
                    //角度法
                    var tmpBend = await CalcBend(data.DataCenter, data.IPList, prevHelem, prevIP, prdIP);
                    if (!tmpBend.Result)
                    {
                        return ret;
                    }
                    lastHelem = tmpBend.HelemData;
                }
                // The result is typed as a straight IP point regardless of which helper built it,
                // so the next element starting here is a straight.
                lastHelem.LineType = LineType.Straight;
                lastHelem.PTType = PTType.IP;
                lastHelem.Name = prdIP.PointCtrl.PointName;
                // The IP point is recorded under prdIP's PI_ID only when its name differs from the
                // previous element's, so the same point name is not recorded twice in a row.
                if (prevHelem.Name != prdIP.PointCtrl.PointName)
                {
                    lastHelem.PI_ID = prdIP.PI_ID;
                    data.AddHelemData(lastHelem);
                }
                ret.HelemData = lastHelem;
            }
            //交角算出の際のクロソイド算出　KA1-EC
            else if (R == 0)
            {
                // R is zero but A1 or A2 is not: a convex clothoid, where the two clothoids meet
                // directly at KE with no arc between them. Because R == 0 is tested before the
                // A1/A2 patterns, this branch takes every zero-R case that is not all zero, and
                // the last three branches are only reached with a nonzero R.
                var lastHelemKA1 = new HelemData();
                var lastHelemKE1 = new HelemData();
                var lastHelemKA2 = new HelemData();
                if (!await CalcConvexClothoidIP(data, lastHelem, prevIP, prdIP, nextIP, lastHelemKA1, lastHelemKE1, lastHelemKA2))
                {
                    return ret;
                }

                //ヘアピンカーブかつCCW
                if (data.Method == HorizontalMethod.Coord &&
                    prdIP.IPType == IPType.Hairpin &&
                    prevIP.IPType == PPPP.IPTypeUndefined)
                {
                    // In the coordinate method, when the previous IP carries the IPTypeUndefined
                    // marker (such as the start IP from SetStartPoint), the copy of the previous
                    // end point is recorded under the hairpin's PI_ID before the hairpin's own
                    // points.
                    lastHelem.PI_ID = prdIP.PI_ID;
                    data.AddHelemData(lastHelem);
                }
                //ヘアピンの場合は方向を前後逆にする
                if (data.Method == HorizontalMethod.Coord && prdIP.IPType == IPType.Hairpin)
                {
                    // For a hairpin the radius sign comes from the IP's stored Direction (CCW
                    // gives -1). This replaces the value 1 that CalcLb_Ii leaves for hairpins.
                    data.Direction = prdIP.Direction == DirectionType.CCW ? -1 : 1;
                }

                // KA1 carries A1 and KE carries A2, each as entered.
                lastHelemKA1.A = A1;
                lastHelemKE1.A = A2;
                lastHelemKE1.LineType = LineType.ClothoidR;
                // No radius is given, so the one where the clothoids meet is derived from A1, A2
                // and the IP angle, and the sign comes from Direction. For example, A1 = A2 = 60
                // and IPAngle 0.5 give sqrt(7200 / 1.0) ≈ 84.85.
                lastHelemKA1.ER = lastHelemKE1.SR = (Distance)(Math.Sqrt(Math.Abs((A1 * A1 + A2 * A2) / (2 * data.IPAngle))) * data.Direction);
                // Names are prefix + suffix + counter. With suffix "3" the points become
                // PrefixKA+"3-1", PrefixKE+"3" and PrefixKA+"3-2", recorded in the order they lie
                // along the line.
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixKA, nameTail, "-1", prdIP, lastHelemKA1);
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixKE, nameTail, "", prdIP, lastHelemKE1);
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixKA, nameTail, "-2", prdIP, lastHelemKA2);

                // The next IP's layout starts from KA2.
                CopyHelemData(lastHelemKA2, ref lastHelem);
                ret.HelemData = lastHelem;
            }
            //曲線半径が指定されてる場合は、BC-SP-EC
            else if (A1 == 0 && A2 == 0)
            {
                // R given with no clothoids: a simple curve from BC through the middle point SP to
                // EC.
                var lastHelemBC = new HelemData();
                var lastHelemSP = new HelemData();
                var lastHelemEC = new HelemData();
                // Coordinate method: CalcCurveIPCD derives the IP angle and straight length from
                // the IP coordinates.
                if (data.Method == HorizontalMethod.Coord)
                {
                    if (!await CalcCurveIPCD(data, lastHelem, prevIP, prdIP, nextIP, lastHelemBC, lastHelemSP, lastHelemEC))
                    {
                        return ret;
                    }

                    //ヘアピンカーブかつCCW
                    if (prdIP.IPType == IPType.Hairpin &&
                        prevIP.IPType == PPPP.IPTypeUndefined)
                    {
                        lastHelem.PI_ID = prdIP.PI_ID;
                        data.AddHelemData(lastHelem);
                    } 
                }
                else
                {
                    // Angle method: Normal IPs use CalcCurve; every other type goes to
                    // CalcHairpinCurve.
                    if (prdIP.IPType == IPType.Normal)
                    {
                        if (!await CalcCurve(data.DataCenter, data.IPList, prevHelem, prevIP, prdIP, lastHelemBC, lastHelemSP, lastHelemEC))
                        {
                            return ret;
                        }
                    }
                    else
                    {
                        //ヘアピン仕様は上記とは異なる処理
                        if (!await CalcHairpinCurve(data.DataCenter, data.IPList, prevHelem, prevIP, prdIP, lastHelemBC, lastHelemSP, lastHelemEC))
                        {
                            return ret;
                        }
                    }
                }

                //ヘアピンの場合は方向を前後逆にする
                if (data.Method == HorizontalMethod.Coord && prdIP.IPType == IPType.Hairpin)
                {
                    data.Direction = prdIP.Direction == DirectionType.CCW ? -1 : 1;
                }

                // Signed radius, negative for counter-clockwise, which AddToDBGmElement reads back
                // as the curve direction; EC gets none because the line after EC is straight.
                lastHelemBC.SR = R * data.Direction;
                lastHelemSP.SR = R * data.Direction;

                // SP is recorded between BC and EC here and is later moved out of the element list
                // by RemoveSPItem, so it becomes a separate point and not an element boundary.
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixBC, nameTail, "", prdIP, lastHelemBC);
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixSP, nameTail, "", prdIP, lastHelemSP);
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixEC, nameTail, "", prdIP, lastHelemEC);

                // The next IP's layout starts from EC.
                CopyHelemData(lastHelemEC, ref lastHelem);
                ret.HelemData = lastHelem;
            }
            //交角＆クロソイド半径指定 
            else if (A1 != 0 && A2 != 0)
            {
                // A1 and A2 both nonzero with R given: clothoid, arc, clothoid. The helper takes
                // its outputs as (KA1, KE1, KA2, KE2), so lastHelemBC receives KA1, lastHelemEC1
                // KE1 and lastHelemEC2 KE2.
                var lastHelemBC = new HelemData();
                var lastHelemEC1 = new HelemData();
                var lastHelemKA2 = new HelemData();
                var lastHelemEC2 = new HelemData();

                if (!await CalcStdClothoidIP(data, lastHelem, prevIP, prdIP, nextIP, lastHelemBC, lastHelemEC1, lastHelemKA2, lastHelemEC2))
                {
                    return ret;
                }

                if (data.Method == HorizontalMethod.Coord &&
                    prdIP.IPType == IPType.Hairpin &&
                    prevIP.IPType == PPPP.IPTypeUndefined)
                {
                    lastHelem.PI_ID = prdIP.PI_ID;
                    data.AddHelemData(lastHelem);
                } 
                //ヘアピンの場合は方向を前後逆にする
                if (data.Method == HorizontalMethod.Coord && prdIP.IPType == IPType.Hairpin)
                {
                    data.Direction = prdIP.Direction == DirectionType.CCW ? -1 : 1;
                }


                // KA1 ends at the radius, and KE1 and KE2 start at it; KA2 gets no radius because
                // the line is straight after it.
                lastHelemBC.A = A1;
                lastHelemBC.ER = R * data.Direction;
                lastHelemEC1.SR = R * data.Direction;
                lastHelemEC2.A = A2;
                lastHelemEC2.SR = R * data.Direction;
                // Recorded in traversal order KA-1, KE-1, KE-2, KA-2, so KE-2 is recorded before
                // KA-2 even though its variable is declared after it.
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixKA, nameTail, "-1", prdIP, lastHelemBC);
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixKE, nameTail, "-1", prdIP, lastHelemEC1);
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixKE, nameTail, "-2", prdIP, lastHelemEC2);
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixKA, nameTail, "-2", prdIP, lastHelemKA2);

                CopyHelemData(lastHelemKA2, ref lastHelem);
                ret.HelemData = lastHelem;
            }
            //曲線半径＆クロソイド長さ指定
            else if (A1 == 0 && A2 != 0)
            {
                // Only A2 given: the arc starts at BC and runs into the exit clothoid from KE-2 to
                // KA-2; the helper's outputs are (BC, KA2, KE2).
                var lastHelemBC = new HelemData();
                var lastHelemKA2 = new HelemData();
                var lastHelemKE2 = new HelemData();

                if (!await CalcCurveClothoidIP(data, lastHelem, prevIP, prdIP, nextIP, lastHelemBC, lastHelemKA2, lastHelemKE2))
                {
                    return ret;
                }

                if (data.Method == HorizontalMethod.Coord &&
                    prdIP.IPType == IPType.Hairpin &&
                    prevIP.IPType == PPPP.IPTypeUndefined)
                {
                    //ヘアピンカーブかつCCW
                    lastHelem.PI_ID = prdIP.PI_ID;
                    data.AddHelemData(lastHelem);
                } 
                //ヘアピンの場合は方向を前後逆にする
                if (data.Method == HorizontalMethod.Coord && prdIP.IPType == IPType.Hairpin)
                {
                    data.Direction = prdIP.Direction == DirectionType.CCW ? -1 : 1;
                }

                // BC and KE-2 carry the signed radius, and KE-2 also carries A2.
                lastHelemBC.SR = R * data.Direction;
                lastHelemKE2.A = A2;
                lastHelemKE2.SR = R * data.Direction;
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixBC, nameTail, "", prdIP, lastHelemBC);
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixKE, nameTail, "-2", prdIP, lastHelemKE2);
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixKA, nameTail, "-2", prdIP, lastHelemKA2);
                CopyHelemData(lastHelemKA2, ref lastHelem);
                ret.HelemData = lastHelem;
            }
            //クロソイド＆曲線半径指定
            else if (A1 != 0 && A2 == 0)
            {
                // Only A1 given: the entry clothoid KA-1 to KE-1 runs into an arc ending at EC.
                var lastHelemKA1 = new HelemData();
                var lastHelemKE1 = new HelemData();
                var lastHelemEC = new HelemData();

                if (!await CalcClothoidCurveIP(data, lastHelem, prevIP, prdIP, nextIP, lastHelemKA1, lastHelemKE1, lastHelemEC))
                {
                    return ret;
                }

                //ヘアピンカーブかつCCW
                if (data.Method == HorizontalMethod.Coord &&
                    prdIP.IPType == IPType.Hairpin &&
                    prevIP.IPType == PPPP.IPTypeUndefined)
                {
                    lastHelem.PI_ID = prdIP.PI_ID;
                    data.AddHelemData(lastHelem);
                } 
                //ヘアピンの場合は方向を前後逆にする
                if (data.Method == HorizontalMethod.Coord && prdIP.IPType == IPType.Hairpin)
                {
                    data.Direction = prdIP.Direction == DirectionType.CCW ? -1 : 1;
                }

                // KA-1 carries A1 and ends at the signed radius, and KE-1 starts at it.
                lastHelemKA1.A = A1;
                lastHelemKA1.ER = R * data.Direction;
                lastHelemKE1.SR = R * data.Direction;
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixKA, nameTail, "-1", prdIP, lastHelemKA1);
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixKE, nameTail, "-1", prdIP, lastHelemKE1);
                SetPtNameAndRecord(ref data, data.DataCenter.PointPrefixInfo.PrefixEC, nameTail, "", prdIP, lastHelemEC);

                CopyHelemData(lastHelemEC, ref lastHelem);
                ret.HelemData = lastHelem;
            }
            // Reached only when the chosen branch's helper succeeded.
            ret.Result = true;

            return ret;
        }


        /// <summary>
        /// 指定したIP要素の後続IP要素や列情報と、要素数と配列を取得
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="ipAngle"></param>
        /// <param name="direction"></param>
        /// <param name="prdIP"></param>
        /// <param name="nextIP"></param>
        /// <param name="R"></param>
        /// <param name="A1"></param>
        /// <param name="A2"></param>
        /// <param name="nameTail"></param>
        private static void GetProdPrm(DataCenter dataCenter, ref double ipAngle, ref int direction, ref DbPI prdIP, DbPI nextIP, out double R, out double A1, out double A2, out string nameTail)
        {
            // Every output is zero or empty when dataCenter is null. prdIP is passed by ref, but
            // only its properties are changed.
            R = A1 = A2 = 0;
            nameTail = string.Empty;
            if (dataCenter != null)
            {
                var method = dataCenter.Horizontal.Method;
                string ipPrefix = string.Empty;
                if (dataCenter != null && dataCenter.PointPrefixInfo != null)
                {
                    // With no prefix info the prefix stays empty, and the whole point name becomes
                    // the suffix.
                    ipPrefix = dataCenter.PointPrefixInfo.PrefixIP;
                }
                
                // The suffix is the point name without the IP prefix. With prefix "IP", "IP12"
                // gives "12". "X3" does not start with the prefix and is kept whole. "X", being
                // shorter than the prefix, makes Substring throw, and the catch keeps "X" whole.
                try
                {
                    if (prdIP.PointCtrl.PointName.Substring(0, ipPrefix.Length) != ipPrefix)
                    {
                        nameTail = prdIP.PointCtrl.PointName;
                    }
                    else
                    {
                        nameTail = prdIP.PointCtrl.PointName.Substring(ipPrefix.Length);
                    }
                }
                catch
                {
                    nameTail = prdIP.PointCtrl.PointName;
                }

                // IPAngDist: the sign of IA gives the turn direction (negative is
                // counter-clockwise), IA becomes the IP angle, and the direction is stored on the
                // IP.
                if (method == HorizontalMethod.IPAngDist)
                {
                    var tmpip = prdIP.IA;
                    direction = tmpip < 0 ? -1 : 1;
                    ipAngle = tmpip;
                    prdIP.Direction = direction < 0 ? DirectionType.CCW : DirectionType.CW;
                }
                else if (prdIP.IPType == IPType.Hairpin)
                {
                    // Hairpin IPs in other methods keep their stored Direction and pass it on as
                    // the sign.
                    direction = prdIP.Direction == DirectionType.CCW ? -1 : 1;
                }
                else
                {
                    // Otherwise the IP's Direction is set from the direction carried over from the
                    // previous IP; for the coordinate method CalcLb_Ii computes the current IP's
                    // own direction later.
                    prdIP.Direction = direction < 0 ? DirectionType.CCW : DirectionType.CW;
                }
                R = prdIP.R;
                A1 = (double)prdIP.A1;
                A2 = (double)prdIP.A2;
                // Last IP (nextIP is prdIP): R, A1 and A2 are zeroed so CalcWriteIP takes the
                // straight-bend branch and the line ends at the IP.
                if (nextIP != null && nextIP == prdIP)
                {
                    A1 = 0;
                    R = 0;
                    A2 = 0;
                }
            }
        }


        /// <summary>
        /// HelemDataのコピー
        /// </summary>
        /// <param name="helemInput"></param>
        /// <param name="helemOutput"></param>
        private static void CopyHelemData(HelemData helemInput, ref HelemData helemOutput)
        {
            // Copies only the listed fields into an existing object and does nothing when either
            // side is null, so callers must allocate helemOutput first.
            if (helemOutput != null && helemInput != null)
            {
                helemOutput.LineType = helemInput.LineType;
                helemOutput.PTType = helemInput.PTType;
                helemOutput.Name = helemInput.Name;
                helemOutput.N = helemInput.N;
                helemOutput.E = helemInput.E;
                helemOutput.SR = helemInput.SR;
                helemOutput.A = helemInput.A;
                helemOutput.TangentAngle = helemInput.TangentAngle;
                helemOutput.ER = helemInput.ER;
                helemOutput.CumulativeDist = helemInput.CumulativeDist;
                helemOutput.PI_ID = helemInput.PI_ID;
            }
        }


        private static void SetPtNameAndRecord(ref CenterLineTool data, string prefix, string nameTail, string catNum, DbPI ip, HelemData helmData)
        {
            // Name is prefix + suffix + counter, and the element is tagged with the IP's PI_ID
            // before being recorded; CalcWriteIP calls this in traversal order, which sets the
            // element order.
            string ptName = prefix + nameTail + catNum;
            helmData.Name = ptName;
            helmData.PI_ID = ip.PI_ID;
            data.AddHelemData(helmData);
        }

        /// <summary>
        /// クロソイド始終点距離算出
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="ipList"></param>
        /// <param name="ip"></param>
        /// <param name="IA"></param>
        /// <param name="clothoidParam1"></param>
        /// <param name="clothoidParam2"></param>
        /// <returns></returns>
        private async static Task<AsyncData4> CalcClothoidTsd(DataCenter dataCenter, List<DbPI> ipList, DbPI ip, double IA, ClothoidParameter clothoidParam1, ClothoidParameter clothoidParam2)
        {
            // Gives the tangent lengths of an IP: Tsd1 on the incoming side and Tsd2 on the
            // outgoing side. Both parameter objects are cleared first and refilled only on the
            // clothoid path, so after a straight or simple-curve IP they hold cleared values.
            // Result is false for a clothoid with zero angle or a declined or oversized overlap.
            clothoidParam1.Clear();
            clothoidParam2.Clear();

            //IPin, IPout
            double A1 = (double)ip.A1;
            // R is made negative for counter-clockwise IPs, so the zero tests below see the signed
            // value.
            double R = (double)ip.R * ((ip.Direction == DirectionType.CCW) ? -1 : 1);
            double A2 = (double)ip.A2;
            double Ii = IA;
            int sign;

            var retData = new AsyncData4();
            // No curve at this IP: success with both tangent lengths zero.
            if (A1 == 0 && ip.A2 == 0 && R == 0)
            {
                retData.Result = true;
                return retData;
            }

            //単曲線
            if (A1 == 0 && A2 == 0)
            {
                // Simple curve: both lengths are |R·tan(Ii/2)|. For example, R 100 and Ii π/2 give
                // 100 each.
                retData.Tsd1 = retData.Tsd2 = Math.Abs(R * Math.Tan(0.5 * Ii));
                retData.Result = true;
                return retData;
            }

            // A clothoid with zero IP angle cannot be laid out; the method returns with Result
            // still false.
            if (Ii == 0)
            {
                return retData;
            }

            //R パラメータ計算
            if (R == 0)
            {
                // Radius derived from the clothoids as in CalcWriteIP's convex branch: sqrt(|(A1²
                // + A2²) / (2·Ii)|).
                R = Math.Sqrt(Math.Abs((A1 * A1 + A2 * A2) / (2 * Ii)));
            }

            //A1, A2, Rから正負の符号作成
            sign = R < 0 ? -1 : 1;
            R *= sign;

            if (R == 0)
            {
                R = Math.Sqrt(Math.Abs(0.5 * (A1 * A1 + A2 * A2) / Ii));
            }

            // CalcClothoidParam fills Tau, Sigma, Dr, Xm, So, L and the other values for each
            // clothoid; callers read them after this call to place KE1 and KA2.
            BearingDistCalc.CalcClothoidParam(R, A1, ref clothoidParam1);
            BearingDistCalc.CalcClothoidParam(R, A2, ref clothoidParam2);

            //Ii(IPin交角)から正負の符号を取得
            sign = Ii < 0 ? -1 : 1;
            // γ1 is the arc angle left after both clothoids turn, and Ltho is that arc's length. A
            // negative value means the clothoids turn more than the IP angle allows. For example,
            // |Ii| 0.5 with Tau 0.3 each gives γ1 = -0.1 and, with R 100, Ltho = -10.
            double γ1 = Ii * sign - (clothoidParam1.Tau + clothoidParam2.Tau);
            double Ltho = R * γ1;
            // Xc1 is the tangent length of a circle of radius R + Dr2. Q1 is the Dr difference
            // between the two clothoids, and Xm1/Xm2 split it onto the two sides. With A1 = A2 the
            // Dr values match, Q1 is 0 and Tsd1 = Tsd2.
            double Xc1 = Math.Abs((R + clothoidParam2.Dr) * Math.Tan(0.5 * Ii));
            double Q1 = clothoidParam1.Dr - clothoidParam2.Dr;
            Ii = Math.Abs(Ii);
            double Xm1 = Q1 / Math.Tan(Ii);  //Ⅰ基-p137参照
            double Xm2 = Q1 / Math.Sin(Ii);  //Ⅰ基-p137参照

            // CalcLb and CalcLb_Ii subtract these from IP distances to get the straight lengths
            // between neighbouring layouts.
            retData.Tsd1 = clothoidParam1.Xm + Xc1 - Xm1;
            retData.Tsd2 = clothoidParam2.Xm + Xc1 + Xm2;

            //C4011クロソイド曲線重複区間が生じました。
            if (Ltho < -0.0005)
            {
                // Only an arc length below -0.0005 is put to CheckOverlapDist; smaller negatives
                // pass with Result true.
                if (!await CheckOverlapDist(dataCenter, ipList, ip, Ltho,
                    Resources.MessageIPCalcCurveOverlapErrorExit,
                    Resources.MessageIPCalcCurveOverlapError))
                {
                    return retData;
                }
            }

            retData.Result = true;
            return retData;
        }


        /// <summary>
        /// 曲線長(Lb)算出
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="ipList"></param>
        /// <param name="prevIP"></param>
        /// <param name="ip"></param>
        /// <param name="clothoidParam1"></param>
        /// <param name="clothoidParam2"></param>
        /// <returns></returns>
        private async static Task<AsyncData1> CalcLb(DataCenter dataCenter, List<DbPI> ipList, DbPI prevIP, DbPI ip, ClothoidParameter clothoidParam1, ClothoidParameter clothoidParam2)
        {
            // Angle-method straight length Lb between the previous IP's exit point and this IP's
            // entry point. As a side effect, clothoidParam1/2 receive this IP's clothoid values,
            // which the callers use to place KE1 and KA2.
            var retData = new AsyncData1();
            double Lb = 0;

            // These two only receive the previous IP's values; they are read only when the
            // previous IP is a hairpin.
            var neima = new ClothoidParameter();
            var fukugen = new ClothoidParameter();

            double IIn = (double)ip.IA;
            double IProd = (double)prevIP.IA;
            // The previous IP's own IA is used, so its outgoing tangent length matches the one its
            // own layout used.
            var result = await CalcClothoidTsd(dataCenter, ipList, prevIP, IProd, neima, fukugen);
            if (!result.Result)
            {
                return retData;
            }

            double Tsd_P2, Tsd_I1;
            Tsd_P2 = result.Tsd2;

            // This call fills the caller's clothoidParam1/2.
            result = await CalcClothoidTsd(dataCenter, ipList, ip, IIn, clothoidParam1, clothoidParam2);
            if (!result.Result)
            {
                return retData;
            }
            Tsd_I1 = result.Tsd1;

            // At a hairpin the clothoid's Xm replaces the tangent length on that side.
            if (prevIP.IPType == IPType.Hairpin)
            {
                Tsd_P2 = fukugen.Xm;
            }
            if (ip.IPType == IPType.Hairpin)
            {
                Tsd_I1 = clothoidParam1.Xm;
            }

            //曲線長(Lb) 前IPP2からIPI1までの距離-Tsd2(前IPout)-Tsd1(IPin)
            Lb = prevIP.Distance - Tsd_P2 - Tsd_I1; //(IP距離×帳簿距離 m Distance-Tsd2-Tsd1)

            // Example: Distance 200, previous Tsd2 40 and this Tsd1 70 give Lb 90.
            retData.Lb = Lb;

            //C4009 クロソイド曲線重複区間が生じました。
            if (Lb < 0)
            {
                // A negative Lb that rounds to zero at 0.0001 is accepted as is. The points placed
                // with it fall slightly behind the previous one, which CalcMiddlePoint in
                // CreateDataAddToDB evens out.
                if (RoundCalc.Round((Distance)Lb, OverlapDistRound) == 0)
                {
                    retData.Result = true;
                    return retData;
                }

                // The user is asked about the overlap first, and the hard limit is checked once
                // more afterwards.
                if (!await CheckOverlapDist(dataCenter, ipList, ip, Lb,
                   Resources.MessageIPCalcCurveOverlapErrorExit,
                   Resources.MessageIPCalcCurveOverlapError))
                {
                    return retData;
                }
                if (!await CheckOverlapDistLimitation(ip, Lb, Resources.MessageIPCalcCurveOverlapErrorExit))
                {
                    return retData;
                }
            }
            retData.Result = true;
            return retData;
        }


        /// <summary>
        /// 曲線長(Lb)算出、曲線長、方向算出
        /// </summary>
        /// <param name="data"></param>
        /// <param name="prevElem"></param>
        /// <param name="prevIP"></param>
        /// <param name="ip"></param>
        /// <param name="nextIP"></param>
        /// <param name="clothoidParam1"></param>
        /// <param name="clothoidParam2"></param>
        /// <returns>Trunm:正常、False:エラー</returns>
        private async static Task<AsyncData2> CalcLb_Ii(CenterLineTool data, HelemData prevElem, DbPI prevIP, DbPI ip, DbPI nextIP, ClothoidParameter clothoidParam1, ClothoidParameter clothoidParam2)
        {
            // Coordinate-method counterpart of CalcLb. It derives the IP angle Ii from the three
            // IP coordinates and stores it in data.IPAngle, sets data.Direction, fills
            // clothoidParam1/2 through CalcClothoidTsd, and returns the straight length Lb before
            // this IP. An overlap that rounds to zero is accepted; any other is put to the user.
            double Lp = 0; int ret = 0;
            double Tsd2 = 0;
            var retData = new AsyncData2();

            double Ii, Lb;
            //ヘアピン仕様判定
            if (ip.IPType == IPType.Hairpin ||
                prevIP.IPType == IPType.Hairpin ||
                nextIP.IPType == IPType.Hairpin)
            {
                // If any of the three IPs is a hairpin, the straight between them is tilted, so
                // CalcPrevHairPinParam works out Lb and Ii instead of the plain bearings.
                Ii = Lb = 0;

                BearingDistCalc.CalcClothoidParam(ip.R, (double)ip.A1, ref clothoidParam1);
                BearingDistCalc.CalcClothoidParam(ip.R, (double)ip.A2, ref clothoidParam2);

                // The clothoid values are computed up front because CalcPrevHairPinParam reads
                // their Dr and Xm.
                var tmpParam = await CalcPrevHairPinParam(data, prevIP, ip, nextIP, clothoidParam1, clothoidParam2);
                if (!tmpParam.Result)
                {
                    return retData;
                }

                Lb = tmpParam.Lb;
                Ii = tmpParam.Ii;
                // The corrected bearing is written into the caller's previous element, so the
                // following KA1 or BC is placed along the tilted straight.
                prevElem.TangentAngle = tmpParam.prevTA;
            }
            else
            {
                //IP座標取得
                var Xp = prevIP.CoordValue.N;
                // N is used as X and E as Y for the orientation test below.
                var Yp = prevIP.CoordValue.E;
                var Xi = ip.CoordValue.N;
                var Yi = ip.CoordValue.E;
                var Xe = nextIP.CoordValue.N;
                var Ye = nextIP.CoordValue.E;

                // The incoming bearing starts from the previous element's end point, not from the
                // previous IP.
                var prdTangentAngle = (new Coordinate(prevElem.N, prevElem.E)).CalcDirectionAngle(ip.CoordValue);
                var ipTangentAngle = ip.CoordValue.CalcDirectionAngle(nextIP.CoordValue);
                // The sign of the cross product of the three IPs gives the turn. Example: prev
                // (0,0), ip (0,10), next (10,10) give -100, so -1. That turn is from heading E to
                // heading N.
                data.Direction = Xp * (Yi - Ye) + Xi * (Ye - Yp) + Xe * (Yp - Yi) < 0 ? -1 : 1;

                //交角算出
                Ii = ipTangentAngle - prdTangentAngle;
                // Wraps Ii so its sign agrees with the turn. Example: incoming 6.1, outgoing 0.2
                // and direction +1 give -5.9 + 2π ≈ 0.383.
                if (Ii < 0 && data.Direction == 1)
                {
                    Ii += 2 * Math.PI;
                }
                else if (Ii > 0 && data.Direction == -1)
                {
                    Ii -= 2 * Math.PI;
                }
                // Stored so CalcWriteIP's convex radius and the next IP's calculation see it.
                data.IPAngle = Ii;

                //曲線長(Lb)算出
                Lp = new Coordinate(prevElem.N, prevElem.E).CalcHorizontalDistance(ip.CoordValue);   //IP帳簿距離
                // Lp is measured from the previous layout's end point, which already lies past the
                // previous IP's exit tangent, so only this IP's Tsd1 is subtracted.
                var result = await CalcClothoidTsd(data.DataCenter, data.IPList, ip, Ii, clothoidParam1, clothoidParam2);
                if (!result.Result)
                {
                    return retData;
                }
                double Tsd_I1 = result.Tsd1;
                Tsd2 = result.Tsd2;

                //曲線長(Lb) 前IPP2からIPI1までの距離-Tsd2(前IPout)-Tsd1(IPin)
                Lb = Lp - Tsd_I1;
                retData.Lb = Lb;
                // -2 marks an overlap before this IP.
                if (Lb < 0)
                {
                    ret = -2;
                }

                //C4010 単曲線Lb<0になる
                Lp = nextIP.CoordValue.CalcHorizontalDistance(ip.CoordValue); //IP帳簿距離
                // Exit side: the distance to the next IP minus Tsd2. A negative value sets 1,
                // which takes precedence over -2, and Lp keeps this distance for the check below.
                double Tmp = Lp - Tsd2;
                if (Tmp < 0)
                {
                    ret = 1;
                }
            }

            retData.Result = true;
            retData.Lb = Lb;
            retData.Ii = Ii;
            // Hairpins always leave direction 1 here; in the coordinate method CalcWriteIP then
            // sets the sign from the hairpin's stored Direction.
            if (ip.IPType == IPType.Hairpin)
            {
                data.Direction = 1;
            }
            else
            {
                data.Direction = Ii < 0 ? -1 : 1;
            }

            // The length that overlaps is checked: an amount that rounds to zero is accepted,
            // otherwise CheckOverlapDist decides. Result stays true unless that check fails.
            if (ret != 0)
            {
                double dt;
                if (ret == 1)
                {
                    dt = Lp - Tsd2;
                }
                else
                {
                    dt = Lb;
                }
                // Returns with Result true; the tiny overlap is left for CalcMiddlePoint.
                if (RoundCalc.Round((Distance)dt, OverlapDistRound) == 0)
                {
                    return retData;
                }

                if (!await CheckOverlapDist(data.DataCenter, data.IPList, ip, dt,
                      Resources.MessageIPCalcCurveOverlapErrorExit,
                      Resources.MessageIPCalcCurveOverlapError))
                {
                    retData.Result = false;
                    return retData;
                }
            }
            return retData;
        }

        /// <summary>
        /// IP配置の始点/終点となるHairPit配置からExcel状態量を算出します
        /// </summary>
        /// <returns></returns>
        private async static Task<AsyncData3> CalcPrevHairPinParam(CenterLineTool data, DbPI prevIP, DbPI ip, DbPI nextIP, ClothoidParameter clothoidParam1, ClothoidParameter clothoidParam2)
        {

            //前IPの符合付き曲率半径
            var Rppm_prevIP_EC = new ClothoidParameter();  // IP -- EC
            // Works out Lb, Ii and a corrected previous bearing when a hairpin is involved. Each
            // hairpin IP moves its end of the straight sideways by (R + Dr) times its sign, so the
            // straight is tilted against the IP-to-IP bearing. Asin of the offset difference over
            // the IP distance gives the tilt on each side. Ii is the difference of the corrected
            // bearings, and Lb is the tilted straight's length minus both tangent lengths.
            var Rppm_prev_ip = new ClothoidParameter();    // IP -- EC

            //後続IPの符合付き曲率半径
            var Rppm_next = new ClothoidParameter();   // HairPit部の曲率半径

            //座標(N,E)の取得
            var Xp = prevIP.CoordValue.N;
            var Yp = prevIP.CoordValue.E;
            var Xi = ip.CoordValue.N;
            var Yi = ip.CoordValue.E;
            var Xe = nextIP.CoordValue.N;
            var Ye = nextIP.CoordValue.E;

            // Signed by direction, then split into sign fi and magnitude Ri; Rp and Re below
            // follow the same pattern.
            double Ri = (double)ip.R * ((ip.Direction == DirectionType.CCW) ? -1 : 1);
            int fi = Ri < 0 ? -1 : 1;
            Ri *= fi;
            // A1 and A2 of all three IPs are read through Value, so they must have values here.
            var A1 = ip.A1.Value;
            var A2 = ip.A2.Value;

            double Alphapd = (double)prevIP.CoordValue.CalcDirectionAngle(ip.CoordValue);
            double Alphabd = (double)ip.CoordValue.CalcDirectionAngle(nextIP.CoordValue);
            double Lp = (double)prevIP.CoordValue.CalcHorizontalDistance(ip.CoordValue);//前IPと着目IPの距離
            double Lb = (double)ip.CoordValue.CalcHorizontalDistance(nextIP.CoordValue);//着目IPと次IPの距離

            double Rp = (double)prevIP.R * ((prevIP.Direction == DirectionType.CCW) ? -1 : 1);
            int fp = Rp < 0 ? -1 : 1;
            Rp *= fp;
            var A1p = prevIP.A1.Value;
            var A2p = prevIP.A2.Value;

            double Re = (double)nextIP.R * ((nextIP.Direction == DirectionType.CCW) ? -1 : 1);
            int fe = Re < 0 ? -1 : 1;
            Re *= fe;
            var A1e = nextIP.A1.Value;
            // The next IP's entry clothoid supplies the Dr used for its offset when it is a
            // hairpin.
            BearingDistCalc.CalcClothoidParam(Re, A1e, ref Rppm_next);

            var retData = new AsyncData3();

            // The previous IP's tangent lengths use the angle currently in data.IPAngle, which the
            // previous IP's calculation left there.
            var result = await CalcClothoidTsd(data.DataCenter, data.IPList, prevIP, data.IPAngle, Rppm_prevIP_EC, Rppm_prev_ip);
            if (!result.Result)
            {
                return retData;
            }
            double tsdpd2 = result.Tsd2;       //IPⅠ基_型式-p143  前IP

            //前IPをヘアピン配置として距離補正
            double Ccp, Cc1, Cc2;
            // A hairpin previous IP gives the offset Ccp from its exit clothoid, and its Xm
            // replaces Tsd2.
            if (prevIP.IPType == IPType.Hairpin)
            {
                Ccp = (Rp + Rppm_prev_ip.Dr) * fp;
                tsdpd2 = Rppm_prev_ip.Xm;
            }
            else
            {
                // A non-hairpin previous IP gives no offset.
                Ccp = 0; //前IPを普通の配置とし、中心線距離を補正しない
                fp = data.Direction;
            }

            //着目IPをヘアピン配置として距離補正
            if (ip.IPType == IPType.Hairpin)
            {
                //中心線上Ec_Cc距離を算出
                Cc1 = (Ri + clothoidParam1.Dr) * fi;
                // Offsets on both sides of a hairpin at the current IP, using its own entry and
                // exit clothoids.
                Cc2 = (Ri + clothoidParam2.Dr) * fi;
            }
            else
            {
                Cc1 = Cc2 = 0;
                // A non-hairpin current IP gives no offset and takes its turn sign from the cross
                // product, as in CalcLb_Ii.
                fi = Xp * (Yi - Ye) + Xi * (Ye - Yp) + Xe * (Yp - Yi) < 0 ? -1 : 1;
            }

            //P511 ヘアピンの補正量
            double Alpha1d = (Ccp - Cc1) / Lp;
            // Asin needs a value in [-1, 1]. When the offset between hairpin centres is longer
            // than the IP distance, the method returns Lb = -1 with Result false. When Lp is
            // zero, Alpha1d keeps the unconverted ratio.
            if ((-1 <= Alpha1d) && (Alpha1d <= 1))
            {
                // Example: Ccp 0, Cc1 30 and Lp 60 give -0.5, so a tilt of about -0.5236 rad.
                Alpha1d = Math.Asin(Alpha1d); //交角A1
            }
            else if (Lp != 0)
            {
                retData.Lb = -1;
                retData.Result = false;
                return retData;
            }

            //P512 交角A1
            var Alphap = Alphapd + Alpha1d;   //前方IPからの計算交角

            //P513 ヘアピン配置IPを自動補正した後の帳簿距離
            var Alpha21 = (nextIP.IPType == IPType.Hairpin) ? (Re + Rppm_next.Dr) * fe : 0;   //次IPの補正距離
            // The outgoing tilt compares the current IP's exit offset with the next IP's offset
            // over the distance Lb, which still holds the IP-to-next distance here.
            double Alpha2 = (Cc2 - Alpha21) / Lb;
            if ((-1 <= Alpha2) && (Alpha2 <= 1))
            {
                Alpha2 = Math.Asin(Alpha2);         //IPⅠ基p137
            }
            else if (Lb != 0)
            {
                retData.Lb = -1;
                retData.Result = false;
                return retData;
            }

            //P514 交角Ii
            var Alpha2p = Alphabd + Alpha2;
            // Ii is wrapped by 2π so its sign agrees with fi.
            retData.Ii = Alpha2p - Alphap;
            if (retData.Ii < 0 && fi == 1)
            {
                retData.Ii += 2 * Math.PI;
            }
            else if (retData.Ii > 0 && fi == -1)
            {
                retData.Ii -= 2 * Math.PI;
            }
            // Stored for CalcWriteIP and for the next IP's calculation.
            data.IPAngle = retData.Ii;

            // Recomputed with the corrected angle, reusing the two parameter objects, which
            // CalcClothoidTsd clears. Ccp must be computed before this call because it reads
            // Rppm_prev_ip.Dr from the first call.
            result = await CalcClothoidTsd(data.DataCenter, data.IPList, ip, retData.Ii, Rppm_prevIP_EC, Rppm_prev_ip);
            if (!result.Result)
            {
                return retData;
            }
            double tsdrp1 = result.Tsd1;       //IPⅠ基p143  着目

            // At a hairpin the entry clothoid's Xm replaces Tsd1.
            if (ip.IPType == IPType.Hairpin)
            {
                tsdrp1 = Rppm_prevIP_EC.Xm;
            }

            //要素間長算出
            retData.Lb = Lp * Math.Cos(Alpha1d) - tsdpd2 - tsdrp1;   //様式１−p93想定
            // Length along the tilted straight. For example, Lp 60 and a tilt of -30° give 51.96
            // before both tangent lengths are subtracted.
            if (retData.Lb < -0.0005)
            {
                if (!await CheckOverlapDist(data.DataCenter, data.IPList, ip, retData.Lb,
                    Resources.MessageIPCalcCurveOverlapErrorExit,
                    Resources.MessageIPCalcCurveOverlapError))
                {
                    return retData;
                }
            }
            retData.Result = true;
            // The tilted incoming bearing becomes the previous element's tangent through
            // CalcLb_Ii.
            retData.prevTA = Alphap;
            return retData;
        }

        /// <summary>
        /// KA1要素情報のHELM更新
        /// </summary>
        /// <param name="prevHelem"></param>
        /// <param name="Lb"></param>
        /// <param name="helemKA1"></param>
        private static void CalcHelemKA1(HelemData prevHelem, double Lb, ref HelemData helemKA1)
        {
            // Moves Lb along the previous tangent. For example, tangent π/2 and Lb 10 add 10 to E
            // and 0 to N. Callers that start a curve here change the types to BC and Curve
            // afterwards.
            helemKA1.N = prevHelem.N + (Distance)(Lb * Math.Cos(prevHelem.TangentAngle));
            helemKA1.E = prevHelem.E + (Distance)(Lb * Math.Sin(prevHelem.TangentAngle));
            // A negative Lb (an accepted overlap) puts this point behind the previous one in
            // cumulative distance.
            helemKA1.CumulativeDist = prevHelem.CumulativeDist + (Distance)Lb;
            helemKA1.TangentAngle = prevHelem.TangentAngle;
            helemKA1.LineType = LineType.ClothoidF;
            helemKA1.PTType = PTType.KA1;
        }

        /// <summary>
        /// KE1要素情報のHELM更新
        /// </summary>
        /// <param name="helemKA1"></param>
        /// <param name="Alpha"></param>
        /// <param name="f"></param>
        /// <param name="clthElm1"></param>
        /// <param name="helemKE1"></param>
        private static void CalcHelemKE1(HelemData helemKA1, double Alpha, int f, ClothoidParameter clthElm1, ref HelemData helemKE1)
        {
            // KE1 lies at the clothoid's chord length So from KA1 in direction Alpha. Callers pass
            // the tangent plus Sigma·f.
            helemKE1.N = helemKA1.N + (Distance)(clthElm1.So * Math.Cos(Alpha));
            helemKE1.E = helemKA1.E + (Distance)(clthElm1.So * Math.Sin(Alpha));
            // The cumulative distance grows by the clothoid length L, not the chord.
            helemKE1.CumulativeDist = helemKA1.CumulativeDist + (Distance)clthElm1.L;
            // The tangent turns by the clothoid angle Tau, with the turn sign f.
            helemKE1.TangentAngle = helemKA1.TangentAngle + (Angle)(clthElm1.Tau * f);
            helemKE1.LineType = LineType.Curve;
            helemKE1.PTType = PTType.KE1;
        }

        /// <summary>
        /// KE2要素情報のHELM更新
        /// </summary>
        /// <param name="helemKE1"></param>
        /// <param name="Alpha"></param>
        /// <param name="Ri"></param>
        /// <param name="f"></param>
        /// <param name="helemKE2"></param>
        private static void CalcHelemKE2(HelemData helemKE1, double Alpha, double Ri, int f, ref HelemData helemKE2)
        {
            // Only the radius magnitude is used; the turn sign comes from f.
            if (Ri < 0)
            {
                Ri *= -1;
            }
            // The chord of an arc leaves at half the arc angle past the tangent. Callers pass
            // Alpha as a magnitude and f as the sign.
            var alp = (double)(helemKE1.TangentAngle + (Angle)(0.5 * Alpha * f));
            double length;

            //弦長 2*Ri*sin(Alpha/2)
            length = Math.Abs(2 * Ri * Math.Sin(0.5 * Alpha));
            // Example: R 100 and Alpha π/3 give a chord of 100, while the arc length below is
            // 104.72.
            helemKE2.N = helemKE1.N + (Distance)(length * Math.Cos(alp));
            helemKE2.E = helemKE1.E + (Distance)(length * Math.Sin(alp));

            length = Math.Abs(Ri * Alpha);
            helemKE2.CumulativeDist = helemKE1.CumulativeDist + (Distance)length;

            // The tangent at the arc's end is the start tangent plus the whole arc angle, signed
            // by f.
            helemKE2.TangentAngle = helemKE1.TangentAngle + (Angle)(Alpha * f);
            // The element starting here is typed as the exit clothoid; callers that end a curve
            // here change it to Straight and EC.
            helemKE2.LineType = LineType.ClothoidR;
            helemKE2.PTType = PTType.KE2;
        }

        /// <summary>
        /// KA2要素情報のHELM更新
        /// </summary>
        /// <param name="helemKE2"></param>
        /// <param name="f"></param>
        /// <param name="ClthElm2"></param>
        /// <param name="helemKA2"></param>
        private static void CalcHelemKA2(HelemData helemKE2, int f, ClothoidParameter ClthElm2, ref HelemData helemKA2)
        {
            // Seen from the arc end, the exit clothoid's chord is Tau - Sigma past the tangent.
            // The rest (chord So, length L, turn Tau) matches KE1, so that calculation is reused.
            var Alpha = (helemKE2.TangentAngle + (Angle)((ClthElm2.Tau - ClthElm2.Sigma) * f));
            //KE1と算出式が同じ
            CalcHelemKE1(helemKE2, Alpha, f, ClthElm2, ref helemKA2);
            // The line is straight after KA2.
            helemKA2.LineType = LineType.Straight;
            helemKA2.PTType = PTType.KA2;
        }

        /// <summary>
        /// 角度法　(直線線形算出)
        /// P595から移植
        /// </summary>
        /// <param name="prevHelem"></param>
        /// <param name="prdIPAD"></param>
        /// <param name="prdPrevIPAD"></param>
        /// <returns></returns>
        private async static Task<AsyncData5> CalcBend(DataCenter dataCenter, List<DbPI> ipList, HelemData prevHelem, DbPI prdPrevIPAD, DbPI prdIPAD)
        {
            //距離
            double Lp = prdPrevIPAD.Distance;
            //交角
            double Ii = (double)prdIPAD.IA;

            //P596 EC位置情報の計算
            //前IPのIA1c取得
            double IPAD_IA1c = (double)prdPrevIPAD.IA;

            //前IPのIN2c取得
            var IPAD_In2 = new ClothoidParameter();
            // These receive the previous IP's clothoid values, which are needed only when that IP
            // is a hairpin.
            var IPAD_Out2 = new ClothoidParameter();
            // Uses the previous IP's own IA so its exit tangent length matches its own layout.
            var result = await CalcClothoidTsd(dataCenter, ipList, prdPrevIPAD, IPAD_IA1c, IPAD_In2, IPAD_Out2);
            if (!result.Result)
            {
                return new AsyncData5();
            }

            //IPⅠ基-p143 前IP
            double dIPⅠ基p143 = (prdPrevIPAD.IPType == IPType.Hairpin) ? (result.Tsd2 = IPAD_Out2.Xm) : result.Tsd2;

            //Alphaの取得
            var Alphas = prevHelem.TangentAngle;

            // The distance from the previous layout's end point to this IP along the incoming
            // tangent. For example, Distance 120 and previous Tsd2 35 give 85.
            double dT = Lp - dIPⅠ基p143;
            // Only an overlap below -0.0005 is put to the user.
            if (dT < -0.0005)
            {
                if (!await CheckOverlapDist(dataCenter, ipList, prdIPAD, dT,
                    Resources.MessageIPCalcOverlapErrorExit,
                    Resources.MessageIPCalcOverlapError))
                {
                    return new AsyncData5();
                }
            }

            var retData = new AsyncData5();
            // The IP point lies dT along the previous tangent.
            retData.HelemData.N = prevHelem.N + (Distance)(dT * Math.Cos(Alphas));
            retData.HelemData.E = prevHelem.E + (Distance)(dT * Math.Sin(Alphas));
            retData.HelemData.CumulativeDist = prevHelem.CumulativeDist + dT;
            // The tangent after the IP is the previous one turned by the signed IA.
            retData.HelemData.TangentAngle = (Alphas + Ii);
            retData.HelemData.ER = 0;
            retData.HelemData.A = 0;
            retData.HelemData.SR = 0;
            retData.Result = true;
            return retData;
        }
        /// <summary>
        /// 偏角距離法　単(円弧)曲線
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="ipList"></param>
        /// <param name="prevHelem"></param>
        /// <param name="prevIPAD"></param>
        /// <param name="prdIPAD"></param>
        /// <param name="helemBC"></param>
        /// <param name="helemSP"></param>
        /// <param name="helemEC"></param>
        /// <returns></returns>
        private async static Task<bool> CalcCurve(DataCenter dataCenter, List<DbPI> ipList, HelemData prevHelem, DbPI prevIPAD, DbPI prdIPAD, HelemData helemBC, HelemData helemSP, HelemData helemEC)
        {
            // Angle-method simple curve. TL is the curve's tangent length, and Lb is the straight
            // from the previous layout's exit to BC. The key points are then placed by
            // CalcCurveHElem.
            double Ii = (double)prdIPAD.IA;
            //BC-EC
            double TL = Math.Abs((double)(prdIPAD.R * (Distance)Math.Tan(0.5 * Ii)));

            //P010 Tsd2取得
            var prevIA_IN = new ClothoidParameter();
            var prevIA_Out = new ClothoidParameter();
            // Tangent length on the exit side of the previous IP, using that IP's own IA.
            var result = await CalcClothoidTsd(dataCenter, ipList, prevIPAD, (double)prevIPAD.IA, prevIA_IN, prevIA_Out);
            if (!result.Result)
            {
                return false;
            }
            double tsdrp2 = result.Tsd2;       //IPⅠ基_型式-p143  前IP
            // Example: Distance 150, previous Tsd2 30, R 100 and Ii π/2 give TL 100, so Lb 20.
            double Lb = (double)(prevIPAD.Distance - (Distance)tsdrp2 - (Distance)TL);

            // A negative Lb that rounds to zero skips the check and is used as is.
            if (Lb < 0)
            {
                if (RoundCalc.Round((Distance)Lb, OverlapDistRound) != 0)
                {
                    if (!await CheckOverlapDist(dataCenter, ipList, prdIPAD, Lb,
                        Resources.MessageIPCalcOverlapErrorExit,
                        Resources.MessageIPCalcOverlapError))
                    {
                        return false;
                    }
                }
            }

            // CalcCurveHElem is shared with the coordinate method, so both give the same BC, SP
            // and EC from Lb, Ii and R.
            CalcCurveHElem(prevHelem, Lb, Ii, (double)prdIPAD.R, ref helemBC, ref helemSP, ref helemEC);
            return true;
        }

        /// <summary>
        /// 偏角距離法（ヘアピンの場合ののみに実施されてます)　単(円弧)曲線
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="ipList"></param>
        /// <param name="prevHelem"></param>
        /// <param name="prevIPAD"></param>
        /// <param name="prdIPAD"></param>
        /// <param name="helemBC"></param>
        /// <param name="helemSP"></param>
        /// <param name="helemEC"></param>
        /// <returns></returns>
        private async static Task<bool> CalcHairpinCurve(DataCenter dataCenter, List<DbPI> ipList, HelemData prevHelem, DbPI prevIPAD, DbPI prdIPAD, HelemData helemBC, HelemData helemSP, HelemData helemEC)
        {
            // Angle-method curve at a hairpin. Lb comes from CalcLb, which uses Xm instead of
            // tangent lengths at hairpin ends, and EC is placed with the arc routine.
            double Ii = (double)prdIPAD.IA;  //..型式-(152)-p145
            // The turn sign comes from the sign of IA, with zero counted as positive.
            int f = Ii >= 0 ? 1 : -1;


            //P007~P014
            var closoid1 = new ClothoidParameter();
            var clothoid2 = new ClothoidParameter();
            //P511-P513
            var result = await CalcLb(dataCenter, ipList, prevIPAD, prdIPAD, closoid1, clothoid2);
            // CalcLb also fills closoid1 and clothoid2 with this IP's clothoid values.
            if (!result.Result)
            {
                return false;
            }
            // BC is placed Lb along the previous tangent, and its type is then changed to a curve
            // start.
            double Lb = result.Lb;

            //P015  BC座標の算出
            //"前IP情報を継承
            CalcHelemKA1(prevHelem, Lb, ref helemBC);

            helemBC.PTType = PTType.BC;
            helemBC.LineType = LineType.Curve;

            //P016
            BearingDistCalc.CalcClothoidParam(prdIPAD.R, (double)prdIPAD.A2, ref clothoid2);

            //P017  EC座標の算出
            //"Alpha:ヘアピン始点と終点のなす角度(ヘアピン仕様の基準法
            var Alpha = Ii * f - (closoid1.Tau + clothoid2.Tau);    //接線角
            // The arc angle left after both clothoids is |Ii| - (Tau1 + Tau2); clothoid2 was
            // refreshed from R and A2 just before.
            CalcHelemKE2(helemBC, Alpha, prdIPAD.R, f, ref helemEC);

            // The line after EC is straight.
            helemEC.PTType = PTType.EC;
            helemEC.LineType = LineType.Straight;

            //P018
            double alpha = (double)(helemBC.TangentAngle + (Angle)(0.25 * Ii));

            //"ヘアピン部分の曲線長=円弧長__基盤-P127(3.5.2.c.i式)より、I期様式1-P36
            double La23 = Math.Abs((double)(prdIPAD.R * (Distance)Ii));

            //"弦長:PI点から始終点までの距離
            double D23 = Math.Abs((double)((Distance)2 * prdIPAD.R * (Distance)Math.Sin(0.25 * Ii)));   //※Ⅰ期様式１p14

            //IP情報X追加
            helemSP.CumulativeDist = helemBC.CumulativeDist + (Distance)(0.5 * La23);
            // SP is the middle of the arc. Its chord is 2R·sin(Ii/4) at a quarter of Ii past BC's
            // tangent, and its distance is half of |R·Ii|.
            helemSP.N = helemBC.N + (Distance)(D23 * Math.Cos(alpha));
            helemSP.E = helemBC.E + (Distance)(D23 * Math.Sin(alpha));
            // At SP the tangent has turned by half the signed IA.
            helemSP.TangentAngle = helemBC.TangentAngle + (Angle)(0.5 * Ii);
            helemSP.LineType = LineType.Curve;
            helemSP.PTType = PTType.SP;
            return true;
        }

        /// <summary>
        /// 座標法 IP線形算出
        /// </summary>
        /// <param name="data"></param>
        /// <param name="prevHelem"></param>
        /// <param name="prevIP"></param>
        /// <param name="prdIP"></param>
        /// <param name="nextIP"></param>
        /// <returns></returns>
        private async static Task<AsyncData5> CalcBendIPCD(CenterLineTool data, HelemData prevHelem, DbPI prevIP, DbPI prdIP, DbPI nextIP)
        {
            // Coordinate-method straight bend: the point is the IP's own coordinates.
            var clothoidParam1 = new ClothoidParameter();
            var clothoidParam2 = new ClothoidParameter();

            var retData = new AsyncData5();

            //最終IP(端点)のみ入力
            retData.HelemData.N = prdIP.CoordValue.N;
            // CalcLb_Ii below is run for its side effects and overlap checks; its Lb is not used
            // here.
            retData.HelemData.E = prdIP.CoordValue.E;

            //終点以外を判定
            if (prdIP != nextIP)
            {
                // Skipped for the last IP, which has no following straight.
                var tmpData = await CalcLb_Ii(data, prevHelem, prevIP, prdIP, nextIP, clothoidParam1, clothoidParam2);
                if (!tmpData.Result)
                {
                    return retData;
                }
            }

            //距離
            var tmp = (new Coordinate(prevHelem.N, prevHelem.E)).CalcHorizontalDistance(prdIP.CoordValue);
            // The cumulative distance grows by the straight distance from the previous layout's
            // end to the IP.
            retData.HelemData.CumulativeDist = prevHelem.CumulativeDist + tmp;

            //次点が同じ点の場合は上流方向始を入力
            if (prdIP == nextIP)
            {
                // The last IP keeps the incoming tangent because there is no next IP to aim at.
                retData.HelemData.TangentAngle = prevHelem.TangentAngle;
            }
            else
            {
                // Otherwise the tangent points from this IP to the next.
                retData.HelemData.TangentAngle = prdIP.CoordValue.CalcDirectionAngle(nextIP.CoordValue);
            }

            // A straight point carries no radius or clothoid value.
            retData.HelemData.ER = 0;
            retData.HelemData.A = 0;
            retData.HelemData.SR = 0;
            retData.Result = true;

            return retData;
        }

        /// <summary>
        /// 座標法 曲線始終点算出
        /// </summary>
        /// <param name="data"></param>
        /// <param name="prevHelem"></param>
        /// <param name="prevIP"></param>
        /// <param name="prdIP"></param>
        /// <param name="nextIP"></param>
        /// <param name="helemBC"></param>
        /// <param name="helemSP"></param>
        /// <param name="helemEC"></param>
        /// <returns></returns>
        private async static Task<bool> CalcCurveIPCD(CenterLineTool data, HelemData prevHelem, DbPI prevIP, DbPI prdIP, DbPI nextIP, HelemData helemBC, HelemData helemSP, HelemData helemEC)
        {
            // Coordinate-method simple curve: CalcLb_Ii gives Lb and the signed Ii, then the
            // points are placed as in the angle method.
            var clothoidParam1 = new ClothoidParameter();
            var clothoidParam2 = new ClothoidParameter();

            // These parameter objects are not used after this call; a curve without clothoids only
            // needs Lb and Ii.
            var result = await CalcLb_Ii(data, prevHelem, prevIP, prdIP, nextIP, clothoidParam1, clothoidParam2);
            if (result.Result)
            {
                // R is passed unsigned here; CalcCurveHElem takes the turn sign from Ii.
                CalcCurveHElem(prevHelem, result.Lb, result.Ii, prdIP.R, ref helemBC, ref helemSP, ref helemEC);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Places BC, SP and EC of a circular curve from the straight length Lb before it, the
        /// signed IP angle Ii and the radius Ri. Signed angles are added directly, and lengths use
        /// absolute values.
        /// </summary>
        private static void CalcCurveHElem(HelemData prevHelem, double Lb, double Ii, double Ri,
            ref HelemData helemBC, ref HelemData helemSP, ref HelemData helemEC)
        {
            // BC is placed like KA1, then retyped as the start of a curve.
            CalcHelemKA1(prevHelem, Lb, ref helemBC);
            helemBC.PTType = PTType.BC;
            helemBC.LineType = LineType.Curve;

            // EC's chord leaves BC at half the IP angle.
            var Alpha = (double)(helemBC.TangentAngle + (Angle)(0.5 * Ii));
            double length;
            // Example: R 100 and Ii π/2 give an EC chord of 141.42, and the arc below is 157.08.
            length = Math.Abs(2 * Ri * Math.Sin(0.5 * Ii));
            helemEC.N = helemBC.N + (Distance)(length * Math.Cos(Alpha));
            helemEC.E = helemBC.E + (Distance)(length * Math.Sin(Alpha));
            // length holds the arc length from here until it is reused for SP's chord.
            length = Math.Abs(Ri * Ii);
            helemEC.CumulativeDist = helemBC.CumulativeDist + (Distance)length;
            // EC's tangent is BC's tangent turned by the full signed Ii.
            helemEC.TangentAngle = helemBC.TangentAngle + (Angle)Ii;
            helemEC.LineType = LineType.Straight;
            helemEC.PTType = PTType.EC;

            // SP sits at half the arc length, 78.54 in the example, read before length is
            // overwritten.
            helemSP.CumulativeDist = helemBC.CumulativeDist + (Distance)(0.5 * length);
            // SP's chord is 2R·sin(Ii/4) at a quarter turn, 76.54 in the example.
            length = Math.Abs(2 * Ri * Math.Sin(0.25 * Ii));
            Alpha = (double)(helemBC.TangentAngle + (Angle)(0.25 * Ii));
            helemSP.N = helemBC.N + (Distance)(length * Math.Cos(Alpha));
            helemSP.E = helemBC.E + (Distance)(length * Math.Sin(Alpha));
            helemSP.TangentAngle = helemBC.TangentAngle + (Angle)(0.5 * Ii);
            helemSP.LineType = LineType.Curve;
            helemSP.PTType = PTType.SP;
        }

        /// <summary>
        /// 標準クロソイド算出
        /// </summary>
        /// <param name="data"></param>
        /// <param name="prevHelem"></param>
        /// <param name="prevIP"></param>
        /// <param name="prdIP"></param>
        /// <param name="nextIP"></param>
        /// <param name="helemKA1"></param>
        /// <param name="helemKE1"></param>
        /// <param name="helemKA2"></param>
        /// <param name="helemKE2"></param>
        /// <returns></returns>
        private async static Task<bool> CalcStdClothoidIP(CenterLineTool data, HelemData prevHelem, DbPI prevIP, DbPI prdIP, DbPI nextIP, HelemData helemKA1, HelemData helemKE1, HelemData helemKA2, HelemData helemKE2)
        {
            // Standard clothoid, arc and clothoid. A null IA marks the coordinate method, where
            // CalcLb_Ii derives Lb and Ii; otherwise CalcLb is used and Ii is the entered IA.
            // Either way, clothoidParam1/2 come back filled for the placement.
            var result = new AsyncData2();

            var clothoidParam1 = new ClothoidParameter();
            var clothoidParam2 = new ClothoidParameter();

            //座標法
            if (!prdIP.IA.HasValue)
            {
                // The coordinate method derives Ii from the IP coordinates.
                result = await CalcLb_Ii(data, prevHelem, prevIP, prdIP, nextIP, clothoidParam1, clothoidParam2);
                if (!result.Result)
                {
                    return false;
                }
            }
            //角度法
            else
            {
                // The angle method uses the stored distances and IA.
                var lbData = await CalcLb(data.DataCenter, data.IPList, prevIP, prdIP, clothoidParam1, clothoidParam2);
                if (!lbData.Result)
                {
                    return false;
                }
                // Copied into the AsyncData2 so both paths continue from one result object.
                result.Lb = lbData.Lb;
                result.Ii = (double)prdIP.IA;
            }

            double Lb = result.Lb;

            // Signed by direction, but CalcHelemKE2 uses only its magnitude.
            double R = prdIP.R * ((prdIP.Direction == DirectionType.CCW) ? -1 : 1);
            double Ii = result.Ii;
            // Zero Ii counts as a positive turn.
            int f = Ii < 0 ? -1 : 1;

            //P016
            CalcHelemKA1(prevHelem, Lb, ref helemKA1);
            //P017
            double Alpha = (double)(helemKA1.TangentAngle + (Angle)(clothoidParam1.Sigma * f));
            //P018
            CalcHelemKE1(helemKA1, Alpha, f, clothoidParam1, ref helemKE1);

            //P019_1 
            Alpha = Ii * f - (clothoidParam1.Tau + clothoidParam2.Tau);
            // Arc angle left for the circle between KE1 and KE2: |Ii| - (Tau1 + Tau2).
            CalcHelemKE2(helemKE1, Alpha, R, f, ref helemKE2);

            //P019_3
            CalcHelemKA2(helemKE2, f, clothoidParam2, ref helemKA2);

            return true;
        }

        /// <summary>
        /// 凸型クロソイド算出
        /// </summary>
        /// <param name="data"></param>
        /// <param name="prevHelem"></param>
        /// <param name="prevIP"></param>
        /// <param name="prdIP"></param>
        /// <param name="nextIP"></param>
        /// <param name="helemKA1"></param>
        /// <param name="helemKE1"></param>
        /// <param name="helemKA2"></param>
        /// <returns></returns>
        private async static Task<bool> CalcConvexClothoidIP(CenterLineTool data, HelemData prevHelem, DbPI prevIP, DbPI prdIP, DbPI nextIP, HelemData helemKA1, HelemData helemKE1, HelemData helemKA2)
        {
            // Convex clothoid: KA1, then KE where the two clothoids meet, then KA2, with no arc.
            var clothoidParam1 = new ClothoidParameter();
            var clothoidParam2 = new ClothoidParameter();

            // Rejects a Normal current IP next to a hairpin on either side, and a hairpin current
            // IP after a Normal one. IPs of other types, such as the start IP marker, do not
            // trigger this.
            if ((prevIP.IPType == IPType.Hairpin && prdIP.IPType == IPType.Normal) ||
                (prdIP.IPType == IPType.Normal && nextIP.IPType == IPType.Hairpin) ||
                (prevIP.IPType == IPType.Normal && prdIP.IPType == IPType.Hairpin))
            {
                // The user is told before failing.
                await MesBox.ShowErrorAsync(Resources.MessageIPCalcHairpinConvexClothoidError);
                return false;
            }

            double Lb, Ii;
            //座標法
            if (!prdIP.IA.HasValue)
            {
                var retData = await CalcLb_Ii(data, prevHelem, prevIP, prdIP, nextIP, clothoidParam1, clothoidParam2);
                if (!retData.Result)
                {
                    return false;
                }
                Lb = retData.Lb;
                Ii = retData.Ii;
            }
            //角度法
            else
            {
                var retData = await CalcLb(data.DataCenter, data.IPList, prevIP, prdIP, clothoidParam1, clothoidParam2);
                if (!retData.Result)
                {
                    return false;
                }
                Lb = retData.Lb;
                Ii = (double)prdIP.IA;
            }
            // The sign for both clothoids comes from Ii, with zero counted as positive.
            int f = Ii < 0 ? -1 : 1;

            // The entry clothoid is placed first, and its chord leaves at Sigma1 past the tangent.
            CalcHelemKA1(prevHelem, Lb, ref helemKA1);
            var Alpha = (double)(helemKA1.TangentAngle + (Angle)(clothoidParam1.Sigma * f));
            CalcHelemKE1(helemKA1, Alpha, f, clothoidParam1, ref helemKE1);
            // The exit clothoid starts straight at KE because no arc lies between the clothoids.
            CalcHelemKA2(helemKE1, f, clothoidParam2, ref helemKA2);

            return true;
        }

        /// <summary>
        /// クロソイド-曲線算出
        /// </summary>
        /// <param name="data"></param>
        /// <param name="prevHelem"></param>
        /// <param name="prevIP"></param>
        /// <param name="prdIP"></param>
        /// <param name="nextIP"></param>
        /// <param name="helemKA1"></param>
        /// <param name="helemKE1"></param>
        /// <param name="helemEC"></param>
        /// <returns></returns>
        private async static Task<bool> CalcClothoidCurveIP(CenterLineTool data, HelemData prevHelem, DbPI prevIP, DbPI prdIP, DbPI nextIP, HelemData helemKA1, HelemData helemKE1, HelemData helemEC)
        {
            // Entry clothoid, then arc ending at EC. Lb and Ii come from CalcLb_Ii when IA is null
            // and from CalcLb otherwise.
            var clothoidParam1 = new ClothoidParameter();
            var clothoidParam2 = new ClothoidParameter();

            // R is taken unsigned; CalcHelemKE2 uses its magnitude.
            double Ri = prdIP.R;
            double Lb, Ii;

            //IP座標取得
            if (!prdIP.IA.HasValue)
            {
                var retData = await CalcLb_Ii(data, prevHelem, prevIP, prdIP, nextIP, clothoidParam1, clothoidParam2);
                if (!retData.Result)
                {
                    return false;
                }
                Lb = retData.Lb;
                Ii = retData.Ii;
            }
            else
            {
                var retData = await CalcLb(data.DataCenter, data.IPList, prevIP, prdIP, clothoidParam1, clothoidParam2);
                if (!retData.Result)
                {
                    return false;
                }
                Lb = retData.Lb;
                Ii = (double)prdIP.IA;
            }
            // The turn sign for the clothoid and the arc comes from Ii, with zero counted as
            // positive.
            int f = Ii < 0 ? -1 : 1;

            CalcHelemKA1(prevHelem, Lb, ref helemKA1);
            double Alpha = (double)(helemKA1.TangentAngle + (Angle)(clothoidParam1.Sigma * f));
            CalcHelemKE1(helemKA1, Alpha, f, clothoidParam1, ref helemKE1);
            // The arc angle subtracts both Tau values; clothoidParam2 holds the values
            // CalcClothoidTsd derived from A2.
            Alpha = Ii * f - (clothoidParam1.Tau + clothoidParam2.Tau);
            CalcHelemKE2(helemKE1, Alpha, Ri, f, ref helemEC);

            // The arc's end is retyped as EC, after which the line is straight.
            helemEC.PTType = PTType.EC;
            helemEC.LineType = LineType.Straight;

            return true;
        }

        /// <summary>
        /// 曲線-クロソイドの線形算出
        /// </summary>
        /// <param name="data"></param>
        /// <param name="prevHelem"></param>
        /// <param name="prevIP"></param>
        /// <param name="prdIP"></param>
        /// <param name="nextIP"></param>
        /// <param name="helemBC"></param>
        /// <param name="helemKA2"></param>
        /// <param name="helemKE2"></param>
        /// <returns></returns>
        private async static Task<bool> CalcCurveClothoidIP(CenterLineTool data, HelemData prevHelem, DbPI prevIP, DbPI prdIP, DbPI nextIP, HelemData helemBC, HelemData helemKA2, HelemData helemKE2)
        {
            // Arc from BC, then exit clothoid to KA2.
            var clothoidParam1 = new ClothoidParameter();
            var clothoidParam2 = new ClothoidParameter();

            // Held as Distance and passed to CalcHelemKE2, which uses its magnitude.
            Distance Ri = prdIP.R;
            double Ii, Lb;

            int sign;

            if (!prdIP.IA.HasValue)
            {
                var retData = await CalcLb_Ii(data, prevHelem, prevIP, prdIP, nextIP, clothoidParam1, clothoidParam2);
                if (!retData.Result)
                {
                    return false;
                }
                Lb = retData.Lb;
                Ii = retData.Ii;
            }
            else
            {
                var retData = await CalcLb(data.DataCenter, data.IPList, prevIP, prdIP, clothoidParam1, clothoidParam2);
                if (!retData.Result)
                {
                    return false;
                }
                Lb = retData.Lb;
                Ii = (double)prdIP.IA;
            }
            // The turn sign comes from Ii, with zero counted as positive.
            sign = Ii < 0 ? -1 : 1;

            // BC is placed like KA1 and then retyped as a curve start.
            CalcHelemKA1(prevHelem, Lb, ref helemBC);

            helemBC.PTType = PTType.BC;
            helemBC.LineType = LineType.Curve;

            //P019
            double Alpha = (double)Ii * sign - (clothoidParam1.Tau + clothoidParam2.Tau);
            // The arc from BC runs through the angle left after both Tau values.
            CalcHelemKE2(helemBC, Alpha, Ri, sign, ref helemKE2);
            // The exit clothoid runs from the arc's end to KA2.
            CalcHelemKA2(helemKE2, sign, clothoidParam2, ref helemKA2);

            return true;
        }
        /// <summary>
        /// 重複区間の距離と作設物が設計が有効かをチェック
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="ipList"></param>
        /// <param name="ip"></param>
        /// <param name="diffLength"></param>
        /// <param name="messageFormat1"></param>
        /// <param name="messageFormat2"></param>
        /// <returns></returns>
        private async static Task<bool> CheckOverlapDist(DataCenter dataCenter, List<DbPI> ipList, DbPI ip, double diffLength, string messageFormat1, string messageFormat2)
        {
            // When dataCenter or ip is null, or either message is empty, no check is made and true
            // is returned.
            if (dataCenter != null &&
                !string.IsNullOrEmpty(messageFormat1) &&
                !string.IsNullOrEmpty(messageFormat2) &&
                ip != null)
            {
                // The hard limit comes first, so an overlap beyond -0.005 stops without asking the
                // user.
                if (!await CheckOverlapDistLimitation(ip, diffLength,
                   messageFormat1))
                {
                    return false;
                }
                // Otherwise the user decides whether to continue.
                if (!await CheckOverlapDistContinue(dataCenter, ipList, ip, diffLength,
                   messageFormat2))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Warns and returns false when diffLength is below -0.005. The message gets the limit
        /// formatted at 0.001, the IP name, and the overlap formatted at 0.0001.
        /// </summary>
        private async static Task<bool> CheckOverlapDistLimitation(DbPI ip, double diffLength, string messageFormat)
        {
            //-0.005m以上の重複がある場合は、エラー・中断とする
            if (diffLength < OverlapDistLimitation)
            {
                // Formats the limit's magnitude.
                var ovarll = ToString(Math.Abs(OverlapDistLimitation), 1 / 1000D);
                var ipFormat = ip.PointCtrl.PointName;
                await MesBox.ShowWarningAsync(string.Format(messageFormat, ovarll, ipFormat, ToString(diffLength)));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks the user whether to accept the overlap. Yes sets bit 0 of the IP's Attributes and
        /// returns true; no returns false. Returns false when any argument is null, unlike
        /// CheckOverlapDist, which returns true in that case.
        /// </summary>
        private async static Task<bool> CheckOverlapDistContinue(DataCenter dataCenter, List<DbPI> ipList, DbPI ip, double diffLength, string messageFormat2)
        {
            if (dataCenter != null && ip != null && ipList != null)
            {
                var pointName = ip.PointCtrl.PointName;
                var ipIndex = ipList.FindIndex(pt => pt.PointCtrl.PointName == pointName);

                if ((ip.Attributes & 1) == 0 ||
                    (ip.Attributes & 1) != 0)
                {
                    if (await MesBox.ShowQuestionAsync(
                        string.Format(
                        messageFormat2,
                        pointName,
                        ToString(diffLength))))
                    {
                        // The acceptance is kept on the IP by setting bit 0 of its Attributes.
                        ip.Attributes |= 1;

                        //数値を次点変更
                        if (ip.PI_ID != 0)
                        {
                            // Written to the database only for an IP with a nonzero PI_ID.
                            ip.UpdateToDB(dataCenter.DBConnection);
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Formats a distance with the distance unit at the 0.0001 overlap step.
        /// </summary>
        private static string ToString(double input)
        {
            return RoundEx.ToString(
                input,
                ConstantData.DistanceUnit,
                OverlapDistRound,
                true
                );
        }

        /// <summary>
        /// Same as the other overload with a caller-chosen rounding step.
        /// </summary>
        private static string ToString(double input, double round)
        {
            return RoundEx.ToString(
                input,
                ConstantData.DistanceUnit,
                round,
                true
                );
        }

        /// <summary>
        /// Stores the result of CalcCenterLine: element points, geometry elements, IP coordinates
        /// and the horizontal record. Each step updates a local list by ref, and the data property
        /// is set only when the step reports success. Always returns true.
        /// </summary>
        public static bool CreateDataAddToDB(CenterLineTool data)
        {
            if (data != null)
            {
                //helelListから除外する前に、SP点作成
                List<HelemData> helemSPList = new List<HelemData>();

                // Properties cannot be passed by ref, so the lists are worked on as locals.
                var helemList = data.HelemList;
                var elemPntList = data.ElemPntList;
                //HelemListから、法線点情報(元データ)をクリア
                if (CenterLineTool.ClearRoad(data.DataCenter, ref elemPntList))
                {
                    data.ElemPntList = elemPntList;
                }

                //SP点を一旦、SPリストに格納し、HelemListから除外
                if (RemoveSPItem(ref helemList, ref helemSPList))
                {
                    // SP points are taken out before element points and geometry elements are
                    // built. AddToDBGmElement pairs helemList and elemPntList by position, so SP
                    // points would break that pairing.
                    data.HelemList = helemList;
                }

                //SPListから中間点を打設
                if (CalcMiddlePoint(ref helemList))
                {
                    // Overlapping neighbours are joined before anything is written, so every
                    // element has a non-negative length.
                    data.HelemList = helemList;
                }

                //ELEMENT_PNT+SPDataBase追加
                //SP点以外
                if (AddToDBElementPntFromHelemList(data.DataCenter, helemList, ref elemPntList))
                {
                    // One database point is created for each element after the first.
                    data.ElemPntList = elemPntList;
                }

                //以下要素情報
                var gmElemList = data.GmElemList;
                // state becomes false when any geometry element could not be fitted and is stored
                // as CalcState.
                var state = false;
                if (AddToDBGmElement(data.DataCenter, ref helemList, elemPntList, data.IPList, ref gmElemList, ref state))
                {
                    data.CalcState = state;
                    data.GmElemList = gmElemList;
                    data.HelemList = helemList;
                }

                //IPADの場合は座標を登録
                CalcIPADCoordinate(data.DataCenter, data.DataCenter.Horizontal, data.Method, data.HelemList, data.IPList);

                //ELEMENT_PNT+CP追加
                if (AddToDBElementPntSP(data.DataCenter, helemSPList, ref elemPntList))
                {
                    // SP points are added after the geometry elements, so they never act as
                    // element boundaries.
                    data.ElemPntList = elemPntList;
                }

                // Needs the final element list to set the total length.
                UpdateHorizontal(data.DataCenter, data.GmElemList);
            }

            // Callers read problems from CalcState, not from this return value.
            return true;
        }

        /// <summary>
        /// SPという名称のPointCtrlだけをHelemListから除外
        /// </summary>
        /// <param name="helemList"></param>
        /// <param name="helemSPList"></param>
        /// <returns></returns>
        private static bool RemoveSPItem(ref List<HelemData> helemList, ref List<HelemData> helemSPList)
        {
            //ヘルメリスト内のHelemData.PTTypeがSPのみのリストを作成
            if (helemList != null)
            {
                // The match is by point type, not by name.
                var helemSPListTmp = helemList.FindAll(input => input.PTType == PTType.SP);
                //SPのみのリスト内に１件以上あれば、HelemListから除外
                if (helemSPListTmp != null)
                {
                    if (helemSPList == null)
                    {
                        helemSPList = new List<HelemData>();
                    }
                    // Appended to whatever helemSPList already holds.
                    helemSPList.AddRange(helemSPListTmp);

                    // Each collected SP element is removed from the element list by equality.
                    foreach (var input in helemSPList)
                    {
                        helemList.Remove(input);
                    }
                }
                // Returns true whenever helemList is not null, even when it held no SP points.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 中間点打設するか判定
        /// </summary>
        /// <param name="helemList"></param>
        /// <returns></returns>
        private static bool CalcMiddlePoint(ref List<HelemData> helemList)
        {
            // Joins neighbouring elements whose cumulative distance goes backwards, which happens
            // when a small overlap was accepted.
            if (helemList != null)
            {
                // index + 1 runs past the end on the last pass, and the null check below skips
                // that pass.
                for (var index = 0; index < helemList.Count; index++)
                {
                    var prevHelem = Util.Find(helemList, index);
                    var nextHelem = Util.Find(helemList, index + 1);
                    if (prevHelem != null && nextHelem != null)
                    {
                        //帳簿距離を比較し終点(prevHelem)が始点(nextHelem)
                        var dlength =  nextHelem.CumulativeDist - prevHelem.CumulativeDist;
                        // Only a drop in cumulative distance is handled; equal distances are left
                        // alone.
                        if (dlength < 0)
                        {
                            //中間点打設
                            if (CalcMiddlePoint(dlength, ref prevHelem, ref nextHelem))
                            {
                                // The same objects are written back; the assignment keeps the list
                                // in step when ref replaces them.
                                helemList[index] = prevHelem;
                                helemList[index + 1] = nextHelem;
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 中間点を打設
        /// </summary>
        /// <param name="length"></param>
        /// <param name="prevHelem"></param>
        /// <param name="nextHelem"></param>
        /// <returns></returns>
        private static bool CalcMiddlePoint(double length, ref HelemData prevHelem, ref HelemData nextHelem)
        {
            // Splits an overlap between two neighbours. The earlier point moves back along its
            // tangent by half the overlap, and the later point is set onto it. Example: cumulative
            // 105.000 and 104.996 give -0.004, so the earlier point moves back 0.002 to 104.998
            // and the later one copies that position, distance and tangent.
            if (length < 0)
            {
                // Half of a negative value, so the move below goes backwards along the tangent.
                length = 0.5 * length;
                //終点(prevHelem)延長
                prevHelem.N = prevHelem.N + (Distance)(length * Math.Cos(prevHelem.TangentAngle));
                prevHelem.E = prevHelem.E + (Distance)(length * Math.Sin(prevHelem.TangentAngle));
                prevHelem.CumulativeDist += (Distance)length;

                //始点(nextHelem)調整
                nextHelem.N = prevHelem.N;
                // The later point takes the earlier one's tangent as well as its position.
                nextHelem.E = prevHelem.E;
                nextHelem.CumulativeDist = prevHelem.CumulativeDist;
                nextHelem.TangentAngle = prevHelem.TangentAngle;
                return true;
            }
            return false;
        }

        /// <summary>
        /// IPP点以外を追加(AddToDBELElementPnt)
        /// </summary>
        /// <param name="helemList"></param>
        /// <returns></returns>
        private static bool AddToDBElementPntFromHelemList(DataCenter dataCenter, List<HelemData> helemList, ref List<DbElementPnt> elemPntList)
        {
            // Creates and stores a database point for each element except the first, which is the
            // start point taken from the element point list; SP elements are written but not added
            // to elemPntList.
            if (dataCenter != null && helemList != null)
            {
                int index = 0;
                foreach (var helem in helemList)
                {
                    // Index 0 is skipped because the start element point already exists in
                    // elemPntList.
                    if (index != 0)
                    {
                        // The point is written to the database even when it is not added to the
                        // list.
                        var dbElement = AddToDBElementPnt(dataCenter, helem);
                        if (dbElement != null &&
                            helem.PTType != PTType.SP)
                        {
                            elemPntList.Add(dbElement);
                        }
                    }
                    index++;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 座標点情報(ElementPnt)を作成してDBに追加
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="helem"></param>
        /// <returns></returns>
        private static DbElementPnt AddToDBElementPnt(DataCenter dataCenter, HelemData helem)
        {
            // Creates an element point from the element's position and name on the current
            // horizontal record, marks it as automatically input, and writes it to the database.
            // Returns null without writing when there is no database connection.
            if (dataCenter != null && dataCenter.DBConnection != null)
            {
                // A new point each call; the same element passed twice gives two rows.
                var pt = new DbElementPnt()
                {
                    CoordValue = new Coordinate(helem.N, helem.E),
                    PointCtrl =
                    {
                        PointName = helem.Name
                    },
                    HorizontalID = dataCenter.Horizontal.HorizontalID,
                    DataSource = DataSource.AutomaticallyInput
                };
                pt.AddToDB(dataCenter.DBConnection);

                return pt;
            }
            return null;
        }

        /// <summary>
        /// DB上にデータ保存
        /// </summary>
        /// <param name="helemList"></param>
        /// <param name="elemPntList"></param>
        /// <param name="ipList"></param>
        /// <param name="gmElemList"></param>
        /// <param name="calcState"></param>
        /// <returns></returns>
        private static bool AddToDBGmElement(DataCenter dataCenter, ref List<HelemData> helemList, List<DbElementPnt> elemPntList, List<DbPI> ipList, ref List<DbGmElement> gmElemList, ref bool calcState)
        {
            // Builds one geometry element per pair of neighbouring points. helemList[index] is
            // paired with elemPntList[index], so both lists must be in the same order. Each
            // element's start distance is chained from the previous element's start plus length.
            // calcState turns false when any element cannot be fitted, but the loop continues.
            calcState = true;
            // Returns false with calcState true when a required list or dataCenter is missing.
            if (dataCenter != null && helemList != null && elemPntList != null)
            {
                //前始点時点接線角
                var prevAngle = dataCenter.Horizontal.TangentAngle;

                //前始点累加距離
                Distance cumulativeDist = 0;
                //前始点名称
                HelemData prevHelem = Util.Find(helemList, 0);
                if (prevHelem != null)
                {
                    // The chain starts at the first element's cumulative distance.
                    cumulativeDist = prevHelem.CumulativeDist;
                }

                // prdIndex rises by one each pass and falls back by one after a zero-length
                // element; ElementCalc receives it with each element.
                var prdIndex = 0;
                for (int index = 0; index < helemList.Count; index++)
                {
                    //現在のelemData 
                    var helem = Util.Find(helemList, index);
                    if (helem != null)
                    {
                        //SP以外
                        if (index + 1 == elemPntList.Count)
                        {
                            // Stops at the last point, which has no following point to close an
                            // element.
                            break;
                        }

                        var gmElem = new DbGmElement();

                        //要素間処理上IP_IDを付与。DB登録時は元に戻す
                        if (helem.PI_ID != 0)
                        {
                            // The element is linked to the IP that produced its point.
                            var prevIP = ipList.Find(ip => ip.PI_ID == helem.PI_ID);
                            if (prevIP != null)
                            {
                                gmElem.PI_ID = helem.PI_ID;
                            }

                            // After a hairpin IP the element starts at the running angle left by
                            // FixGmElement.
                            if (prevIP.IPType == IPType.Hairpin)
                            {
                                gmElem.TangentAngle = prevAngle;
                            }
                        }

                        // The start distance comes from the chain, not from the HelemData, so
                        // accepted overlaps do not shift later elements.
                        gmElem.CumulativeDist = cumulativeDist;

                        // Length is the cumulative difference to the next point. For example,
                        // 120.5 and 135.0 give 14.5.
                        gmElem.Length = helemList[index + 1].CumulativeDist - helemList[index].CumulativeDist;
                        // The element's own distance is overwritten with the chained value for the
                        // calls below.
                        helem.CumulativeDist = cumulativeDist;

                        // Lengths under 0.000001 count as zero.
                        if (gmElem.Length < 0.000001)
                        {
                            gmElem.Length = 0;
                            if (prdIndex > 0)
                            {
                                prdIndex--;
                            }
                        }

                        // The start and end points of this element in the element point list.
                        var prevPnt = Util.Find(elemPntList, index);
                        var nextPnt = Util.Find(elemPntList, index + 1);

                        switch (helem.LineType)
                        {
                            case LineType.Straight:
                                ElementCalc.SetStraightLine(ref gmElem,
                                                            prevPnt,
                                                            helem.CumulativeDist,
                                                            prdIndex);
                                break;

                            case LineType.Curve:
                                // The turn direction comes from the sign of the start radius set
                                // in CalcWriteIP; the magnitude is passed separately.
                                var direction = helem.SR < 0 ? DirectionType.CCW : DirectionType.CW;
                                ElementCalc.SetCurveLine(ref gmElem,
                                                         prevPnt,
                                                         helem.CumulativeDist,
                                                         direction,
                                                         Math.Abs(helem.SR),   //半径[m]
                                                         prdIndex);
                                break;

                            case LineType.ClothoidF:
                            case LineType.ClothoidR:
                                // A clothoid counts as counter-clockwise when any of its signed
                                // values is negative.
                                direction = (helem.SR < 0 || helem.A < 0 || helem.ER < 0) ?
                                            DirectionType.CCW : DirectionType.CW;
                                ElementCalc.SetClothoidLine(ref gmElem,
                                                            prevPnt,
                                                            helem.CumulativeDist,
                                                            direction,
                                                            Math.Abs(helem.SR),     //始終点で半径が一致しない場合は
                                                            Math.Abs(helem.A),      //要素修正を行わないようにする
                                                            Math.Abs(helem.ER),
                                                            prdIndex);
                                break;
                        }

                        // FixGmElement updates prevAngle by ref, so each element starts at the
                        // angle the previous one ended with.
                        if (!ElementCalc.FixGmElement(dataCenter,
                                                     prevPnt,
                                                     nextPnt,
                                                     ref gmElem, ref gmElemList, ref prevAngle))
                        {
                            calcState = false;
                        }
                        // The next element starts where this one ends.
                        cumulativeDist = gmElem.CumulativeDist + gmElem.Length;
                    }
                    // Incremented on every pass, including one with a null element.
                    prdIndex++;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 角度法においてIP交点座標計算
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="horizontal"></param>
        /// <param name="method"></param>
        /// <param name="helemList"></param>
        /// <param name="ipList"></param>
        /// <returns></returns>
        private static bool CalcIPADCoordinate(DataCenter dataCenter, DbHorizontal horizontal, HorizontalMethod method,
            List<HelemData> helemList, List<DbPI> ipList)
        {
            // Only the IPAngDist method works out IP coordinates here, from the placed elements,
            // because its IPs were entered as angles and distances.
            if (dataCenter != null && dataCenter.DBConnection != null &&
                horizontal != null && method == HorizontalMethod.IPAngDist)
            {

                // Holds the last element found for the current IP.
                HelemData datum = null;
                for (int index = 0; index < ipList.Count; index++)
                {
                    var ip = ipList[index];

                    // The first IP takes the start element's position; unlike the other IPs it is
                    // not written to the database here.
                    if (index == 0)
                    {
                        var firstHelem = Util.Find(helemList, 0);
                        if (firstHelem != null)
                        {
                            // Set only in memory.
                            ip.CoordValue = new Coordinate(firstHelem.N, firstHelem.E);
                        }
                    }
                    else if (ip.IPType == IPType.Hairpin)
                    {
                        // For a hairpin, the first element of the IP that starts an arc (BC, KE1
                        // or KE2) is the reference.
                        datum = helemList.Find(helem => ip.PI_ID == helem.PI_ID &&
                            (helem.PTType == PTType.BC ||
                            helem.PTType == PTType.KE1 ||
                            helem.PTType == PTType.KE2));

                        if (datum != null)
                        {
                            // The offset is R, or A1 when R is zero.
                            Distance R = ip.R != 0 ? (Distance)ip.R : (Distance)ip.A1.Value;

                            // Clockwise offsets to the right of the tangent, counter-clockwise to
                            // the left.
                            int sgn = (ip.Direction == DirectionType.CCW) ? -1 : 1;
                            // Example: tangent 0 (heading N), clockwise and R 50 give angle π/2,
                            // so the IP lies 50 to the E of the reference.
                            var ta = datum.TangentAngle + (Angle)(Math.PI / 2 * sgn);
                            var N = datum.N + R * (Distance)Math.Cos(ta);
                            var E = datum.E + R * (Distance)Math.Sin(ta);
                            ip.CoordValue = new Coordinate(N, E);
                            ip.UpdateToDB(dataCenter.DBConnection);
                        }
                    }
                    else
                    {
                        // For other IPs, the last element recorded for the IP is used.
                        datum = helemList.FindLast(helem => ip.PI_ID == helem.PI_ID);
                        if (datum != null)
                        {
                            // A straight bend's own point is the IP itself.
                            if (datum.PTType == PTType.IP)
                            {
                                ip.CoordValue = new Coordinate(datum.N, datum.E);
                                ip.UpdateToDB(dataCenter.DBConnection);
                            }
                            else
                            {
                                // The first element recorded for the IP, with the incoming
                                // tangent, is paired with the last one, with the outgoing tangent.
                                var ipHelem = helemList.Find(helem => ip.PI_ID == helem.PI_ID);
                                if (ipHelem != null)
                                {
                                    var ipCoord = new Coordinate(ipHelem.N, ipHelem.E);
                                    var helemCoord = new Coordinate(datum.N, datum.E);
                                    var coord = new Coordinate();
                                    // Lines through both points along their tangents; where they
                                    // cross is the IP.
                                    var lineIP = new Line2D(ipCoord, ipHelem.TangentAngle);
                                    var lineHelem = new Line2D(helemCoord, datum.TangentAngle);
                                    // coord receives the intersection.
                                    BasicCalc2D.GetIntersect2L(lineIP, lineHelem, ref coord);

                                    ip.CoordValue = new Coordinate(coord.N, coord.E);
                                    ip.UpdateToDB(dataCenter.DBConnection);
                                }
                            }
                        }

                    }
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// 副点情報作成
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="helemSPList"></param>
        /// <param name="elemPntList"></param>
        /// <returns></returns>
        private static bool AddToDBElementPntSP(DataCenter dataCenter, List<HelemData> helemSPList, ref List<DbElementPnt> elemPntList)
        {
            // Writes each SP element as a database point and appends it, creating the list when it
            // is null.
            if (dataCenter != null && helemSPList != null)
            {
                foreach (var helem in helemSPList)
                {
                    // Returns null without a database connection, and such points are skipped.
                    var pt = AddToDBElementPnt(dataCenter, helem);
                    if (pt != null)
                    {
                        if (elemPntList == null)
                        {
                            elemPntList = new List<DbElementPnt>();
                        }
                        elemPntList.Add(pt);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 中心線データ取り込みでのHorizon情報を登録
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="gmElemList"></param>
        /// <returns></returns>
        private static bool UpdateHorizontal(DataCenter dataCenter, List<DbGmElement> gmElemList)
        {
            // Sets the horizontal record's length from the final element and marks the centre line
            // as done.
            if (dataCenter != null && dataCenter.Horizontal != null && gmElemList != null)
            {
                var horizontal = dataCenter.Horizontal;

                // The last geometry element gives the end of the line.
                var gmElem = Util.Find(gmElemList, gmElemList.Count - 1);
                if (gmElem != null)
                {
                    // Length is the end of the last element minus the horizontal start. For
                    // example, start 100 and last element 480 + 20 give 400.
                    horizontal.Length = gmElem.CumulativeDist + gmElem.Length - horizontal.CumulativeDist;
                    CenterLineTool.SetHorizontalStationNo(ref horizontal);
                    horizontal.InputStat = DBManager.InputStat.CenterDone;
                    horizontal.UpdateToDB(dataCenter.DBConnection);

                    return true;
                }
                else
                {
                    //1件も追加できなかった場合
                    horizontal.Length = 0;
                    // No element was created: the length is 0, and the record is still marked done
                    // and saved.
                    CenterLineTool.SetHorizontalStationNo(ref horizontal);
                    horizontal.InputStat = DBManager.InputStat.CenterDone;
                    horizontal.UpdateToDB(dataCenter.DBConnection);
                    return true;
                }
            }
            return false;
        }




        #region "AsyncData"
        /// <summary>
        /// Async methods cannot have ref or out parameters, so these classes carry results back
        /// from the async helpers instead.
        /// </summary>
        private class BaseAsyncData
        {
            public BaseAsyncData()
            {
                // False by default, so every early return before Result is set reports failure.
                Result = false;
            }
            public bool Result { get; set; }
        }

        /// <summary>
        /// lbを返す
        /// </summary>
        private class AsyncData1 : BaseAsyncData
        {
            /// <summary>
            /// Carries the straight length Lb.
            /// </summary>
            public AsyncData1()
            {
                Lb = 0;
            }
            public double Lb { get; set; }
        }

        /// <summary>
        /// lbとIiを返す
        /// </summary>
        private class AsyncData2 : AsyncData1
        {
            /// <summary>
            /// Adds the IP angle Ii.
            /// </summary>
            public AsyncData2()
            {
                Ii = 0;
            }
            public double Ii { get; set; }
        }

        /// <summary>
        /// Adds the corrected previous tangent that CalcPrevHairPinParam returns.
        /// </summary>
        private class AsyncData3 : AsyncData2
        {
            public AsyncData3()
            {
                prevTA = 0;
            }
            /// <summary>
            /// CalcLb_Ii writes this into the previous element's tangent.
            /// </summary>
            public double prevTA { get; set; }
        }

        /// <summary>
        /// Tsd1とTsd2を返す
        /// </summary>
        private class AsyncData4 : BaseAsyncData
        {
            /// <summary>
            /// Carries the incoming and outgoing tangent lengths.
            /// </summary>
            public AsyncData4()
            {
                Tsd1 = Tsd2 = 0;
            }
            /// <summary>
            /// クロソイド始点
            /// </summary>
            public double Tsd1 { get; set; }

            /// <summary>
            /// クロソイド終点
            /// </summary>
            public double Tsd2 { get; set; }
        }

        /// <summary>
        /// Carries one computed element.
        /// </summary>
        private class AsyncData5 : BaseAsyncData
        {
            public AsyncData5()
            {
                // The element is allocated up front so helpers can write its fields without
                // creating it.
                HelemData = new HelemData();
            }
            public HelemData HelemData { get; set; }
        }
        #endregion

        /// <summary>
        /// Holds a pair of status constants and the IPTypeUndefined marker.
        /// </summary>
        private class PPPP
        {
            public static class IPCalcStatusT
            {
                public const int Undefined = 0;
                public const int Continue = 1;
            }
            /// <summary>
            /// Cast of a number to IPType, used as the marker type for the start IP that
            /// SetStartPoint inserts outside IPAngDist.
            /// </summary>
            public static IPType IPTypeUndefined => (IPType)10;
        }
    }
}
