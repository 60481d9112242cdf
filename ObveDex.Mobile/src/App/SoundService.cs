/*
 * Plays short sounds through one static Android SoundPool. Init creates the pool once, loads a raw
 * resource for each Sound.CommonSound value it has a case for and records the returned sound ID in
 * m_SoundList. Play looks up that ID. Deinit releases the pool and empties the map so that a later
 * Init starts over. Play does nothing before Init, and a value with no loaded resource is ignored.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Media;

namespace ObveDex.Mobile.App {
    public class SoundService {
        /// <summary>
        /// Null until Init and again after Deinit; Play and Init both test it.
        /// </summary>
        private static SoundPool m_SoundPool = null;
        /// <summary>
        /// Maps each loaded sound to the ID that SoundPool.Load returned, which is the ID
        /// SoundPool.Play takes.
        /// </summary>
        private static Dictionary<Sound.CommonSound, int> m_SoundList = new Dictionary<Sound.CommonSound, int>();

        /**
         * SoundPool経由で音を再生する
         * @param sound 音ファイル
         */
        public static void Play(Sound.CommonSound sound)
        {
            if (m_SoundPool == null)
            {
                return;
            }
            try
            {
                // Values skipped by Init's default case have no entry and are silently not played.
                if (m_SoundList.ContainsKey(sound))
                {
                    int id = 0;
                    // サウンドが止まってから再生しないと音がならない場合がある。
                    do
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(10);
                        }
                        catch { }
                        // A silent warm-up: volume 0 on both channels, priority 1, no loop, normal
                        // rate. SoundPool.Play returns 0 when it could not start a stream, so this
                        // retries every 10 ms with no limit, blocking the calling thread until a
                        // stream starts.
                        id = m_SoundPool.Play(m_SoundList[sound], 0, 0, 1, 0, 1);
                    } while (id == 0);

                    // The audible play at full volume on both channels and priority 0; its stream
                    // ID is not used.
                    var id2 = m_SoundPool.Play(m_SoundList[sound], 1, 1, 0, 0, 1);
                }
            }
            catch(Java.Lang.IllegalStateException ex)
            {
                // An IllegalStateException from the pool ends the call without sound; other
                // exceptions still propagate.
                return;
            }
        }

        /**
         * 初期化する。
         * @param context コンテキスト
         */
        public static void Init(Context context)
        {
            // A second Init while the pool exists is ignored, which also keeps m_SoundList.Add
            // from meeting keys that are already present.
            if (m_SoundPool != null)
            {
                return;
            }

            // Allows as many simultaneous streams as Sound.CommonSound has values, played on the
            // music audio stream.
            m_SoundPool = new SoundPool(System.Enum.GetValues(typeof(Sound.CommonSound)).Length, Stream.Music, 0);
            foreach (Sound.CommonSound sound in System.Enum.GetValues(typeof(Sound.CommonSound)))
            {
                int resId = 0;
                switch (sound)
                {
                    case Sound.CommonSound.Pic:
                        // Every load uses priority 1. SoundPool.Load returns before the sample is
                        // decoded, so a Play soon after Init can fail until loading finishes.
                        resId = m_SoundPool.Load(context, Resource.Raw.Pic, 1);
                        break;
                    case Sound.CommonSound.Tap:
                        resId = m_SoundPool.Load(context, Resource.Raw.Tap, 1);
                        break;
                    case Sound.CommonSound.Fail:
                        resId = m_SoundPool.Load(context, Resource.Raw.Fail, 1);
                        break;
                    case Sound.CommonSound.Measure:
                        resId = m_SoundPool.Load(context, Resource.Raw.pi, 1);
                        break;
                    case Sound.CommonSound.Tilt:
                        resId = m_SoundPool.Load(context, Resource.Raw.tilt, 1);
                        break;
                    case Sound.CommonSound.Stakeout:
                        resId = m_SoundPool.Load(context, Resource.Raw.VeryNear, 1);
                        break;
                    case Sound.CommonSound.TSC2_AutoLockOFF:
                        resId = m_SoundPool.Load(context, Resource.Raw.Spoken_losttarget, 1);
                        break;
                    case Sound.CommonSound.TSC2_AutoLockON:
                        resId = m_SoundPool.Load(context, Resource.Raw.Success, 1);
                        break;
                    case Sound.CommonSound.TSC2_SearchCompleted:
                        resId = m_SoundPool.Load(context, Resource.Raw.Attention, 1);
                        break;
                    case Sound.CommonSound.TSC2_ConnectionCompleted:
                        resId = m_SoundPool.Load(context, Resource.Raw.Connected, 1);
                        break;
                    case Sound.CommonSound.TSC2_AutoFocusStart:
                        resId = m_SoundPool.Load(context, Resource.Raw.AF_Start, 1);
                        break;
                    case Sound.CommonSound.TSC2_AutoFocusCompleted:
                        resId = m_SoundPool.Load(context, Resource.Raw.AF_Completed, 1);
                        break;
                    case Sound.CommonSound.SKY_Chime:
                        resId = m_SoundPool.Load(context, Resource.Raw.chime, 1);
                        break;
                    case Sound.CommonSound.SKY_End:
                        resId = m_SoundPool.Load(context, Resource.Raw.end, 1);
                        break;
                    case Sound.CommonSound.SKY_Epo:
                        resId = m_SoundPool.Load(context, Resource.Raw.epo, 1);
                        break;
                    case Sound.CommonSound.SKY_Rec:
                        resId = m_SoundPool.Load(context, Resource.Raw.rec, 1);
                        break;
                    case Sound.CommonSound.SKY_Stt:
                        resId = m_SoundPool.Load(context, Resource.Raw.stt, 1);
                        break;
                    case Sound.CommonSound.SKY_Fix:
                        resId = m_SoundPool.Load(context, Resource.Raw.SKY_fix, 1);
                        break;
                    case Sound.CommonSound.SKY_Float:
                        resId = m_SoundPool.Load(context, Resource.Raw.SKY_flt, 1);
                        break;
                    case Sound.CommonSound.Acceptation:
                        resId = m_SoundPool.Load(context, Resource.Raw.piron, 1);
                        break;
                    case Sound.CommonSound.Decision:
                        resId = m_SoundPool.Load(context, Resource.Raw.Decision, 1);
                        break;
                    case Sound.CommonSound.TiltError:
                        resId = m_SoundPool.Load(context, Resource.Raw.tilterr, 1);
                        break;
                    case Sound.CommonSound.Coarse:
                        resId = m_SoundPool.Load(context, Resource.Raw.Coarse, 1);
                        break;
                    // Enum values without a resource here skip the Add, so they never reach
                    // m_SoundList.
                    default:
                        continue;
                }
                m_SoundList.Add(sound, resId);
            }
        }

        /**
         * 破棄する。
         */
        public static void Deinit()
        {
            // Must follow Init, since the pool is used directly. Clearing the map along with the
            // pool lets the next Init load every sound again.
            m_SoundPool.Release();
            m_SoundPool = null;
            m_SoundList.Clear();
        }
    }
}
