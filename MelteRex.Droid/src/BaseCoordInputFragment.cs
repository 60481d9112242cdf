/*
 * Base fragment for coordinate-input screens that renames the OK button to the Record caption on
 * start and offers a point-code lookup. The list item menu opens UtilityRegCodeFragment, and
 * OnActivityResult copies the string it returns into the view's point-code field. Each handler
 * shows unexpected exceptions through MesBox instead of letting them escape.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public abstract class BaseCoordInputFragment : BaseFragment
    {
        #region Event Processing

        protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
            try
            {
                base.OnListView_ItemMenuClick(sender, e);

                StartFragmentEx(typeof(UtilityRegCodeFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                ButtonOKCaption = AppResources.CommonCaption_Record;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnActivityResult(ResultData data)
        {
            try
            {
                ParcelableData resultData = GetResultExtraEx(data);

                BaseCoordInputView view = Instance as BaseCoordInputView;
                // The result is ignored when the view is not a BaseCoordInputView, when no result
                // came back, or when the string is null or empty, so a cancelled lookup keeps the
                // current code.
                if (view != null && resultData != null && !string.IsNullOrEmpty(resultData.String))
                {
                    view.ViewPointCode.Item = resultData.String;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion Event Processing
    }
}
