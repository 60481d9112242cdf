using System;
using Brimeto.Ssi.Interfaces.Scanner;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Scanner
{
    /// <summary>
    /// Frequency is scanned points per second.
    /// VerticalSpeed is the change of the vertical angle per second.
    /// </summary>
    public class ResolutionSpeed : IResolutionSpeed
    {
        #region Variables
        /// <summary>
        /// These starting values apply when no range is given: frequency 1 in 0..100 and vertical
        /// speed 0.1 in 0..100. The minimum frequency relies on the default of 0.
        /// </summary>
        private double _frequency = 1;
        private readonly double _frequencyMin;
        private readonly double _frequencyMax = 100;

        private double _verticalSpeed = 0.1;
        private readonly double _verticalSpeedMin =  0;
        private readonly double _verticalSpeedMax = 100;
        #endregion

        #region Constructor
        /// <summary>
        /// Monodisome constructor needed for initialization.
        /// </summary>
        /// <param name="frequencyMin">Defines the minimal value for the frequency.</param>
        /// <param name="frequencyMax">Defines the maximal value for the frequency.</param>
        /// <param name="vspeedMin">Defines the minimal value for the vertical speed.</param>
        /// <param name="vspeedMax">Defines the maximal value for the vertical speed.</param>
        protected ResolutionSpeed(double frequencyMin, double frequencyMax, double vspeedMin, double vspeedMax)
        {
            // The starting frequency 1 and vertical speed 0.1 are not checked against the new
            // ranges. With frequencyMin 5, for example, Frequency still reads 1 until it is
            // assigned.
            _frequencyMin = frequencyMin;
            _frequencyMax = frequencyMax;
            _verticalSpeedMax = vspeedMax;
            _verticalSpeedMin = vspeedMin;
        }

        /// <summary>
        /// Default constructor required for reflection.
        /// </summary>
        protected ResolutionSpeed()
        {
        }
        #endregion

        public virtual ResolutionType ResolutionType
        {
            get { return ResolutionType.Speed; }
        }

        public virtual double Frequency
        {
            get { return _frequency; }
            set
            {
                // The bounds are inclusive. A rejected value keeps the old frequency.
                if (value < FrequencyMin)
                    throw new ArgumentOutOfRangeException("value", "Lower than minimal value.");

                if (value > FrequencyMax)
                    throw new ArgumentOutOfRangeException("value", "Greater than maximal value.");

                _frequency = value;
            }
        }

        public virtual double FrequencyMin
        {
            get { return _frequencyMin; }
        }

        public virtual double FrequencyMax
        {
            get { return _frequencyMax; }
        }

        public virtual double VerticalSpeed
        {
            get { return _verticalSpeed; }
            set
            {
                // The bounds are inclusive. A rejected value keeps the old vertical speed.
                if (value < VerticalSpeedMin)
                    throw new ArgumentOutOfRangeException("value", "Lower than minimal value.");

                if (value > VerticalSpeedMax)
                    throw new ArgumentOutOfRangeException("value", "Greater than maximal value.");

                _verticalSpeed = value;
            }
        }

        public virtual double VerticalSpeedMin
        {
            get { return _verticalSpeedMin; }
        }

        public virtual double VerticalSpeedMax
        {
            get { return _verticalSpeedMax; }
        }

        /// <summary>
        /// Frequency and vertical speed must both match exactly, since the Double.Epsilon tolerance
        /// only passes a difference of zero.
        /// </summary>
        public bool Equals(IScanResolution other)
        {
            if (other != null)
                if (other is IResolutionSpeed &&
                    Math.Abs(Frequency - ((IResolutionSpeed)other).Frequency) < Double.Epsilon &&
                    Math.Abs(VerticalSpeed - ((IResolutionSpeed)other).VerticalSpeed) < Double.Epsilon)
                {
                    return true;
                }
            return false;
        }
    }
}
