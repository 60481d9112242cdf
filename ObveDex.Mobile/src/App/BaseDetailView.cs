/*
 * Provides the base for detail screens without a map. A subclass implements GetData, and the
 * navigation methods move Index and refresh ViewList only when GetData accepts the target
 * position. IsNext and IsPrev probe the neighbour index with a null list. Initialization loads the
 * record at SelectedIndex rather than Index.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using CoordinateControl = ObveDex.Mobile.App.CoordinateControl;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 詳細クラス
    /// </summary>
    public abstract class BaseDetailView : BaseReferencePositionView
    {
        internal BaseDetailView()
        {
        }

        public BaseDetailView(DataCenter dataCenter, BaseLogicData detailData)
        {
            Initialize();

            DataCenter = dataCenter;
            LogicData = detailData;
        }

        private ViewDetail ViewTopitemName { get; set; }

        /// <summary>
        /// Index and SelectedIndex both start at -1, meaning no record; OnInitialzeView loads
        /// nothing until SelectedIndex is set to 0 or more.
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Setting;

            Index = -1;
            SelectedIndex = -1;
        }

        protected DataCenter DataCenter { get; private set; }
        public BaseLogicData LogicData { get; set; }

        public int Index { get; private set; }

        public bool IsNext => IsNextPrev(true);
        public bool IsPrev => IsNextPrev(false);

        private bool IsNextPrev(bool mode)
        {
            int DetailIndex;
            DetailIndex = mode ? Index + 1 : Index - 1;
            List<BaseViewObject> viewList = null;
            return GetData(LogicData, DetailIndex, ref viewList);
        }

        /// <summary>
        /// Rejects null and empty strings alike and keeps the previous header list in that case;
        /// otherwise replaces ViewListTop with a one-row list.
        /// </summary>
        public bool AddTopItem(string textMain, string textData)
        {
            if (String.IsNullOrEmpty(textMain) || String.IsNullOrEmpty(textData)) return false;

            ViewListTop = new List<BaseViewObject>();

            ViewTopitemName = new ViewDetail
            {
                TextMain = textMain,
                TextData = textData,

            };
            ViewListTop.Add(ViewTopitemName);

            return true;
        }

        protected abstract bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList);

        /// <summary>
        /// Sets Index before loading and keeps it even when GetData fails; negative values are not
        /// refused here.
        /// </summary>
        public bool GetItemData(int index)
        {
            Index = index;

            return GetNextPrevData(false, false);
        }

        public bool GetHeadData()
        {
            Index = 0;

            return GetNextPrevData(false, false);
        }

        public bool GetNextData()
        {
            return GetNextPrevData(true, true);
        }

        public bool GetPrevData()
        {
            return GetNextPrevData(false, true);
        }

        /// <summary>
        /// Moves Index only after GetData succeeds, so at either end of the data Index and ViewList
        /// stay unchanged; with isIndex false the record at the current Index is reloaded.
        /// </summary>
        private bool GetNextPrevData(bool mode, bool isIndex)
        {
            List<BaseViewObject> viewList = ViewList;
            int DetailIndex = Index;
            if (isIndex)
            {
                if (mode == false)
                {
                    DetailIndex--;
                }
                else
                {
                    DetailIndex++;
                }
            }
            if (GetData(LogicData, DetailIndex, ref viewList))
            {
                if (isIndex)
                {
                    Index = DetailIndex;
                }
                ViewList = viewList;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Has the same effect as GetItemData: Index is set to index first and stays set if the
        /// load fails.
        /// </summary>
        public bool GetCurrentData(int index)
        {
            List<BaseViewObject> viewList = ViewList;
            Index = index;
            if (GetData(LogicData, index, ref viewList))
            {
                ViewList = viewList;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Loads through GetItemData, so Index becomes SelectedIndex.
        /// </summary>
        public override void OnInitialzeView()
        {
            if (SelectedIndex >= 0)
            {
                GetItemData(SelectedIndex);
            }
        }

        public override void OnGetViewData()
        {
        }

        public int SelectedIndex { get; set; }
    }
}
