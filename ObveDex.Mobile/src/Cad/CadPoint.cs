/*
 * Holds one touch pointer's position and ID from a MotionEvent, and measures the straight-line
 * distance between two such points.
 */
using Android.Views;

namespace ObveDex.Mobile.Cad
{
    class CadPoint
    {
        /// <summary>
        /// ID -1 marks that no pointer has been read yet.
        /// </summary>
        public CadPoint()
        {
            ID = -1;
            X = Y = 0;
        }

        public CadPoint( MotionEvent e, int index )
        {
            SetCoord( e, index );
        }

        public float X { get; private set; }
        public float Y { get; private set; }
        public int ID { get; set; }
        public Common.Coordinate Coordinate { get { return new Common.Coordinate( X, Y ); } }

        /// <summary>
        /// A negative index reads the first pointer's position and sets ID to -1.
        /// </summary>
        public void SetCoord( MotionEvent e, int index )
        {
            if( index >= 0 )
            {
                ID = e.GetPointerId( index );
                X = e.GetX( index );
                Y = e.GetY( index );
            }
            else
            {
                ID = -1;
                X = e.GetX();
                Y = e.GetY();
            }
        }

        /// <summary>
        /// Euclidean distance; for example, (0,0) to (3,4) gives 5. A null point gives 0.
        /// </summary>
        public float CalcDistance(CadPoint pt)
        {
            if( pt != null )
            {
                var dx = X - pt.X;
                var dy = Y - pt.Y;

                return (float)System.Math.Sqrt( dx * dx + dy * dy );
            }
            return 0.0f;
        }
    }
}
