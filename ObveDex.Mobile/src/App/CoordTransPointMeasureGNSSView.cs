/*
 * Measures one known point with GNSS and stores the pair of known and observed coordinates in the
 * coordinate list of the DataCenter's TransCoordData. The constructor saves IsSettingDone and then
 * clears it, and SettingRevert writes the saved value back. OnMeasureCompleted keeps the latest
 * raw data in GNSSRawData. DoWork appends an entry built from that data and DoEdit replaces the
 * entry at an index. Both clear GNSSRawData when they finish, so each call needs a completed
 * measurement before it.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標変換の標準点計測
    /// </summary>
    public class CoordTransPointMeasureGNSSView : BaseMeasureGNSSView
    {
        #region プロパティ

        /// <summary>
        /// Taken from the DataCenter at construction; DoWork, DoEdit and SettingRevert all change
        /// this object.
        /// </summary>
        protected TransCoordData TransCoordData { get; private set; }

        /// <summary>
        /// The known point being measured; its PointName names the observed coordinate, and whether
        /// it has 2D coordinates picks the conversion type.
        /// </summary>
        protected SurveyCoordinate KnownCoord { get; private set; }
        #endregion

        #region コンストラクタ


        /// <summary>
        /// Holds the IsSettingDone value from before the constructor cleared it, for SettingRevert.
        /// </summary>
        private bool _isSetting = false;
        public CoordTransPointMeasureGNSSView(DataCenter dataCenter,
            Communications.GNSSControl gnssControl,
            SurveyCoordinate coord)
            : base(dataCenter, gnssControl)
        {
            base.ViewTitle = Properties.Resources.CommonTitle_Measure;

            // The message is set once with an empty name and again below after the point name is
            // known.
            TitleMessage.TextMain = MeasureMessage(string.Empty);

            ButtonOK.TextMain = Properties.Resources.CommonCaption_Record;

            PointName.Item = coord.PointName;
            TitleMessage.TextMain = MeasureMessage(PointName.Item);

            TransCoordData = dataCenter.TransCoordData;

            KnownCoord = coord;

            //2ndで、後でやり直したくなるかもしれないので、現在のSettingを保存。
            //もしキャンセルしたら元に戻したい。
            _isSetting = TransCoordData.IsSettingDone;
            //変換パラメータ設定
            TransCoordData.IsSettingDone = false;
        }
        #endregion

        #region 計測

        protected override void OnMeasureCompleted(GNSSRawData gnssRawData)
        {
            try
            {
                // Only the data is kept here; recording waits for DoWork or DoEdit.
                this.GNSSRawData.Copy(gnssRawData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion

        #region BaseMeasureGNSSViewの実装

        /// <summary>
        /// Exceptions from the base OK handling are shown as an unexpected-error message and do not
        /// propagate.
        /// </summary>
        public override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region Publilcメソッド

        /// <summary>
        /// Only IsSettingDone is restored; any entry that DoWork or DoEdit already put in CoordList
        /// stays.
        /// </summary>
        public void SettingRevert()
        {
            TransCoordData.IsSettingDone = _isSetting;
        }
        /// <summary>
        /// 確定処理
        /// </summary>
        public bool DoWork()
        {
            try
            {
                // 位置取得処理
                Coordinate retValue = this.DataCenter.GetTargetCoordinate(
                    this.GNSSRawData, true);

                // With no known point nothing is added, and the method falls through to return
                // false after the raw data is cleared.
                if (KnownCoord != null)
                {
                    var obs = new SurveyCoordinate((double)retValue.N, (double)retValue.E, (double)retValue.Z, KnownCoord.PointName);

                    // A known point with 2D coordinates is used for XY and height; otherwise it is
                    // used only for height.
                    TransCoord.ConverType t = (KnownCoord.Coordinate.IsExist2D() ? TransCoord.ConverType.XYHConvert : TransCoord.ConverType.HConvert);

                    var coord = new TransCoord.KnownCoord(obs, KnownCoord, t);
                    // The raw data is copied into the entry before the finally block clears this
                    // view's copy, so the entry keeps its own measurement.
                    coord.GNSSRawData.Copy(this.GNSSRawData);


                    // Entries are only appended, so calling DoWork twice for the same point adds
                    // two entries.
                    this.TransCoordData.CoordList.Add(coord);

                    // The sound plays only after the entry has been added.
                    Sound.Play(Sound.CommonSound.SKY_Stt);

                    return true;
                }



            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
            finally
            {
                // The raw data is cleared even on failure, so each record needs a new measurement.
                this.GNSSRawData.Clear();
            }

            return false;
        }

        /// <summary>
        /// 確定処理
        /// </summary>
        public bool DoEdit(int index)
        {
            try
            {
                // A negative index or one past the end leaves the list unchanged and returns
                // false.
                if (index < 0) return false;
                // 位置取得処理
                Coordinate retValue = this.DataCenter.GetTargetCoordinate(
                    this.GNSSRawData, true);

                if (KnownCoord != null)
                {
                    var obs = new SurveyCoordinate((double)retValue.N, (double)retValue.E, (double)retValue.Z, KnownCoord.PointName);

                    TransCoord.ConverType t = (KnownCoord.Coordinate.IsExist2D() ? TransCoord.ConverType.XYHConvert : TransCoord.ConverType.HConvert);

                    var coord = new TransCoord.KnownCoord(obs, KnownCoord, t);

                    coord.GNSSRawData.Copy(this.GNSSRawData);


                    // This check runs after the coordinate is built, so an index past the end
                    // still computes the position but replaces nothing.
                    if (index < this.TransCoordData.CoordList.Count)
                    {
                        this.TransCoordData.CoordList[index] = coord;

                        Sound.Play(Sound.CommonSound.SKY_Stt);

                        return true;
                    }

                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
            finally
            {
                this.GNSSRawData.Clear();
            }

            return false;
        }
        #endregion
    }
}
