/*
 * Stores and restores, in the registry, which measurement item types fill each four-slot page of a
 * measurement display, for each display mode, along with a visible flag for each page. Reads go
 * through ReadItems, which builds one flat list of four entries per page. Each entry comes from a
 * registry value under a key per mode and page, or from a default chosen by mode, page and slot.
 * GetItemPage then cuts that flat list back into pages. Writes run the other way: WritePrm
 * flattens the pages and stores each page's visible flag, and WriteMain stores each slot as an
 * integer code. Item types reach the registry only as those codes, through ItemsTypeToInt and
 * IntToItemsType.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Derived classes supply Read, Write, ReadPrm and TotalItems. The public instance wrappers
    /// here forward to static helpers and pass the instance's IsGNSSGeoidHeight, which the static
    /// code uses only when choosing default items for the GNSS modes.
    /// </summary>
    public abstract class BaseMeasureItemPrmIO
    {
        /// <summary>
        /// モードタイプ
        /// </summary>
        public enum ModeType
        {
            /// <summary>
            /// 通常表示
            /// </summary>
            Normal,

            /// <summary>
            /// 逆観測表示
            /// </summary>
            TSMode,

            /// <summary>
            /// 杭打モード
            /// </summary>
            Stakeout,


            /// <summary>
            /// 通常表示
            /// </summary>
            NormalGNSS,

            /// <summary>
            /// 杭打モード
            /// </summary>
            StakeoutGNSS,
        }

        /// <summary>
        /// 計測項目データ構造体
        /// </summary>
        public class MeasureItemPrm
        {
            /// <summary>表示アイテムリスト</summary>
            public List<MeasureDataTool.MeasureViewItemsType> ListItem { get; set; }

            /// <summary>可視</summary>
            public bool Visible { get; set; }

            /// <summary>コンストラクタ</summary>
            public MeasureItemPrm()
            {
                // Starts as an empty, non-null list; the readers in this class replace it with the
                // page slice from GetItemPage, so a page that was read carries at most four items.
                ListItem = new List<MeasureDataTool.MeasureViewItemsType>();
            }
        }

        /// <summary>計測項目リスト</summary>
        public List<MeasureItemPrm> MeasureItems { get; protected set; }
        /// <summary>項目のページ単位の最大数</summary>
        static int MaxPageItems = 4;

        /// <summary>ジオイド高を有効か判断するIsGNSSGeoidHeightです。</summary>
        protected bool IsGNSSGeoidHeight { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BaseMeasureItemPrmIO()
        {
            // 表示項目をリストで持つ
            MeasureItems = new List<MeasureItemPrm>();
        }

        /// <summary>
        /// レジストリを読み込む
        /// レジストリの情報が正常か判断
        /// レジストリの情報が不正の場合はデフォルトの情報へ変更する
        /// </summary>
        /// <param name="typeVisible">項目の表示状態レジストリの表示状態</param>
        /// <returns>成否</returns>
        public abstract bool Read(ModeType typeVisible);

        /// <summary>
        /// レジストリへ書き込む
        /// </summary>
        /// <returns>成否</returns>
        public abstract bool Write();

        /// <summary>総項目数</summary>
        protected abstract int TotalItems { get; }

        /// <summary>
        /// 指定ページの情報を読み込む
        /// </summary>
        /// <param name="page">ページ</param>
        /// <param name="typeVisible">項目の表示状態レジストリの表示状態</param>
        /// <returns>計測項目構造体</returns>
        public abstract MeasureItemPrm ReadPrm(int page, ModeType typeVisible);

        /// <summary>
        /// リストからひとかたまりのリストへ
        /// </summary>
        /// <param name="startIndex">開始位置のindex</param>
        /// <param name="totalNum">抽出する個数</param>
        /// <param name="measureItems">計測項目構造体リスト</param>
        /// <returns>計測項目構造体リスト</returns>
        protected static List<BaseMeasureItemPrmIO.MeasureItemPrm> GetMeasureItemPrmList(
            int startIndex, int totalNum, List<BaseMeasureItemPrmIO.MeasureItemPrm> measureItems)
        {
            // Stays null until the first item is found, so callers get null rather than an empty
            // list when no requested position is inside the list.
            List<BaseMeasureItemPrmIO.MeasureItemPrm> ret = null;

            // Requires at least totalNum entries overall, without adding startIndex. For example,
            // startIndex 4 and totalNum 4 on a six-entry list passes; GetMeasureItemPrm returns
            // null for positions 6 and 7, so only entries 4 and 5 come back.
            if (measureItems != null && measureItems.Count >= totalNum)
            {
                for (int i = 0; i < totalNum; i++)
                {
                    int index = i + startIndex;

                    // リストから個別に取得する
                    var prm = GetMeasureItemPrm(measureItems, index);

                    if (prm != null)
                    {
                        // リストを作成して
                        if (ret == null)
                        {
                            ret = new List<BaseMeasureItemPrmIO.MeasureItemPrm>();
                        }

                        // 追加する
                        ret.Add(prm);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// リストから個別の計測項目構造体を得る
        /// </summary>
        /// <param name="list">計測項目構造体リスト</param>
        /// <param name="index">index</param>
        /// <returns>計測項目構造体</returns>
        private static BaseMeasureItemPrmIO.MeasureItemPrm GetMeasureItemPrm(List<BaseMeasureItemPrmIO.MeasureItemPrm> list, int index)
        {
            // A negative or too-large index yields null instead of throwing, which lets
            // GetMeasureItemPrmList skip positions past the end of the list.
            if (list != null && 0 <= index && index < list.Count)
            {
                return list[index];
            }
            return null;
        }

        /// <summary>
        /// デフォルト設定へ戻す
        /// </summary>
        public bool SetDefaultPrm()
        {
            // Resets using TotalItems as the page count, always in Normal mode. Because the static
            // SetDefaultPrm reuses the mode as the visibility mode, the visible flags are written
            // to the Normal entry name.
            return SetDefaultPrm(TotalItems, BaseMeasureItemPrmIO.ModeType.Normal);
        }

        /// <summary>
        /// 設定情報の読み込みメイン
        /// 読み込まれた情報が不正な場合はデフォルト設定へリセットする
        /// </summary>
        /// <param name="totalPage">ページ総数</param>
        /// <param name="type">モード</param>
        /// <param name="typeVisible">表示状態読み込みモード</param>
        /// <returns>計測項目構造体リスト</returns>
        public List<BaseMeasureItemPrmIO.MeasureItemPrm> ReadPrm(int totalPage, BaseMeasureItemPrmIO.ModeType type, BaseMeasureItemPrmIO.ModeType typeVisible)
        {
            // type selects the registry key of each page and typeVisible selects the name of the
            // Visible entry under that key, so one mode's pages can hold separate visibility flags
            // for several display modes.
            return BaseMeasureItemPrmIO.ReadPrmMain(totalPage, type, IsGNSSGeoidHeight, typeVisible);
        }

        /// <summary>
        /// 設定情報の読み込みメイン
        /// </summary>
        /// <param name="page">ページ</param>
        /// <param name="type">モード</param>
        /// <param name="typeVisible">表示状態読み込みモード</param>
        /// <returns>計測項目構造体リスト</returns>
        public BaseMeasureItemPrmIO.MeasureItemPrm ReadPrmSingle(int page, BaseMeasureItemPrmIO.ModeType type, BaseMeasureItemPrmIO.ModeType typeVisible)
        {
            return BaseMeasureItemPrmIO.ReadPrmSingle(page, type, IsGNSSGeoidHeight, typeVisible);
        }

        /// <summary>
        /// デフォルト設定へ戻す
        /// </summary>
        /// <param name="totalPage">ページ総数</param>
        /// <param name="type">モード</param>
        /// <returns>成否</returns>
        public bool SetDefaultPrm(int totalPage, BaseMeasureItemPrmIO.ModeType type)
        {
            return BaseMeasureItemPrmIO.SetDefaultPrm(totalPage, type, IsGNSSGeoidHeight);
        }

        /// <summary>
        /// 設定情報の書き込みメイン
        /// </summary>
        /// <param name="totalPage">ページ総数</param>
        /// <param name="type">モード</param>
        /// <param name="typeVisible">表示状態読み込みモード</param>
        /// <param name="list">計測項目構造体リスト</param>
        /// <returns>計測項目構造体リスト</returns>
        public bool WritePrm(int totalPage, BaseMeasureItemPrmIO.ModeType type, BaseMeasureItemPrmIO.ModeType typeVisible, List<BaseMeasureItemPrmIO.MeasureItemPrm> list)
        {
            // list is indexed by page number from 0 to totalPage-1, so it must hold at least
            // totalPage entries.
            return BaseMeasureItemPrmIO.WritePrm(totalPage, type, IsGNSSGeoidHeight, typeVisible, list);
        }

        /// <summary>
        /// 指定ページの情報を読み込む
        /// </summary>
        /// <param name="page">ページ</param>
        /// <param name="type">モード</param>
        /// <param name="isGNSSGeoidHeight">IsGNSSGeoidHeight</param>
        /// <param name="typeVisible">項目の表示状態レジストリの表示状態</param>
        /// <returns>計測項目構造体</returns>
        private static MeasureItemPrm ReadPrmSingle(
            int page, ModeType type, bool isGNSSGeoidHeight, ModeType typeVisible)
        {
            List<MeasureDataTool.MeasureViewItemsType> listItem = new List<MeasureDataTool.MeasureViewItemsType>();

            // Reads only the requested page. ReadItems fills listItem from index 0 with that
            // page's four slots, which is why the slice below is taken at page 0 rather than at
            // page.
            if (ReadItems(page, page + 1, type, isGNSSGeoidHeight, ref listItem))
            {
                var itemPage = GetItemPage(listItem, 0);
                if (itemPage != null)
                {
                    // Visibility is still looked up with the real page number, so it reads the
                    // same entry ReadPrmMain would use for this page.
                    MeasureItemPrm measureItemPrm = new MeasureItemPrm()
                    {
                        ListItem = itemPage,
                        Visible = GetRegVisible(page, type, typeVisible),
                    };
                    return measureItemPrm;
                }
            }
            // Reached only when the slice is empty; ReadItems adds four entries for the page, so
            // the normal path returns a filled page.
            return null;
        }

        /// <summary>
        /// 設定情報の読み込みメイン
        /// </summary>
        /// <param name="totalPage">ページ総数</param>
        /// <param name="type">モード</param>
        /// <param name="isGNSSGeoidHeight">IsGNSSGeoidHeight</param>
        /// <param name="typeVisible">表示状態読み込みモード</param>
        /// <returns>計測項目構造体リスト</returns>
        private static List<BaseMeasureItemPrmIO.MeasureItemPrm> ReadPrmMain(
            int totalPage, ModeType type, bool isGNSSGeoidHeight, ModeType typeVisible)
        {
            // Left null when totalPage is zero or negative, because then no page is read and the
            // loop below never runs.
            List<BaseMeasureItemPrmIO.MeasureItemPrm> ret = null;
            List<MeasureDataTool.MeasureViewItemsType> listItem = new List<MeasureDataTool.MeasureViewItemsType>();

            // ReadItems appends totalPage × 4 entries, so every page gets a full four-item slice
            // and ret ends up with totalPage entries. For example, totalPage 3 gives 12 entries,
            // sliced as 0–3, 4–7 and 8–11.
            if (ReadItems(0, totalPage, type, isGNSSGeoidHeight, ref listItem))
            {
                for (int page = 0; page < totalPage; page++)
                {
                    var itemPage = GetItemPage(listItem, page);
                    if (itemPage != null)
                    {
                        // 構造体へ展開
                        MeasureItemPrm measureItemPrm = new MeasureItemPrm();
                        measureItemPrm.ListItem = itemPage;
                        // Visibility is read for each page from the Visible entry named after
                        // typeVisible; a page with no stored entry counts as visible.
                        measureItemPrm.Visible = GetRegVisible(page, type, typeVisible);

                        // リストを作成して
                        if (ret == null)
                        {
                            ret = new List<MeasureItemPrm>();
                        }

                        // 追加する
                        ret.Add(measureItemPrm);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 設定情報の読み込みメイン
        /// </summary>
        /// <param name="startPage">開始ページ</param>
        /// <param name="totalPage">終了ページ</param>
        /// <param name="type">モード</param>
        /// <param name="isGNSSGeoidHeight">IsGNSSGeoidHeight</param>
        /// <param name="listItem">項目リスト</param>
        /// <returns>成否</returns>
        private static bool ReadItems(
            int startPage, int totalPage, ModeType type, bool isGNSSGeoidHeight, ref List<MeasureDataTool.MeasureViewItemsType> listItem)
        {
            // ページ数分ループ
            for (int page = startPage; page < totalPage; page++)
            {
                // ページ毎にキーNo取得
                string keyNo = GetRegKey(page, type);

                // ページ当たりの項目数分ループ
                for (int index = 0; index < MaxPageItems; index++)
                {
                    // Slot entries are named Item0 to Item3 under the page key, one per position
                    // on the page.
                    string entNo = GetRegEnt(index);

                    // 計測項目種別をintからenumへ変換
                    int def = ItemsTypeToInt(GetDefaultValue(page, index, type, isGNSSGeoidHeight));
                    // The default is turned into its code before the registry read, so a missing
                    // value decodes back to the default type, and a stored code that
                    // IntToItemsType does not know becomes None. Example: Normal mode, page 1,
                    // slot 2 with nothing stored gives default SD, code 4, which is read back as
                    // SD.
                    MeasureDataTool.MeasureViewItemsType type1 = IntToItemsType(RegistryMgr.GetValue<int>(keyNo, entNo, def));

                    // リストを作成して
                    if (listItem == null)
                    {
                        // Hit only when a caller passes null; the callers here pass a fresh empty
                        // list, and entries are always appended, never replaced.
                        listItem = new List<MeasureDataTool.MeasureViewItemsType>();
                    }

                    // 追加する
                    listItem.Add(type1);
                }
            }
            // Always reports success; the result of the registry reads is not checked here.
            return true;
        }

        /// <summary>
        /// 設定情報の読み込みメイン
        /// </summary>
        /// <param name="totalPage">ページ総数</param>
        /// <param name="type">モード</param>
        /// <param name="isGNSSGeoidHeight">IsGNSSGeoidHeight</param>
        /// <param name="listItem">項目リスト</param>
        /// <returns>成否</returns>
        private static bool ReadItemsDefault(
            int totalPage, ModeType type, bool isGNSSGeoidHeight, ref List<MeasureDataTool.MeasureViewItemsType> listItem)
        {
            // ページ数分ループ
            for (int page = 0; page < totalPage; page++)
            {
                // ページ毎にキーNo取得
                string keyNo = GetRegKey(page, type);

                // ページ当たりの項目数分ループ
                for (int index = 0; index < MaxPageItems; index++)
                {
                    string entNo = GetRegEnt(index);

                    // リストを作成して
                    if (listItem == null)
                    {
                        listItem = new List<MeasureDataTool.MeasureViewItemsType>();
                    }

                    // Same layout as ReadItems, but the registry is not consulted, so each page
                    // gets four default entries. Slot 3 is None in every mode, because every
                    // default table defines only slots 0 to 2.
                    var value = GetDefaultValue(page, index, type, isGNSSGeoidHeight);

                    // 追加する
                    listItem.Add(value);
                }
            }
            // Always true, as in ReadItems.
            return true;
        }

        /// <summary>
        /// ページ毎にキーNo取得
        /// </summary>
        /// <param name="page">ページ</param>
        /// <param name="type">モード</param>
        /// <returns>キー文字列</returns>
        private static string GetRegKey(int page, ModeType type)
        {
            // Builds the key from the mode name and the page number padded to two digits. For
            // example, Stakeout page 2 gives Settings\Measure\Settings\Stakeout02.
            return string.Concat("Settings\\Measure\\Settings\\" + GetRegKeyDiff(type), page.ToString("00"));
        }

        /// <summary>
        /// 種別によるキーの差異
        /// </summary>
        /// <param name="type">モード</param>
        /// <returns>キー</returns>
        private static string GetRegKeyDiff(ModeType type)
        {
            // These strings also name the Visible entries in GetRegVisible and SetRegVisible.
            // Changing one makes both the stored items and the visibility flags of that mode
            // unreachable under the old name.
            switch (type)
            {
                case BaseMeasureItemPrmIO.ModeType.Normal:
                    return "Measure";

                case BaseMeasureItemPrmIO.ModeType.TSMode:
                    return "TSMode";

                case BaseMeasureItemPrmIO.ModeType.Stakeout:
                    return "Stakeout";

                case BaseMeasureItemPrmIO.ModeType.NormalGNSS:
                    return "MeasureGNSS";

                case BaseMeasureItemPrmIO.ModeType.StakeoutGNSS:
                    return "StakeoutGNSS";
            }

            // ここにはこない
            return "Measure";
        }
        
        /// <summary>
        /// ページ当たりの項目数毎のキーNo取得
        /// </summary>
        /// <param name="index">ページ当たりの項目数</param>
        /// <returns>キー文字列</returns>
        private static string GetRegEnt(int index)
        {
            // Slot index 0 to 3 becomes the entry names Item0 to Item3.
            return string.Format("Item{0}", index);
        }

        /// <summary>
        /// 指定indexの項目を得る
        /// </summary>
        /// <param name="list">項目リスト</param>
        /// <param name="index">表示位置</param>
        /// <param name="data">項目データ</param>
        /// <returns>結果</returns>
        private static bool GetItem(List<MeasureDataTool.MeasureViewItemsType> list, int index, out MeasureDataTool.MeasureViewItemsType data)
        {
            // An out-of-range index reports false and sets data to None, so callers can skip the
            // slot instead of failing.
            if (list != null && 0 <= index && index < list.Count)
            {
                data = list[index];
                return true;
            }

            data = MeasureDataTool.MeasureViewItemsType.None;
            return false;
        }

        /// <summary>
        /// 計測項目のデフォルト値を得る
        /// </summary>
        /// <param name="page">ページ</param>
        /// <param name="index">indexを得る</param>
        /// <param name="type">モード</param>
        /// <param name="flag">ジオイド高を使う？</param>
        /// <returns>結果</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultValue(int page, int index, ModeType type, bool flag)
        {
            // Stakeout shares the Normal defaults, and both GNSS modes share one table. Only the
            // GNSS table uses the geoid flag.
            switch (type)
            {
                case BaseMeasureItemPrmIO.ModeType.Normal:
                    return GetDefaultValue_Norma(page, index);
                case BaseMeasureItemPrmIO.ModeType.TSMode:
                    return GetDefaultValue_TSMode(page, index);
                case BaseMeasureItemPrmIO.ModeType.Stakeout:
                    return GetDefaultValue_Norma(page, index);
                case BaseMeasureItemPrmIO.ModeType.NormalGNSS:
                case BaseMeasureItemPrmIO.ModeType.StakeoutGNSS:
                    return GetDefaultValue_NormaGNSS(page, index, flag);
            }

            // ここには来ない
            return GetDefaultValue_Norma(page, index);
        }

        /// <summary>
        /// 通常表示のデフォルト項目種別を得る
        /// </summary>
        /// <param name="page">ページ</param>
        /// <param name="index">indexを得る</param>
        /// <returns>結果</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultValue_Norma(int page, int index)
        {
            MeasureDataTool.MeasureViewItemsType type = MeasureDataTool.MeasureViewItemsType.None;

            // Pages 0 to 3 have their own tables; any other page leaves type as None for every
            // slot.
            switch (page)
            {
                case 0:
                    type = GetDefaultItem0(index);
                    break;
                case 1:
                    type = GetDefaultItem1(index);
                    break;
                case 2:
                    type = GetDefaultItem2(index);
                    break;
                case 3:
                    type = GetDefaultItem3(index);
                    break;
            }

            return type;
        }

        /// <summary>
        /// 逆観測表示のデフォルト項目種別を得る
        /// No.1逆観測(rSD)
        /// No.2逆観測(rVD)
        /// No.3逆観測(rHD)
        /// No.4逆観測(rHA)
        /// No.5逆観測(rVP)
        /// No.6逆観測(rGD)
        /// 引数(page)が0、2はNo.1-3
        /// 引数(page)が1、3はNo.4-6
        /// </summary>
        /// <param name="page">ページ</param>
        /// <param name="index">indexを得る</param>
        /// <returns>結果</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultValue_TSMode(int page, int index)
        {
            MeasureDataTool.MeasureViewItemsType type = MeasureDataTool.MeasureViewItemsType.None;

            // Pages 0 and 2 share the first reverse-observation table, and pages 1 and 3 share the
            // second, so a four-page TS layout repeats itself. Pages from 4 upward give None.
            switch (page)
            {
                case 0:
                case 2:
                    type = GetDefaultItemTSMode0(index);
                    break;
                case 1:
                case 3:
                    type = GetDefaultItemTSMode1(index);
                    break;
            }

            return type;
        }

        /// <summary>
        /// 通常表示のデフォルト項目種別を得る
        /// </summary>
        /// <param name="page">ページ</param>
        /// <param name="index">indexを得る</param>
        /// <param name="flag">ジオイド高計算処理が有効か</param>
        /// <returns>結果</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultValue_NormaGNSS(int page, int index, bool flag)
        {
            MeasureDataTool.MeasureViewItemsType type = MeasureDataTool.MeasureViewItemsType.None;

            // Page 0 uses GetDefaultItemGNSS0 and page 1 uses GetDefaultItemGNSS2; any other page
            // gives None for every slot.
            switch (page)
            {
                case 0:
                    type = GetDefaultItemGNSS0(index, flag);
                    break;
                case 1:
                    type = GetDefaultItemGNSS2(index, flag);
                    break;
            }

            return type;
        }

        /// <summary>
        /// No.1-4
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>計測項目種別</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultItem0(int index)
        {
            // Slot 3 falls into the default case here and in every other default table, so the
            // fourth position of a default page is None.
            switch (index)
            {
                case 0:
                    return MeasureDataTool.MeasureViewItemsType.VA;
                case 1:
                    return MeasureDataTool.MeasureViewItemsType.HA;
                case 2:
                    return MeasureDataTool.MeasureViewItemsType.HD;
                default:
                    return MeasureDataTool.MeasureViewItemsType.None;
            }
        }

        /// <summary>
        /// No.5-8
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>計測項目種別</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultItem1(int index)
        {
            switch (index)
            {
                case 0:
                    return MeasureDataTool.MeasureViewItemsType.HD;
                case 1:
                    return MeasureDataTool.MeasureViewItemsType.VD;
                case 2:
                    return MeasureDataTool.MeasureViewItemsType.SD;
                default:
                    return MeasureDataTool.MeasureViewItemsType.None;
            }
        }

        /// <summary>
        /// No.9-12
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>計測項目種別</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultItem2(int index)
        {
            switch (index)
            {
                case 0:
                    return MeasureDataTool.MeasureViewItemsType.HL;
                case 1:
                    return MeasureDataTool.MeasureViewItemsType.VP;
                case 2:
                    return MeasureDataTool.MeasureViewItemsType.HD;
                default:
                    return MeasureDataTool.MeasureViewItemsType.None;
            }
        }

        /// <summary>
        /// No.13-16
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>計測項目種別</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultItem3(int index)
        {
            switch (index)
            {
                case 0:
                    return MeasureDataTool.MeasureViewItemsType.X;
                case 1:
                    return MeasureDataTool.MeasureViewItemsType.Y;
                case 2:
                    return MeasureDataTool.MeasureViewItemsType.Z;
                default:
                    return MeasureDataTool.MeasureViewItemsType.None;
            }
        }

        /// <summary>
        /// No.1-3
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>計測項目種別</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultItemTSMode0(int index)
        {
            switch (index)
            {
                case 0:
                    return MeasureDataTool.MeasureViewItemsType.rSD;
                case 1:
                    return MeasureDataTool.MeasureViewItemsType.rVD;
                case 2:
                    return MeasureDataTool.MeasureViewItemsType.rHD;
                default:
                    return MeasureDataTool.MeasureViewItemsType.None;
            }
        }

        /// <summary>
        /// No.4-6
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>計測項目種別</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultItemTSMode1(int index)
        {
            switch (index)
            {
                case 0:
                    return MeasureDataTool.MeasureViewItemsType.rHA;
                case 1:
                    return MeasureDataTool.MeasureViewItemsType.rVP;
                case 2:
                    return MeasureDataTool.MeasureViewItemsType.rGD;
                default:
                    return MeasureDataTool.MeasureViewItemsType.None;
            }
        }

        /// <summary>
        /// No.1-4
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="flag">ジオイド高計算処理が有効か</param>
        /// <returns>計測項目種別</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultItemGNSS0(int index, bool flag)
        {
            switch (index)
            {
                case 0:
                    return MeasureDataTool.MeasureViewItemsType.Lat;
                case 1:
                    return MeasureDataTool.MeasureViewItemsType.Lon;
                case 2:
                    // When the geoid flag is set, the third slot defaults to GeoidH; otherwise it
                    // defaults to WgsHgt.
                    return flag ? MeasureDataTool.MeasureViewItemsType.GeoidH : MeasureDataTool.MeasureViewItemsType.WgsHgt;
                default:
                    return MeasureDataTool.MeasureViewItemsType.None;
            }
        }

        /// <summary>
        /// DOP項目
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="flag">ジオイド高計算処理が有効か</param>
        /// <returns>計測項目種別</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultItemGNSS1(int index, bool flag)
        {
            switch (index)
            {
                case 0:
                    return MeasureDataTool.MeasureViewItemsType.PDOP;
                case 1:
                    return MeasureDataTool.MeasureViewItemsType.VDOP;
                case 2:
                    return MeasureDataTool.MeasureViewItemsType.HDOP;
                default:
                    return MeasureDataTool.MeasureViewItemsType.None;
            }
        }

        /// <summary>
        /// No.5-8
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="flag">ジオイド高計算処理が有効か</param>
        /// <returns>計測項目種別</returns>
        private static MeasureDataTool.MeasureViewItemsType GetDefaultItemGNSS2(int index, bool flag)
        {
            switch (index)
            {
                case 0:
                    return MeasureDataTool.MeasureViewItemsType.X;
                case 1:
                    return MeasureDataTool.MeasureViewItemsType.Y;
                case 2:
                    // When the flag is set, the third slot defaults to H; otherwise it defaults to
                    // h. These are separate types, stored as codes 108 and 107.
                    return flag ? MeasureDataTool.MeasureViewItemsType.H : MeasureDataTool.MeasureViewItemsType.h;
                default:
                    return MeasureDataTool.MeasureViewItemsType.None;
            }
        }

        /// <summary>
        /// 指定ページの項目リストを得る
        /// </summary>
        /// <param name="listItem">項目リスト</param>
        /// <param name="page">ページ</param>
        private static List<MeasureDataTool.MeasureViewItemsType> GetItemPage(List<MeasureDataTool.MeasureViewItemsType> listItem, int page)
        {
            // Stays null when none of the page's indices lies inside the list, for example page 3
            // of an eight-entry list.
            List<MeasureDataTool.MeasureViewItemsType> ret = null;

            // ページ当たりの項目数分読み込む
            for (int i = 0; i < MaxPageItems; i++)
            {
                // Flat position of slot i. For example, page 2 covers indices 8 to 11.
                int index = page * MaxPageItems + i;

                // 指定indexの項目を得る
                MeasureDataTool.MeasureViewItemsType type;
                if (GetItem(listItem, index, out type))
                {
                    // 項目リストがなければ作成
                    if (ret == null)
                    {
                        ret = new List<MeasureDataTool.MeasureViewItemsType>();
                    }

                    // 項目リストへ追加
                    ret.Add(type);
                }
            }

            // A page that runs past the end of the list returns only the entries that exist, so
            // the slice can be shorter than four.
            return ret;
        }

        /// <summary>
        /// レジストリから項目の表示状態を得る
        /// </summary>
        /// <param name="page">項目ページ</param>
        /// <param name="type">モード</param>
        /// <param name="typeVisible">項目の表示状態レジストリの表示状態</param>
        /// <returns>項目</returns>
        public static bool GetRegVisible(int page, ModeType type, ModeType typeVisible)
        {
            // Uses the same per-page key as the item slots. For example, Normal page 0 with
            // typeVisible TSMode reads entry VisibleTSMode under
            // Settings\Measure\Settings\Measure00.
            string keyNo = GetRegKey(page, type);

            string entNo = "Visible";

            entNo += GetRegKeyDiff(typeVisible);



            // A missing entry defaults to 1, so a page counts as visible until something else is
            // stored.
            int def = 1;

            // Only exactly 1 means visible; 0 or any other stored number hides the page.
            if (RegistryMgr.GetValue<int>(keyNo, entNo, def) != 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// レジストリへ項目の表示状態を書き込む
        /// キーはモード(通常、逆観測、杭打い)、ページに依存
        /// </summary>
        /// <param name="page">項目ページ</param>
        /// <param name="visible">項目</param>
        /// <param name="type">モード</param>
        /// <param name="typeVisible">項目の表示状態レジストリの表示状態</param>
        public static void SetRegVisible(int page, bool visible, ModeType type, ModeType typeVisible)
        {
            // Stores 1 or 0, matching the test in GetRegVisible, where only 1 reads back as
            // visible.
            int data = visible ? 1 : 0;

            string keyNo = GetRegKey(page, type);

            string entNo = "Visible";

            entNo += GetRegKeyDiff(typeVisible);

            // Writes to the same key and entry name that GetRegVisible reads, so reads and writes
            // must be given the same mode pair to meet.
            RegistryMgr.SetValue<int>(keyNo, entNo, data);
        }

        /// <summary>
        /// 設定情報の書き込みメイン
        /// </summary>
        /// <param name="totalPage">ページ総数</param>
        /// <param name="type">モード</param>
        /// <param name="isGNSSGeoidHeight">IsGNSSGeoidHeight</param>
        /// <param name="typeVisible">表示状態読み込みモード</param>
        /// <param name="list">計測項目構造体リスト</param>
        /// <returns>計測項目構造体リスト</returns>
        private static bool WritePrm(
            int totalPage, ModeType type, bool isGNSSGeoidHeight, ModeType typeVisible, List<BaseMeasureItemPrmIO.MeasureItemPrm> list)
        {
            // A null list writes nothing, neither items nor visibility, and returns false.
            if (list != null)
            {
                List<MeasureDataTool.MeasureViewItemsType> listItem = new List<MeasureDataTool.MeasureViewItemsType>();

                // 表示状態保存
                for (int pageNo = 0; pageNo < totalPage; pageNo++)
                {
                    // Pages are taken by position from 0 to totalPage-1.
                    MeasureItemPrm prm = list[pageNo];

                    // A null page is skipped, and its visibility is not written. The pages' items
                    // are joined in order, and WriteMain maps position page*4+slot back to
                    // registry entries, so a page's items land in its own slots only when every
                    // page before it holds exactly four items.
                    if (prm != null)
                    {
                        // 項目保存
                        listItem.AddRange(prm.ListItem);

                        // 表示状態の保存
                        SetRegVisible(pageNo, prm.Visible, type, typeVisible);
                    }
                }

                // 項目保存
                return BaseMeasureItemPrmIO.WriteMain(totalPage, type, isGNSSGeoidHeight, listItem);
            }
            return false;
        }

        /// <summary>
        /// レジストリへ書き込む
        /// 各ページ＆表示箇所の計測項目種別を書き込む
        /// 計測項目種別は次の番号で設定されている。
        /// VA				0
        /// HA				1
        /// HD				2
        /// VD				3
        /// SD				4
        /// HL				5
        /// VP				6
        /// X				7
        /// Y				8
        /// Z				9
        /// AZ				10
        /// rSD				50
        /// rHA				51
        /// rHD				52
        /// rVD				53
        /// rVP				54
        /// rGD				55
        /// Lat				101
        /// Lon				102
        /// WgsHgt			103
        /// GeoidH			104
        /// VDOP			105
        /// HDOP			106
        /// </summary>
        /// <param name="totalPage">ページ総数</param>
        /// <param name="type">モード</param>
        /// <param name="flag">ジオイド高計算処理が有効か</param>
        /// <param name="listItem">項目リスト</param>
        /// <returns>成否</returns>
        private static bool WriteMain(
            int totalPage, ModeType type, bool flag, List<MeasureDataTool.MeasureViewItemsType> listItem)
        {
            // Returns false only for a null list; an empty list writes nothing and still returns
            // true.
            if (listItem != null)
            {
                // Flat position in listItem, running across all pages as page*4+slot.
                int index = 0;

                // ページ数分ループ
                for (int page = 0; page < totalPage; page++)
                {
                    // ページ毎にキーNo取得
                    string keyNo = GetRegKey(page, type);

                    // ページ当たりの項目数分ループ
                    for (int localTmpPage = 0; localTmpPage < MaxPageItems; localTmpPage++)
                    {
                        string entNo = GetRegEnt(localTmpPage);

                        // 指定indexの項目を得る
                        MeasureDataTool.MeasureViewItemsType tmpItemsTypeItem;
                        // Positions past the end of listItem are skipped, which leaves any value
                        // already stored in that registry entry as it was.
                        if (GetItem(listItem, index, out tmpItemsTypeItem))
                        {
                            // デフォルト値
                            GetDefaultValue(page, localTmpPage, type, flag);

                            // レジストリに特定のページ毎の項目を書き込む
                            int itemsType = ItemsTypeToInt(tmpItemsTypeItem);
                            // Each type is stored as its integer code; None is stored as -1, which
                            // ReadItems later reads back as None.
                            RegistryMgr.SetValue<int>(keyNo, entNo, itemsType);
                        }
                        // Advances even for skipped slots, so the position stays page*4+slot.
                        index++;
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// デフォルト設定へ戻す
        /// </summary>
        /// <param name="totalPage">ページ総数</param>
        /// <param name="type">モード</param>
        /// <param name="isGNSSGeoidHeight">IsGNSSGeoidHeight</param>
        /// <returns>成否</returns>
        private static bool SetDefaultPrm(
            int totalPage, ModeType type, bool isGNSSGeoidHeight)
        {
            // Stays null when totalPage is zero or less; WritePrm then returns false and nothing
            // is written.
            List<BaseMeasureItemPrmIO.MeasureItemPrm> ret = null;
            List<MeasureDataTool.MeasureViewItemsType> listItem = new List<MeasureDataTool.MeasureViewItemsType>();

            // Defaults ignore stored values and give four entries per page from the mode's tables.
            // For example, Normal page 0 gives VA, HA, HD, None.
            if (ReadItemsDefault(totalPage, type, isGNSSGeoidHeight, ref listItem))
            {
                for (int page = 0; page < totalPage; page++)
                {
                    var itemPage = GetItemPage(listItem, page);
                    if (itemPage != null)
                    {
                        // 構造体へ展開
                        MeasureItemPrm measureItemPrm = new MeasureItemPrm();
                        measureItemPrm.ListItem = itemPage;
                        // Every page is reset to visible.
                        measureItemPrm.Visible = true;

                        // リストを作成して
                        if (ret == null)
                        {
                            ret = new List<MeasureItemPrm>();
                        }

                        // 追加する
                        ret.Add(measureItemPrm);
                    }
                }
            }

            // Passes the mode itself as typeVisible, so the visible flags are written to the entry
            // named after that mode, for example VisibleMeasure for Normal.
            return WritePrm(totalPage, type, isGNSSGeoidHeight, type, ret);
        }

        /// <summary>
        /// 計測項目をInt型へ変換
        /// </summary>
        /// <param name="input">Int型へ変換する計測項目種別</param>
        /// <returns>Int型へ変換した計測項目種別</returns>
        private static int ItemsTypeToInt(
            MeasureDataTool.MeasureViewItemsType input)
        {
            // 計測項目定義
            switch (input)
            {
                // These codes are what the registry holds. Each must match its reverse case in
                // IntToItemsType, or stored settings will decode to different items.
                // Reverse-observation types use 50–55 and GNSS types 101–109.
                case MeasureDataTool.MeasureViewItemsType.VA:
                    return 0;
                case MeasureDataTool.MeasureViewItemsType.HA:
                    return 1;
                case MeasureDataTool.MeasureViewItemsType.HD:
                    return 2;
                case MeasureDataTool.MeasureViewItemsType.VD:
                    return 3;
                case MeasureDataTool.MeasureViewItemsType.SD:
                    return 4;
                case MeasureDataTool.MeasureViewItemsType.HL:
                    return 5;
                case MeasureDataTool.MeasureViewItemsType.VP:
                    return 6;
                case MeasureDataTool.MeasureViewItemsType.X:
                    return 7;
                case MeasureDataTool.MeasureViewItemsType.Y:
                    return 8;
                case MeasureDataTool.MeasureViewItemsType.Z:
                    return 9;
                case MeasureDataTool.MeasureViewItemsType.AZ:
                    return 10;

                case MeasureDataTool.MeasureViewItemsType.rSD:
                    return 50;
                case MeasureDataTool.MeasureViewItemsType.rHA:
                    return 51;
                case MeasureDataTool.MeasureViewItemsType.rHD:
                    return 52;
                case MeasureDataTool.MeasureViewItemsType.rVD:
                    return 53;
                case MeasureDataTool.MeasureViewItemsType.rVP:
                    return 54;
                case MeasureDataTool.MeasureViewItemsType.rGD:
                    return 55;


                case MeasureDataTool.MeasureViewItemsType.Lat:
                    return 101;
                case MeasureDataTool.MeasureViewItemsType.Lon:
                    return 102;
                case MeasureDataTool.MeasureViewItemsType.WgsHgt:
                    return 103;
                case MeasureDataTool.MeasureViewItemsType.GeoidH:
                    return 104;
                case MeasureDataTool.MeasureViewItemsType.VDOP:
                    return 105;
                case MeasureDataTool.MeasureViewItemsType.HDOP:
                    return 106;
                case MeasureDataTool.MeasureViewItemsType.h:
                    return 107;
                case MeasureDataTool.MeasureViewItemsType.H:
                    return 108;
                case MeasureDataTool.MeasureViewItemsType.PDOP:
                    return 109;

                case MeasureDataTool.MeasureViewItemsType.None:
                default:
                    // None, and any type without a case here, becomes -1.
                    return -1;
            }
        }

        /// <summary>
        /// Int型を計測項目へ変換
        /// </summary>
        /// <param name="input">計測項目へ変換するInt型</param>
        /// <returns>計測項目へ変換したInt型</returns>
        private static MeasureDataTool.MeasureViewItemsType IntToItemsType(int input)
        {
            // 計測項目定義
            switch (input)
            {
                // Inverse of ItemsTypeToInt for every type that has a code.
                case 0:
                    return MeasureDataTool.MeasureViewItemsType.VA;
                case 1:
                    return MeasureDataTool.MeasureViewItemsType.HA;
                case 2:
                    return MeasureDataTool.MeasureViewItemsType.HD;
                case 3:
                    return MeasureDataTool.MeasureViewItemsType.VD;
                case 4:
                    return MeasureDataTool.MeasureViewItemsType.SD;
                case 5:
                    return MeasureDataTool.MeasureViewItemsType.HL;
                case 6:
                    return MeasureDataTool.MeasureViewItemsType.VP;
                case 7:
                    return MeasureDataTool.MeasureViewItemsType.X;
                case 8:
                    return MeasureDataTool.MeasureViewItemsType.Y;
                case 9:
                    return MeasureDataTool.MeasureViewItemsType.Z;
                case 10:
                    return MeasureDataTool.MeasureViewItemsType.AZ;

                case 50:
                    return MeasureDataTool.MeasureViewItemsType.rSD;
                case 51:
                    return MeasureDataTool.MeasureViewItemsType.rHA;
                case 52:
                    return MeasureDataTool.MeasureViewItemsType.rHD;
                case 53:
                    return MeasureDataTool.MeasureViewItemsType.rVD;
                case 54:
                    return MeasureDataTool.MeasureViewItemsType.rVP;
                case 55:
                    return MeasureDataTool.MeasureViewItemsType.rGD;

                case 101:
                    return MeasureDataTool.MeasureViewItemsType.Lat;
                case 102:
                    return MeasureDataTool.MeasureViewItemsType.Lon;
                case 103:
                    return MeasureDataTool.MeasureViewItemsType.WgsHgt;
                case 104:
                    return MeasureDataTool.MeasureViewItemsType.GeoidH;
                case 105:
                    return MeasureDataTool.MeasureViewItemsType.VDOP;
                case 106:
                    return MeasureDataTool.MeasureViewItemsType.HDOP;
                case 107:
                    return MeasureDataTool.MeasureViewItemsType.h;
                case 108:
                    return MeasureDataTool.MeasureViewItemsType.H;
                case 109:
                    return MeasureDataTool.MeasureViewItemsType.PDOP;

                // Unknown codes, including -1, become None instead of throwing, so odd registry
                // data still yields a value for the slot.
                default:
                    return MeasureDataTool.MeasureViewItemsType.None;
            }
        }
    }
}
