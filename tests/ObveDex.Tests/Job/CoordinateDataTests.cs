/*
 * Checks Job > Coordinate data without screens. Each fragment's view object is built on the job's
 * DataCenter, initialised, filled in as the user would fill it, then run with DoWork or
 * WriteParameter, and the job is read back. xUnit makes a new class instance for each test, so
 * every test gets a fresh job from the field initializer and Dispose closes and deletes it. The
 * sort, filter, label and package settings live in the shared registry, so tests that change them
 * put them back in Dispose or a finally. Listed reads the coordinate list's rows in display order,
 * and Typed fills in the manual input screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.Job
{
    /// <summary>
    /// Job > Coordinate data: the list with its sort and filter tabs, the new-coordinate screen,
    /// the edit screen, and single and bulk delete, each through the view its fragment makes,
    /// on a job made by the job-create screen.
    /// </summary>
    public class CoordinateDataTests : IDisposable
    {
        /// <summary>
        /// Runs once per test, because each test gets its own instance, so points saved in one test
        /// never appear in another.
        /// </summary>
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            // the sort and filter settings are the app's, kept in the registry: back to as shipped
            var sort = new SortItemData { SortType = Sort_Type.CoordID, SortOrder = Sort_Order.New };
            sort.WriteSortOrder();
            sort.PointName = string.Empty;
            sort.Code = string.Empty;
            sort.WriteSortType(null);
            job.Dispose();
        }

        private string[] Listed()
        {
            var list = new CoordEditListView(job.DataCenter);
            list.OnInitialzeView();
            // TextMain of each row is the point name, in the order the list screen shows it.
            return list.ViewList.Cast<BaseViewObject>().Select(v => v.TextMain).ToArray();
        }

        private CoordInputManualView Typed(string name, double? n, double? e, double? z, BaseCoordInputView.Class_Type type)
        {
            var view = new CoordInputManualView(job.DataCenter);
            view.OnInitialzeView();
            view.ViewPointName.Item = name;
            // An empty field is Distance.DataEmpty, which lets the benchmark cases below leave out
            // the height or the N and E.
            view.ViewCoordN.Item = n.HasValue ? (Distance)n.Value : Distance.DataEmpty;
            view.ViewCoordE.Item = e.HasValue ? (Distance)e.Value : Distance.DataEmpty;
            view.ViewCoordZ.Item = z.HasValue ? (Distance)z.Value : Distance.DataEmpty;
            view.ViewPointCode.Item = "KUI";
            view.ViewClass.Item = type;
            return view;
        }

        [Fact]
        public void CoordinateList_IsInRecordOrder_AndTheSortAndFilterTabsReorderAndNarrowIt()
        {
            job.Save("P10", 0, 0, 0);
            job.Save("A2", 30, 40, 0);
            job.Save("p3", 300, 400, 0);

            // as shipped, the first sort key: in the all-point list by cumulative distance, which
            // only road points carry, so typed points stay in the order they were recorded
            Assert.Equal(new[] { "P10", "A2", "p3" }, Listed());

            var order = new CoordSelectSortOrderView(job.DataCenter, false);
            order.OnInitialzeView();
            order.ViewSortType.Item = Sort_Type.PointName;
            order.ViewSortOrder.Item = Sort_Order.Old;
            Assert.True(order.WriteParameter());
            Assert.True(order.DoWork());
            // With names in Old order, the list runs from the highest name to the lowest
            // regardless of case: p3 comes before P10 because '3' follows '1' after the shared
            // first letter, and both come before A2.
            Assert.Equal(new[] { "p3", "P10", "A2" }, Listed());

            // names that begin with "P", in either case, within 60 m of A2 (P10 is 50 m away, p3 450 m)
            var filter = new CoordSelectSortTypeView(job.DataCenter);
            filter.OnInitialzeView();
            filter.ViewPointName.Item = "P";
            filter.ViewUseSeachRange.Item = true;
            filter.ViewRefPoint.Item = job.Load("A2");
            filter.ViewSearchRange.Item = (Distance)60.0;
            Assert.True(filter.WriteParameter(true));
            Assert.True(filter.DoWork());
            // A2 drops out because its name does not begin with P, and p3 drops out because it
            // lies outside the 60 m range, leaving P10.
            Assert.Equal(new[] { "P10" }, Listed());
        }

        [Fact]
        public void ManualInput_StoresThePointAndStepsTheName_AndRefusesADuplicateOrABenchmarkWithoutHeight()
        {
            CoordInputManualView view = Typed("7", 100.5, -20.25, 3.5, BaseCoordInputView.Class_Type.None);
            Assert.True(view.DoWork());
            SurveyCoordinate stored = job.Load("7");
            Assert.Equal(new[] { 100.5, -20.25, 3.5 }, new[] { (double)stored.Coordinate.N, (double)stored.Coordinate.E, (double)stored.Coordinate.Z });
            Assert.Equal("KUI", stored.PointCode);
            // After a store, the same view steps the name from 7 to 8, ready for the next point.
            Assert.Equal("8", view.ViewPointName.Item);
            // the next screen offers the name after the last typed one
            Assert.Equal("8", new CoordInputManualView(job.DataCenter).ViewPointName.Item);

            // The name 7 is already stored, so the same name is refused.
            Assert.False(Typed("7", 1, 2, 3, BaseCoordInputView.Class_Type.None).DoWork());
            Assert.False(Typed("BM1", 1, 2, null, BaseCoordInputView.Class_Type.Class3BenchMark).DoWork());
            // A refused benchmark without height hands back no coordinate.
            Assert.Null(Typed("BM1", 1, 2, null, BaseCoordInputView.Class_Type.Class3BenchMark).InputCoord);

            // a benchmark may be a height alone
            Assert.True(Typed("BM1", null, null, 12.0, BaseCoordInputView.Class_Type.Class3BenchMark).DoWork());
            // Only BM1 is listed as a benchmark, which shows that the class sets the stored point
            // type and that the refused attempts stored nothing.
            Assert.Equal(new[] { "BM1" }, CoordinateControl.SearchCoordinateByType(job.DataCenter, SurveyCoordinate.PointType.BenchMarkPoint).Select(c => c.PointName));
        }

        [Fact]
        public void EditScreen_WithNEHLabelsAndEastFirst_LabelsTheFieldsByTheAxisTheyShow()
        {
            job.Save("P1", 10, 20, 30);
            // With NEH labels and Descending order, E is shown first, so the field named
            // ViewCoordN holds E (20) and is labelled "E".
            var prm = new CoordinatePrmIO { DspLabel = CoordinatePrmIO.TypeLabel.NEH, Order = CoordinatePrmIO.TypeCoordNEOrder.Descending };
            prm.Write();
            try
            {
                var edit = new CoordInputEditView(job.DataCenter, job.Load("P1"));
                edit.OnInitialzeView();
                Assert.Equal(20.0, (double)edit.ViewCoordN.Item);
                Assert.Equal(new[] { "E", "N" }, new[] { edit.ViewCoordN.TextMain, edit.ViewCoordE.TextMain });
            }
            finally
            {
                // A fresh CoordinatePrmIO is written back so that later tests see the labels and
                // order it starts with.
                new CoordinatePrmIO().Write();
            }
        }

        [Fact]
        public void BulkDelete_WithAPointNameFilter_OffersThePointsWhoseNameBeginsWithIt()
        {
            job.Save("P10", 0, 0, 0);
            job.Save("AP1", 30, 40, 0);

            var filter = new CoordSelectSortTypeView(job.DataCenter);
            filter.OnInitialzeView();
            // Filtered on the first letters only: P10 begins with P1, but AP1 only contains P1, so
            // the bulk list offers P10 alone.
            filter.ViewPointName.Item = "P1";
            Assert.True(filter.WriteParameter(true));
            Assert.True(filter.DoWork());

            var list = new CoordEditListView(job.DataCenter);
            list.OnInitialzeView();
            // The list screen checks that there is something to delete before the bulk delete is
            // built, as the app does before opening it.
            Assert.True(list.CheckDeletableCoordinate());
            var bulk = new CoordDeleteListView(job.DataCenter);
            bulk.OnInitialzeView();
            Assert.Equal(new[] { "P10" }, bulk.ViewList.Cast<ViewObject>().Select(r => r.TextMain));
        }

        [Fact]
        public void AttributeTab_WithOnlyTheGnssKnownPointsOfTheKnownPoints_KeepsTheOtherTickedKinds()
        {
            uint package = AppPackageTool.Package;
            // The GNSS_Ledger bit is added to the current packages, and the finally writes the
            // saved value back.
            AuthCheck.UpdateRegistry((int)(package | (uint)AppPackage.GNSS_Ledger));
            job.Save("P10", 0, 0, 0);
            var attribute = new CoordSelectSortAttributeView(job.DataCenter) { SearchPointType = CoordSelectModule.Type.AllPoint };
            try
            {
                attribute.OnInitialzeView();
                attribute.ViewUseCP.Item = false;
                Assert.True(attribute.WriteParameter());
                // With that kind unticked, a typed point is still listed.
                Assert.Equal(new[] { "P10" }, Listed());
            }
            finally
            {
                attribute.ViewUseCP.Item = true;
                attribute.WriteParameter();
                AuthCheck.UpdateRegistry((int)package);
            }
        }

        [Fact]
        public void RoadInput_HandsBackThePointToInsert()
        {
            var view = new CoordInputRoadView(job.DataCenter);
            view.OnInitialzeView();
            view.ViewPointName.Item = "BM1";
            view.ViewCoordN.Item = (Distance)100.5;
            view.ViewCoordE.Item = (Distance)(-20.25);
            // The road input stores nothing; DoWork only fills InputCoord with the typed point for
            // the caller to insert.
            Assert.True(view.DoWork());
            Assert.Equal("BM1", view.InputCoord.PointName);
            Assert.Equal(new[] { 100.5, -20.25 }, new[] { (double)view.InputCoord.Coordinate.N, (double)view.InputCoord.Coordinate.E });
        }

        [Fact]
        public void EditAndDelete_RenameAndReclassAPoint_ThenDeleteOneAndATickedPair()
        {
            job.Save("P1", 10, 20, 30);
            job.Save("P2", 11, 21, 31);
            job.Save("P3", 12, 22, 32);
            job.Save("P4", 13, 23, 33);

            var edit = new CoordInputEditView(job.DataCenter, job.Load("P1"));
            edit.OnInitialzeView();
            Assert.Equal(10.0, (double)edit.ViewCoordN.Item);
            edit.ViewPointName.Item = "BM9";
            edit.ViewCoordZ.Item = (Distance)35.0;
            edit.ViewClass.Item = BaseCoordInputView.Class_Type.Class2BenchMark;
            Assert.True(edit.DoWork());
            SurveyCoordinate benchmark = job.Load("BM9");
            Assert.Equal(35.0, (double)benchmark.Coordinate.Z);
            Assert.True(CoordinateControl.CheckPointTypeT(benchmark.Type, SurveyCoordinate.PointType.BenchMarkPoint));
            // Editing the name replaces the stored point, so after the rename only BM9 is found,
            // not P1.
            Assert.Empty(new CoordinateControl(job.DataCenter).SearchCoordinateByName("P1"));

            // one from the list's item menu, answered OK
            var list = new CoordEditListView(job.DataCenter);
            list.OnInitialzeView();
            // DeleteData asks a question before deleting; Screens.Answer pumps the UI thread and
            // answers it with OK.
            Assert.True(Screens.Answer(list.DeleteData(job.Load("P2")), true));
            Assert.Empty(new CoordinateControl(job.DataCenter).SearchCoordinateByName("P2"));

            // then P3 and P4 ticked on the bulk-delete screen; the cancelled question keeps them
            Assert.True(list.CheckDeletableCoordinate());
            var bulk = new CoordDeleteListView(job.DataCenter);
            bulk.OnInitialzeView();
            foreach (ViewObject row in bulk.ViewList.Cast<ViewObject>().Where(r => r.TextMain == "P3" || r.TextMain == "P4"))
            {
                Assert.True(bulk.ChangeCheckedState(row));
            }
            // Cancel makes Delete return false and leaves both ticked points stored; the ticks
            // stay, so the second Delete removes them.
            Assert.False(Screens.Answer(bulk.Delete(), false));
            Assert.Single(new CoordinateControl(job.DataCenter).SearchCoordinateByName("P3"));
            Assert.True(Screens.Answer(bulk.Delete(), true));
            // Of the four points, P1 was renamed, P2 deleted alone, and P3 and P4 deleted
            // together, leaving BM9.
            Assert.Equal(new[] { "BM9" }, Listed());
        }
    }
}
