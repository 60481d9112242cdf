using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Brimeto.Ssi.Interfaces.Scanner.Points;
using Brimeto.Ssi.Interfaces.Utilities.Point;

namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Contains the event data for scan data.
    /// </summary>
    public class ScanDataEventArgs : System.EventArgs
    {
        /// <summary>
        /// Construct an event argument for scanned point data event.
        /// </summary>
        /// <param name="points">Point set collected from the scanner.</param>
        /// <param name="format">Data format type in <see cref="PointFormatType"/> that defines the type of points.</param>
        public ScanDataEventArgs(IEnumerable<I3DPoint> points, PointFormatType format)
        {
            if (points == null)
            {
                // Only a null sequence is rejected. An empty one gives an empty PointSet.
                throw new ArgumentNullException("Points");
            }            

            // ToArray walks the sequence exactly once, so a lazy source is evaluated here and
            // later changes to it are not seen. Null elements are copied as they are.
            PointSet = new Collection<I3DPoint>(points.ToArray());
            PointFormatType = format;
        }

        /// <summary>
        /// Gets the point set.
        /// </summary>
        /// <value>Points collected from the scanner.</value>
        public IEnumerable<I3DPoint> PointSet { get; private set; }

        /// <summary>
        /// Gets the point set's data format in <see cref="PointFormatType"/> that defines the type of points.
        /// </summary>
        /// <value>Format of point data.</value>
        public PointFormatType PointFormatType { get; private set; }
    }
}
