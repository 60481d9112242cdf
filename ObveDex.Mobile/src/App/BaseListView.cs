using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// [選択]DialogのListView
    /// </summary>
    public abstract class BaseListView : BaseReferencePositionView
    {
        #region 必要メソッド
        /// <summary>
        /// 表示するデータを作成する
        /// </summary>
        /// <param name="viewList">[変更]表示するデータが入るリスト</param>
        /// <returns>リスト再作成の必要があるか</returns>
        protected abstract bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList);
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal BaseListView()
            : base()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データ管理クラス</param>
        public BaseListView(DataCenter dataCenter, BaseLogicData dataDetail)
            : base()
        {
            // ViewList must exist before OnInitialzeView hands it to GetData; the internal
            // constructor skips this, leaving it unset.
            this.Initialize();

            this.DataCenter = dataCenter;
            this.LogicData = dataDetail;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {
            this.ViewList = new List<BaseViewObject>();

            this.LayoutType = ObveDex.Mobile.Common.LayoutType.Normal;
        }
       
        #endregion

        #region プロパティ
        /// <summary>
        /// 表示するタイトル
        /// </summary>
        private ViewDetail ViewTopitemName { get; set; }
        #endregion

        #region メソッド
        /// <summary>
        /// 必要ならば実装する。上に表示するアイテムを追加する
        /// </summary>
        public bool AddTopItem(string textMain, string textData)
        {
            // Both texts are required; otherwise the top list stays unchanged and false is
            // returned.
            if(!string.IsNullOrEmpty(textMain) && !string.IsNullOrEmpty(textData))
            {
                // Each successful call replaces the top list with the single new item.
                this.ViewListTop = new List<BaseViewObject>();

                this.ViewTopitemName = new ViewDetail();
                this.ViewTopitemName.TextMain = textMain;
                this.ViewTopitemName.TextData = textData;

                this.ViewListTop.Add(this.ViewTopitemName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// ダイアログの初期化処理
        /// </summary>
        public override void OnInitialzeView()
        {
            // ViewList is passed through a local because a property cannot be passed by ref; the
            // local is stored back so a list assigned by GetData replaces ViewList.
            List<BaseViewObject> list = ViewList;
            GetData(this.LogicData, ref list);
            this.ViewList = list;
        }

        /// <summary>
        /// ダイアログ表示
        /// </summary>
        public override void OnGetViewData()
        {
            ;
        }

        #endregion
        #region LogicData
        /// <summary>
        /// プロパティ:データセンター
        /// </summary>
        protected DataCenter DataCenter { get; set; }

        /// <summary>
        /// プロパティ:BaseLogicデータ
        /// </summary>
        protected BaseLogicData LogicData { get; set; }
        #endregion
    }

    /// <summary> 論理データの基本クラス </summary>
    public abstract class BaseLogicData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        public BaseLogicData(DataCenter dataCenter)
        {
            this.DataCenter = dataCenter;
        }

        /// <summary>
        /// データセンター
        /// </summary>
        public DataCenter DataCenter { get; private set; }

    }
}
