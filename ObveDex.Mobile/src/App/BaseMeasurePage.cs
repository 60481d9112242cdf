using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 各出来形計測表示クラス
    /// </summary>
    /// <example>
    /// <see cref="MeasureModeSelectPage">MeasureModeSelectPage</see>
    /// </example>
    public class BaseMeasurePage
    {

        /// <summary>
        /// Every page starts with four data slots so that the fixed indexes 0 to 3 named on
        /// DataList can be read without a bounds check.
        /// </summary>
        public BaseMeasurePage()
        {
            // Blinking starts at the first slot.
            BlinkIndex = 0;
            DataList = new List<BaseMeasureDataObject>();
            for (int i = 0; i < 4; i++)
            {
                BaseMeasureDataObject d = new BaseMeasureDataObject();
                DataList.Add(d);
            }
        }

        /// <summary>
        /// 算出方法表示
        /// 計測項目クラスが決定しているため、各項目固定
        /// </summary>
        public string Title { get; internal set; }
        /// <summary>
        /// 計測項目のリスト配列
        /// 0:横断スケール 1:左右距離 2:上下距離 3:法面勾配
        /// </summary>
        public List<BaseMeasureDataObject> DataList { get; set; }

        /// <summary>
        /// ListView描画Blink用
        /// </summary>
        public int BlinkIndex { get; set; }
    }
}
