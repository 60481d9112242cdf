/*
 * Holds one coordinate-transformation setup, made of flags, conversion types and a list of
 * known/observed point pairs (KnownCoord), and moves it between memory, the database and the
 * TransCoord singleton. GetDataFromDB loads the single TblTransCoordInfo row and its TblTransCoord
 * rows, rebuilding each pair from the stored coordinate and any GNSS raw data. InsetToDB writes
 * the info row back and replaces all pair rows within one transaction. SetCalcParameter feeds the
 * list into TransCoord and runs the parameter calculation, clearing IsSettingDone whenever a step
 * fails. CheckInput decides whether a new point may join the list, asking the user when needed.
 */
using ObveDex.Mobile.DBManager.Tables;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.App;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.Common.TransCoord;

namespace ObveDex.Mobile.DBManager {
    public class TransCoordData {
        // 座標変換選択時は３次元上にチェック
        public bool Is3DCalc { get; set; } = true;
        public int XYConverType { get; set; } = 1;
        public int HConverType { get; set; } = 1;

        public TransCoordData() {
            this.CoordList = new List<KnownCoord>();
        }

        /// <summary>
        /// A value of 0 means the settings have not been saved yet; InsetToDB then inserts a new
        /// row and stores the ID it gets back.
        /// </summary>
        public int ID { get; private set; }
        public bool Enable { get; set; }
        public bool IsSettingDone { get; set; }

        public List<KnownCoord> CoordList { get; set; }

		/// <summary>
		/// 座標データが既知点リストに追加できるかチェックします。
		/// </summary>
		/// <param name="coord">測定点</param>
		/// <returns>True:既知点リストに追加してもよいデータ、False:既知点リストに追加できないデータ</returns>
		public async Task<bool> CheckInput(SurveyCoordinate coord) {
            // null -> NG
            if (coord == null)
                return false;

            // リストにある場合もNG
            foreach (KnownCoord c in CoordList) {
                // A point with the same 2D position as any entry already in the list is rejected,
                // with a warning to the user.
                if (RoundCalc.Equals2D(coord.Coordinate, c.Kwn.Coordinate)) {
                    MesBox.ShowWarning(Resources.CommonMessage_AlreadySamePoint);
                    return false;
                }

                // This check sits inside the loop, so it runs only when the list already has
                // entries.
                if (false == this.Is3DCalc) {
                    if (!coord.Coordinate.IsExist2D()) {
                        MesBox.ShowWarning(Resources.CommonMessage_NotCoordData);
                        return false;
                    }
                }
            }

            if (true == this.Is3DCalc) {
                // Only the first point of a 3D setup is checked for height; if it lacks Z, the
                // point is kept only when the user confirms the question.
                if (this.CoordList.Count == 0) {
                    if (!coord.IsExist3D()) {
                        bool b = await MesBox.ShowQuestionAsync(Resources.AlertTransCoordNoExistZ);
                        if (!b) {
                            // cancel
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        public void SetCalcParameter() {
            TransCoord tc = TransCoord.GetInstance();
            // The singleton's settings are cleared before anything else, so none of the early
            // returns below leave an old transformation in place.
            tc.ClearTransSetting();

            if (!IsSettingDone) {
                return;
            }

            List<KnownCoord> coord = this.CoordList;
            // Each step below depends on the one before it, and the first failure marks the setup
            // as not done and stops.
            if (false == tc.CheckParameter(1, coord)) {
                IsSettingDone = false;
                return;
            }

            if (false == tc.SetTransSetting(this.XYConverType, this.HConverType, coord)) {
                IsSettingDone = false;
                return;
            }

            if (!tc.CalcParameterHelmert()) {
                IsSettingDone = false;
                return;
            }

            if (this.Is3DCalc == true) {
                // The one-shift parameter is computed only for 3D setups, after the Helmert
                // parameters.
                if (!tc.CalcParamterOneShift()) {
                    IsSettingDone = false;
                    return;
                }
            }
        }

        public void GetDataFromDB(DataCenter dataCenter, bool isOnlyChecked = false, bool isControljob = false) {
            if (dataCenter == null || dataCenter.DBConnection == null) {
                return;
            }

            try {
                // The control-job flag picks which database connection is read from.
                DBConnection dbConnection = isControljob ? dataCenter.ControlJobDBConnection : dataCenter.DBConnection;

                TblTransCoordInfo transCoordInfo = TblTransCoordInfo.ReadFromDB(dbConnection);
                if (transCoordInfo == null) {
                    return;
                }

                ID = transCoordInfo.TransCoordInfoID;
                Enable = transCoordInfo.Enable;
                this.Is3DCalc = transCoordInfo.Calc3D;
                IsSettingDone = transCoordInfo.SettingDone;
                XYConverType = transCoordInfo.XYConvetType;
                HConverType = transCoordInfo.HConvetType;

                // The list is cleared only after an info row is found, so a missing row leaves the
                // previous list as it was.
                CoordList.Clear();
                List<TblTransCoord> transCoords = TblTransCoord.SearchDB(dbConnection, SqlHelper.MakeID("TransCoordInfoID", ID));
                if (transCoords == null) {
                    return;
                }

                foreach (TblTransCoord transCoord in transCoords) {
                    // When isOnlyChecked is set, rows without the Checked flag are skipped.
                    if  (isOnlyChecked) {
                        if (!transCoord.Checked) {
                            continue;
                        }
                    }

                    DbCoordinate dbPoint = DbCoordinate.SearchDB(dbConnection, transCoord.KwnCoordID);
                    if (dbPoint == null) {
                        continue;
                    }

                    SurveyCoordinate kwnPoint = CoordinateControl.ConvertToSurveyCoordinate(dbPoint);
                    // Known points with 2D coordinates use AFFIN; the rest use CULCBASE.
                    ConverType type = kwnPoint.IsExist2D() ? ConverType.AFFIN : ConverType.CULCBASE;

                    // The observed point is rebuilt from the N, E and Z stored on the pair row and
                    // takes the known point's name.
                    SurveyCoordinate obsPoint = new SurveyCoordinate(transCoord.N, transCoord.E, transCoord.Z, kwnPoint.PointName);

                    KnownCoord coord = new KnownCoord(transCoord.TransCoordID, obsPoint, kwnPoint, type, transCoord.Checked);
                    GNSSRawData gnssRawData = RawDataControl.SearchGNSSDB(dataCenter, transCoord.RawID, isControljob);
                    if (gnssRawData != null) {
                        // GNSS raw data is copied into the pair only when a record for the stored
                        // RawID is found.
                        coord.GNSSRawData.Copy(gnssRawData);
                    }
                    CoordList.Add(coord);
                }

                foreach(KnownCoord item in this.CoordList) {
                    // A known point with an empty Z gets 0.0 for Z, while its N and E are kept.
                    if(item.Kwn.Coordinate.Z == Distance.DataEmpty) {
                        Coordinate newCoord = new Coordinate(item.Kwn.Coordinate.N, item.Kwn.Coordinate.E, 0.0);
                        item.Kwn.Coordinate = newCoord;//既知店のCoordinateにZ成分の欠損値生成を防ぐためにZを初期化しました。
                    }
                }
            }
            catch (Exception e) {
                // Errors are shown to the user and not rethrown, so the caller may get a partly
                // filled list.
                MesBox.ShowUnexpected(e);
            }
        }

        public void InsetToDB(DataCenter dataCenter, bool isCoordUpdate = true) {
            if (dataCenter == null || dataCenter.DBConnection == null) {
                return;
            }

            try {
                dataCenter.DBConnection.BeginTransaction();

                TblTransCoordInfo transCoordInfo = new TblTransCoordInfo();
                transCoordInfo.TransCoordInfoID = ID;
                transCoordInfo.Enable = Enable;
                transCoordInfo.Calc3D = Is3DCalc;
                transCoordInfo.SettingDone = IsSettingDone;
                transCoordInfo.XYConvetType = XYConverType;
                transCoordInfo.HConvetType = HConverType;

                // An ID of 0 leads to an insert; any other ID updates the existing row.
                if (transCoordInfo.TransCoordInfoID == 0) {
                    transCoordInfo.AddToDB(dataCenter.DBConnection);
                    ID = transCoordInfo.TransCoordInfoID;
                } else {
                    transCoordInfo.UpdateToDB(dataCenter.DBConnection);
                }

                //isCoordUpdateがfalseの場合、そのままリターンします。
                if (!isCoordUpdate) {
                    // With isCoordUpdate false, only the info row is saved and the existing pair
                    // rows stay as they are.
                    dataCenter.DBConnection.CommitTransaction();
                    return;
                }

                List<TblTransCoord> transCoords = TblTransCoord.SearchDB(dataCenter.DBConnection, SqlHelper.MakeID("TransCoordInfoID", ID));
                if (transCoords != null) {
                    foreach (TblTransCoord transCoord in transCoords) {
                        // All stored pairs for this ID are deleted and then rewritten from
                        // CoordList, so the database ends up matching the in-memory list exactly.
                        transCoord.DeleteFromDB(dataCenter.DBConnection);
                    }
                }

                foreach (KnownCoord coord in CoordList) {
                    TblTransCoord transCoord = new TblTransCoord() {
                        TransCoordInfoID = transCoordInfo.TransCoordInfoID,
                        KwnCoordID = coord.Kwn.CoordID,
                        N = coord.Obs.Coordinate.N,
                        E = coord.Obs.Coordinate.E,
                        Z = coord.Obs.Coordinate.Z,
                        Use = (int)coord.Use,
                        Checked = coord.Checked
                    };

                    // The raw GNSS record is linked to the known point's coordinate ID before it
                    // is stored, and the RawID it receives is saved on the pair row.
                    coord.GNSSRawData.PointID = coord.Kwn.CoordID;
                    GNSSRawData gnssRawData = coord.GNSSRawData;

                    RawDataControl.AddToDB_GNSSRawData(dataCenter, ref gnssRawData);

                    transCoord.RawID = gnssRawData.RawID;
                    transCoord.AddToDB(dataCenter.DBConnection);
                }

                dataCenter.DBConnection.CommitTransaction();
            }
            catch (Exception e) {
                // Any failure rolls back the info row and all pair rows together, and the error is
                // shown to the user, not thrown.
                dataCenter.DBConnection.RollBackTransaction();
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary> 
        /// 座標変換完了時にシートを更新する用(SettingDone)を取得
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        public bool SettingDone(DBConnection dbConnection) {

            try {
                // Reads the flag stored in the database, not the in-memory IsSettingDone; it
                // returns false when there is no row or the read fails.
                TblTransCoordInfo transCoordInfo = TblTransCoordInfo.ReadFromDB(dbConnection);
                return (transCoordInfo != null) ? transCoordInfo.SettingDone : false;
            }
            catch (Exception e) {
                MesBox.ShowUnexpected(e);
            }
            return false;
        }
    }
}
