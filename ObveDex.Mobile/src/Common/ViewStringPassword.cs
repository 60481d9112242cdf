namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 表示用パスワードオブジェクト
    /// </summary>
    public class ViewStringPassword : ViewString
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewStringPassword() { this.IsPassword = true; }
    }
}
