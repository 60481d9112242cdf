/*
 * Collects a single position (north, east and point name) for a caller that inserts it elsewhere;
 * nothing in this class writes to the database. The constructor hides the height, point-code and
 * note fields. DoWork checks the coordinate values and then asks any subscriber to IsExistSameName
 * whether the name is already taken. It stores the result in InputCoord only when both checks
 * pass. The returned object is always marked as a manually input, undefined-type point.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標入力画面クラス ※ベンチマークの挿入用
    /// </summary>
    public class CoordInputRoadView : BaseCoordInputView
    {
        #region プロパティ
        /// <summary>
        /// イベントinterface
        /// </summary>
        /// <param name="coord"></param>
        /// <returns></returns>
        public delegate bool IsExistSameNameDelegate(SurveyCoordinate coord);

        /// <summary>
        /// イベントオブジェクト
        /// </summary>
        public event IsExistSameNameDelegate IsExistSameName;

        /// <summary>
        /// 挿入する座標
        /// </summary>
        public SurveyCoordinate InputCoord { get; private set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        public CoordInputRoadView(DataCenter dataCenter)
            : base(dataCenter)
        {
            //タイトルなどの設定
            ViewTitle = Resources.ViewTitle_InputCoord;

            //不要項目を非表示化
            ViewCoordZ.Visible = false;
            // Point code is hidden because GetCoordinateInputData never reads it.
            ViewPointCode.Visible = false;
            // The note is hidden for the same reason; only N, E and name are taken from this form.
            ViewNote.Visible = false;
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// 挿入する座標を戻す
        /// </summary>
        public bool DoWork()
        {
            //座標入力する
            SurveyCoordinate coordinate;
            // Only the coordinate value check runs here. Name duplication is left to the
            // IsExistSameName subscriber, and with no subscriber any name is accepted.
            if (this.CheckInputData(out coordinate))
            {
                //同一点名存在イベント
                if (IsExistSameName != null && IsExistSameName(coordinate)) { return false; }
                // InputCoord is set only on success, so the caller reads it after DoWork returns
                // true.
                this.InputCoord = coordinate;
                return true;
            }

            //入力値チェックがおかしかったら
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

            //OK終了
            return true;
        }
        #endregion

        #region プライベートメソッド ベンチマーク座標を
        /// <summary>
        /// 座標入力データの取得
        /// </summary>
        /// <returns>座標入力データ</returns>
        private SurveyCoordinate GetCoordinateInputData()
        {
            //座標値を取得する
            var coordinate = new Coordinate((double)ViewCoordN.Item, (double)ViewCoordE.Item, (double)ViewCoordZ.Item);

            //座標入力データを戻す
            return GetCoordinateInputData(this.DataCenter, coordinate, this.ViewPointName.Item, this.CoordInput);
        }

        /// <summary>
        /// 座標入力データの取得
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        /// <param name="coord">入力項目</param>
        /// <param name="pointName">入力項目</param>
        /// <param name="coordInput">入力座標</param>
        /// <returns></returns>
        private static SurveyCoordinate GetCoordinateInputData(DataCenter dataCenter, Coordinate coord, string pointName, SurveyCoordinate coordInput)
        {
            // A new object is the default, so when there is no CoordInput the result carries only
            // the fields set below.
            var coordinate = new SurveyCoordinate();
            // A null CoordInput keeps the fresh object.
            if (coordInput != null)
            {
                // CoordID 0 also keeps the fresh object. Only a nonzero ID loads the existing
                // record from the database as the base.
                if (coordInput.CoordID != 0)
                {
                    //編集前のデータを取得
                    coordinate = CoordinateControl.SearchCoordinateByID(dataCenter, coordInput.CoordID);
                }
            }

            //各値を取得
            coordinate.DataSource = SurveyCoordinate.DataSourceT.ManuallyInput;
            // The type is forced to Undefined and the source to manual input even when a stored
            // record was loaded, so the result is always a plain manual point.
            coordinate.Type = SurveyCoordinate.PointType.Undefined;
            // The coordinate is taken from the form as built by the caller, including the cast of
            // the hidden Z field.
            coordinate.Coordinate = coord;
            // The name is copied unchecked; duplicates are judged later by the IsExistSameName
            // subscriber in DoWork.
            coordinate.PointName = pointName;

            //座標情報を戻す
            return coordinate;
        }
        #endregion
    }
}
