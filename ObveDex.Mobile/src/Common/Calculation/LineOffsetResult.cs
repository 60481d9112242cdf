/*
 * Holds two coordinates and three offset distances as settable properties, each set to
 * Distance.DataEmpty when the object is constructed.
 */
namespace ObveDex.Mobile.Common.Calculation
{
    public class LineOffsetResult
    {
        public LineOffsetResult()
        {
            Clear();
        }

        /// <summary>
        /// Gives CoordCalc and CoordPt their own new Coordinate each, with all three components set
        /// to Distance.DataEmpty.
        /// </summary>
        private void Clear()
        {
            CoordCalc = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
            CoordPt = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);           
            OffsetLength = Distance.DataEmpty; 
            OffsetWidth = Distance.DataEmpty;
            OffsetHeight = Distance.DataEmpty;
        }
        
        public Coordinate CoordCalc { get; set; }
        public Coordinate CoordPt { get; set; }
        public Distance OffsetLength { get; set; }
        public Distance OffsetWidth { get; set; }
        public Distance OffsetHeight { get; set; }
    }
}
