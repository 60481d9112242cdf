/*
 * Checks that the cross-section data edit list built by XSecWidthEditParts.ReadAllData holds each
 * measured point and each tape offset exactly once when offsets are recorded for two points in
 * turn. The section and its two points are stored through XMeasureControl in a job that lives for
 * one test and is disposed after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Tests.Harness;
using Xunit;

namespace ObveDex.Tests.DataEdit
{
    public sealed class XSecWidthDataEditTests : IDisposable
    {
        private readonly AppJob job = AppJob.Create();

        public void Dispose()
        {
            job.Dispose();
        }

        [Fact]
        public void TapeOffsets_RecordedForTwoPointsInTurn_AreEachListedOnce()
        {
            DataCenter dc = job.DataCenter;
            var control = new XMeasureControl(dc);
            var section = new XMeasurePnts();
            section.Name = "No.1";
            section.CumulativeDist = (Distance)20.0;
            control.AddToDB(section);
            // The current station is stored before the points, which are added against it.
            StationControl.AddToDBLocalStation(dc, dc.CurrentStation);

            // Two measured points of the section, then tape offsets from one and the other in turn.
            var points = new List<XMeasurePnt>();
            foreach (double ha in new[] { 90.0, 270.0 })
            {
                var point = new XMeasurePnt();
                point.XMeasurePntsID = section.XMeasurePntsID;
                control.AddToDB(dc.CurrentStation, point, AppJob.Shot(ha, 5.0, -0.5, 1.5));
                points.Add(point);
            }
            var tapeIDs = new List<int>();
            // Offsets go to the first point, then the second, the first and the second again, so a
            // list gathered per point and then merged could repeat or drop one.
            foreach (XMeasurePnt point in new[] { points[0], points[1], points[0], points[1] })
            {
                var tape = new XMeasureTapeOffset();
                tape.XMeasurePntID = point.XMeasurePntID;
                tape.OffsetW = 1.0;
                tape.OffsetH = 0.0;
                control.AddToDB(tape);
                tapeIDs.Add(tape.XSTapeOffsetID);
            }

            // The data edit list holds each point and each offset once.
            List<XSecAllData> all = new XSecWidthEditParts(dc).ReadAllData(section);
            // Both sides are sorted ID lists, so a repeated or missing offset changes the sequence
            // and fails, whatever order the list itself keeps.
            Assert.Equal(tapeIDs.OrderBy(id => id), all.Where(d => d.XMeasureTapeOffset != null).Select(d => d.XMeasureTapeOffset.XSTapeOffsetID).OrderBy(id => id));
            Assert.Equal(2, all.Count(d => d.XMeasurePnt != null));
        }
    }
}
