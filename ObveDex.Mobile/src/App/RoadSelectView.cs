/*
 * Builds the road selection screen: it reads alignments from the job's database, keeps those that
 * have a horizontal alignment, shows them as a list, and lets the user pick a road and one of its
 * cross-section templates. OnInitialzeView fills the list through GetAlignmentListFromDB and
 * GetViewRoadSelectList, then marks and selects the current road through InitialzeHorizontal and
 * ViewRoadSelect_SelectedIndexChanged. Those steps share ViewRoadList, ViewList, ViewXSectType and
 * JobLogic.Horizontal. A selection is written back only when DoWork runs, through
 * RoadSelect.SetSelectRoad, which hands the updated DataCenter to JobLogic. The public constructor
 * with JobLogic and DataCenter must be used, since most members read both.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics.Drawables;
using System.IO;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;


namespace ObveDex.Mobile.App
{
    /// <summary>道路選択用View</summary>
    public class RoadSelectView : BaseView
    {
        /// <summary>道路選択メニューのView</summary>
        private View_RoadSelect m_ViewRoadSelect = new View_RoadSelect();

        /// <summary>
        /// Being private, this constructor stops outside code from creating the view without a
        /// JobLogic and a DataCenter.
        /// </summary>
        private RoadSelectView() : base()
        {
        }

        public RoadSelectView(JobLogic jobLogic, DataCenter dataCenter)
        {
            //初期化
            Initialize();

            JobLogic = jobLogic;
            DataCenter = dataCenter;
        }

        /// <summary>Job制御</summary>
        private JobLogic JobLogic { get; set; }

        /// <summary>データ</summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>初期化</summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.MainMenu_Job_RoadSelect;
            LayoutType = LayoutType.Normal;

            // The top area holds only the job name row, whose label and data are sized 1:3. Its
            // data text is filled later in OnInitialzeView.
            ViewListTop = new List<BaseViewObject>();
            ViewJobName = new ViewDetail();
            ViewJobName.TextMain = Resources.JobManagerDetail_JobName;
            ViewJobName.TextMainWeight = 1;
            ViewJobName.TextDataWeight = 3;
            ViewListTop.Add(ViewJobName);

            ViewRoadList = new List<View_RoadSelect>();

            // One View_XSectType is created here and reused for every road.
            // ViewRoadSelect_SelectedIndexChanged clears and refills it each time.
            ViewXSectType = new View_XSectType();
            ViewXSectType.TextMain = Resources.RoadManagerXSection_XSectTypeName;
        }

        /// <summary>Job名</summary>
        public ViewDetail ViewJobName { get; private set; }

        #region 道路リスト

        /// <summary>道路一覧情報</summary>
        public List<View_RoadSelect> ViewRoadList { get; private set; }

        /// <summary>現在選択している道路情報</summary>
        public View_RoadSelect ViewRoadSelect
        {
            get
            {
                return m_ViewRoadSelect;
            }
            set
            {
                // The new item is stored before the comparison. Passing null throws, because
                // value.Horizontal is read next.
                m_ViewRoadSelect = value;
                //道路が変更されていたらJobLogicを更新
                if (value.Horizontal != JobLogic.Horizontal)
                {
                    // JobLogic is updated and the cross-section list is rebuilt only when the road
                    // really changes. Picking the same road again keeps the template the user
                    // already chose.
                    JobLogic.Horizontal = value.Horizontal;
                    ViewRoadSelect_SelectedIndexChanged(value);
                }
            }
        }

        /// <summary>道路選択</summary>
        /// <param name="item">ラインアイテム</param>
        private bool ViewRoadSelect_SelectedIndexChanged(View_RoadSelect item)
        {
            // Null is the only input that returns false. Every other item rebuilds the list and
            // returns true.
            if (item == null) { return false; }

            // ViewList is refilled from ViewRoadList so the list shown matches the current road
            // entries.
            ViewList.Clear();
            ViewList.AddRange(ViewRoadList);

            //使用できるXSectのリストに変更する
            List<XSectType> xSectList = item.ListXSectType;

            //共有部品の初期化
            ViewXSectType.Clear();
            
            //テンプレート情報でViewXSectTypeを更新する
            ViewXSectType.AddRange(xSectList);

            //リストが存在している場合は表示
            ViewXSectType.Enabled = xSectList != null && xSectList.Count != 0;
            // The select control is enabled only when the road has at least one template. With no
            // templates, nothing is selected.
            if (ViewXSectType.Enabled)
            {
                XSectType defaultItem = null;
                // The DataCenter's stored template is reused only when this item is the
                // DataCenter's current road. Example: the current road has ID 5 and template 12.
                // Choosing road 5, whose list holds template 12, preselects template 12. Choosing
                // road 7 falls through to the first entry.
                if (DataCenter.Horizontal != null && DataCenter.XSectType != null && item.Horizontal.HorizontalID == DataCenter.Horizontal.HorizontalID)
                {
                    //選択された道路の道路取得し、その道路のテンプレは現在のテンプレかチェック
                    defaultItem = item.ListXSectType.Find(input => input.TemplateID == DataCenter.XSectType.TemplateID);
                }

                //見つかったらデフォルト選択に設定する
                if (defaultItem != null)
                {
                    ViewXSectType.Item = defaultItem;
                }
                else
                {
                    //先頭をデフォルト表示に変更
                    var itemXSectType = Util.Find(ViewXSectType.StackList, 0);
                    if (itemXSectType != null)
                    {
                        ViewXSectType.SetData(itemXSectType.Data, itemXSectType.Text);
                    }
                }
            }

            return true;
        }

        /// <summary>標識選択するためのViewXSectType</summary>
        public View_XSectType ViewXSectType { get; private set; }

        #endregion

        #region ViewRoadManagerストリング

        /// <summary>RoadManager進捗</summary>
        public static string RoadManagerMessage_Progress { get { return Resources.RoadManagerMessage_Progress; } }

        #endregion
        
        #region ポップアップメニュー

        /// <summary>ポップアップメニュー</summary>
        public enum PopupMenuItem
        {
            /// <summary>詳細</summary>
            Detail,
            /// <summary>編集</summary>
            Edit,
            /// <summary>削除</summary>
            Delete,
        }

        /// <summary>ポップアップメニュー</summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                var result = new List<SelectItemData>();
                // Detail is always offered.
                SelectItemData.AddMenuItem(Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref result);

                // Edit and Delete are added only for one specific job type, so other jobs get a
                // one-entry menu.
                if (DataCenter.JobInfo.JobType == JobType.Muramasa)
                {
                    SelectItemData.AddMenuItem(Resources.CommonMenuItem_Edit, PopupMenuItem.Edit, ref result);
                    SelectItemData.AddMenuItem(Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref result);
                }

                return result;
            }
        }

        #endregion

        /// <summary>道路選択実行</summary>
        /// <returns>成功したらtrue</returns>
        public bool DoWork()
        {
            // Needs both a selection and its horizontal alignment. The empty initial item fails
            // this check.
            if (ViewRoadSelect != null && ViewRoadSelect.Horizontal != null)
            {
                // The local copy is passed by ref because SetSelectRoad may replace the instance.
                // Whatever comes back is what JobLogic receives.
                DataCenter dataCenter = DataCenter;

                //道路選択もXSectTypeを比較に含める
                bool isSameXSectType = CompareXSectType(ViewXSectType.Item, dataCenter.XSectType);

                //もし既に選択され道路であればこれ以降は処理しない。
                if (dataCenter.Horizontal != null
                    && ViewRoadSelect.Horizontal.HorizontalID == dataCenter.Horizontal.HorizontalID
                    && isSameXSectType)
                {
                    return true;
                }

                // JobLogic.DataCenter is updated only when SetSelectRoad reports success. On
                // failure the method returns false.
                if (RoadSelect.SetSelectRoad(ref dataCenter, ViewRoadSelect.Alignment, ViewRoadSelect.Horizontal, ViewXSectType.Item))
                {
                    JobLogic.DataCenter = dataCenter;
                    return true;
                }
            }

            return false;
        }

        /// <summary>2つのXSectタイプを比較する</summary>
        /// <param name="xSectTypeA">XSectType1</param>
        /// <param name="xSectTypeB">XSectType2</param>
        /// <returns>true:一緒/false:違う</returns>
        private static bool CompareXSectType(XSectType xSectTypeA, XSectType xSectTypeB)
        {
            // Templates are compared by TemplateID, not by reference. Two separate objects with
            // TemplateID 3 count as equal. Two nulls count as equal, and one null against a
            // non-null counts as different.
            if (xSectTypeA != null && xSectTypeB != null)
            {
                return xSectTypeA.TemplateID == xSectTypeB.TemplateID;
            }
            else if (xSectTypeA == null && xSectTypeB == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>道路選択実行</summary>
        /// <param name="alignment">アライメント</param>
        /// <param name="horizontal">水平線形</param>
        /// <returns>成功したらtrue</returns>
        public bool DoWork(DbAlignment alignment, DbHorizontal horizontal)
        {
            // Unlike the parameterless DoWork, this overload does not check whether the road is
            // already selected. It always calls SetSelectRoad with a freshly constructed XSectType
            // instead of a template chosen in the view.
            if (alignment != null && horizontal != null)
            {
                DataCenter dataCenter = DataCenter;
                
                if (RoadSelect.SetSelectRoad(ref dataCenter, alignment, horizontal, new XSectType()))
                {
                    JobLogic.DataCenter = dataCenter;
                    return true;
                }
            }

            return false;
        }

        /// <summary>削除処理</summary>
        /// <param name="item">削除アイテム</param>
        /// <returns>削除成功ならtrue</returns>
        public async Task<bool> Delete(View_RoadSelect item)
        {
            // Returns false without asking when there is no alignment to delete.
            if (item != null && item.Alignment != null)
            {
                // The confirmation text includes the alignment name. If the user declines, the
                // method returns false and nothing is deleted.
                if (await MesBox.ShowQuestionAsync(string.Format(Resources.CommonMessage_DeleteData, item.Alignment.Name)))
                {
                    return RoadManager.Delete(DataCenter, item.Alignment);
                }
            }

            return false;
        }

        /// <summary>ビューの初期化イベント</summary>
        public override void OnInitialzeView()
        {
            // Only the database file name is shown as the job name. For example, "/jobs/Road1.db"
            // becomes "Road1".
            ViewJobName.TextData = Path.GetFileNameWithoutExtension(DataCenter.DBConnection.DBPath);
            ReinitializeListView();
        }

        /// <summary>データベースにあるアライメントに合ったリストを作成する</summary>
        private void ReinitializeListView()
        {
            //水平線形IDを取る
            DataCenter dataCenter = DataCenter;
            // A horizontal ID of 0 stands for "no current road" in the branches below.
            int horizontalID = 0;
            if (dataCenter != null && dataCenter.Horizontal != null)
            {
                horizontalID = dataCenter.Horizontal.HorizontalID;
            }

            //アライメントリストが取ってこれた
            List<DbAlignment> alignmentList = GetAlignmentListFromDB(dataCenter.DBConnection);
            if (alignmentList != null)
            {
                // GetViewRoadSelectList returns null, not an empty list, when no alignment has a
                // horizontal. An empty list is used in that case, so the shown list is cleared.
                ViewRoadList = GetViewRoadSelectList(dataCenter, alignmentList, horizontalID) ?? new List<View_RoadSelect>();
                if (ViewRoadList != null)
                {
                    //道路選択ViewをListView用に
                    if (horizontalID == 0)
                    {
                        //道路なし
                        //先頭のアイテムを選択状態にする
                        View_RoadSelect item = Util.Find(ViewRoadList, 0);
                        InitialzeHorizontal(horizontalID, item);
                    }
                    else
                    {
                        //道路あり
                        //道路IDと同じ
                        View_RoadSelect item = ViewRoadList.Find(input => input.Horizontal.HorizontalID == horizontalID);
                        InitialzeHorizontal(horizontalID, item);

                        //もしラインが表示されていたら選択状態にする
                        View_RoadSelect initializeItem = ViewRoadList.Find(input => input.Horizontal.HorizontalID == JobLogic.Horizontal.HorizontalID);
                        if (initializeItem != null)
                        {
                            m_ViewRoadSelect = initializeItem;
                            ViewRoadSelect_SelectedIndexChanged(initializeItem);
                        }
                    }
                    
                    // The list is filled here as well because InitialzeHorizontal does nothing
                    // when no item was found.
                    if (ViewList != null)
                    {
                        //ViewListに表示する
                        ViewList.Clear();
                        ViewList.AddRange(ViewRoadList);
                    }

                    return;
                }
            }
            else
            {
                // When the alignment list could not be read, both lists are emptied so no stale
                // roads remain.
                if (ViewRoadList != null)
                {
                    ViewRoadList.Clear();
                }

                if (ViewList != null)
                {
                    ViewList.Clear();
                }
            }
        }

        /// <summary>指定したデータベースの、アライメントリストを取得する</summary>
        /// <param name="dbConnection">接続しているデータベース</param>
        /// <returns>アライメントリスト</returns>
        public static List<DbAlignment> GetAlignmentListFromDB(DBConnection dbConnection)
        {
            // Returns null both when there is no connection and when the database gives no list.
            if (dbConnection != null)
            {
                //DBから指定したクラスを持たせて
                List<DbAlignment> list = DbAlignment.GetAlignmentListFromDB(dbConnection);
                if (list != null)
                {
                    //逆順にして返す
                    list.Reverse();
                    return list;
                }
            }

            return null;
        }

        /// <summary>アライメントに合った水平線形、アライメント、標識リストを取得する</summary>
        /// <param name="dataCenter">データ</param>
        /// <param name="listAlignment">アライメントリスト</param>
        /// <param name="currentHorizontalID">現在選択している水平線形ID</param>
        /// <returns>表示用道路リスト</returns>
        internal static List<View_RoadSelect> GetViewRoadSelectList(DataCenter dataCenter, List<DbAlignment> listAlignment, int currentHorizontalID)
        {
            //戻り値
            List<View_RoadSelect> result = null;

            // Returns null when dataCenter, its connection or the alignment list is missing.
            if (dataCenter != null && dataCenter.DBConnection != null
                && listAlignment != null)
            {
                //アライメントから標準の水平線形と標識リストを持つ
                foreach (var alignment in listAlignment)
                {
                    DbHorizontal horizontal = DbHorizontal.SearchDB(dataCenter.DBConnection, alignment.AlignmentID);
                    // Alignments without a horizontal alignment are skipped. The result stays null
                    // until the first match, so a list where none match returns null rather than
                    // an empty list.
                    if (horizontal != null)
                    {
                        if (result == null)
                        {
                            result = new List<View_RoadSelect>();
                        }

                        // Each road gets its own template list, looked up by its horizontal ID.
                        List<XSectType> listXSect = XSectionControl.GetXSectTypeListByRoad(dataCenter, horizontal.HorizontalID);

                        //道路リストのアイテムを作成する
                        var newItem = new View_RoadSelect(horizontal.Name, alignment, horizontal, listXSect);
                        // Only the item whose ID equals currentHorizontalID is flagged. With an ID
                        // of 0, normally none is.
                        newItem.CurrentRoad = horizontal.HorizontalID == currentHorizontalID;
                        // Every row gets the "more" icon for its item menu.
                        newItem.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);

                        result.Add(newItem);
                    }
                }
            }

            return result;
        }

        /// <summary>水平線形情報を初期化する</summary>
        /// <param name="horizontalID">水平線形ID</param>
        /// <param name="item">表示情報</param>
        public void InitialzeHorizontal(int horizontalID, View_RoadSelect item)
        {
            // A null item leaves the icons, the selection and JobLogic unchanged.
            if (item != null)
            {
                ViewRoadSelect_SelectedIndexChanged(item);
                foreach (var vitem in ViewRoadList)
                {
                    // Gives the current-job icon to rows whose ID matches and the plain icon to
                    // all others. This resets any earlier highlight.
                    vitem.Image = (vitem.Horizontal.HorizontalID == horizontalID) ? AppResources.GetImage(Resource.Drawable.Icon_Job_Current) : AppResources.GetImage(Resource.Drawable.Icon_Job);
                }

                // JobLogic's horizontal is filled only when it is unset. An existing choice is
                // never overwritten here.
                if (JobLogic.Horizontal == null)
                {
                    JobLogic.Horizontal = item.Horizontal;
                }
            }
        }

        #region クラス

        /// <summary>道路表示用構造体</summary>
        public class View_RoadSelect : ViewDetail
        {
            /// <summary>初期化</summary>
            public View_RoadSelect()
            {
                Initialize();
            }

            /// <summary>初期化</summary>
            /// <param name="item">テキスト</param>
            /// <param name="alignment">アライメント</param>
            /// <param name="horizontal">水平線形</param>
            /// <param name="listXSectType">XSectTypeリスト</param>
            public View_RoadSelect(string item, DbAlignment alignment, DbHorizontal horizontal, List<XSectType> listXSectType)
                : base(item, string.Empty)
            {
                //初期化
                Initialize();

                Alignment = alignment;
                Horizontal = horizontal;
                CurrentRoad = false;
                ListXSectType = listXSectType;

                //テキストサブを設定
                TextSub = Resources.RoadManagerHorizontal_Pitch +  AppResources.ToString(horizontal.IntervalMain) + "\n"
                    + Resources.RoadManagerHorizontal_Length + AppResources.ToString(horizontal.Length) + "  "
                    + XmlWriteHelper.GetHorizontalMethod(horizontal.Method, SchemaVersion.Version410);
            }

            /// <summary>初期化</summary>
            private void Initialize()
            {
                ViewControlType = ViewControlType.ListView;
                Image = AppResources.GetImage(Resource.Drawable.Icon_Job);
            }
            
            /// <summary>アライメント</summary>
            public DbAlignment Alignment { get; private set; }

            /// <summary>水平線形</summary>
            public DbHorizontal Horizontal { get; private set; }
            
            /// <summary>XSectTypeリスト</summary>
            public List<XSectType> ListXSectType { get; private set; }

            /// <summary>現在道路または仮道路</summary>
            public bool CurrentRoad { get; internal set; }
        }
        
        /// <summary>標識用構造体</summary>
        public class View_XSectType : ViewObject
        {
            /// <summary>初期化</summary>
            public View_XSectType()
            {
                Initialize();
            }

            /// <summary>初期化</summary>
            /// <param name="list">初期リスト</param>
            public View_XSectType(List<XSectType> list)
            {
                Initialize();
                AddRange(list);
            }

            /// <summary>初期化</summary>
            private void Initialize()
            {
                // This object is shown as a select control. Its choices come from StackList.
                ViewControlType = ViewControlType.Select;
            }

            /// <summary>リストのアイテム変更イベント</summary>
            /// <typeparam name="T">ジェネリッククラス</typeparam>
            /// <param name="item">任意の追加アイテム</param>
            protected override void OnStackListAdd<T>(T item)
            {
                // Only XSectType items become choices. Each is wrapped with its Name as the
                // display text, and any other type is ignored.
                var xsect = item as XSectType;
                if (xsect != null)
                {
                    var stackListItem = new SelectItemData(xsect, xsect.Name);
                    StackList.Add(stackListItem);
                }
            }

            /// <summary>リストの選択しているアイテム</summary>
            public XSectType Item
            {
                get
                {
                    // Returns null when nothing is selected or when the selected data is not an
                    // XSectType.
                    return SelectItemData.Data as XSectType;
                }
                set
                {
                    // Assigning null throws, because the name is read from value.
                    SetData(value, value.Name);
                }
            }
        }

        #endregion
    }
}
