/*
 * Loads an existing survey point into the coordinate form, validates the edited values and writes
 * them back through CoordinateControl. The constructor reads the point's stored class from the
 * control-point or benchmark table so that ViewClass starts on the current class. DoWork first
 * runs the checks in CheckInputData. It then rebuilds the record from the database row by ID and
 * overwrites only the on-screen fields. Edit picks one of three update paths from the point's
 * original type, and each path switches on the class the user selected. The record message is
 * shown only when the chosen path reports success.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標入力画面クラス
    /// </summary>
    public class CoordInputEditView : BaseCoordInputView
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        /// <param name="coordInput">入力座標</param>
        public CoordInputEditView(DataCenter dataCenter, SurveyCoordinate coordInput)
            : base(dataCenter)
        {
            //タイトルなどの設定
            ViewTitle = Resources.ViewTitle_EditCoord;

            //初期設定値
            CoordInput = coordInput;

            //コントロールの初期設定
            InitializeControls(coordInput);

            //コントロールの初期設定
            InitializeControls(dataCenter, coordInput);
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// コントロールの初期設定
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        /// <param name="coordInput">入力座標</param>
        private void InitializeControls(DataCenter dataCenter, SurveyCoordinate coordInput)
        {
            //コントロールの初期設定
            Class_Type classType = Class_Type.None;
            // classType starts as None, so a null DataCenter or coordinate, or a point that is
            // neither a control point nor a benchmark, leaves the class selector on None.
            InitializeControls(dataCenter, coordInput, ref classType);

            //値の設定
            this.ViewClass.Item = classType;
        }

        /// <summary>
        /// コントロールの初期設定
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        /// <param name="coordInput">入力座標</param>
        /// <returns>設定値</returns>
        private static bool InitializeControls(DataCenter dataCenter, SurveyCoordinate coordInput, ref Class_Type classType)
        {
            // Both arguments must be present; otherwise classType keeps the value the caller
            // passed in and the method returns false.
            if ((null != dataCenter) && (null != coordInput))
            {
                //コントロールの場合はDBから区分を検索
                if (CoordinateControl.CheckPointTypeT(coordInput.Type, SurveyCoordinate.PointType.ControlPoint))
                {
                    // The control-point table is looked up by the CoordID of the point being
                    // edited, so the class shown comes from the stored row and not from the
                    // SurveyCoordinate object.
                    DbControlPoint controlPoint = DbControlPoint.SearchDB(dataCenter.DBConnection, coordInput.CoordID);
                    // The stored class name is text; View_Class.ToClassType turns it into the enum
                    // value that the ViewClass selector uses.
                    classType = View_Class.ToClassType(controlPoint.ClassName);
                }
                //ベンチマークの場合はDBから区分を検索
                if (CoordinateControl.CheckPointTypeT(coordInput.Type, SurveyCoordinate.PointType.BenchMarkPoint))
                {
                    // This check is separate from the control-point check, not an else branch, so
                    // if CheckPointTypeT matched both types the benchmark lookup would run last
                    // and its class would win.
                    DbBenchMark benchMark = DbBenchMark.SearchDB(dataCenter.DBConnection, coordInput.CoordID);
                    // The benchmark's stored class name is converted to the selector's enum the
                    // same way as for control points.
                    classType = View_Class.ToClassType(benchMark.ClassName);
                }
                // true only means both arguments were present; it does not say whether either
                // lookup ran.
                return true;
            }

            // Reached only when dataCenter or coordInput is null.
            return false;
        }
        #endregion

        #region パブリック 編集する
        /// <summary>
        /// 編集する
        /// </summary>
        public bool DoWork()
        {
            //編集データの入力値を取得
            SurveyCoordinate surveyCoordinate;
            // CheckInputData runs the coordinate, duplicate-name, control/benchmark-name and
            // type-consistency checks in that order and stops at the first failure. When it
            // returns false nothing is written and no record message appears.
            if (this.CheckInputData(out surveyCoordinate))
            {

                //座標入力する
                if (!this.Edit(surveyCoordinate))
                {
                    // Edit returns false when the chosen class change is refused (after a warning)
                    // or a reference is missing, so the success message is skipped.
                    return false;
                }

                //登録したメッセージを表示
                MesBox.ShowRecordMessage();

                //正常終了
                return true;
            }

            //異常終了
            return false;
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// 入力値の正当性をチェックする
        /// </summary>
        /// <param name="coord">入力座標</param>
        /// <returns>正当性チェック結果</returns>
        private bool CheckInputData(out SurveyCoordinate coord)
        {
            //入力値を取り込む
            coord = this.GetCoordinateInputData();

            //入力値を検査
            if (!this.CheckInputCoordData(coord.Coordinate)) { return false; }

            //点名が同じでなかったら、点名が重複していないかチェック
            if ((coord.PointName != CoordInput.PointName) && (!this.CheckSameNameNotExist(coord))) { return false; }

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
            return GetCoordinateInputData(this.DataCenter, this.CoordInput, coordinate, this.ViewPointName.Item, this.ViewPointCode.Item, this.ViewNote.Item);
        }
        #endregion

        #region プライベートメソッド 座標入力データの取得
        /// <summary>
        /// 座標入力データの取得
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        /// <param name="coordInput">入力座標</param>
        /// <param name="coord">入力項目</param>
        /// <param name="pointName">入力項目</param>
        /// <param name="pointCode">入力項目</param>
        /// <param name="note">入力項目</param>
        /// <returns></returns>
        private static SurveyCoordinate GetCoordinateInputData(DataCenter dataCenter, SurveyCoordinate coordInput, Coordinate coord, string pointName, string pointCode, string note)
        {
            // The point is re-read from the database by CoordID, and only the coordinate, name,
            // code and note are replaced. Every other property of the stored record is therefore
            // carried into the update unchanged.
            if ((null != dataCenter) && (null != coordInput))
            {
                //編集前のデータを取得
                var coordinate = CoordinateControl.SearchCoordinateByID(dataCenter, coordInput.CoordID);

                //各値を取得
                coordinate.Coordinate = new Coordinate((double)coord.N, (double)coord.E, (double)coord.Z);
                // CheckInputData compares this name with CoordInput.PointName, so keeping the
                // original name skips the general duplicate check while the
                // control-point/benchmark name check still runs.
                coordinate.PointName = pointName;
                // Point code and note are copied as typed, with no validation in this class.
                coordinate.PointCode = pointCode;
                // After this line the object is complete and is what Edit passes to the update
                // methods.
                coordinate.Note = note;

                //座標情報を戻す
                return coordinate;
            }

            //参照切れ
            return null;
        }
        #endregion

        #region プライベートメソッド 編集する
        /// <summary>
        /// 編集する
        /// </summary>
        /// <param name="coord">座標</param>
        /// <returns>処理結果</returns>
        private bool Edit(SurveyCoordinate coord)
        {
            //編集データの入力区分
            if (CoordinateControl.CheckPointTypeT(this.CoordInput.Type, SurveyCoordinate.PointType.ControlPoint))
            {
                //コントロールからの編集に対応したメソッドを呼ぶ
                return EditFromControl(this.DataCenter, coord, this.ViewClass.Item);
            }
            else if (CoordinateControl.CheckPointTypeT(this.CoordInput.Type, SurveyCoordinate.PointType.BenchMarkPoint))
            {
                //新BMからの編集に対応したメソッドを呼ぶ
                return EditFromBenchMark(this.DataCenter, coord, this.ViewClass.Item);
            }
            else
            {
                //新規座標からの編集に対応したメソッドを呼ぶ
                return EditFromNone(this.DataCenter, coord, this.ViewClass.Item);
            }
        }

        /// <summary>
        /// 編集する ※コントロールから
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        /// <param name="coord">座標</param>
        /// <param name="classType">区分値</param>
        /// <returns>処理結果</returns> 
        private static bool EditFromControl(DataCenter dataCenter, SurveyCoordinate coord, Class_Type classType)
        {
            // A null DataCenter or coordinate makes the method return false, and DoWork then shows
            // no record message.
            if ((null != dataCenter) && (null != coord))
            {
                //区分の取得
                var pointType = GetPointType(classType);
                // The class text is stored with the control-point row on the Control path; the
                // other paths here do not use it.
                var classText = View_Class.ToString(classType);
                // Starting from a control point, three outcomes are possible. Selecting a
                // benchmark class is refused. Selecting a control class updates the control-point
                // row. Any other class turns the point into a plain coordinate.
                switch (pointType)
                {
                    //新規区分の場合
                    default:
                        // Any class that GetPointType maps to neither BenchMark nor Control,
                        // including None, goes to the control-point-to-coordinate update.
                        CoordinateControl.UpdateToDB_ControlPointToCoordinate(dataCenter, coord);
                        // The break leads to the shared return true.
                        break;

                    //ベンチマーク区分の場合
                    case PointType.BenchMark:
                        // A control point cannot be turned directly into a benchmark; the user is
                        // warned and nothing is written.
                        MesBox.ShowWarning(Resources.DataOperationMessage_NoChangeBM);
                        // Returning false here keeps DoWork from showing the record message after
                        // the warning.
                        return false;

                    //コントロール区分の場合
                    case PointType.Control:
                        // The point stays a control point, and its row is updated together with
                        // the selected class text.
                        CoordinateControl.UpdateToDB_ControlPoint(dataCenter, coord, classText);
                        break;
                }
                //処理完了
                return true;
            }

            //参照切れ
            return false;
        }

        /// <summary>
        /// 編集する ※ベンチマークから
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        /// <param name="coord">座標</param>
        /// <param name="classType">区分値</param>
        /// <returns>処理結果</returns> 
        private static bool EditFromBenchMark(DataCenter dataCenter, SurveyCoordinate coord, Class_Type classType)
        {
            // As with control points, missing references return false without touching the
            // database.
            if ((null != dataCenter) && (null != coord))
            {
                //区分の取得
                var pointType = GetPointType(classType);
                // The class text is used only on the BenchMark path, where it updates the
                // benchmark row.
                var classText = View_Class.ToString(classType);
                // The benchmark rules mirror the control-point ones. A benchmark class updates in
                // place, a control class is refused, and any other class converts the point to a
                // plain coordinate.
                switch (pointType)
                {
                    //新規区分の場合
                    default:
                        // For a None or other non-benchmark, non-control class, the benchmark is
                        // turned into an ordinary coordinate.
                        CoordinateControl.UpdateToDB_BenchMarkToCoordinate(dataCenter, coord);
                        break;

                    //ベンチマーク区分の場合
                    case PointType.BenchMark:
                        // The point remains a benchmark and gets the new values and class text.
                        CoordinateControl.UpdateToDB_BenchMark(dataCenter, coord, classText);
                        break;

                    //コントロール区分の場合
                    case PointType.Control:
                        // A benchmark cannot become a control point directly; the warning is shown
                        // and false is returned, so nothing is saved.
                        MesBox.ShowWarning(Resources.DataOperationMessage_NoChangeControl);
                        return false;
                }

                // Reached after either of the two update paths.
                return true;
            }

            //参照切れ
            return false;
        }

        /// <summary>
        /// 編集する ※新規区分から
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        /// <param name="coord">座標</param>
        /// <param name="classType">区分値</param>
        /// <returns>処理結果</returns> 
        private static bool EditFromNone(DataCenter dataCenter, SurveyCoordinate coord, Class_Type classType)
        {
            // For a point that was neither a control point nor a benchmark, all three target
            // classes are accepted.
            if ((null != dataCenter) && (null != coord))
            {
                //区分の取得
                var pointType = GetPointType(classType);
                // The class text goes with the coordinate when it is promoted to a benchmark or
                // control point.
                var classText = View_Class.ToString(classType);
                // Example: a plain coordinate edited with a control class is promoted through
                // UpdateToDB_CoordinateToControlPoint; with None it is only updated in place.
                switch (pointType)
                {
                    //新規区分の場合
                    default:
                        // No class, or any class that maps to neither table, keeps the point as a
                        // plain coordinate.
                        CoordinateControl.UpdateToDB_Coordinate(dataCenter, coord);
                        break;

                    //ベンチマーク区分の場合
                    case PointType.BenchMark:
                        // Promotes the plain coordinate to a benchmark with the selected class.
                        CoordinateControl.UpdateToDB_CoordinateToBenchMark(dataCenter, coord, classText);
                        break;

                    //コントロール区分の場合
                    case PointType.Control:
                        // Promotes the plain coordinate to a control point with the selected
                        // class.
                        CoordinateControl.UpdateToDB_CoordinateToControlPoint(dataCenter, coord, classText);
                        break;
                }

                //処理完了
                return true;
            }

            //参照切れ
            return false;
        }
        #endregion
    }
}
