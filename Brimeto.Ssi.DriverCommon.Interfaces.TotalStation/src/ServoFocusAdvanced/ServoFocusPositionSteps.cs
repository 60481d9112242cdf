/*
 * Holds a servo focus position in steps together with its minimum and maximum, and rejects any
 * position outside that inclusive range with ArgumentOutOfRangeException; Type always reports
 * ServoFocusParameterType.PositionSteps.
 */
using Brimeto.Ssi.Interfaces.TotalStation.ServoFocusAdvanced;
using System;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.ServoFocusAdvanced
{
	public class ServoFocusPositionSteps : IServoFocusAdvancedParameterPositionSteps, IServoFocusAdvancedParameter
	{
		private int positionSteps_;
		public ServoFocusPositionSteps(int positionSteps, int min, int max)
		{
			// The limits are assigned before the position so that the setter validates against
			// them; in the reverse order it would compare against bounds of zero. With min 0 and
			// max 1000, passing 1200 makes the constructor throw.
			this.MinimumPositionSteps = min;
			this.MaximumPositionSteps = max;
			this.PositionSteps = positionSteps;
		}
		public ServoFocusParameterType Type
		{
			get
			{
				return ServoFocusParameterType.PositionSteps;
			}
		}
		public int PositionSteps
		{
			get
			{
				return this.positionSteps_;
			}
			set
			{
				if (value > this.MaximumPositionSteps)
				{
					throw new ArgumentOutOfRangeException("value", string.Format("Value ({0}) must not be bigger than maximum ({1}).", value, this.MaximumPositionSteps));
				}
				if (value < this.MinimumPositionSteps)
				{
					throw new ArgumentOutOfRangeException("value", string.Format("Value ({0}) must not be smaller than minimum ({1}).", value, this.MinimumPositionSteps));
				}
				this.positionSteps_ = value;
			}
		}
		public int MinimumPositionSteps
		{
			get;
			private set;
		}
		public int MaximumPositionSteps
		{
			get;
			private set;
		}
	}
}
