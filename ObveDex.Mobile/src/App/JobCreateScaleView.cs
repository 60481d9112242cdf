/*
 * Presents three ways to set a job's map scale factor as radio rows: the calculated value, the
 * value read from the imported file, or a hand-edited value. Each radio row carries a detail row
 * as its data. OnInitialzeView fills the detail rows from the import parameters and picks a
 * default choice. The SelectedScaleItem setter shows only the chosen row's detail, and GetMapScale
 * relies on that visibility to read the value that WriteMapScale saves.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class JobCreateScaleView : BaseView
    {
        #region コンストラクタ

        private JobCreateScaleView()
        {
        }

        /// <summary>
        /// Intialize does not read XmlImportParam, which is first used in OnInitialzeView, so
        /// storing it after Intialize is enough.
        /// </summary>
        public JobCreateScaleView(XmlImportParam xmlImportParam)
        {
            this.Intialize();
            this.XmlImportParam = xmlImportParam;
        }

        /// <summary>
        /// 画面初期化
        /// </summary>
        private void Intialize()
        {
            this.ViewList = new List<BaseViewObject>();

            this.LayoutType = LayoutType.Normal;

            // 自動で計算した値を採用する
            this.ViewScaleAuto = new BaseViewObject();
            ViewScaleAuto.TextMain = Resources.JobManagerDetail_MapScale;
            ViewScaleAuto.ViewControlType = ViewControlType.Detail;

            // 読み込んだ可御前の設定値を採用する場合
            this.ViewScaleCurrent = new BaseViewObject();
            ViewScaleCurrent.TextMain = Resources.JobManagerDetail_MapScale;
            ViewScaleCurrent.ViewControlType = ViewControlType.Detail;

            // 距離編集
            this.ViewScaleEdit = new ViewDistance();
            ViewScaleEdit.TextMain = Resources.JobManagerDetail_MapScale;
            ViewScaleEdit.IsAddUnit = false;
            // round is assigned by its field initializer, which runs before any constructor body,
            // so the editor already receives 0.000001 here.
            ViewScaleEdit.Round = this.round;
            ViewScaleEdit.ViewControlType = ViewControlType.Edit;

            // 自動で計算した値を採用する
            this.ViewItem1 = new BaseViewObject();
            ViewItem1.TextMain = "自動計算値を採用する";
            // SetData attaches the detail row as this item's data. SelectedScaleItem reads it back
            // through SelectItemData.Data to show or hide it, and WriteMapScale compares it with
            // ViewScaleEdit.
            ViewItem1.SetData(ViewScaleAuto, string.Empty);
            ViewItem1.ViewControlType = ViewControlType.ListView;
            ViewList.Add(ViewItem1);

            // 読み込んだファイルの設定値を採用する
            this.ViewItem2 = new BaseViewObject();
            ViewItem2.TextMain = "現在の設定値を採用する";
            ViewItem2.SetData(ViewScaleCurrent, string.Empty);
            ViewItem2.ViewControlType = ViewControlType.ListView;
            ViewList.Add(ViewItem2);

            // 手入力の場合
            this.ViewItem3 = new BaseViewObject();
            ViewItem3.TextMain = "縮尺係数を編集する";
            ViewItem3.SetData(ViewScaleEdit, string.Empty);
            ViewItem3.ViewControlType = ViewControlType.ListView;
            ViewList.Add(ViewItem3);

            // リストビュー用
            ViewList.Add(ViewScaleAuto);
            ViewList.Add(ViewScaleCurrent);
            ViewList.Add(ViewScaleEdit);
        }
        #endregion

        #region 変数
        private XmlImportParam XmlImportParam { get; set; }
        private BaseViewObject ViewItem1 { get; set; }
        private BaseViewObject ViewItem2 { get; set; }
        private BaseViewObject ViewItem3 { get; set; }

        private BaseViewObject m_SelectedScaleItem;
        #endregion

        #region プロパティ
        public BaseViewObject SelectedScaleItem
        {
            get { return m_SelectedScaleItem; }
            set
            {
                // Assigning a non-ListView row or a disabled row is ignored and keeps the previous
                // selection; a null value throws because its ViewControlType is read.
                if (value.ViewControlType == ViewControlType.ListView && value.Enabled)
                {
                    m_SelectedScaleItem = value;

                    foreach (var item in ViewList)
                    {
                        if (item.ViewControlType == ViewControlType.ListView)
                        {
                            var isMatch = (item == value);
                            item.Image = (isMatch ? AppResources.GetImage(Resource.Drawable.Icon_RadioOn) : AppResources.GetImage(Resource.Drawable.Icon_RadioOff));

                            // Only the chosen radio row's detail becomes visible, and GetMapScale
                            // later takes its value from the visible detail row.
                            var detailData = item.SelectItemData.Data as BaseViewObject;
                            if (detailData != null)
                            {
                                detailData.Visible = isMatch;
                            }
                        }
                    }
                }
            }
        }

        public BaseViewObject ViewScaleAuto { get; set; }
        public BaseViewObject ViewScaleCurrent { get; set; }
        public ViewDistance ViewScaleEdit { get; set; }
        #endregion

        #region 丸め
        private readonly double round = 0.000001;
        #endregion

        #region メソッド
        #region メソッド - パブリック
        /// <summary>
        /// 縮尺係数を保存する
        /// </summary>
        /// <param name="dataCenter">アプリケーションデータ</param>
        /// <returns></returns>
        public bool WriteMapScale(DataCenter dataCenter)
        {
            // Returns false only for a null dataCenter; the result of UpdateDB is not checked, so
            // every other call returns true.
            if (dataCenter != null)
            {
                var mapScale = GetMapScale(); // 対象の縮尺を取得

                var dbConnection = dataCenter.DBConnection;
                var info = new JobInfo(dbConnection);
                info.MapScale = mapScale; // 追加したジョブの設定を行う
                info.UpdateDB(dbConnection);

                // リモコンに保存する
                if (this.SelectedScaleItem.SelectItemData.Data == this.ViewScaleEdit)
                {
                    JobPrm.WriteMapScale((Distance)mapScale);
                }

                return true;
            }

            return false;
        }

        private double GetMapScale()
        {
            // Checks auto, then current, then edit, and returns the first visible row's value cast
            // through Distance; if none is visible the result is Distance.DataEmpty as a double.
            if (ViewScaleAuto.Visible)
            {
                return (double)(Distance)ViewScaleAuto.SelectItemData.Data;
            }
            else if (ViewScaleCurrent.Visible)
            {
                return (double)(Distance)ViewScaleCurrent.SelectItemData.Data;
            }
            else if (ViewScaleEdit.Visible)
            {
                return (double)(Distance)ViewScaleEdit.SelectItemData.Data;
            }
            return (double)Distance.DataEmpty;
        }

        #endregion

        #region メソッド  - BaseView

        public override void OnInitialzeView()
        {
            // The automatic row is disabled when the calculated factor is Distance.DataEmpty, so
            // the selection setter will refuse it.
            ViewScaleAuto.SetData((Distance)XmlImportParam.CalcScaleFactor, ToString(XmlImportParam, true, this.round));
            if ((Distance)XmlImportParam.CalcScaleFactor == Distance.DataEmpty)
            {
                ViewScaleAuto.Enabled = false;
            }

            ViewScaleCurrent.SetData((Distance)XmlImportParam.ScaleFactor, ToString(XmlImportParam, false, this.round));
            ViewScaleEdit.Item = ((Distance)(XmlImportParam == null ? 0f : (float)XmlImportParam.ScaleFactor));

            // Example: IsCalcScaleFactor true with a calculated factor present selects the
            // automatic row, but IsCalcScaleFactor true with a factor equal to DataEmpty falls
            // through to the current row. Each branch enables its row first because the setter
            // ignores disabled rows.
            if (XmlImportParam != null && XmlImportParam.IsCalcScaleFactor && (Distance)XmlImportParam.CalcScaleFactor != Distance.DataEmpty)
            {
                this.ViewItem1.Enabled = true;
                this.SelectedScaleItem = this.ViewItem1;
            }
            else
            {
                this.ViewItem2.Enabled = true;
                this.SelectedScaleItem = this.ViewItem2;
            }
        }
        /// <summary>
        /// mode true formats CalcScaleFactor and false formats ScaleFactor, both with the given
        /// rounding; null parameters give an empty string.
        /// </summary>
        private static string ToString(XmlImportParam xmlImportParam, bool mode, double round)
        {
            if (xmlImportParam != null)
            {
                return AppResources.ToString((Distance)(mode ? xmlImportParam.CalcScaleFactor : xmlImportParam.ScaleFactor), false, string.Empty, round);
            }
            return string.Empty;
        }
        #endregion
        #endregion
    }
}
