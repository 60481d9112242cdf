using System;

namespace Brimeto.Ssi.Interfaces.Vision.Focus
{
	/// <summary>
	/// EventArgs for Focus State Changed event
	/// </summary>
	public class FocusStateChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor that initializes the class with the provided parameter.
		/// </summary>
		public FocusStateChangedEventArgs(FocusState state)
		{
			// Holds the focus state reached when the event was raised.
			State = state;
		}

		public FocusState State { get; private set; }
	}

}
