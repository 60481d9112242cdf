/*
 * Provides the form for entering a new coordinate by hand and saving it. The constructor proposes
 * a point name by taking the most recent undefined-type point from the database and advancing its
 * name by a configured increment. DoWork validates the input and writes a plain coordinate,
 * benchmark or control point according to the selected class. It then logs the entry, clears the
 * coordinate fields while advancing the name, and keeps the saved object in InputCoord. A failed
 * DoWork sets InputCoord to null.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標入力画面クラス
    /// </summary>
    public class CoordInputManualView : BaseCoordInputView
    {
        #region プロパティ
        /// <summary>
        /// 入力した座標
        /// </summary>
        public SurveyCoordinate InputCoord { get; private set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        public CoordInputManualView(DataCenter dataCenter)
            : base(dataCenter)
        {
            //タイトルなどの設定
            ViewTitle = Resources.ViewTitle_InputCoord;

            //点名
            string refPointName = string.Empty;
            // The field is filled only when a default name was produced; if an exception occurred
            // it keeps whatever the base view set.
            if (GetDefaultPointName(this.DataCenter, ref refPointName))
            {
                // refPointName is either the incremented last name or the increment value itself.
                ViewPointName.Item = refPointName;
            }
        }

        /// <summary>
        /// 点名データを取得する
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        /// <param name="pointName">点名データ参照渡し</param>
        /// <returns>処理結果</returns>
        private static bool GetDefaultPointName(DataCenter dataCenter, ref string pointName)
        {
            // Any exception from reading the settings or querying coordinates is reported and
            // turned into false, so a settings or database error does not stop the view from being
            // built.
            try
            {
                //入力点名
                NamePrmIO prmNameData = new NamePrmIO();
                // The naming settings are read first, because both the incremented name and the
                // fallback name depend on prmNameData.Increment.
                prmNameData.Read();
                // Only points stored with the Undefined type are considered, which are the kind
                // this form creates.
                var controlPointsAll = CoordinateControl.SearchCoordinateByType(dataCenter, SurveyCoordinate.PointType.Undefined);
                // A null result skips straight to the fallback name.
                if (controlPointsAll != null)
                {
                    // The list is reversed before the search, so Util.Find looks at the entries
                    // from the end of the returned order first.
                    controlPointsAll.Reverse();
                    // item may be null when no matching point is found, and the next check handles
                    // that.
                    var item = Util.Find(controlPointsAll, SurveyCoordinate.PointType.Undefined);

                    //初回Edit以外は増加した点名で更新する
                    long intPointName;
                    // The previous name is used only if it parses as a whole number. A name such
                    // as "A5" fails long.TryParse and falls through to the fallback.
                    if(null != item && long.TryParse(item.PointName, out intPointName))
                    {
                        // The numeric name is advanced by the configured increment, and the method
                        // returns true at once.
                        pointName = PointNameUtility.IncrementPointName(item.PointName, prmNameData.Increment);
                        return true;
                    }
                }
                // Fallback when there are no usable points. The name is the increment itself, so
                // an increment of 1 gives "1".
                pointName = prmNameData.Increment.ToString();
            }
            catch (System.Exception ex)
            {
                // The user sees the unexpected-error message, and pointName keeps its earlier
                // value.
                MesBox.ShowUnexpected(ex);
                // false tells the constructor not to overwrite the point-name field.
                return false;
            }
            // Reached after the fallback name has been set.
            return true;
        }
        #endregion

        #region パブリック 入力する
        /// <summary>
        /// 座標入力する
        /// </summary>
        public bool DoWork()
        {
            //座標入力データの入力値を取得
            SurveyCoordinate surveyCoordinate;
            // Only input that passes every check is saved. The order afterwards matters: the
            // database write and log come before ClearItems, which changes the form fields. The
            // success message and InputCoord are set last.
            if (this.CheckInputData(out surveyCoordinate))
            {
                //座標入力するメソッドを呼ぶ
                this.AddToDB(surveyCoordinate);

                //座標ログ記録をする
                this.CoordinateLog(surveyCoordinate);

                //入力画面をクリア
                ClearItems();

                //登録したメッセージを表示
                MesBox.ShowRecordMessage();

                //入力した座標値、区分値
                this.InputCoord = surveyCoordinate;

                //OK終了
                return true;
            }

            //エラー終了
            InputCoord = null;
            // Clearing InputCoord on failure keeps a caller from reading the point saved by an
            // earlier successful call.
            return false;
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// 入力値の正当性をチェックする
        /// </summary>
        /// <returns>正当性チェック結果</returns>
        private bool CheckInputData(out SurveyCoordinate coord)
        {
            //入力値を取り込む
            coord = this.GetCoordinateInputData();

            //入力値を検査
            if (!this.CheckInputCoordData(coord.Coordinate)) { return false; }

            //点名が重複していないかチェック
            if (!this.CheckSameNameNotExist(coord)) { return false; }

            //制御点、BMで点名が重複していないかチェック
            if (!this.CheckSameNameNotExistBM_CP(coord)) { return false; }

            //座標と種別の対応を検査
            if (!this.CheckInputCoordDataWithPointType(coord.Coordinate)) { return false; }

            //OK終了
            return true;
        }

        /// <summary>
        /// 座標入力データの取得
        /// </summary>
        /// <returns>座標入力データ</returns>
        private SurveyCoordinate GetCoordinateInputData()
        {
            //座標値を取得する
            var coordinate = this.GetCoordinate();

            //座標入力データを戻す
            return GetCoordinateInputData(coordinate, this.ViewPointName.Item, this.ViewPointCode.Item, this.ViewNote.Item);
        }

        /// <summary>
        /// 座標入力データの取得
        /// </summary>
        /// <param name="coord">入力項目</param>
        /// <param name="pointName">入力項目</param>
        /// <param name="pointCode">入力項目</param>
        /// <param name="note">入力項目</param>
        /// <returns></returns>
        private static SurveyCoordinate GetCoordinateInputData(Coordinate coord, string pointName, string pointCode, string note)
        {
            //各値を取得
            return new SurveyCoordinate
            {
                DataSource = SurveyCoordinate.DataSourceT.ManuallyInput,
                Type = SurveyCoordinate.PointType.Undefined,
                Coordinate = coord,
                PointName = pointName,
                PointCode = pointCode,
                Note = note,
            };
        }

        /// <summary>
        /// 座標入力する
        /// </summary>
        /// <param name="coordinate">入力座標データ</param>
        /// <returns></returns>
        private bool AddToDB(SurveyCoordinate coordinate)
        {
            //座標入力する
            return AddToDBMain(this.DataCenter, coordinate, this.ViewClass.Item, this.ViewClass.ToString());
        }

        /// <summary>
        /// 座標入力する
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        /// <param name="coordinate">座標情報</param>
        /// <param name="classType">選択した区分</param>
        /// <param name="classText">選択した区分テキスト</param>
        /// <returns></returns>
        private static bool AddToDBMain(DataCenter dataCenter, SurveyCoordinate coordinate, Class_Type classType, string classText)
        {
            // A null DataCenter or coordinate writes nothing and returns false.
            if ((dataCenter != null) && (coordinate != null))
            {
                //区分の取得
                switch (GetPointType(classType))
                {
                    // Any class that GetPointType maps to neither BenchMark nor Control, such as
                    // None, saves a plain coordinate.
                    default:
                        // Only the coordinate is stored here; the selected class text is not
                        // passed.
                        CoordinateControl.AddToDB_Coordinate(dataCenter, coordinate);
                        break;

                    // A benchmark class stores the new point as a benchmark along with the class
                    // text.
                    case PointType.BenchMark:
                        // classText comes from ViewClass.ToString() in AddToDB.
                        CoordinateControl.AddToDB_BenchMark(dataCenter, coordinate, classText);
                        break;

                    // A control class stores the new point as a control point with the class text.
                    case PointType.Control:
                        // After any of the three writes the method returns true.
                        CoordinateControl.AddToDB_ControlPoint(dataCenter, coordinate, classText);
                        break;
                }
                //処理完了
                return true;
            }

            //入力した座標値参照切れ
            return false;
        }

        /// <summary>
        /// 入力値のクリア
        /// </summary>
        private void ClearItems()
        {
            //ポイント点名の更新
            NamePrmIO prmNameData = new NamePrmIO();
            // The settings are read again so that the current increment is used for the next
            // suggested name.
            prmNameData.Read();
            // The form still shows the name just saved, so that name is the one that gets
            // advanced.
            string showPointName = ViewPointName.Item;
            // The next entry starts from the advanced name, and the user does not need to retype
            // it.
            ViewPointName.Item = PointNameUtility.IncrementPointName(showPointName, prmNameData.Increment);

            //座標値
            ViewCoordN.Item = Distance.DataEmpty;
            // N, E and Z are reset to Distance.DataEmpty. Point code and note are not cleared, so
            // they carry over to the next point.
            ViewCoordE.Item = Distance.DataEmpty;
            // Z is cleared together with N and E, so no old height is left in the form.
            ViewCoordZ.Item = Distance.DataEmpty;
        }
        #endregion
    }
}
