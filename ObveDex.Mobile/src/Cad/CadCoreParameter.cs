/*
 * Holds the shared drawing state of a CAD view: entity and view extents, their center, a point
 * size and ToIntRate. A new instance starts with fresh extents, point size 1, rate 0 and
 * SetExtents false.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Cad
{
	class CadCoreParameter
	{
		public CadCoreParameter()
		{
			this.EntitiesExtents = new Extents();
			this.EntitiesViewExtents = new Extents();
			this.SetExtents = false;
			this.PointSize = (Distance)1.0;
			this.ToIntRate = 0.0;
			this.ExtentsCenter = new CadCoordinate(0.0, 0.0);
		}
		public Distance PointSize { get; set; }

		public bool SetExtents { get; set; }

		public bool ExtentsUpdateRequest { get; set; }

		public Extents EntitiesExtents { get; set; }
		public Extents EntitiesViewExtents { get; set; }

		public double ToIntRate { get; set; }

		public CadCoordinate ExtentsCenter { get; set; }

	}
}
