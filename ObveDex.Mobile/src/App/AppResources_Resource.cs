/*
 * Adds more read-only static properties for the GNSS calibration and IMU screens, each returning
 * an entry from Properties.Resources, plus a helper that loads a drawable by resource ID. GetImage
 * takes its Android context from Common.MesBox.Activity when it is called. If there is no context,
 * or the ID is not positive, it returns null instead of throwing.
 */
using Android.Content;
using Android.Graphics.Drawables;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// アプリケーション共通リソース。
    /// （Resource）
    /// </summary>
    public partial class AppResources
    {

        #region GNSSCalibration
        /// <summary>
        /// 取得：メニュー項目：「GNSSキャリブレーション」
        /// </summary>
        public static string MainMenu_GNSSCalibration
        {
            get
            {
                // As with the other pass-throughs, the Properties.Resources qualification keeps
                // this getter from resolving to the property itself.
                return Properties.Resources.MainMenu_GNSSCalibration;
            }
        }

        /// <summary>
        /// 取得：見出し：「バイアスキャリブレーション」
        /// </summary>
        public static string UtilityBiasCalibration_Title
        {
            get
            {
                // Title entries for each calibration type are separate, so each screen heading can
                // be translated on its own.
                return Properties.Resources.UtilityBiasCalibration_Title;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「キャリブレーションが完了しました」
        /// </summary>
        public static string UtilityCalibration_Complete
        {
            get
            {
                return Properties.Resources.UtilityCalibration_Complete;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「開始しますか？」
        /// </summary>
        public static string UtilityCalibration_Start
        {
            get
            {
                // Returns only the prompt text; starting the calibration is up to the caller.
                return Properties.Resources.UtilityCalibration_Start;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「キャリブレーション準備中」
        /// </summary>
        public static string UtilityCalibration_Step
        {
            get
            {
                return Properties.Resources.UtilityCalibration_Step;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「キャリブレーション実行中です。しばらくお待ちください」
        /// </summary>
        public static string UtilityCalibration_Init
        {
            get
            {
                return Properties.Resources.UtilityCalibration_Init;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「進捗状況 {0}%」
        /// </summary>
        public static string UtilityBiasCalibration_Progress
        {
            get
            {
                // Its summary shows a {0} placeholder, so the caller fills in the percentage, for
                // example with string.Format; the getter returns the raw entry.
                return Properties.Resources.UtilityBiasCalibration_Progress;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「1. 機器を電源から離し、近くに電源がない 状態にします」
        /// </summary>
        public static string UtilityBiasCalibration_1
        {
            get
            {
                // The numbered steps are separate entries, _1 to _7, read one by one; adding a
                // step means adding both an entry and a property.
                return Properties.Resources.UtilityBiasCalibration_1;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「2. 障害物が少ない平坦な場所に、機器 を一度に1分間移動させます。\n開始ボタンをクリックした後、\n1回のおよそ1メートルの移動を数回行います。」
        /// </summary>
        public static string UtilityBiasCalibration_2
        {
            get
            {
                return Properties.Resources.UtilityBiasCalibration_2;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「3. 機器を電源に接続します」
        /// </summary>
        public static string UtilityBiasCalibration_3
        {
            get
            {
                return Properties.Resources.UtilityBiasCalibration_3;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「4. 開始ボタンをクリックし、処理を開始し ます。機器の話し声（音声案内）が聞 こえます」
        /// </summary>
        public static string UtilityBiasCalibration_4
        {
            get
            {
                return Properties.Resources.UtilityBiasCalibration_4;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「5. 機器は計算のために、約2?5秒間自動 的に移動します」
        /// </summary>
        public static string UtilityBiasCalibration_5
        {
            get
            {
                return Properties.Resources.UtilityBiasCalibration_5;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「6. 処理中。エラーメッセージが表示され ずにキャリブレーションが完了するま で、機器を動かさないでください」
        /// </summary>
        public static string UtilityBiasCalibration_6
        {
            get
            {
                return Properties.Resources.UtilityBiasCalibration_6;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「7. ソフトが終了することを確認します」
        /// </summary>
        public static string UtilityBiasCalibration_7
        {
            get
            {
                return Properties.Resources.UtilityBiasCalibration_7;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「キャリブレーションが完了しました。」
        /// </summary>
        public static string UtilityCalibration_End
        {
            get
            {
                // UtilityCalibration_End and UtilityCalibration_Complete read different entries
                // even though their summaries describe the same completion text.
                return Properties.Resources.UtilityCalibration_End;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「キャリブレーションが完了しました。」
        /// </summary>
        public static string UtilityCalibrationMessage_Antenna
        {
            get
            {
                // Reads UtilityCalibrationMessage_Antenna, which is separate from the
                // UtilitySetting_Antenna entry below.
                return Properties.Resources.UtilityCalibrationMessage_Antenna;
            }
        }

        /// <summary>
        /// 取得：見出し：「ティルトセンサーキャリブレーション」
        /// </summary>
        public static string UtilityTiltSensorCalibration_Title
        {
            get
            {
                return Properties.Resources.UtilityTiltSensorCalibration_Title;
            }
        }

        /// <summary>
        /// 取得：見出し：「IMU・ティルトセンサーキャリブレーション」
        /// </summary>
        public static string UtilityIMUTiltSensorCalibration_Title
        {
            get
            {
                return Properties.Resources.UtilityIMUTiltSensorCalibration_Title;
            }
        }

        /// <summary>
        /// 取得：見出し：「機械的誤差キャリブレーション」
        /// </summary>
        public static string UtilityMechanicalMisalignmentCalibration_Title
        {
            get
            {
                return Properties.Resources.UtilityMechanicalMisalignmentCalibration_Title;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「アンテナを通常設定に戻してください。」
        /// </summary>
        public static string UtilitySetting_Antenna
        {
            get
            {
                return Properties.Resources.UtilitySetting_Antenna;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「実行中のノードが一定の値以内にカップ内の印\nの中心に配置されていることを確認します。\n この区画に外部影響が無いことを確認し、「キャリブ レーション」ボタンをクリックします。\n電子音が鳴ったら、IMU-Tキャリブレーションが\n終了します。」
        /// </summary>
        public static string UtilityIMUTiltSensorCalibration_1
        {
            get
            {
                // Returns one multi-line instruction text; any line breaks come from the resource
                // entry, not from this getter.
                return Properties.Resources.UtilityIMUTiltSensorCalibration_1;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「実行中…」
        /// </summary>
        public static string UtilityIMUTiltSensorCalibration_Doing
        {
            get
            {
                return Properties.Resources.UtilityIMUTiltSensorCalibration_Doing;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「不適切なキャリブレーション\n 角度が許容値を超えました」
        /// </summary>
        public static string UtilityIMUCalibration_Unaligned
        {
            get
            {
                return Properties.Resources.UtilityIMUCalibration_Unaligned;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「粗い整列中...」
        /// </summary>
        public static string UtilityIMUTiltSensorCalibration_Coarse
        {
            get
            {
                // Coarse and Fine are separate progress texts for two stages of the IMU tilt
                // calibration.
                return Properties.Resources.UtilityIMUTiltSensorCalibration_Coarse;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「細かい調整中...」
        /// </summary>
        public static string UtilityIMUTiltSensorCalibration_Fine
        {
            get
            {
                return Properties.Resources.UtilityIMUTiltSensorCalibration_Fine;
            }
        }

        /// <summary>
        /// 取得：ボタン：「リセット」
        /// </summary>
        public static string UtilityMechanicalMisalignmentCalibration_Reset
        {
            get
            {
                // These Reset and Start captions belong to the mechanical misalignment screen and
                // are separate from CommonCaption_Reset and CommonCaption_Start.
                return Properties.Resources.UtilityMechanicalMisalignmentCalibration_Reset;
            }
        }

        /// <summary>
        /// 取得：ボタン：「開始」
        /// </summary>
        public static string UtilityMechanicalMisalignmentCalibration_Start
        {
            get
            {
                return Properties.Resources.UtilityMechanicalMisalignmentCalibration_Start;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「1. 機器はもどれ13以上14以下に到着し、\n三脚に安全に固着されていることを指定」
        /// </summary>
        public static string UtilityMechanicalMisalignmentCalibration_1
        {
            get
            {
                return Properties.Resources.UtilityMechanicalMisalignmentCalibration_1;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「2. プリズムはキャリブレーション.にある。\nキャリブレーションを開始するには、適切な\nリセットボタンを押してください」
        /// </summary>
        public static string UtilityMechanicalMisalignmentCalibration_2
        {
            get
            {
                return Properties.Resources.UtilityMechanicalMisalignmentCalibration_2;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「右回り≧」
        /// </summary>
        public static string UtilityMechanicalMisalignmentCalibration_Clockwise
        {
            get
            {
                // Clockwise and Counterclockwise are separate entries, so each direction label can
                // be translated on its own.
                return Properties.Resources.UtilityMechanicalMisalignmentCalibration_Clockwise;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「左回り≧」
        /// </summary>
        public static string UtilityMechanicalMisalignmentCalibration_Counterclockwise
        {
            get
            {
                return Properties.Resources.UtilityMechanicalMisalignmentCalibration_Counterclockwise;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「キャリブレーションガイド」
        /// </summary>
        public static string UtilityMechanicalMisalignmentCalibration_Guide
        {
            get
            {
                return Properties.Resources.UtilityMechanicalMisalignmentCalibration_Guide;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「このリセットは、機械誤差 キャリブレーションパラメータが保持しているキャリブレーション値を すべて削除し、キャリブレーション定数を工場出荷時に設定「初期値」に戻します。\n続行してもよろし いですか？」
        /// </summary>
        public static string UtilityMechanicalMisalignmentCalibrationMessage_Reset
        {
            get
            {
                // Returns the confirmation text shown before a reset; asking the user and acting
                // on the answer is left to the caller.
                return Properties.Resources.UtilityMechanicalMisalignmentCalibrationMessage_Reset;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「実行中…」
        /// </summary>
        public static string BaseMeasureMessage_IMU1
        {
            get
            {
                // The BaseMeasureMessage_ properties sit in this region but read entries from the
                // BaseMeasureMessage group.
                return Properties.Resources.BaseMeasureMessage_IMU1;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「観測開始のメッセージIMU-」
        /// </summary>
        public static string BaseMeasureMessage_IMU2
        {
            get
            {
                return Properties.Resources.BaseMeasureMessage_IMU2;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「キャリブレーションが失敗しました。」
        /// </summary>
        public static string UtilityCalibration_Failed
        {
            get
            {
                // Failure text for calibration in general, separate from the IMU-specific error
                // entries below.
                return Properties.Resources.UtilityCalibration_Failed;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「IMUが故障しています。キャリブレーションを実行できません。」
        /// </summary>
        public static string BaseMeasureMessage_IMUError
        {
            get
            {
                return Properties.Resources.BaseMeasureMessage_IMUError;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「IMUバイアスキャリブレーション」
        /// </summary>
        public static string BaseMeasureMessage_IMUBiasError
        {
            get
            {
                // Reads BaseMeasureMessage_IMUBiasError; the text shown is whatever that entry
                // holds.
                return Properties.Resources.BaseMeasureMessage_IMUBiasError;
            }
        }
        #endregion

        #region 画像関連

        /// <summary>
        /// リソースから画像を取得
        /// </summary>
        /// <param name="id">リソースID</param>
        /// <returns></returns>
        public static Drawable GetImage(int id)
        {
            // The context is read from MesBox.Activity at the moment of the call, so the result
            // depends on which activity that holds then.
            var context = Common.MesBox.Activity;
            return GetDrawable(id, context);
        }

        /// <summary>
        /// リソースから画像を取得
        /// </summary>
        /// <param name="id">リソースID</param>
        /// <param name="context">コンテキスト</param>
        /// <returns></returns>
        private static Drawable GetDrawable(int id, Context context)
        {
            // Both checks must pass. A zero or negative id, or a null context, returns null
            // without touching Resources, so callers of GetImage must handle a null result.
            if (id > 0 && context != null)
            {
                // Uses the single-argument Resources.GetDrawable(int), which takes no theme
                // argument.
                return context.Resources.GetDrawable(id);
            }
            return null;
        }
        #endregion

    }
}
