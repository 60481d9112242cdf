/*
 * Change-point input screen built on BaseReferencePositionFragment. It supplies an
 * XSectionSpanSelectView and shows OK on every start. When OK is tapped, it closes with
 * FinishFragmentEx only if the view's DoWork returns true.
 */
using System;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>変化点入力を表示・操作するフラグメントのクラスです</summary>
    internal class XSectionSpanSelectFragment : BaseReferencePositionFragment
    {
        #region Methods

        /// <summary>インスタンスを初期化します</summary>
        /// <param name="dataCenter">データセンター参照</param>
        /// <returns>初期化したインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new XSectionSpanSelectView(dataCenter);
        }

        /// <summary>フラグメント表示時の処理を実行します</summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.VisibleButtonOK = true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>OK ボタンクリック時の処理を実行します</summary>
        protected override void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                XSectionSpanSelectView view = this.Instance as XSectionSpanSelectView;
                if (view != null)
                {
                    // A false result keeps the fragment open and takes no further action.
                    if (view.DoWork())
                    {
                        this.FinishFragmentEx();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
