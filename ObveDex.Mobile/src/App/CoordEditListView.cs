/*
 * Lists all survey coordinates of the job for editing, with row menus for detail, edit and delete,
 * and an option menu for new entries, sorting, the reference job and multi-delete. IsEditData and
 * the delete path guard against changing protected points and warn the user when they refuse.
 * Deletion runs checks, then a confirmation, then removal; afterwards it refreshes transform data
 * when needed and rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

using CoordinateControl = ObveDex.Mobile.App.CoordinateControl;

namespace ObveDex.Mobile.App
{
    public class CoordEditListView : BaseCoordSelectListView
    {
        /// <summary>
        /// Setting UseSelectDelete here makes OptionMenuDatas include the multi-delete entry.
        /// </summary>
        public CoordEditListView(DataCenter dataCenter) : base(dataCenter)
        {
            SearchPointType = CoordSelectModule.Type.AllPoint;

            ViewTitle = Properties.Resources.MainMenu_Job_Coordinate;
            UseSelectDelete
                = true;
        }

        protected override string ToStringCoordinate(CoordinateAllList item, CoordinateResources prm)
        {
            return GetStringCoordinate(item, prm);
        }

        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> list = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref list);
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Edit, PopupMenuItem.Edit, ref list);
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref list);
                return list;
            }
        }

        /// <summary>
        /// The sort entry carries OptionMenuItem.Settings as its data. The reference-job entry
        /// appears only when all points are listed and DataCenter reports that a control job is
        /// set.
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> list = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.CommonCaption_New, OptionMenuItem.New, ref list);
                SelectItemData.AddMenuItem(Properties.Resources.CommonCaption_Sort, OptionMenuItem.Settings, ref list);
                if (SearchPointType == CoordSelectModule.Type.AllPoint && DataCenter.IsSettedControlJob)
                {
                    SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_ReferenceJob, OptionMenuItem.ControlJob, ref list);
                }
                if (UseSelectDelete)
                {
                    SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Deletes, OptionMenuItem.Delete, ref list);
                }
                return list;
            }
        }
        public bool IsEditData(SurveyCoordinate coord)
        {
            return IsEditDataMain(coord);
        }

        /// <summary>
        /// Null returns false without a message. The checks run in order (design data, the
        /// point-type test, GNSS-transformed data), and the first one that matches shows its
        /// warning and refuses, so at most one warning is shown.
        /// </summary>
        private static bool IsEditDataMain(SurveyCoordinate coord)
        {
            if (coord != null)
            {
                if (coord.DataSource == SurveyCoordinate.DataSourceT.Design)
                {
                    MesBox.ShowWarning(Properties.Resources.DataOperationMessage_NotPermitEditDesignData);

                    return false;
                }
                if (CoordinateControl.CheckPointTypeT(coord.Type, 28))
                {
                    MesBox.ShowWarning(Properties.Resources.DataOperationMessage_NotPermitEditRoadData);

                    return false;
                }
                if (coord.DataSource == SurveyCoordinate.DataSourceT.GnssTransCoord)
                {
                    MesBox.ShowWarning(Properties.Resources.DataOperationMessage_NotPermitTransData);

                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The condition using &amp; is true only when flag holds true. After a GNSS-transformed
        /// coordinate is removed, the transform data is reloaded from the database and its
        /// calculation parameters are recomputed before the list is rebuilt.
        /// </summary>
        public async Task<bool?> DeleteData(SurveyCoordinate coordInput)
        {
            bool? flag = await DeleteDataModule(DataCenter, coordInput);
            if (flag.GetValueOrDefault() == true & flag.HasValue)
            {
                if (coordInput.DataSource == SurveyCoordinate.DataSourceT.GnssTransCoord)
                {
                    TransCoordData transCoordData = DataCenter.TransCoordData;
                    transCoordData.GetDataFromDB(DataCenter, false, false);
                    transCoordData.SetCalcParameter();
                }

                ReinitializeListView();
                return true;
            }
            return flag;
        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first failing step: null arguments, then removability
        /// (which may warn), then the user's confirmation naming the point. The coordinate is
        /// deleted only when all steps pass; a refusal or a no answer yields false.
        /// </summary>
        private static async Task<bool?> DeleteDataModule(DataCenter dataCenter, SurveyCoordinate coordInput)
        {
            if (dataCenter != null && coordInput != null && IsDeleteData(dataCenter, coordInput) && await MesBox.ShowQuestionAsync(string.Format(Properties.Resources.CommonMessage_DeleteData, coordInput.PointName)))
            {
                return DeleteDataMain(dataCenter, coordInput);
            }
            return false;
        }

        /// <summary>
        /// CheckRemovableSelectedData reports the reason through notRemovableType. Only the Design
        /// and Road reasons produce a warning; any other reason refuses silently.
        /// </summary>
        private static bool IsDeleteData(DataCenter dataCenter, SurveyCoordinate coordInput)
        {
            if (dataCenter != null && coordInput != null)
            {
                CoordinateControl.NotRemovableType notRemovableType = CoordinateControl.NotRemovableType.Enabled;
                if (CoordinateControl.CheckRemovableSelectedData(dataCenter, coordInput.CoordID, out notRemovableType))
                {
                    return true;
                }
                WarningMessage(notRemovableType);
            }
            return false;
        }

        private static void WarningMessage(CoordinateControl.NotRemovableType type)
        {
            switch (type)
            {
                case CoordinateControl.NotRemovableType.Design:
                    MesBox.ShowWarning(Properties.Resources.DataOperationMessage_NotPermitDesignData);
                    break;
                case CoordinateControl.NotRemovableType.Road:
                    MesBox.ShowWarning(Properties.Resources.DataOperationMessage_NotPermitRoadData);
                    break;
            }
        }

        /// <summary>
        /// Returns true whenever both arguments are non-null, after DeleteCoordinate has been
        /// called.
        /// </summary>
        private static bool DeleteDataMain(DataCenter dataCenter, SurveyCoordinate coordInput)
        {
            if (dataCenter != null && coordInput != null)
            {
                CoordinateControl.DeleteCoordinate(dataCenter, coordInput.CoordID);

                return true;
            }
            return false;
        }
    }
}
