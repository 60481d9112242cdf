/*
 * Holds one measured point's result: its name, lengths, heights, type and identifiers. Initialize
 * sets the defaults, and a copy constructor duplicates another result.
 */
namespace ObveDex.Mobile.Common
{
    public class XMsrResult
    {
        public XMsrResult()
        {
            Initialize();
        }

        /// <summary>
        /// Length and Height start at zero while HeightStake starts as Distance.DataEmpty, and
        /// TPNumber starts at -1 rather than 0.
        /// </summary>
        private void Initialize()
        {
            PointName = string.Empty;
            Length = (Distance)0.0;
            Height = (Distance)0.0;
            HeightStake = Distance.DataEmpty;
            PointType = 0;
            TPNumber = -1;
            XMeasurePntID = 0;
            Vector = true;
        }

        /// <summary>
        /// Initialize runs first and Copy then overwrites all eight properties; a null input throws
        /// NullReferenceException inside Copy.
        /// </summary>
        public XMsrResult(XMsrResult input)
        {
            Initialize();
            Copy(input);
        }
        
        public string PointName
        {
            get;
            set;
        }

        public Distance Length
        {
            get;
            set;
        }

        public Distance Height
        {
            get;
            set;
        }

        public Distance HeightStake
        {
            get;
            set;
        }

        public int PointType
        {
            get;
            set;
        }

        public int TPNumber
        {
            get;
            set;
        }

        public int XMeasurePntID
        {
            get;
            set;
        }

        public bool Vector
        {
            get;
            set;
        }

        /// <summary>
        /// Copies all eight properties; being protected, it is reachable from derived types but not
        /// from outside callers.
        /// </summary>
        protected void Copy(XMsrResult input)
        {
            PointName = input.PointName;
            Length = input.Length;
            Height = input.Height;
            HeightStake = input.HeightStake;
            PointType = input.PointType;
            TPNumber = input.TPNumber;
            XMeasurePntID = input.XMeasurePntID;
            Vector = input.Vector;
        }
    }
}
