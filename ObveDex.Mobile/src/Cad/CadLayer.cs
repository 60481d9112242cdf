/*
 * Describes one drawing layer by name, color number, line style and visibility. The constructor
 * sets those four from its arguments and always starts ForceDrawPoint as false.
 */
namespace ObveDex.Mobile.Cad
{
	public class CadLayer
	{
		public CadLayer(string name, int colorNumber, CadEntity.LineStyle lineStyle, bool visible)
		{
			this.Name = name;
			this.ColorNumber = colorNumber;
			this.LineStyle = lineStyle;
			this.Visible = visible;
			this.ForceDrawPoint = false;
		}

		public string Name { get;  set; }

		public int ColorNumber { get;  set; }

		public CadEntity.LineStyle LineStyle { get;  set; }

		public bool Visible { get;  set; }

		public bool ForceDrawPoint { get;  set; }
	}
}
