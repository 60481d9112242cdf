/*
 * Measurement view for an RTK base station. SetData puts the base coordinate into the display data
 * of the coordinate and common pages, then copies that data onto the page labels. AddtoDB builds
 * one TblRTKBaseData row and inserts it. The row combines the coordinate, the job's geoid file and
 * coordinate system, the connected receiver and the GNSS measurement settings. AddtoDB also
 * derives the ellipsoidal height and a converted local XYZ.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.DBManager.Tables;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// RTK-Base計測
    /// </summary>
    public class RTKBaseGNSSView : BaseMeasureGNSSView
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RTKBaseGNSSView(DataCenter dataCenter,
            GNSSControl gnssControl)
           :base(dataCenter, gnssControl)
        {
        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// 表示用文字列作成
        /// </summary>
        private void RTKBaseCreateViewString(RTKBaseCoordinate baseCoord)
        {
            if (baseCoord == null ||
                this.DataCenter == null ||
                this.DataCenter.JobInfo == null)
            {
                return;
            }

            // Only pages whose index type is coordinate or common receive the base coordinate; the
            // other pages keep their existing data.
            foreach (var msrData in this.ListDspData)
            {
                var index = msrData.MeasurePageIndex;
                if (index == MeasureDataTool.MeasurePageIndexType.PageCoordinate ||
                    index == MeasureDataTool.MeasurePageIndexType.PageCommon )
                {
                    msrData.SetMsrDataRTKBase(baseCoord);
                }
            }
        }
        #endregion

        #region Publicメソッド

        /// <summary>
        /// 表示用文字列作成
        /// </summary>
        public void SetData(RTKBaseCoordinate coord)
        {
            // The display data must be updated before SetDataString copies it to the labels.
            RTKBaseCreateViewString(coord);
            // 画面表示に反映
            SetDataString();
        }

        /// <summary>
        /// DB登録
        /// </summary>
        public bool AddtoDB(DBConnection connection,
            JobInfo jobInfo,
            RTKBaseCoordinate coord,
            MeasureSettingGNSSPrmIO prmIO)
        {
            // Returns false without writing anything if any argument is null.
            if (connection == null ||
                jobInfo == null ||
                coord == null ||
                prmIO == null)
            {
                return false;
            }

            try
            {
                string ifilename = string.Empty;
                // Only the file name is stored, with the directory stripped. GeoidName stays empty
                // when the job has no geoid file.
                if (!string.IsNullOrEmpty(jobInfo.GeoidFilePath))
                {
                    //記憶装置から間違った場所に入ってしまうので、ファイル名の修正
                    ifilename = System.IO.Path.GetFileName(jobInfo.GeoidFilePath);
                }
                // RTK-Baseテーブルにデータを登録する
                TblRTKBaseData rtkb = new TblRTKBaseData();
                rtkb.PointName = coord.PointName;
                rtkb.GeoidName = ifilename;
                rtkb.No = jobInfo.CoordinateSystemNo;
                rtkb.Latitude = coord.Latitude;
                rtkb.Longitude = coord.Longitude;
                rtkb.LocalX = coord.X;
                rtkb.LocalY = coord.Y;
                rtkb.LocalZ = coord.Height;
                // wgsh starts as the coordinate height. For a standalone GNSS fix with a geoid
                // file set, the geoid height is added; for example, Height 30.0 and GeoidHeight
                // 36.5 give 66.5.
                double wgsh = coord.Height;
                if (!string.IsNullOrEmpty(jobInfo.GeoidFilePath))
                {
                    if (coord.DataSource == SurveyCoordinate.DataSourceT.GnssAlonePositioning)
                    {
                        //スタンドアロン測位（指令局のジオイド高の考慮要り）
                        wgsh = coord.Height + coord.GeoidHeight;
                    }

                    // GeoidH is assigned only when a geoid file is configured; otherwise it keeps
                    // the table's default.
                    rtkb.GeoidH = coord.GeoidHeight;
                }
                rtkb.WgsHgt = wgsh;

                //高さは取ってたやつを使う。
                var ret = DbGPSRawData.SearchDbByCoordID(connection, coord.CoordID);
                // If raw GPS records exist for this coordinate ID, the first record's WgsHgt
                // overrides the computed height. It is used both for the stored value and for the
                // conversion below.
                if (ret != null && ret.Any())
                {
                    wgsh = ret.First().WgsHgt;
                    rtkb.WgsHgt = wgsh;
                }

                CoordinateManager cm = CoordinateManager.GetInstance();
                double localx, localy, localz;
                // When the conversion reports failure, X, Y and Z are left unassigned. LocalX/Y/Z
                // above always hold the coordinate's own values.
                if (cm.Examination_BLtoXYZ(coord.Latitude, coord.Longitude, wgsh,
                    out localx, out localy, out localz) == true)
                {
                    rtkb.X = localx;
                    rtkb.Y = localy;
                    rtkb.Z = localz;
                }

                // 受信機情報を設定
                if (this.GNSSControl != null)
                {
                    // Receiver fields are filled only when a GNSSControl is attached. The name is
                    // stored as "Name,Serial".
                    rtkb.ReceiverID = GNSSControl.InstInformation.ID;
                    rtkb.ReceiverName = string.Format("{0},{1}", this.GNSSControl.InstInformation.Name,
                        this.GNSSControl.InstInformation.Serial); ;
                }

                // 計測設定を登録
                rtkb.AntennaID = (int)prmIO.AntennaID;
                rtkb.AntennaHeight = prmIO.AntennaHeight;
                rtkb.AntennaTotalHeight = prmIO.AntennaTotalHeight;
                rtkb.EnableL5 = prmIO.SatelliteGPSL5;

                rtkb.ElevationMask = prmIO.LimitVerticalMask;
                rtkb.MinSVs = prmIO.LimitMinSVS;

                // 計測日取得
                rtkb.MsrDate = System.DateTime.Now;

                // データベースに登録
                rtkb.AddToDB(connection);

                return true;
            }
            catch (System.Exception ex)
            {
                // Any exception is shown in a message box and the method returns false.
                MesBox.ShowUnexpected(ex);
            }

            return false;
        }
        #endregion

        #region BaseMeasureGNSSView 実装

        /// <summary>
        /// オプションメニューデータ
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            // Returns a new empty list on each access, so this view has no option menu.
            get { return new List<SelectItemData>(); }
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        public override void OnButtonOKClick(object sender, EventArgs e)
        { }


        /// <summary>
        /// 計測結果画面に表示する計測値を格納する
        /// </summary>
        protected override void SetDataString()
        {
            if (this.MeasurePageList != null &&
                this.ListDspData != null)
            {
                // エラーチェック
                int pagecnt = this.ListDspData.Count >= this.MeasurePageList.Count ? this.MeasurePageList.Count : this.ListDspData.Count;
                for (int pageIndex = 0; pageIndex < pagecnt; pageIndex++)
                {
                    SetLabelVisible(this.MeasurePageList[pageIndex], this.ListDspData[pageIndex]);
                    // pageIndex参照チェック
                    if (pageIndex < this.ListDspData.Count)
                    {
                        // Iterates over the F1 data count and expects DataList and ListInfo to
                        // hold at least that many entries.
                        for (int i = 0; i < this.ListDspData[pageIndex].ListMsrF1Data.Count; i++)
                        {
                            this.MeasurePageList[pageIndex].DataList[i].TextData = this.ListDspData[pageIndex].ListMsrF1Data[i];
                            this.MeasurePageList[pageIndex].DataList[i].TextInfo = this.ListDspData[pageIndex].ListInfo[i];
                            // The text colour is reset to black on every refresh.
                            this.MeasurePageList[pageIndex].DataList[i].TextColor = Color.Black;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
