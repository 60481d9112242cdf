/*
 * Draws one measured cross-section together with its width stakes and answers selections on that
 * drawing. DrawElement must run first. It creates the XSecWidthCadDraw, keeps the returned list of
 * drawn points, and builds a pole list that joins each database tape-offset record to its drawn
 * point. SetSelectedItemInfo turns a picked point or line into the toast text. FindSelectedData
 * matches a picked line to a pole by layer, colour and the IDs packed into the line's DataHandle,
 * and it redraws a highlight on the dedicated SurveXSecPole layer. Before any drawing, the
 * selection and name methods return false, null or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断エレメントを表示する時に使用する汎用ツールクラス
    /// </summary>
    public class XSecWidthCadDrawTool
    {
        #region delegate
        /// <summary>
        /// These delegate types let SetSelectedItemInfoMain receive the point and line handlers as
        /// parameters.
        /// </summary>
        private delegate bool SelectedPointEntityDelegate(CadPointEntity cadPointEntity, List<XSecMapData> mapDataList, ref string selectedItemMessage);
        private delegate bool SelectedLineEntityDelegate(CadControl.SelectEntityEventArgs e, XSecWidthCadDraw xSectionCadDraw, List<XSecMapData> mapDataList, ref string selectedItemMessage);
        #endregion delegate

        #region Attribute
        /// <summary>
        /// CAD描画クラスを取得、設定します。
        /// </summary>
        public XSecWidthCadDraw XSecWidthCadDraw
        {
            // A new instance replaces this on each successful DrawElement call. Its
            // CadLineEntityList and ListAllData are read later for selection and naming.
            get;
            private set;
        }

        /// <summary>
        /// 選択項目データメッセージを取得します。
        /// </summary>
        public string SelectedItemMessage { get; protected set; }

        /// <summary>
        /// マップに描画した横断点情報を取得、設定します。
        /// </summary>
        private List<XSecMapData> ListPntMap
        {
            // The drawn points, in the order returned by DrawXSection. Line i of the drawing is
            // looked up at index i.
            get;
            set;
        }
        /// <summary>
        /// 幅杭リストのコレクションを取得、設定します。
        /// </summary>
        private List<PoleMapData> ListPoleMapData
        {
            // Null until a draw returns a point map. FindSelectedData returns null while it is
            // null.
            get;
            set;
        }
        #endregion
        #region Methods            

        /// <summary>
        /// 図エレメントを描画する
        /// </summary>
        /// <param name="xMeasurePnts">横断測定点</param>
        /// <param name="roadCadControl">横断CADコントロール</param>
        public bool DrawElement(DataCenter dataCenter, XMeasurePnts xMeasurePnts, ref XSectionCadControl roadCadControl)
        {
            // With a null point set or a null control, nothing is drawn and the earlier state is
            // kept.
            if (xMeasurePnts != null
                && roadCadControl != null)
            {
                this.XSecWidthCadDraw = new XSecWidthCadDraw(dataCenter, xMeasurePnts);
                List<XSecMapData> listPntMap = this.XSecWidthCadDraw.DrawXSection(roadCadControl);
                // The highlight layer is reset after drawing, so a red line from an earlier
                // selection does not remain.
                InitLayer(roadCadControl);
                // When DrawXSection returns null, the point map and pole list from the previous
                // section stay in place, even though XSecWidthCadDraw has been replaced.
                if (listPntMap != null)
                {
                    List<PoleMapData> listPoleMapData = new List<PoleMapData>();
                    // This list is passed by ref and replaced inside the call. If the data center
                    // or result list is null, it stays empty.
                    InitListPoleMapData(dataCenter, this.XSecWidthCadDraw.ListXMsrResult, listPntMap, ref listPoleMapData);
                    this.ListPntMap = listPntMap;
                    this.ListPoleMapData = listPoleMapData;
                }
                // Returns true even when DrawXSection gave no point map.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 幅杭リストのデータを参照する
        /// </summary>
        private static void InitListPoleMapData(DataCenter dataCenter, List<XMsrResult> listXMsrResult, List<XSecMapData> listPntMap, ref List<PoleMapData> listPoleMapData)
        {
            if (dataCenter != null
                && listXMsrResult != null)
            {
                // The new list replaces the caller's list, so the result does not depend on what
                // was passed in.
                listPoleMapData = new List<PoleMapData>();
                // 最初に幅杭のデータを取り出す

                foreach (XMsrResult item in listXMsrResult)
                {
                    // One database query runs for each measured result.
                    List<XMeasureTapeOffset> listTapeOffset = XMeasureControl.GetXMeasureTapeOffsetListFromDB(dataCenter, item.XMeasurePntID);
                    // Only results for which Util.Find returns an item at index 0 add their tape
                    // offsets to the pole list.
                    if (Util.Find(listTapeOffset, 0) != null)
                    {
                        // 上記のデータを幅杭リストに採用する
                        foreach (XMeasureTapeOffset xMeasureTapeOffset in listTapeOffset)
                        {
                            PoleMapData poleMapData = new PoleMapData();
                            poleMapData.XMeasureTapeOffset = xMeasureTapeOffset;
                            // The result is matched by comparing its XMeasurePntID with the
                            // offset's XSTapeOffsetID. With no match, Vector keeps its default
                            // value.
                            XMsrResult resultItem = listXMsrResult.Find(input => input.XMeasurePntID == xMeasureTapeOffset.XSTapeOffsetID);
                            if (resultItem != null)
                            {
                                poleMapData.Vector = resultItem.Vector;
                            }
                            listPoleMapData.Add(poleMapData);
                        }
                    }
                }
                // 次に、CADデータと幅杭リストを同期（結合）させる
                foreach (XSecMapData mapItem in listPntMap.Where(x => x.PointType == 64))
                {
                    // Only map points with PointType 64 are considered. SelectedPointEntityMain
                    // gives this same value the pole label when a point has no name.
                    PoleMapData result = listPoleMapData.Find(x => x.XMeasureTapeOffset.XSTapeOffsetID == mapItem.XMeasurePntID);
                    if (result != null)
                    {
                        // Poles that get no CAD point here keep a null CadPointEntity, and
                        // FindFilterLine never matches them.
                        result.CadPointEntity = mapItem.CadPointEntity;
                    }
                }
            }
        }
        #endregion
        #region CADデータ選択時の情報を取得
        /// <summary>
        /// 選択点情報を設定します。
        /// </summary>
        /// <param name="e">CAD描画制御イベント引数</param>
        public bool SetSelectedItemInfo(Cad.CadControl.SelectEntityEventArgs e)
        {
            // The result is written to SelectedItemMessage even on failure, and then cleared. A
            // stale message from an earlier pick therefore never remains.
            string selectedItemMessage = string.Empty;
            bool result = XSecWidthCadDrawTool.SetSelectedItemInfoMain(e, this.XSecWidthCadDraw, this.ListPntMap, XSecWidthCadDrawTool.SetSelectedPointInfo, XSecWidthCadDrawTool.SetSelectedLineInfo, ref selectedItemMessage);
            this.SelectedItemMessage = selectedItemMessage;
            if (result == false)
            {
                this.SelectedItemMessage = string.Empty;
            }
            return result;
        }

        private static bool SetSelectedItemInfoMain(Cad.CadControl.SelectEntityEventArgs e, XSecWidthCadDraw xSectionCadDraw, List<XSecMapData> ListPntMap, SelectedPointEntityDelegate funcA, SelectedLineEntityDelegate funcB, ref string selectedItemMessage)
        {
            if (e != null)
            {
                // The placeholder point sits at a default Coordinate. If the pick contains no
                // point entity, its location stays at the default and the line handler is used.
                CadPointEntity pointEntity = new CadPointEntity(new Coordinate(), string.Empty, string.Empty);
                foreach (CadEntity entity in e.EntityList)
                {
                    if (entity.Type == ObveDex.Mobile.Cad.CadEntity.EntityType.Point)
                    {
                        pointEntity = entity as CadPointEntity;
                        break;
                    }
                }
                Coordinate coord = pointEntity.Location;
                // A default location means no point was picked, so the selection is handled as a
                // line.
                if (coord.Equals(new Coordinate()) == false)
                {
                    if (funcA != null)
                    {
                        // When a point was picked but funcA is null, the method returns false
                        // without trying the line handler.
                        return funcA(pointEntity, ListPntMap, ref selectedItemMessage);
                    }
                }
                else if (funcB != null)
                {
                    return funcB(e, xSectionCadDraw, ListPntMap, ref selectedItemMessage);
                }
            }
            return false;
        }

        /// <summary>
        /// 選択点情報を設定します。
        /// </summary>
        /// <param name="pt">CAD点エンティティ</param>
        /// <param name="mapDataList">マップ情報</param>
        /// <returns>情報を設定した場合はtrue</returns>
        private static bool SetSelectedPointInfo(CadPointEntity pt, List<XSecMapData> mapDataList, ref string selectedItemMessage)
        {
            if (pt != null
                && mapDataList != null
                && mapDataList.Count > 0)
            {
                // interpした点情報
                XSecMapData targetData = 
                    mapDataList.Find(input =>
                    {
                        // The picked point is matched by exact coordinate equality with the drawn
                        // positions.
                        return (input.Coord.Coordinate == pt.Location);
                    });
                if (targetData != null)
                {
                    // The center point is found by its display name matching the center label
                    // resource. Without it, the CL width and height difference are left blank.
                    XSecMapData centerData = mapDataList.Find(input =>
                    {
                        return (input.CadPointEntity.Name == Resources.SurveyXSectionWidth_PointTypeCenter);
                    });
                    selectedItemMessage = SelectedPointEntityMain(targetData, centerData);
                    // Succeeds only when a non-empty message was built.
                    return (string.IsNullOrEmpty(selectedItemMessage) == false);
                }
            }
            return false;
        }

        /// <summary>
        /// 選択線情報を設定します。
        /// </summary>
        /// <param name="e">CAD描画制御イベント引数</param>
        /// <param name="xSectionCadDraw">横断CAD描画情報</param>
        /// <param name="mapDataList">マップ情報</param>
        /// <returns>情報を設定した場合はtrue</returns>
        private static bool SetSelectedLineInfo(Cad.CadControl.SelectEntityEventArgs e, XSecWidthCadDraw xSectionCadDraw, List<XSecMapData> mapDataList, ref string selectedItemMessage)
        {
            if (e != null && mapDataList != null)
            {
                // The placeholder is not in CadLineEntityList, so IndexOf returns -1 when the pick
                // contains no line.
                CadLineEntity line = new CadLineEntity(new Coordinate(), new Coordinate());

                foreach (CadEntity entity in e.EntityList)
                {
                    if (entity.Type == ObveDex.Mobile.Cad.CadEntity.EntityType.Line)
                    {
                        line = entity as CadLineEntity;
                        break; // 最初の１件を選択する
                    }
                }
                // The position of the line in the drawing's line list is used as a position in the
                // point map. Line i runs from point i to point i+1.
                int index = xSectionCadDraw.CadLineEntityList.IndexOf(line);
                XSecMapData lineData = Util.Find(mapDataList, index);
                if (lineData != null)
                {
                    string message = string.Empty;
                    foreach (XSecMapData cl in mapDataList)
                    {
                        // Only the center point triggers the directional message, and only for an
                        // index inside the point map.
                        if (cl.CadPointEntity.Name == Resources.SurveyXSectionWidth_PointTypeCenter && 0 <= index && index < mapDataList.Count)
                        {
                            // The CLLength of the center and the CLLength of the line's start
                            // point decide the direction in which the line is measured.
                            if (SetSelectedLineInfoMain(index, mapDataList, cl.ComposedPoint.CLLength, lineData.ComposedPoint.CLLength, ref message))
                            {
                                selectedItemMessage = message;
                                return true;
                            }
                        }
                    }
                    // Without a center point, or when the directional message is empty, a message
                    // is built from empty line info.
                    if (SetLineInfoEmpty(ref message))
                    {
                        selectedItemMessage = message;
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion
        #region SetSelectedItemInfoの一部
        /// <summary>
        /// 選択線情報を設定します。
        /// </summary>
        /// <param name="index">線の番号</param>
        /// <param name="mapDataList">マップ情報</param>
        /// <returns>情報を設定した場合はtrue</returns>
        private static bool SetSelectedLineInfoMain(int index, List<XSecMapData> mapDataList, double clOffset0, double clOffset1, ref string message)
        {
            if (mapDataList != null)
            {
                XSectionLineInfo lineInfo = null;
                // With the center at CLLength 0 and the line start at -5, clOffset0 > clOffset1,
                // so the line runs from point index+1 to point index. With the start at 3, it runs
                // from index to index+1. Both cases need index+1 to be a valid element.
                if (clOffset0 > clOffset1)
                {
                    lineInfo = XSectionLineInfo.CalcXSectionLineInfo(mapDataList[index + 1].ComposedPoint, mapDataList[index].ComposedPoint); // 逆側
                }
                else
                {
                    lineInfo = XSectionLineInfo.CalcXSectionLineInfo(mapDataList[index].ComposedPoint, mapDataList[index + 1].ComposedPoint); // 本線外側
                }
                if (lineInfo != null)
                {
                    XSectionLineInfoEx xSectionLineInfoEx = new XSectionLineInfoEx(lineInfo);
                    // The message text comes from the shared XSectionCadControl formatter, which
                    // wraps the line info.
                    message = Mobile.App.XSectionCadControl.SelectedLineEntityMain(xSectionLineInfoEx);
                    return (string.IsNullOrEmpty(message) == false);
                }
            }
            return false;
        }

        private static bool SetLineInfoEmpty(ref string message)
        {
            // Wrapping null gives the formatter's output for a line that has no computed
            // information.
            XSectionLineInfoEx xSectionLineInfoEx = new XSectionLineInfoEx(null);
            message = Mobile.App.XSectionCadControl.SelectedLineEntityMain(xSectionLineInfoEx);
            return (string.IsNullOrEmpty(message) == false);
        }

        /// <summary>
        /// 選択点情報を設定します。
        /// </summary>
        /// <param name="targetData">選択点のマップ情報</param>
        /// <param name="centerData">中心点のマップ情報</param>
        /// <returns>情報の文字列</returns>
        private static string SelectedPointEntityMain(XSecMapData targetData, XSecMapData centerData)
        {
            if (targetData != null)
            {
                string name = Mobile.App.XSectionCadControl.GetString(Resources.CommonDetail_PointName, targetData.CadPointEntity.Name);
                // When the formatted name comes back empty and the point has PointType 64, the
                // pole label is used instead.
                if (name == string.Empty && targetData.PointType == 64)
                {
                    name = Mobile.App.XSectionCadControl.GetString(Resources.CommonDetail_PointName, Resources.SurveyXSectionWidth_PointTypePole);
                }
                // LCWidth
                string lcOffset = (targetData.ComposedPoint.CLLength == Distance.DataEmpty) ? " " : AppResources.ToString(targetData.ComposedPoint.CLLength);

                // The CL width is shown only when a center point exists. Otherwise a single space
                // is shown.
                string lcWidth = Mobile.App.XSectionCadControl.GetString(Resources.CommonRoad_CLWidth, (centerData != null) ? lcOffset : " ");
                // Elevation
                Distance himudTarget = targetData.ComposedPoint.Height + ((targetData.HeightStake == Distance.DataEmpty) ? (Distance)0.0 : targetData.HeightStake);

                // HWidth
                string hitDiff = " ";
                if (centerData != null)
                {
                    // A HeightStake of DataEmpty counts as 0. For example, a target at 12.30 with
                    // stake 0.50 gives 12.80. A center at 12.00 with no stake gives 12.00, so the
                    // difference is 0.80.
                    Distance himudCenter = centerData.ComposedPoint.Height + ((centerData.HeightStake == Distance.DataEmpty) ? (Distance)0.0 : centerData.HeightStake);
                    hitDiff = AppResources.ToString(himudTarget - himudCenter);
                }
                string hWidth = Mobile.App.XSectionCadControl.GetString(Resources.CommonRoad_CLVD, hitDiff);
                // Elevation
                string elevation = Mobile.App.XSectionCadControl.GetString(Resources.CommonDetail_Elevation, AppResources.ToString(himudTarget), false);
                // The parts are joined in the order name, CL width, height difference and
                // elevation.
                return name + lcWidth + hWidth + elevation;
            }
            return string.Empty;
        }
        #endregion
        #region マップ上での幅杭取得

        /// <summary>
        /// ＣＡＤを指定して、検索します
        /// </summary>
        /// <param name="item"></param>
        /// <param name="cadControl"></param>
        /// <returns></returns>
        public XMeasureTapeOffset FindSelectedData(CadLineEntity item, CadControl cadControl)
        {
            if (item != null && cadControl != null && this.ListPoleMapData != null)
            {
                // The first pole whose layer, colour and packed ID match the line is taken.
                PoleMapData foundData = this.ListPoleMapData.Find(input =>
                {
                    return FindFilterLine(input, item);
                });
                if (foundData != null)
                {
                    // The highlight is drawn and the sound played before returning, so every
                    // successful lookup gives visible and audible feedback.
                    DrawLine(cadControl, item);
                    Sound.Play(Sound.CommonSound.Pic);
                    return foundData.XMeasureTapeOffset;
                }
            }
            return null;
        }
        /// <summary>
        /// 指定した線はバスフィルターの条件を満たすか
        /// </summary>
        /// <param name="ln"></param>
        /// <returns></returns>
        private static bool FindFilterLine(PoleMapData poleData, CadLineEntity ln)
        {
            if (poleData != null)
            {
                if (poleData.CadPointEntity != null)
                {
                    // The line must be on the same layer as the pole's drawn point and have
                    // ColorNumber 7. Otherwise it never matches.
                    if (poleData.CadPointEntity.Layer == ln.Layer && ln.ColorNumber == 7)
                    {
                        int leftParam;
                        int rightParam;
                        GetParam(ln.DataHandle, out leftParam, out rightParam);
                        // Vector chooses which packed ID is compared: the high half when true, the
                        // low half otherwise.
                        if (poleData.Vector)
                        {
                            return poleData.XMeasureTapeOffset.XSTapeOffsetID == rightParam;
                        }
                        return poleData.XMeasureTapeOffset.XSTapeOffsetID == leftParam;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// DataHandleから取得します
        /// </summary>
        /// <param name="input"></param>
        /// <param name="lParam"></param>
        /// <param name="hParam"></param>
        private static void GetParam(int input, out int lParam, out int hParam)
        {
            // The low 16 bits become lParam.
            lParam = input & 0xffff;
            // The subtraction binds before the shift, so the shift is 16 bits. For 0x00030005 this
            // gives lParam 5 and hParam 3. The mask also drops any sign bits carried in by the
            // shift.
            int tempNum = input >> 32 - 16;
            hParam = tempNum & 0xffff;
        }

        /// <summary>
        /// 赤い線を描く
        /// </summary>
        /// <param name="cadControl"></param>
        /// <param name="inputEntity"></param>
        /// <returns></returns>
        private static CadLineEntity DrawLine(CadControl cadControl, CadLineEntity inputEntity)
        {
            if (cadControl != null && inputEntity != null)
            {
                // InitLayer empties the highlight layer first, so only one highlight line exists
                // at a time.
                CadLineEntity lineEntity = InitLayer(cadControl).DrawLine(inputEntity.LocationStart, inputEntity.LocationEnd);
                // The copy is drawn wider and in colour 1 over the tapped line.
                lineEntity.LineWidth = 10;
                lineEntity.ColorNumber = 1;
                return lineEntity;
            }
            return null;
        }
        /// <summary>
        /// 前回描いた線を削除します
        /// </summary>
        /// <param name="cadControl"></param>
        /// <returns></returns>
        private static CadDraw InitLayer(CadControl cadControl)
        {
            if (cadControl != null)
            {
                CadDraw cadDraw = new CadDraw(cadControl);
                // Deleting and then recreating the layer removes everything drawn on it before.
                cadDraw.DeleteLayer("SurveXSecPole"); // レイヤを削除
                cadDraw.CreateLayer("SurveXSecPole"); // レイヤを作成
                return cadDraw;
            }
            // With no control there is nothing to draw on. DrawLine checks for this before it uses
            // the result.
            return null;
        }
        #endregion
        #region 横断幅杭のポイント名名作取得
        /// <summary>
        /// 記号名・番号を取得します。
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="xsTapeOffsetID">横断出来形VDルーラオフセットID</param>
        /// <returns>記号名・番号</returns>
        public string GetPolePointName(DataCenter dataCenter, int xsTapeOffsetID)
        {
            // The edit data is built from the data of the last drawn section. Before any draw, an
            // empty string is returned.
            XSecWidthEditData xSecWidthEditData = new XSecWidthEditData(dataCenter);
            if (this.XSecWidthCadDraw != null)
            {
                xSecWidthEditData.Initialize(this.XSecWidthCadDraw.ListAllData);
                // The name is looked up by tape-offset ID among the data loaded from ListAllData.
                return xSecWidthEditData.ToStringPole(xsTapeOffsetID);
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion
    }
}
