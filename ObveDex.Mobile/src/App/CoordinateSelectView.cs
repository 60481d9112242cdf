/*
 * Holds the Station given at construction and exposes a ViewDetail list that starts empty. The
 * private parameterless constructor makes callers supply a Station.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    class CoordinateSelectView
    {
        #region コンストラクタ
        private CoordinateSelectView() { }

        /// <summary>
        /// The constructor is internal, so only code in the same assembly can create the view.
        /// </summary>
        internal CoordinateSelectView(Station station)
        {
            Station = station;
        }
        #endregion

        #region 内部プロパティ
        private Station Station { get; set; }
        #endregion

        #region プロパティ
        private List<ViewDetail> m_ViewDetail = new List<ViewDetail>();
        public List<ViewDetail> ViewDetail
        {
            private set { m_ViewDetail = value; }
            get { return m_ViewDetail; }
        }
        #endregion

        #region 公開メソッド
        public bool Update()
        {
            bool ret = false;

            return (ret);
        }

        #endregion
    }
}
