/*
 * Exceptions for the data management module carry an integer error ID, passed to BaseException as
 * an int, alongside a message. The ID property reads and writes that stored integer as an IDType.
 * Of the three constructors, the message-only one passes only text. The ID-only one picks the
 * message itself from the resource strings. The ID-plus-message one keeps both values exactly as
 * given.
 */
namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.Common;           // Common クラスの using 宣言
    using ObveDex.Mobile.App.Properties;   // リソースクラスのusing宣言

    /// <summary>
    /// データ管理モジュール向け例外クラス。
    /// </summary>
    public class DCException : BaseException
    {
        /// <summary>
        /// 例外待ちあるメッセージを表示して、
        /// <see cref="DCException"/> クラスの新しいインスタンスを初期化する。
        /// </summary>
        /// <param name="message">
        /// このエラーの原因を説明する文字列。
        /// </param>
        public DCException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// 例外IDを指定して、<see cref="DCException"/> クラスの新しいインスタンスを初期化する。
        /// </summary>
        /// <param name="id">例外ID</param>
        public DCException(IDType id)
            : base((int)id)
        {
            // 内部で勝手に指定のメッセージを生成する
            switch (id)
            {
                // Message is assigned after the base constructor has run, so the resource text
                // replaces whatever message the base set. Each of the ten declared IDType members
                // has a case. Only an integer cast into IDType outside 0–9 matches no case, and it
                // keeps the base message.
                case IDType.ErrorAddToDB:
                    this.Message = Resources.DCExceptionMessage_ErrorAddToDB;
                    break;
                case IDType.ErrorCalcRoad:
                    this.Message = Resources.DCExceptionMessage_ErrorCalcRoad;
                    break;
                case IDType.ErrorDeleteToDB:
                    this.Message = Resources.DCExceptionMessage_ErrorDeleteToDB;
                    break;
                case IDType.ErrorInput:
                    this.Message = Resources.DCExceptionMessage_ErrorInput;
                    break;
                case IDType.ErrorSameCoordValue:
                    this.Message = Resources.DCExceptionMessage_ErrorSameCoordValue;
                    break;
                case IDType.ErrorSameName:
                    this.Message = Resources.DCExceptionMessage_ErrorSameName;
                    break;
                case IDType.ErrorUndefined:
                    this.Message = Resources.DCExceptionMessage_ErrorUndefined;
                    break;
                case IDType.ErrorUpdateToDB:
                    this.Message = Resources.DCExceptionMessage_ErrorUpdateToDB;
                    break;
                case IDType.UserAbort:
                    this.Message = Resources.DCExceptionMessage_UserAbort;
                    break;
                // ErrorInputEggShape is the one case whose text comes from a road-plan resource
                // instead of a DCExceptionMessage_ resource.
                case IDType.ErrorInputEggShape:
                    this.Message = Resources.RoadPlanMessage_CannotCalcEggClothoid;
                    break;
            }
        }

        /// <summary>
        /// 例外IDとメッセージを指定して、<see cref="DCException"/> クラスの新しいインスタンスを初期化する。
        /// </summary>
        /// <param name="id">例外ID</param>
        /// <param name="message">
        /// このエラーの原因を説明する文字列。
        /// </param>
        public DCException(IDType id,string message)
            : base((int)id ,message)
        {
        }

        /// <summary>
        /// この例外を一意的に識別するID情報を設定・取得する。
        /// </summary>
        /// <value>
        /// 例外のID情報
        /// </value>
        public IDType ID
        {
            // Enum members are numbered in declaration order from 0, so ErrorUndefined is 0,
            // ErrorInputEggShape is 6 and UserAbort is 9. Reordering the enum changes what every
            // stored integer means. A stored value outside 0–9 comes back as an unnamed IDType
            // without any error.
            get { return (IDType)m_ID; }
            // Setting ID overwrites the integer held by the base class, so the error ID can change
            // after construction while Message stays as it was.
            set { m_ID = (int)value; }
        }

        /// <summary>
        /// 例外ID
        /// </summary>
        public enum IDType
        {
            /// <summary>
            /// 未定義エラー
            /// </summary>
            ErrorUndefined, 

            /// <summary>
            /// DB登録エラー
            /// </summary>
            ErrorAddToDB,

            /// <summary>
            /// DB更新エラー
            /// </summary>
            ErrorUpdateToDB, 

            /// <summary>
            /// DB削除エラー
            /// </summary>
            ErrorDeleteToDB, 

            /// <summary>
            /// 路線演算エラー
            /// </summary>
            ErrorCalcRoad, 

            /// <summary>
            /// 入力不正エラー
            /// </summary>
            ErrorInput, 

            /// <summary>
            /// 卵型入力不正エラー
            /// </summary>
            ErrorInputEggShape, 

            /// <summary>
            /// 入力座標重複エラー
            /// </summary>
            ErrorSameCoordValue,

            /// <summary>
            /// 入力名称重複エラー
            /// </summary>
            ErrorSameName,

            /// <summary>
            /// ユーザ中断
            /// </summary>
            UserAbort 
        }
    }
}
