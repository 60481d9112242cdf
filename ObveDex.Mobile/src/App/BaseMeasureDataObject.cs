/*
 * Holds one row of a measurement screen: title, value text, info text, colour and visibility, plus
 * its own GNSS stakeout display state. Both constructors set the colour to black and give each row
 * a new BaseStakeoutDataObjectGNSS, so rows never share compass handlers or scale state.
 */
using Android.Graphics.Drawables;
using Android.OS;
using System.Drawing;
using static ObveDex.Mobile.App.BaseStakeoutDataObjectGNSS;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 各出来形計測画面の表示用クラス
    /// </summary>
    public class BaseMeasureDataObject
    {
        /// <summary>
        /// TextTitle, TextData and TextInfo stay null here, and Visible starts false, so a row is
        /// hidden until a caller sets it.
        /// </summary>
        public BaseMeasureDataObject()
        {
            TextColor = System.Drawing.Color.Black;
            StakeoutGNSS = new BaseStakeoutDataObjectGNSS();
        }

        /// <summary>
        /// Same as the parameterless constructor, but sets the title too. The other text fields
        /// still start null.
        /// </summary>
        public BaseMeasureDataObject(string title)
        {
            TextTitle = title;
            TextColor = System.Drawing.Color.Black;
            StakeoutGNSS = new BaseStakeoutDataObjectGNSS();
        }

        /// <summary>
        /// 項目の表示位置
        /// </summary>
        public string TextTitle { get; internal set; }
        /// <summary>
        /// 項目の計測値
        /// </summary>
        public string TextData { get; internal set; }
        /// <summary>
        /// 項目の下に表示する単位など追加情報
        /// </summary>
        public string TextInfo { get; internal set; }
        /// <summary>
        /// 押したことが分かる丸マークなど
        /// 現在は不使用
        /// </summary>
        public Drawable Image { get; internal set; }
        /// <summary>
        /// Imageのタイプ分け: 未使用
        /// </summary>
        public MeasureTitleImage ImageType { get; internal set; }
        /// <summary>
        /// 表示非表示可能
        /// </summary>
        public bool Visible { get; set; }
        /// <summary>
        /// TextDataの色
        /// </summary>
        public System.Drawing.Color TextColor { get; internal set; }

        /// <summary>
        /// Replaced through the public setter without clearing the old instance. Compass handlers
        /// attached to the previous object stay on it.
        /// </summary>
        public BaseStakeoutDataObjectGNSS StakeoutGNSS { get; set; }

        /// <summary>
        /// Starts false, because neither constructor sets it.
        /// </summary>
        public bool IsDisplayGNSSBubble { get; set; }
    }

    /// <summary>
    /// The order of these members sets their underlying integer values, starting at 0.
    /// </summary>
    public enum MeasureTitleImage
    {
        SpotUnselect,
        SpotSelect,
        SpotOverlap,
        SectionUnselect,
        SectionSelect,
        Arrow,
        Colon,
    }
}
