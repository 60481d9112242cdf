/*
 * A wind-scale selection. StackList holds six fixed entries from Undefined through ModerateGale,
 * each with resource text. Item stores a WindScale with matching text through SetData, and any
 * scale not in the switch shows as Undefined.
 */
using NDB = ObveDex.Mobile.DBManager;
using NMA = ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 項目：風
    /// </summary>
    public class ViewWind : ViewObject
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewWind() { this.Initialize(); }

        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        private void Initialize()
        {
            // Select control, so the value is chosen from StackList.
            this.ViewControlType = ViewControlType.Select;
            // Undefined is index 0, so SelectFirstStackList picks it. The last entry,
            // ModerateGale, is what SelectLastStackList picks.
            this.StackList.Add(GetSelectItemData(NDB.WindScale.Undefined));
            this.StackList.Add(GetSelectItemData(NDB.WindScale.Calm));
            this.StackList.Add(GetSelectItemData(NDB.WindScale.GentleBreeze));
            this.StackList.Add(GetSelectItemData(NDB.WindScale.ModerateBreeze));
            this.StackList.Add(GetSelectItemData(NDB.WindScale.FreshBreeze));
            this.StackList.Add(GetSelectItemData(NDB.WindScale.ModerateGale));
        }

        /// <summary>
        /// 設定データを取得します。
        /// </summary>
        /// <param name="type">
        /// 風力区分
        /// </param>
        /// <returns>
        /// 設定データ
        /// </returns>
        private static SelectItemData GetSelectItemData(NDB.WindScale type)
        {
            // The enum is boxed into the (object, string) constructor, so Data is the WindScale
            // itself.
            return new SelectItemData(type, ToString(type));
        }

        /// <summary>
        /// 風力区分
        /// </summary>
        public NDB.WindScale Item
        {
            // An unboxing cast. Item must be set or an entry selected first, because the
            // constructor does not assign Item and Data is still the base placeholder.
            get { return (NDB.WindScale)this.SelectItemData.Data; }
            set
            {
                this.SetData(value, ToString(value));
            }
        }

        /// <summary>
        /// 文字列に変換します。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the text of the current selection.
            return this.SelectItemData.Text;
        }

        /// <summary>
        /// 文字列に変換します。
        /// </summary>
        /// <returns></returns>
        private static string ToString(NDB.WindScale windScale)
        {
            // Each listed scale maps to its own resource string.
            switch (windScale)
            {
                case NDB.WindScale.Undefined: return NMA.Properties.Resources.SettingsWindScale_Undefined;
                case NDB.WindScale.Calm: return NMA.Properties.Resources.SettingsWindScale_Calm;
                case NDB.WindScale.GentleBreeze: return NMA.Properties.Resources.SettingsWindScale_GentleBreeze;
                case NDB.WindScale.ModerateBreeze: return NMA.Properties.Resources.SettingsWindScale_ModerateBreeze;
                case NDB.WindScale.FreshBreeze: return NMA.Properties.Resources.SettingsWindScale_FreshBreeze;
                case NDB.WindScale.ModerateGale: return NMA.Properties.Resources.SettingsWindScale_ModerateGale;
            }

            // Any other WindScale value falls back to the Undefined text.
            return NMA.Properties.Resources.SettingsWindScale_Undefined;
        }
    }
}
