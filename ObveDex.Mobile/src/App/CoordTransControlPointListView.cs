/*
 * Shows the control-point set of the coordinate transformation as a list, with the CAD map hidden.
 * The constructor loads that set from the database, marks it as set up, computes its parameters
 * and differences, and publishes it on DataCenter before filling the list. Name checks look first
 * in the database and then in the loaded list. AddToDB stores one coordinate as a control point.
 * CopyToDB copies the published control set and its settings into DataCenter.TransCoordData, saves
 * it and writes a creation log.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    public class CoordTransControlPointListView : BaseCoordTransPointView
    {
        #region プロパティ
        /// <summary>
        /// コントロール点データ群					2009.08.26
        /// </summary>
        public TransCoordData TransCoordControlData { get; private set; }
        #endregion

        /// <summary>
        /// Passed as the point-type argument of the name search in FindSameNameCoordMain.
        /// </summary>
        internal const int PointTypeAll = 383;

        #region Method
        public CoordTransControlPointListView(DataCenter dataCenter)
            : base(dataCenter)
        {
            ViewTitle = "基準点現場 " + Properties.Resources.UtilityTransCoord_Title;

            // Loading has to come before ReinitializeListView, which fills the list from
            // TransCoordControlData.
            ItializePatamater(dataCenter);
            ReinitializeListView();
        }

        private void ItializePatamater(DataCenter dataCenter)
        {
            TransCoordControlData = new TransCoordData();
            TransCoordControlData.GetDataFromDB(dataCenter, true, true);
            // The flag is set before SetCalcParameter, and the check below reads it after
            // SetCalcParameter has run.
            TransCoordControlData.IsSettingDone = true;
            TransCoordControlData.SetCalcParameter();

            if (TransCoordControlData.IsSettingDone)
            {
                TransCoordData transCoordData = TransCoordControlData;
                CalcDiff(ref transCoordData);
            }

            DataCenter.TransCoordControlData = null;

            // CopyToDB later reads the set published here as the source of its copy.
            DataCenter.TransCoordControlData = TransCoordControlData;
        }

        public override bool ReinitializeListView()
        {
            // The list is built from the control set, not from the base view's TransCoordData.
            return SetItems(TransCoordControlData, true);
        }

        public override void OnInitialzeView()
        {
            // This view has no map display; only the list is shown.
            MapInfo.VisibleCadControl = false;
        }

        public override List<SelectItemData> PopupMenu
        {
            get
            {
                // A new list holding the single Detail entry is built on each read.
                List<SelectItemData> menu = new List<SelectItemData>();

                SelectItemData.AddMenuItem(Properties.Resources.CommonItem_Detail, PopupMenuItem.Detail, ref menu);

                return menu;
            }
        }

        /// <summary>
        /// 計算
        /// </summary>
        /// <returns></returns>
        public bool DoWork()
        {
            //  新規計算
            bool rtn = DoCalc();

            // Only a successful calculation is marked as set up and saved; on failure nothing is
            // written and false is returned.
            if (rtn)
            {
                // This acts on the base view's TransCoordData, which is a different object from
                // TransCoordControlData.
                this.TransCoordData.IsSettingDone = true;

                this.TransCoordData.InsetToDB(DataCenter, true);
            }
            return rtn;
        }

        /// <summary>
        /// 同名点検索　表示用
        /// </summary>
        public async Task<bool> FindSameNameCoord(SurveyCoordinate coord, int index)
        {
            List<SurveyCoordinate> list = FindSameNameCoordMain(DataCenter, coord);

            // A database match shows the warning and returns the dialog's result, and the
            // in-memory list is then not scanned.
            if (list != null)
            {
                return await MesBox.ShowWarningAsync(Properties.Resources.DataEditFormCtrlMessage_SameName);
            }

            for (int i = 0; i < TransCoordControlData.CoordList.Count; i++)
            {
                // The entry at index is skipped so that the point being edited does not match
                // itself. For example, with index 2, a name equal only to CoordList[2]'s name
                // raises no warning.
                if (index != i && TransCoordControlData.CoordList[i].Kwn.PointName == coord.PointName)
                {      // 同名点を検出
                    return await MesBox.ShowWarningAsync(Properties.Resources.DataEditFormCtrlMessage_SameName);
                }
            }
            // false means no duplicate name was found and no message was shown.
            return false;// （表示しない） 
        }

        /// <summary>
        /// 同名点検索
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="coord">検査する座標</param>
        /// <returns>同名点あり:検索結果リスト　同名点なし:null</returns>
        private List<SurveyCoordinate> FindSameNameCoordMain(DataCenter dataCenter, SurveyCoordinate coord)
        {
            // A null DataCenter or coordinate yields null, which callers treat as no duplicate.
            if (dataCenter != null && coord != null)
            {
                List<SurveyCoordinate> list = CoordinateControl.SearchCoordinateByNameAndType(
                    dataCenter.DBConnection,
                    coord.PointName,
                    PointTypeAll,
                    dataCenter.Horizontal.HorizontalID);

                if (list == null)
                {
                    return null;
                }

                // The whole result list is returned as soon as one entry has the same name and is
                // a control point. Names found only on other point types count as no duplicate.
                foreach (SurveyCoordinate surveyCoord in list)
                {
                    //指定番号、コントロール点の場合にメッセージを表示					2009.09.18
                    if (coord.PointName == surveyCoord.PointName &&
                        surveyCoord.Type == SurveyCoordinate.PointType.ControlPoint)
                    {
                        return list;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 計算結果をDBに挿入する
        /// </summary>
        /// <param name="coord">挿入する座標値</param>
        public bool AddToDB(SurveyCoordinate coord)
        {
            if (coord == null)
            {
                return false;
            }

            // CoordID 0, the forced type and the data source are written into the caller's object,
            // so the caller sees these changes after the call.
            coord.CoordID = 0;
            coord.Type = SurveyCoordinate.PointType.ControlPoint;

            coord.DataSource = SurveyCoordinate.DataSourceT.GnssTransCoord;

            CoordinateControl.AddToDB_ControlPoint(DataCenter, coord, coord.Class);

            // Each stored coordinate is also logged, with an empty note.
            LogRecord.CoordinateLog(DataCenter, coord, string.Empty);

            return true;
        }

        /// <summary>
        /// ※上書きのタイミングで呼ばれる
        /// </summary>
        public void CopyToDB()
        {
            try
            {
                // Both objects are read from DataCenter; the control set was published there by
                // the constructor. A null here raises an exception that the catch block reports.
                var copyTransCoordData = DataCenter.TransCoordData;
                var transCoordControlData = DataCenter.TransCoordControlData;

                copyTransCoordData.Enable = true;
                copyTransCoordData.Is3DCalc = transCoordControlData.Is3DCalc;
                copyTransCoordData.IsSettingDone = transCoordControlData.IsSettingDone;
                copyTransCoordData.XYConverType = transCoordControlData.XYConverType;
                copyTransCoordData.HConverType = transCoordControlData.HConverType;

                // The target list is cleared so that it ends up holding only copies of the control
                // points.
                copyTransCoordData.CoordList.Clear();
                foreach (TransCoord.KnownCoord coord in transCoordControlData.CoordList)
                {
                    // A new KnownCoord object is built for each point, with 0 as its first
                    // argument, instead of adding the source object itself.
                    TransCoord.KnownCoord transCoordList = new TransCoord.KnownCoord(0, coord.Obs, coord.Kwn, coord.Use, coord.Checked);
                    if(coord.GNSSRawData != null)
                    {
                        // GNSS raw data is copied into the new point only when the source point
                        // has it.
                        transCoordList.GNSSRawData.Copy(coord.GNSSRawData);
                    }
                    copyTransCoordData.CoordList.Add(transCoordList);
                }

                copyTransCoordData.InsetToDB(DataCenter, true);

                // The copy flag is set only after the database write has returned without an
                // exception.
                DataCenter.IsTransCoordCopy = true;

                // Parameters are recalculated from the copied data after it has been saved.
                copyTransCoordData.SetCalcParameter();

                LogRecord log = new LogRecord(DataCenter.LogWriter, DataCenter.CurrentStation);

                TransCoord trans = TransCoord.GetInstance();

                // KPから上書きを行った場合のログの登録 
                if (log != null && trans != null)
                {
                    // The creation log uses the TransCoord instance and records whether the 3D
                    // calculation applies.
                    log.LogGnssTransCtdCreate(trans, copyTransCoordData.Is3DCalc);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the copy is reported as unexpected, and the steps after the
                // failing one are skipped.
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
