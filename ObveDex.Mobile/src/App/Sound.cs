/*
 * Holds the application's sound identifiers and forwards playback requests to SoundService. Values
 * in both enums count up from 0 in declaration order, so inserting or reordering a member shifts
 * the integer of every later member.
 */
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 音関連
    /// </summary>
    public class Sound
    {
        /// <summary>
        /// 一般的なサウンド
        /// </summary>
        public enum CommonSound : int
        {
            Pic = 0,
            Tap,
            Fail,
            Measure,
            Tilt,
            Stakeout,
            TSC2_SearchCompleted,
            TSC2_AutoLockON,
            TSC2_AutoLockOFF,
            TSC2_ConnectionCompleted,
            TSC2_AutoFocusStart,
            TSC2_AutoFocusCompleted,
            SKY_Chime,
            SKY_End,
            SKY_Epo,
            SKY_Rec,
            SKY_Stt,
            SKY_Fix,
            SKY_Float,
            Acceptation,
            Decision,
            TiltError,
            Coarse,
        }

        /// <summary>
        /// システムサウンド
        /// </summary>
        public enum SystemSound : int
        {
            SystemAsterisk = 0,
            SystemDefault,
            SystemExclamation,
            SystemHand ,
            SystemQuestion,
            SystemStart,
        }

        /// <summary>
        /// サウンドの再生
        /// </summary>
        public static void Play(Sound.CommonSound sound)
        {
            // Only CommonSound values can be played through this method; SystemSound has no player
            // in this class.
            SoundService.Play(sound);
        }
    }
}
