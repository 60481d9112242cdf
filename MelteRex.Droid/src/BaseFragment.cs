/*
 * Base for fragments that wrap a BaseView. OnCreateView creates that object once, through the
 * subclass's OnCreateInstance with GlobalData.DataCenter, and then lets the subclass read
 * passed-in data. On every view creation it runs the object's OnInitialzeView and binds controls
 * to it. An exception is shown through MesBox.ShowUnexpected, and the method returns whatever view
 * was built before it, which is null.
 */
using Android.OS;
using Android.Views;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>アプリケーションのベースとなるフラグメントのクラスです</summary>
    public abstract class BaseFragment : BaseDependOnOSFragment
    {
        #region Properties

        /// <summary>フラグメントの実体</summary>
        protected BaseView Instance { get; set; }

        #endregion

        #region Methods

        /// <summary>フラグメントを表示する際に呼ばれたときの処理</summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = null;
            try
            {
                // Instance is kept on the fragment object, so it is created and given its data
                // only on the first call. Later calls reuse it and only initialize the view again.
                if (this.Instance == null)
                {
                    this.Instance = this.OnCreateInstance(GlobalData.DataCenter);
                    // Runs only right after OnCreateInstance, once per newly created object.
                    this.OnGetParcelableData();
                }
                // OnCreateInstance may return null; then no controls are built and null is
                // returned.
                if (this.Instance != null)
                {
                    this.Instance.OnInitialzeView();
                    view = this.InitializeControls(inflater, container, this.Instance);
                }
            }
            catch (System.Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
            return view;
        }

        /// <summary>インスタンスを初期化します</summary>
        /// <param name="dataCenter">データセンター参照</param>
        /// <returns>初期化したインスタンス</returns>
        protected abstract BaseView OnCreateInstance(DataCenter dataCenter);

        /// <summary>Parcelableフラグメントから渡されたデータを処理するメソッド</summary>
        protected virtual void OnGetParcelableData()
        {
        }

        #endregion

    }
}
