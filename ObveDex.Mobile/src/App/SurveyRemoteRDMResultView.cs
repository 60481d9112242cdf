/*
 * Lists the latest RDM result held in RemoteData, with the names of its start and end points, and
 * writes it to the observation log in DoWork.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class SurveyRemoteRDMResultView : BaseView
    {
        private RemoteData Data
        { get; set; }

        public SurveyRemoteRDMResultView(RemoteData data)
        {
            Data = data;
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Setting;
            ViewTitle = (data.RemoteWay == RemoteWay.Radiation)
                ? global::ObveDex.Mobile.App.Properties.Resources.Menu_Survey_RemoteRDM
                : global::ObveDex.Mobile.App.Properties.Resources.Menu_Survey_RemoteRDM_Continu;
        }

        public override void OnInitialzeView()
        {
            RemoteData tmpData = Data;
            List<BaseViewObject> tmpViewList = ViewList;

            if (tmpData != null && tmpViewList != null)
            {
                // All six values appear when the instrument Z is known. Station replaces an empty
                // Z with 0 once setup is done and uses a zero-Z dummy for a purely unset station.
                // So the short list of slope distance, horizontal distance and angle appears only
                // for a station that is not set up and has an empty Z of its own.
                if (tmpData.Station.InstrumentCoordinate.Z != Distance.DataEmpty)
                {
                    ListTool.AddList(global::ObveDex.Mobile.App.Properties.Resources.Items_rSD, tmpData.RdmResult.rSd, ref tmpViewList);
                    ListTool.AddList(global::ObveDex.Mobile.App.Properties.Resources.Items_rVD, tmpData.RdmResult.rVd, ref tmpViewList);
                    ListTool.AddList(global::ObveDex.Mobile.App.Properties.Resources.Items_rHD, tmpData.RdmResult.rHd, ref tmpViewList);
                    ListTool.AddList(global::ObveDex.Mobile.App.Properties.Resources.Items_rHA, tmpData.RdmResult.rHa, ref tmpViewList);
                    ListTool.AddList(global::ObveDex.Mobile.App.Properties.Resources.Items_rVP, AppResources.ToString_rVp(tmpData.RdmResult.rVp), ref tmpViewList);
                    ListTool.AddList(global::ObveDex.Mobile.App.Properties.Resources.Items_rGD, AppResources.ToString_rGd(tmpData.RdmResult.rGd), ref tmpViewList);
                }
                else
                {
                    ListTool.AddList(global::ObveDex.Mobile.App.Properties.Resources.Items_rSD, tmpData.RdmResult.rSd, ref tmpViewList);
                    ListTool.AddList(global::ObveDex.Mobile.App.Properties.Resources.Items_rHD, tmpData.RdmResult.rHd, ref tmpViewList);
                    ListTool.AddList(global::ObveDex.Mobile.App.Properties.Resources.Items_rHA, tmpData.RdmResult.rHa, ref tmpViewList);
                }

                // The start and end names come from the result, which CalcRdm fills.
                ListTool.AddList(global::ObveDex.Mobile.App.Properties.Resources.CommonCoordType_CP, tmpData.RdmResult.StartPointName, ref tmpViewList);
                ListTool.AddList(global::ObveDex.Mobile.App.Properties.Resources.CommonCoordType_SS, tmpData.RdmResult.EndPointName, ref tmpViewList);
            }
        }

        /// <summary>
        /// Writes the log entry for the current result, shows the record message and returns true;
        /// it returns false only when Data is null.
        /// </summary>
        public bool DoWork()
        {
            if (Data != null)
            {
                Data.LogTool.RemoteObserveLog(Data, string.Empty);

                MesBox.ShowRecordLogMessage();
                return true;
            }

            return false;
        }
    }
}
