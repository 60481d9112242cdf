using System;
using ObveDex.Mobile.Common;


namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路線・道路放出共通ロジッククラス
    /// </summary>
    public class StakeoutLogic
    {
        /// <summary>
        /// コンストラクタ禁止
        /// </summary>
        StakeoutLogic()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter"></param>
        public StakeoutLogic(DataCenter dataCenter)
        {
            DataCenter = dataCenter;
            // SelectIndex starts at -1, meaning no point is selected yet, so any code that indexes
            // a list with it must check for -1 first.
            SelectIndex = DefaultIndex;
        }

        private const int DefaultIndex = -1;

        /// <summary>
        /// 選択しているポイントのインデックス
        /// </summary>
        public int SelectIndex { get; set; }

        /// <summary>
        /// データセンタ
        /// </summary>
        public DataCenter DataCenter { get; private set; }

        /// <summary>
        /// 放出情報
        /// </summary>
        public StakeoutInfo StakeoutInfo { get; set; }

        /// <summary>
        /// 戻るボタンを押したときに戻る画面
        /// </summary>
        /// <remarks>
        /// 結果を保存するか聞くダイアログで「いいえ」を押したときに戻る
        /// </remarks>
        public Type BackPageType { get; set; }
    }
}
