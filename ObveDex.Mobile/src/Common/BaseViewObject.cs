using System;
using System.Collections.Generic;
using System.Drawing;

using NMA = ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// <para>基本表示オブジェクト</para>
    /// </summary>
    public class BaseViewObject
    {
        #region メンバ変数
        /// <summary>
        /// アニメーション間隔(ms)
        /// </summary>
        private const int ANIMATION_SPAN = 500;
        #endregion


        /// <summary>
        /// 初期化
        /// </summary>
        public BaseViewObject()
        {
            this.Image = null;

            this.IsGoneIcon = true;

            this.ImageLeftList = new List<Android.Graphics.Drawables.Drawable>();
            this.ImageLeftAnmationSpan = ANIMATION_SPAN;
            this.IsGoneImageLeftList = false;

            this.ImageCenterList = new List<Android.Graphics.Drawables.Drawable>();
            this.ImageCenterAnmationSpan = ANIMATION_SPAN;
            this.IsGoneImageCenterList = false;

            this.ImageRightList = new List<Android.Graphics.Drawables.Drawable>();
            this.ImageRightAnmationSpan = ANIMATION_SPAN;
            this.IsGoneImageRightList = false;

            this.TextMain = string.Empty;
            this.TextSub = string.Empty;

            // The starting Data is a plain object, so the typed Item getters in subclasses throw
            // until a value is set.
            this.SelectItemData = new SelectItemData();

            this.BackColor = System.Drawing.Color.Empty;

            this.Visible = true;
            this.Enabled = true;
            this.ReadOnly = false;
            this.Editable = true;
            this.ImageItemMenu = null;

            this.ProgressEnabled = true;

            this.UnitString = string.Empty;

            this.TextMainWeight = 1.0f;
            this.TextSubWeight = 1.0f;
            this.TextDataWeight = 1.0f;
        }

        /// <summary>
        /// <para>画像</para>
        /// </summary>
        public Android.Graphics.Drawables.Drawable Image { get; internal set; }

        /// <summary>
        /// <para>アイコンサイズ0か否か</para>
        /// </summary>
        public bool IsGoneIcon { get; internal set; }

        /// <summary>
        /// <para>画像左のリスト</para>
        /// </summary>
        public List<Android.Graphics.Drawables.Drawable> ImageLeftList { get; internal set; }

        /// <summary>
        /// <para>アニメーション間隔(ms)</para>
        /// </summary>
        public int ImageLeftAnmationSpan { get; internal set; }

        /// <summary>
        /// <para>画像左のリストアイコンサイズ0か否か</para>
        /// </summary>
        public bool IsGoneImageLeftList { get; internal set; }

        /// <summary>
        /// <para>画像中央のリスト</para>
        /// </summary>
        public List<Android.Graphics.Drawables.Drawable> ImageCenterList { get; internal set; }

        /// <summary>
        /// <para>アニメーション間隔(ms)</para>
        /// </summary>
        public int ImageCenterAnmationSpan { get; internal set; }

        /// <summary>
        /// <para>画像中央のリストアイコンサイズ0か否か</para>
        /// </summary>
        public bool IsGoneImageCenterList { get; internal set; }


        /// <summary>
        /// <para>画像右のリスト</para>
        /// </summary>
        public List<Android.Graphics.Drawables.Drawable> ImageRightList { get; internal set; }

        /// <summary>
        /// <para>アニメーション間隔(ms)</para>
        /// </summary>
        public int ImageRightAnmationSpan { get; internal set; }

        /// <summary>
        /// <para>画像右のリストアイコンサイズ0か否か</para>
        /// </summary>
        public bool IsGoneImageRightList { get; internal set; }


        /// <summary>
        /// <para>メインテキスト</para>
        /// </summary>
        public string TextMain { get; internal set; }
        /// <summary>
        /// <para>サブテキスト</para>
        /// </summary>
        public string TextSub { get; internal set; }
        /// <summary>
        /// <para>データテキスト</para>
        /// </summary>
        public string TextData { get; internal set; }


        /// <summary>
        /// <para>選択中の項目</para>
        /// </summary>
        public SelectItemData SelectItemData { get; set; }

        /// <summary>
        /// <para>バック色</para>
        /// </summary>
        public Color BackColor { get; internal set; }

        /// <summary>
        /// <para>最小値</para>
        /// </summary>
        public object Min { get; set; }
        /// <summary>
        /// <para>最大値</para>
        /// </summary>
        public object Max { get; set; }

        /// <summary>
        /// <para>可視状態か否か</para>
        /// </summary>
        public bool Visible { get; set; }
        /// <summary>
        /// <para>編集可能か否か</para>
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// <para>読み込み専用か否か</para>
        /// </summary>
        public bool ReadOnly { get; set; }
        /// <summary>
        /// <para>編集可か否か</para>
        /// </summary>
        public bool Editable { get; set; }

        /// <summary>
        /// <para>パスワードを表示するか否か</para>
        /// </summary>
        public bool IsPassword { get; set; }

        /// <summary>
        /// <para>単位文字列</para>
        /// </summary>
        public string UnitString { get; set; }

        /// <summary>
        /// 右側のメニュー用画像
        /// </summary>
        public Android.Graphics.Drawables.Drawable ImageItemMenu { get; internal set; }


        /// <summary>
        /// <para>項目に紐づいたID</para>
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// <para>処理中</para>
        /// </summary>
        public bool ProgressEnabled { get; set; }

        /// <summary>
        /// <para>ロードURI</para>
        /// </summary>
        public string LoadUri { get; internal set; }

        /// <summary>
        /// <para>ウエイト</para>
        /// </summary>
        public float TextMainWeight { get; internal set; }
        /// <summary>
        /// <para>ウエイト</para>
        /// </summary>
        public float TextSubWeight { get; internal set; }
        /// <summary>
        /// <para>ウエイト</para>
        /// </summary>
        public float TextDataWeight { get; internal set; }

        /// <summary>
        /// リストで使用するチェック可能かのテキストデータ
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// <para>表示制御を行う制御タイプ</para>
        /// </summary>
        public ViewControlType ViewControlType { get; set; }

        /// <summary>
        /// <para>表示サイズを決める制御タイプ</para>
        /// </summary>
        public ViewControlSize ViewControlSize { get; set; }

        #region メソッド

        /// <summary>
        /// <para>データを設定します。</para>
        /// </summary>
        /// <param name="data">
        /// <para>データオブジェクト</para>
        /// </param>
        /// <param name="text">
        /// <para>表示テキスト</para>
        /// </param>
        public void SetData(object data, string text)
        {
            // A new SelectItemData is created every time, so entries in the pick list that were
            // selected are never changed by later sets.
            this.SelectItemData = new SelectItemData();
            this.SelectItemData.Data = data;
            this.SelectItemData.Text = text;

            // TextData always matches the text of the current selection.
            this.TextData = text;

            if (null != this.SelectedChanged)
            {
                // This is raised on every set, even when the value is unchanged, and also during
                // subclass constructors, before any handler is attached.
                this.SelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// ビューを更新されたことを通知します。
        /// </summary>
        public System.EventHandler SelectedChanged = null;

        /// <summary>
        /// IDを設定します。
        /// </summary>
        /// <param name="id">
        /// ID
        /// </param>
        public void SetID(int id)
        {
            this.ID = id;
        }

        /// <summary>
        /// 他のオブジェクトと等しいか否か
        /// </summary>
        /// <param name="obj">
        /// 他のオブジェクト
        /// </param>
        /// <returns>
        /// 等しい場合は true。それ以外は false。
        /// </returns>
        public override bool Equals(object obj)
        {
            BaseViewObject viewObj = obj as BaseViewObject;
            if (null != viewObj)
            {
                if (false == CompareString(this.TextMain, viewObj.TextMain)) { return false; }
                if (false == CompareString(this.TextSub, viewObj.TextSub)) { return false; }
                if (false == CompareString(this.TextData, viewObj.TextData)) { return false; }
                // SelectItemData does not override Equals, so this compares references; two
                // objects are equal only if they share the same selection object.
                if (false == this.SelectItemData.Equals(viewObj.SelectItemData)) { return false; }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 文字列が等しいか否か
        /// </summary>
        /// <param name="inputA">
        /// 文字列
        /// </param>
        /// <param name="inputB">
        /// 文字列
        /// </param>
        /// <returns>
        /// 等しい場合は true。それ以外は false。
        /// </returns>
        private static bool CompareString(string inputA, string inputB)
        {
            // Null equals only null; null and an empty string count as different.
            if (null == inputA && null == inputB) { return true; }
            if (null != inputA && null != inputB)
            {
                if (inputA == inputB) { return true; }
            }

            return false;
        }

        /// <summary>
        /// <para>リスト変換</para>
        /// </summary>
        /// <typeparam name="T">
        /// <para>型</para>
        /// </typeparam>
        /// <param name="input">
        /// <para>入力データ</para>
        /// </param>
        /// <param name="viewList">
        /// <para>表示用オブジェクトリスト</para>
        /// </param>
        /// <returns>
        /// <para>成功した場合は true。それ以外は false。</para>
        /// </returns>
        public static bool ListConvert<T>(List<T> input,
            ref List<BaseViewObject> viewList) where T : BaseViewObject
        {
            if (null != input)
            {
                if (null == viewList) { viewList = new List<BaseViewObject>(); }
                viewList.Clear();

                foreach (T item in input)
                {
                    BaseViewObject item2 = null;

                    if (null != item)
                    {
                        // The new object is thrown away at once: the list holds the same
                        // instances, not copies.
                        item2 = new BaseViewObject();
                        item2 = item;
                    }
                    // Null input items are added as null entries, so the output keeps the same
                    // count and order.
                    viewList.Add(item2);
                }

                return true;
            }

            return false;
        }
        #endregion
    }

    /// <summary>
    /// <para>選択結果</para>
    /// </summary>
    public class SelectItemData
    {
        #region メソッド

        /// <summary>
        /// 初期化
        /// </summary>
        public SelectItemData() { this.Initialize(); }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            this.Text = string.Empty;
            // Data is never null by default, but it is a plain object that no typed getter can
            // cast.
            this.Data = new object();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="text">
        /// テキスト
        /// </param>
        /// <param name="itemID">
        /// アイテムID
        /// </param>
        public SelectItemData(string text, int itemID)
        {
            this.Initialize();
            this.Text = text;
            this.Data = itemID;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="input">
        /// 入力データ
        /// </param>
        /// <param name="text">
        /// テキスト
        /// </param>
        public SelectItemData(object input, string text)
        {
            this.Initialize();
            this.Data = input;
            this.Text = text;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="image">
        /// アイコン
        /// </param>
        /// <param name="input">
        /// 入力データ
        /// </param>
        /// <param name="text">
        /// テキスト
        /// </param>
        public SelectItemData(Android.Graphics.Drawables.Drawable image, object input, string text)
        {
            this.Initialize();
            this.Image = image;
            this.Data = input;
            this.Text = text;
        }
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="input">
        /// 入力データ
        /// </param>
        public SelectItemData(Distance input)
        {
            this.Initialize();
            this.Data = input;
            this.Text = NMA.AppResources.ToString(input);
        }
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="input">
        /// 入力データ
        /// </param>
        public SelectItemData(Angle input)
        {
            this.Initialize();
            this.Data = input;
            this.Text = NMA.AppResources.ToString(input);
        }
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="input">
        /// 入力データ
        /// </param>
        public SelectItemData(Pressure input)
        {
            this.Initialize();
            this.Data = input;
            this.Text = NMA.AppResources.ToString(input);
        }
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="input">
        /// 入力データ
        /// </param>
        public SelectItemData(Temperature input)
        {
            this.Initialize();
            this.Data = input;
            this.Text = NMA.AppResources.ToString(input);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="input">
        /// 入力データ
        /// </param>
        public SelectItemData(int input)
        {
            this.Initialize();
            this.Data = input;
            this.Text = input.ToString();
        }


        #endregion

        /// <summary>
        /// <para>アイコン</para>
        /// </summary>
        public Android.Graphics.Drawables.Drawable Image { get; set; }
        /// <summary>
        /// <para>テキスト</para>
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// <para>データ</para>
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// クリック処理
        /// </summary>
        public System.EventHandler Click { get; set; }

        /// <summary>
        /// 文字列に変換する。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Text;
        }

        #region 展開用メニューアイテム
        /// <summary>
        /// 展開用メニューアイテム追加する
        /// </summary>
        /// <typeparam name="T">型</typeparam>
        /// <param name="textMenu">テキスト</param>
        /// <param name="input">項目</param>
        /// <param name="list">リスト</param>
        public static void AddMenuItem<T>(string textMenu, T input, ref List<SelectItemData> list) where T : struct
        {
            if (null == list) { list = new List<SelectItemData>(); }

            SelectItemData menuItem = new SelectItemData();
            menuItem.Text = textMenu;
            menuItem.Data = input;

            list.Add(menuItem);
        }

        /// <summary>
        /// 展開用メニューアイテム追加する
        /// </summary>
        /// <typeparam name="T">型</typeparam>
        /// <param name="textMenu">テキスト</param>
        /// <param name="input">項目</param>
        /// <param name="func">ハンドラ</param>
        /// <param name="list">リスト</param>
        public static void AddMenuItem<T>(string textMenu, T input,
            System.EventHandler func, ref List<SelectItemData> list)
            where T : struct
        {
            if (null == list) { list = new List<SelectItemData>(); }

            SelectItemData menuItem = new SelectItemData();
            menuItem.Text = textMenu;
            menuItem.Data = input;

            // A null handler leaves Click unchanged.
            menuItem.Click += func;

            list.Add(menuItem);
        }

        /// <summary>
        /// 展開用メニューアイテムを取得する
        /// </summary>
        /// <typeparam name="T">型</typeparam>
        /// <param name="sender">操作オブジェクト</param>
        /// <param name="menuItem">アイテム</param>
        /// <returns>成功したらTrue</returns>
        public static bool GetMenuItem<T>(object sender, ref T menuItem) where T : struct
        {
            if (null != sender)
            {
                SelectItemData si = sender as SelectItemData;
                // Only an exact boxed T matches; for example, an int in Data does not match T =
                // long.
                if (null != si && null != si.Data && si.Data is T)
                {
                    menuItem = (T)si.Data;
                    return true;
                }
                else
                {
                    // セレクトアイテムデータじゃない場合はビューラッパーとして操作
                    BaseViewObject bv = sender as BaseViewObject;
                    // Falls back to the current selection of a view object, for handlers whose
                    // sender is the row and not the menu entry.
                    if (null != bv && null != bv.SelectItemData && null != bv.SelectItemData.Data && bv.SelectItemData.Data is T)
                    {
                        menuItem = (T)bv.SelectItemData.Data;
                        return true;
                    }

                }
            }

            return false;
        }
        #endregion
    }
}
