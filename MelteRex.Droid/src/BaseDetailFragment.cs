/*
 * Steps through records in a detail view, with OK acting as Next and the left button as Prev. Both
 * handlers ask the BaseDetailView to move. Only when it reports a move do they reset button state
 * through OnVisibleButton and rebuild controls through ReinitializeControls. OnGetParcelableData
 * picks the starting record from the incoming data, and GetSearchPointType reads a point-type
 * value from it.
 */
namespace MelteRex.Droid
{
    using ObveDex.Mobile.App;
    using ObveDex.Mobile.Common;
    using System;

    public abstract class BaseDetailFragment : BaseReferencePositionFragment
    {
        #region Event Processing

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                BaseDetailView view = Instance as BaseDetailView;
                if (view != null)
                {
                    // When GetNextData returns false no move took place, so the buttons and
                    // controls are left as they are.
                    if (view.GetNextData())
                    {
                        OnVisibleButton();
                        ReinitializeControls(Instance);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonLeftClick(object sender, EventArgs e)
        {
            try
            {
                BaseDetailView view = Instance as BaseDetailView;
                if (view != null && view.GetPrevData())
                {
                    OnVisibleButton();
                    ReinitializeControls(Instance);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Shows both buttons with Next/Prev captions, then enables each one only while the view's
        /// IsNext or IsPrev flag is true. This is rerun after every move so the enabled state
        /// follows the current position.
        /// </summary>
        protected virtual void OnVisibleButton()
        {
            try
            {
                BaseDetailView view = Instance as BaseDetailView;
                if (view != null)
                {
                    VisibleButtonOK = true;
                    ButtonOKCaption = AppResources.CommonCaption_ButtonNext;
                    VisibleButtonLeft = true;
                    ButtonLeftCaption = AppResources.CommonCaption_ButtonPrev;
                    EnabledButtonOK = view.IsNext;
                    EnabledButtonLeft = view.IsPrev;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnGetParcelableData()
        {
            try
            {
                ParcelableData = GetParcelableExtraEx();
                // With no extra the starting index is 0; otherwise the Index carried in the data
                // is used.
                int select = ParcelableData == null ? 0 : ParcelableData.Index;
                BaseDetailView view = Instance as BaseDetailView;
                if (view != null)
                {
                    view.SelectedIndex = select;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Uses GetParcelableExtra rather than the Ex variant and overwrites the ParcelableData
        /// property as a side effect. It has no try/catch, so exceptions reach the caller.
        /// </summary>
        protected CoordSelectModule.Type GetSearchPointType()
        {
            ParcelableData = GetParcelableExtra();
            if (ParcelableData != null)
            {
                return (CoordSelectModule.Type)ParcelableData.Int;
            }

            // Survey is the fallback when no extra was passed.
            return CoordSelectModule.Type.Survey;
        }

        #endregion Event Processing
    }
}
