/*
 * An on/off item. StackList holds exactly two choices, false ("OFF") then true ("ON"). Item stores
 * a bool through SetData with the same text, and the control type is Bool.
 */
namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// <para>On/Off。</para>
    /// </summary>
    public class ViewBool : ViewObject
    {
        #region コンストラクタ

        /// <summary>
        /// <para>コンストラクタ</para>
        /// </summary>
        public ViewBool()
        {
            // The bool is boxed into the (object, string) constructor. false sits at index 0 and
            // true at index 1, so SelectFirstStackList picks OFF and SelectSecondStackList picks
            // ON.
            this.StackList.Add(new SelectItemData(false, ToString(false)));
            this.StackList.Add(new SelectItemData(true, ToString(true)));

            // The parameterless constructor starts in the ON state.
            this.Item = true;

            this.ViewControlType = ViewControlType.Bool;
        }

        /// <summary>
        /// <para>コンストラクタ</para>
        /// </summary>
        public ViewBool(bool value)
        {
            this.StackList.Add(new SelectItemData(false, ToString(false)));
            this.StackList.Add(new SelectItemData(true, ToString(true)));

            this.Item = value;

            this.ViewControlType = ViewControlType.Bool;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// データ
        /// </summary>
        public bool Item
        {
            get { return (bool)this.SelectItemData.Data; }
            set
            {
                this.SetData(value, ToString(value));
            }
        }

        #endregion

        /// <summary>
        /// A static overload taking a bool, separate from object.ToString(). It returns fixed
        /// literal text, not a resource string.
        /// </summary>
        internal static string ToString(bool value)
        {
            if (value == false)
            {
                return "OFF";
            }
            else
            {
                return "ON";
            }
        }
    }
}
