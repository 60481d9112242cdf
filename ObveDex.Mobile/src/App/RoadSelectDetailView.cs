/*
 * Fills the detail screen of one road horizontal alignment. The constructor sets the title, the
 * layout and an empty row list, and the caller then sets HorizontalID. OnInitialzeView looks up
 * that record through the stored DBConnection and writes one label-value row per field into
 * ViewList. If the connection is missing or no record has that ID, ViewList is left as it was.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路詳細画面
    /// </summary>
    public class RoadSelectDetailView : BaseView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        public RoadSelectDetailView(DBConnection dbConnection)
        {
            DBConnection = dbConnection;
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.CommonMenuItem_Detail;
            LayoutType = LayoutType.Setting;
        }

        /// <summary>
        /// 道路区間データID
        /// </summary>
        public int HorizontalID { get; set; }

        /// <summary>
        /// Kept from the constructor and used by OnInitialzeView for the record lookup.
        /// </summary>
        private DBConnection DBConnection { get; set; }

        /// <summary>
        /// 画面の初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // listWK refers to the same list object as ViewList, and SetRoadInfo only clears it
            // and adds to it, so ViewList itself receives the rows.
            List<BaseViewObject> listWK = ViewList;

            // 表示する項目のみ追加
            SetRoadInfo(DBConnection, HorizontalID, ref listWK);
        }

        /// <summary>
        /// 道路情報の設定
        /// </summary>
        /// <param name="dbConnection">データベース</param>
        /// <param name="horizontalID">区間ID</param>
        /// <param name="listViewDatail">ビュー情報</param>
        /// <returns>判定結果</returns>
        private static bool SetRoadInfo(DBConnection dbConnection, int horizontalID, ref List<BaseViewObject> listViewDatail)
        {
            if (dbConnection == null)
            {
                return false;
            }

            // The lookup is by HorizontalID; when no record is found, no rows change.
            DbHorizontal dbHorizontal = DbHorizontal.SearchDB(dbConnection, horizontalID);
            if (dbHorizontal == null)
            {
                return false;
            }

            // The list is cleared only after the record is found, so a failed lookup keeps any
            // earlier rows. Eleven rows follow in a fixed order, name first and note last, with
            // the start and end station numbers shown through ToString.
            listViewDatail.Clear();
            // 道路名
            listViewDatail.Add(
                new ViewDetail(
                    Properties.Resources.RoadManagerHorizontal_Name,
                    dbHorizontal.Name
                    )
                );
            // ピッチ
            listViewDatail.Add(
                new ViewDetail(
                    Properties.Resources.RoadManagerHorizontal_Pitch,
                    dbHorizontal.IntervalMain
                    )
                );
            // 補間間隔
            listViewDatail.Add(
                new ViewDetail(
                    Properties.Resources.RoadManagerHorizontal_PitchIntervalSub,
                    dbHorizontal.IntervalSub
                    )
                );
            // 開始測点
            listViewDatail.Add(
                new ViewDetail(
                    Properties.Resources.RoadManagerHorizontal_StartStationNO,
                    dbHorizontal.StartStationNO.ToString()
                    )
                );
            // 開始追加距離
            listViewDatail.Add(
                new ViewDetail(
                    Properties.Resources.RoadManagerHorizontal_StartAddDist,
                    dbHorizontal.StartAddDist
                    )
                );
            // 起点累計距離
            listViewDatail.Add(
                new ViewDetail(
                    Properties.Resources.RoadManagerHorizontal_CumulativeDist,
                    dbHorizontal.CumulativeDist
                    )
                );
            // 終了測点
            listViewDatail.Add(
                new ViewDetail(
                    Properties.Resources.RoadManagerHorizontal_EndStationNO,
                    dbHorizontal.EndStationNO.ToString()
                    )
                );
            // 終了追加距離
            listViewDatail.Add(
                new ViewDetail(
                    Properties.Resources.RoadManagerHorizontal_EndAddDist,
                    dbHorizontal.EndAddDist
                    )
                );
            // 距離
            listViewDatail.Add(
                new ViewDetail(
                    Properties.Resources.RoadManagerHorizontal_Length,
                    dbHorizontal.Length
                    )
                );
            // 入力方式
            listViewDatail.Add(
                new ViewDetail(
                    Properties.Resources.RoadManagerHorizontal_Method,
                    GetHorizontalMethod(dbHorizontal)
                    )
                );
            // 備考
            listViewDatail.Add(
                new ViewDetail(
                    Properties.Resources.CommonDetail_Note,
                    dbHorizontal.Note
                    )
                );
            // Reports true once all eleven rows are in place.
            return true;
        }

        /// <summary>
        /// 設定方式別のメッセージ取得処理
        /// </summary>
        /// <param name="horizontal">道路データ</param>
        /// <returns>表示用メッセージ</returns>
        private static string GetHorizontalMethod(DbHorizontal horizontal)
        {
            if (horizontal == null)
            {
                return string.Empty;
            }
            // Each of the four known input methods maps to its resource text; any other method
            // value gives an empty string, as a null record does.
            switch (horizontal.Method)
            {
                case HorizontalMethod.IPCoord:             //座標入力
                    return Properties.Resources.RoadManagerHorizontal_InputMethodIPCD;
                case HorizontalMethod.IPAngDist:           //IP角距離入力
                    return Properties.Resources.RoadManagerHorizontal_InputMethodIPAD;
                case HorizontalMethod.BearingDist:         //方向角距離入力
                    return Properties.Resources.RoadManagerHorizontal_InputMethodAngleDistance;
                case HorizontalMethod.Element:             //要素入力
                    return Properties.Resources.RoadManagerHorizontal_InputMethodElement;
            }

            return string.Empty;
        }
    }
}
