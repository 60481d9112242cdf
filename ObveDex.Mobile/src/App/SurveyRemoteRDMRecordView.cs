/*
 * Records the most recently measured RDM point as a coordinate in the database. Initialize fills
 * the coordinate controls from the last ListPoint entry and proposes a default name. DoWork builds
 * a coordinate from the edited name, code and note, validates it and checks for a name clash. It
 * then stores the coordinate with the point's raw data, writes the RDM log entry and shows the
 * outcome.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class SurveyRemoteRDMRecordView : BaseCoordInputView
    {
        private RemoteData Data
        { get; set; }

        public SurveyRemoteRDMRecordView(DataCenter dataCenter, RemoteData data)
            : base(dataCenter)
        {
            Data = data;
            ViewTitle = (data.RemoteWay == RemoteWay.Radiation)
                ? global::ObveDex.Mobile.App.Properties.Resources.Menu_Survey_RemoteRDM
                : global::ObveDex.Mobile.App.Properties.Resources.Menu_Survey_RemoteRDM_Continu;
            LayoutType = LayoutType.Normal;

            Initialize();
        }

        private void Initialize()
        {
            PointData data = Util.Find<PointData>(Data.ListPoint, Data.ListPoint.Count - 1);
            if (data != null)
            {
                CoordInput = data.SurveyCoordinate;
                SetCoordinateControls(CoordInput, true);
                
                ViewPointName.Item = GetDefualtMeasurePointName(RecordedFunction.RemoteRDM);
            }
        }

        public new async System.Threading.Tasks.Task<bool> DoWork()
        {
            SurveyCoordinate coord = ReferencePotionRecordTool.GetCoordinate(CoordInput.Coordinate,ViewPointName.Item, ViewPointCode.Item, ViewNote.Item, SurveyCoordinate.RecordedFunctionT.RemoteRDM);

            // The point is looked up again so its raw data is stored with the record.
            PointData data = Util.Find<PointData>(Data.ListPoint, Data.ListPoint.Count - 1);
            if (data != null && CheckInputCoordData(coord.Coordinate))
            {
                if (await ReferencePotionRecordTool.CheckSameName(Data.DataCenter,coord))
                {
                    bool ret = await ReferencePotionRecordTool.RecordToDB_Coordinate(this.DataCenter, coord, data.RawData);

                    Data.LogTool.RemoteObserveLog(Data, string.Empty);
                    ReferencePotionRecordTool.ShowMessage(ret);
                    // Returns true once recording was attempted, whether or not it succeeded, and
                    // the log entry is written in both cases.
                    return true;
                }
            }

            return false;
        }
    }
}
