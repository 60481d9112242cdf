/*
 * Integer rectangle; the constructor passes both corners by reference to CadControl.NormalizeRect,
 * which may rewrite them.
 */
namespace ObveDex.Mobile.Cad
{
	struct IntViewPort
	{
		public IntCoordinate Min;
		public IntCoordinate Max;

		public IntViewPort(IntCoordinate min, IntCoordinate max)
		{
			this.Min = min;
			this.Max = max;

			CadControl.NormalizeRect(ref Min, ref Max);
		}
	}
}
