/*
 * Base for map screens where tapping the CAD drawing picks a cross section. After base handling,
 * the selected entities and mouse arguments go to the view. The view's callback gets the chosen
 * section index as its sender, stores it in ParcelableData.Index and passes it to the subclass
 * through OnCadControl_SelectedXSection.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;

namespace MelteRex.Droid
{
    public abstract class BaseRoadCadControlSelectXSectionMapFragment : BaseCoordSelectMapFragment
    {
        #region Event Processing

        protected override void OnCadControlEntitySelected(List<CadEntity> entList, ObveDex.Mobile.Cad.MouseEventArgs me)
        {
            try
            {
                base.OnCadControlEntitySelected(entList, me);

                BaseRoadCadControlSelectXSectionMapView view = Instance as BaseRoadCadControlSelectXSectionMapView;
                if (view != null)
                {
                    view.OnCadControlEntitySelected(entList, me, (_sender, _e) =>
                    {
                        ParcelableData parcelableData = new ParcelableData();
                        // The callback's sender arrives as object and is unboxed to int to carry
                        // the section index.
                        parcelableData.Index = (int)_sender;
                        OnCadControl_SelectedXSection(parcelableData);
                    });
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Subclasses decide what follows a section choice; data.Index holds the selected index.
        /// </summary>
        protected abstract void OnCadControl_SelectedXSection(ParcelableData data);

        #endregion Event Processing
    }
}
