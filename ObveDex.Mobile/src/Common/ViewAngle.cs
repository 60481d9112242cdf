using System;
using System.Collections.Generic;

using NMA = ObveDex.Mobile.App;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 角度表示
    /// </summary>
    public class ViewAngle : ViewObject
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewAngle()
        {
            // IsLatLon is still false here, so this default angle always gets the plain
            // AppResources formatting.
            this.Item = Angle.DataEmpty;

            // Runs after Item is assigned, so the range (0 to 2π) and the Edit control type are
            // set last.
            this.Initialize();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="item">
        /// 角度
        /// </param>
        public ViewAngle(Angle item)
        {
            this.Item = item;

            this.Initialize();
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="item">
        /// 角度
        /// </param>
        /// <param name="list">
        /// 角度表示リスト
        /// </param>
        public ViewAngle(Angle item, List<Angle> list)
        {
            this.Item = item;
            // AddRange clears StackList, then adds each Angle through the base OnStackListAdd.
            // Each entry's text therefore comes from Angle.ToString(), not from AppResources.
            this.AddRange(list);

            this.Initialize();
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="list">
        /// 角度表示リスト
        /// </param>
        public ViewAngle(List<Angle> list)
        {
            this.AddRange(list);

            this.Initialize();
        }

        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        private void Initialize()
        {
            this.Min = (Angle)0d;
            // The maximum is Math.PI * 2 (about 6.2832), converted to Angle by the explicit cast
            // from double.
            this.Max = (Angle)(Math.PI * 2);

            this.ViewControlType = ViewControlType.Edit;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 角度
        /// </summary>
        public Angle Item
        {
            // Relies on the stored Angle converting to double. The value then goes back through
            // the double-to-Angle cast.
            get { return (Angle)Convert.ToDouble(this.SelectItemData.Data); }
            set
            {
                // IsLatLon is read only at assignment time. Changing IsLatLon later does not
                // reformat the current text until Item is set again.
                if (false == this.IsLatLon)
                {
                    this.SetData(value, NMA.AppResources.ToString(value));
                }
                else
                {
                    this.SetData(value, NMA.AppResources.ToStringLatLon(value, true));
                }
            }
        }

        /// <summary>
        /// 最小値
        /// </summary>
        public new Angle Min
        {
            get { return (Angle)base.Min; }
            set { base.Min = value; }
        }
        /// <summary>
        /// 最大値
        /// </summary>
        public new Angle Max
        {
            get { return (Angle)base.Max; }
            set { base.Max = value; }
        }

        /// <summary>
        /// 緯度経度か否か
        /// </summary>
        public bool IsLatLon { get; set; }

        #endregion

        #region メソッド

        /// <summary>
        /// 設定をスタックに書き込みます。
        /// </summary>
        public override void WriteStack()
        {
            // The saved string uses the "D8" format, and OnGetStackItem reads it back with
            // AngleUnit.Degree. Keep the two methods in agreement.
            this.StackTool.AddStack(this.Item.ToString("D8"));
            this.StackTool.WriteStack();
        }

        /// <summary>
        /// スタックに書き込まれた結果を取得します。
        /// </summary>
        /// <param name="item">
        /// 入力文字列
        /// </param>
        /// <returns>
        /// 情報
        /// </returns>
        public override SelectItemData OnGetStackItem(string item)
        {
            try
            {
                // Any parse failure throws here, the empty catch swallows it, and the method
                // returns null.
                Angle angle = Angle.Parse(item, AngleUnit.Degree);

                string text = string.Empty;
                // History entries get their text from RoundEx with ConstantData's unit and
                // rounding, so it can differ from the text the Item setter produces.
                text = RoundEx.ToString(angle,
                    ConstantData.AngleUnit, ConstantData.AngleRound, false);

                // The cast to object selects the (object, string) constructor, so the RoundEx text
                // is kept. The Angle constructor would compute its own text instead.
                return new SelectItemData((object)angle, text);
            }
            catch { }

            // A null result makes ReadStack skip this stored entry.
            return null;
        }

        #endregion
    }
}
