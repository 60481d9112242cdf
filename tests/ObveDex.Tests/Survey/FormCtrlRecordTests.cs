using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Survey
{
    /// <summary>
    /// TS Survey > Form control in a job made from a design XML (road H1 from N 0 to N 40 on a flat
    /// profile at 10, control sections at 10 and 30 m, C on the centre line at 20): each record
    /// screen with the screens before it, as the fragments hand them on, and a shot typed in as the
    /// measuring screen's manual entry takes it. The station S1 (N 10, E -20) is oriented on B1
    /// (N 10, E 20), so that the instrument reads bearings: 20 m at 90° hits C at 10 m; the user
    /// points are shot at N 20, E 0, between the sections.
    /// </summary>
    [Collection("RawData settings")]
    public class FormCtrlRecordTests : IDisposable
    {
        private const string Section =
            "<tsf:XSection cumulativeDist='{0}' controlSect='true'><tsf:BuildForm name='B1'><tsf:ComposedPnt code='C' location='Center'>0 10</tsf:ComposedPnt>" +
            "<tsf:ComposedPnt code='L' location='Left' dataType='WidthHeight'>3 0</tsf:ComposedPnt></tsf:BuildForm></tsf:XSection>" +
            "<tsf:FormCtrlTarget controlItem='Height' targetScope='' targetRegio='' targetPntType='Center'>" +
            "<tsf:FormCtrlTargetPnt cumulativeDist='{0}' buildFormName='B1' code='C'/></tsf:FormCtrlTarget>";
        private static readonly string Design =
            "<tsf:TSFormControlData xmlns:tsf='http://www.nilim.go.jp/ts/main/TSFormControl-4.1' xmlns:rgm='http://www.nilim.go.jp/ts/main/RoadGM-1.1'>" +
            "<rgm:CRSs><rgm:CRS CRSName='C1'><rgm:GeodeticDatum>JGD2011</rgm:GeodeticDatum></rgm:CRS></rgm:CRSs>" +
            "<rgm:RoadGm RouteName='R1'><rgm:Alignments><rgm:Alignment Name='A1' RefCRS='C1'>" +
            "<rgm:Horizontal Name='H1' CumulativeDist='0' Length='40' Method='要素法'><rgm:StationEquation><rgm:Interval Main='20'/></rgm:StationEquation>" +
            "<rgm:ElementPnts><rgm:ElementPnt Name='BP' x='0' y='0'/><rgm:ElementPnt Name='EP' x='40' y='0'/></rgm:ElementPnts>" +
            "<rgm:GmElement Name='G1' StartElementPnt='BP' EndElementPnt='EP'><rgm:Line/></rgm:GmElement></rgm:Horizontal>" +
            "<rgm:Vertical Name='V1' CumulativeDist='0'><rgm:PVI PVIType='始点'><rgm:PVIPnt CumulativeDist='0' E='10'/></rgm:PVI>" +
            "<rgm:PVI PVIType='終点'><rgm:PVIPnt CumulativeDist='40' E='10'/></rgm:PVI></rgm:Vertical></rgm:Alignment></rgm:Alignments></rgm:RoadGm>" +
            "<tsf:XSections refAlign='A1' refVertical='V1'>" + string.Format(Section, 10) + string.Format(Section, 30) + "</tsf:XSections></tsf:TSFormControlData>";

        private readonly AppJob job = AppJob.Create(Design);

        public FormCtrlRecordTests()
        {
            DataCenter dataCenter = job.DataCenter;
            // Station setup > Known point: S1 and B1 are no control points, which it asks about (OK)
            job.Save("S1", 10.0, -20.0, 18.5);
            job.Save("B1", 10.0, 20.0, 20.0);
            var data = new StationKnownPointLogicData(dataCenter, false);
            var point = new StationKnownPointView(data);
            point.OnInitialzeView();
            point.ViewCoordInst.Item = job.Load("S1");
            point.ViewHeightInst.Item = (Distance)1.5;
            point.ViewCoordBS.Item = job.Load("B1");
            Assert.True(Answered(point.DoWork()));
            var backsight = new StationKnownPointMeasureView(dataCenter, null, TargetSetReg.ReadCurrent(), data);
            backsight.OnManualMeasureCompleted(AppJob.Shot(0.0, 40.0, 0.0, 0.0));
            Assert.True(backsight.DoWork());
            var results = new StationKnownPointResultsView(data);
            results.OnInitialzeView();
            Assert.True(Answered(results.DoWork(null)));
            // Job > Road select, the one road picked
            var roads = new RoadSelectView(new JobLogic(), dataCenter);
            roads.OnInitialzeView();
            roads.ViewRoadSelect = roads.ViewRoadList.Single();
            roads.ViewXSectType.Item = roads.ViewRoadSelect.ListXSectType.Single();
            Assert.True(roads.DoWork());
        }

        public void Dispose()
        {
            job.Dispose();
        }

        /// <summary>Runs the UI thread until the screen's task ends, answering OK to what it asks on the way.</summary>
        private static T Answered<T>(Task<T> task)
        {
            Assert.True(Host.RunUntil(() =>
            {
                foreach (Dialog dialog in Host.Dialogs)
                {
                    Host.AnswerDialog(dialog, DialogButtonType.Positive);
                }
                return task.IsCompleted;
            }, 10000));
            return task.Result;
        }

        /// <summary>
        /// The sub-menu item's section type, the observer type, the 10 m section and its first
        /// control point (C), the measuring screen's shot, and 記録 on the record screen.
        /// </summary>
        private bool RecordC(FormCtrlSetup.FormCtrlXSectionType menuItem, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            DataCenter dataCenter = job.DataCenter;
            var logic = new SurveyFormCtrlLogic(dataCenter) { XSectionType = menuItem, WorkerType = workerType };
            logic.GetSurveyFormCtrlXSectionSelectListView().OnInitialzeView();
            SurveyFormCtrlInputView input = logic.GetSurveyFormCtrlInputView();
            Assert.True(input.GetItemData(0));
            input.OnInitialzeView();
            logic.FormCtrlData = input.SetupData(logic.FormCtrlData);
            Assert.True(Answered(input.CheckInputData(logic.FormCtrlData, input.ViewCtlItems.Item)).Result);
            logic.TargetDataList = input.ViewCtlItems.StackList.Select(item => item.Data).OfType<FormCtrlSetup.TargetData>().ToList();

            SurveyFormCtrlControlMeasureTSView measure = logic.GetSurveyFormCtrlControlMeasureTSView(dataCenter, null, TargetSetReg.ReadCurrent());
            measure.OnInitialzeView();
            measure.OnManualMeasureCompleted(AppJob.Shot(90.0, 20.0, 0.0, 0.0));
            logic.FormCtrlData.RawData = new TSRawData(measure.TSRawDataMeasured);

            SurveyFormCtrlRecordView record = logic.GetSurveyFormCtrlRecordView();
            record.OnInitialzeView();
            return Answered(record.DoWork(record.ViewPointName.Item, logic.TargetDataList)).Result;
        }

        [Fact]
        public void InspectorCheckAndUserPoints_AreRecorded()
        {
            Assert.True(RecordC(FormCtrlSetup.FormCtrlXSectionType.VariationCut, FormControlMeasurePoint.MeasureSectionType.Controled));
            Assert.True(RecordC(FormCtrlSetup.FormCtrlXSectionType.BuriePosition, FormControlMeasurePoint.MeasureSectionType.BySupervisor));

            // User: a free point's height with a typed code, then a composed point's height
            foreach (FormCtrlItemUserType type in new[] { FormCtrlItemUserType.Height, FormCtrlItemUserType.HeightComposedPnt })
            {
                DataCenter dataCenter = job.DataCenter;
                var logic = new SurveyFormCtrlLogic(dataCenter) { XSectionType = FormCtrlSetup.FormCtrlXSectionType.PoleBase, WorkerType = FormControlMeasurePoint.MeasureSectionType.ExtraFormControl };
                SurveyFormCtrlUserInputView input = logic.GetSurveyFormCtrlUserInputView();
                input.OnInitialzeView();
                input.ViewCtlTarget.Item = type;
                input.DoWork();
                SurveyFormCtrlUserMeasureTSView measure = logic.GetSurveyFormCtrlUserMeasureTSView(dataCenter, null, TargetSetReg.ReadCurrent());
                measure.OnInitialzeView();
                measure.OnManualMeasureCompleted(AppJob.Shot(Math.Atan2(20.0, 10.0) * 180.0 / Math.PI, Math.Sqrt(500.0), 0.0, 0.0));
                Assert.True(measure.DoWork());
                logic.FormCtrlData.RawData = RawDataTool.GetNewInstance(measure.TSRawDataMeasured);

                SurveyFormCtrlUserRecordView record = logic.GetSurveyFormCtrlUserRecordView();
                record.OnInitialzeView();
                record.ViewPointCode.Item = "U1";
                Assert.True(Answered(record.DoWork(record.ViewPointName.Item, logic.TargetDataList)).Result);
            }

            FormCtrlControl control = new FormCtrlControl(job.DataCenter);
            Assert.Equal(new[] { "C" }, control.GetRecordMeasurePointList(FormControlMeasurePoint.MeasureSectionType.BySupervisor).Select(p => p.TargetPointCode));
            Assert.Equal(new[] { "U1", "C" }, control.GetRecordMeasurePointList(FormControlMeasurePoint.MeasureSectionType.ExtraFormControl).Select(p => p.TargetPointCode));
        }

        [Fact]
        public void ControlMapPick_GivesTheRecordOfTheTappedPoint()
        {
            // User: a free point's height U1, recorded as an extra form control point
            DataCenter dataCenter = job.DataCenter;
            var logic = new SurveyFormCtrlLogic(dataCenter) { XSectionType = FormCtrlSetup.FormCtrlXSectionType.PoleBase, WorkerType = FormControlMeasurePoint.MeasureSectionType.ExtraFormControl };
            SurveyFormCtrlUserInputView input = logic.GetSurveyFormCtrlUserInputView();
            input.OnInitialzeView();
            input.ViewCtlTarget.Item = FormCtrlItemUserType.Height;
            input.DoWork();
            SurveyFormCtrlUserMeasureTSView measure = logic.GetSurveyFormCtrlUserMeasureTSView(dataCenter, null, TargetSetReg.ReadCurrent());
            measure.OnInitialzeView();
            measure.OnManualMeasureCompleted(AppJob.Shot(Math.Atan2(20.0, 10.0) * 180.0 / Math.PI, Math.Sqrt(500.0), 0.0, 0.0));
            Assert.True(measure.DoWork());
            logic.FormCtrlData.RawData = RawDataTool.GetNewInstance(measure.TSRawDataMeasured);
            SurveyFormCtrlUserRecordView record = logic.GetSurveyFormCtrlUserRecordView();
            record.OnInitialzeView();
            record.ViewPointCode.Item = "U1";
            Assert.True(Answered(record.DoWork(record.ViewPointName.Item, logic.TargetDataList)).Result);

            // the road map's control layer: its unnamed point with the first record's handle (-1)
            var map = new RoadCadControl();
            map.SetupRoadData(dataCenter);
            var point = new CadPointEntity(new Coordinate(20.0, 0.0, 10.0), string.Empty, string.Empty) { Layer = "ComposedPntsPointCtrl", DataHandle = -1 };
            var tap = new CadControl.SelectEntityEventArgs(new System.Collections.Generic.List<CadEntity> { point }, null);
            Assert.Equal("U1", map.SelectedFormControlData(tap, null)?.TargetPointCode);
        }

        [Fact]
        public void WidthDetail_HeadsTheCrossSectionLinesHeightAsAHeight()
        {
            // A width between C (centre line, height 10) and L (3 m left, height 10.5): the
            // detail list shows the line's length, then its height, each with plan and measured.
            var data = new FormCtrlData(job.DataCenter) { XSectionType = FormCtrlSetup.FormCtrlXSectionType.Control, WorkerType = FormControlMeasurePoint.MeasureSectionType.Controled, ItemType = FormCtrlItemType.Width };
            data.ComposedPoint.SetComposedPoint(new ComposedPoint((DbComposedPnt)null, new Coordinate(10.0, 0.0, 10.0)) { CLLength = (Distance)0.0, Height = (Distance)10.0 });
            data.ComposedPointRef.SetComposedPoint(new ComposedPoint((DbComposedPnt)null, new Coordinate(10.0, -3.0, 10.5)) { CLLength = (Distance)(-3.0), Height = (Distance)10.5 });
            var view = new FormCtrlView(data);
            view.CalcFormCtrl(data);
            var list = new System.Collections.Generic.List<BaseViewObject>();
            view.AddListForDataEdit(ref list);

            int length = list.FindIndex(row => row.TextMain == FormCtrlView.AddBrakets("Cross-section length"));
            Assert.Equal(FormCtrlView.AddBrakets("Height"), list[length + 4].TextMain);
        }
    }
}
