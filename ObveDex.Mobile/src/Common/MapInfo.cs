/*
 * Holds what a screen shows over its map: whether the CAD control, map properties and scale are
 * visible, which way the north arrow points, and the scale icon and text. SetVisibleCadControl
 * fills all of these from a CAD control's saved settings and its type.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;

namespace ObveDex.Mobile.Common
{
    public class MapInfo
    {
        public enum Direction
        {
            None,
            North,
            South,
            East,
            West,
            // The screen direction the north arrow points to, under the names the screens use.
            Invisible = None,
            NORTH = North,
            SOUTH = South,
            EAST = East,
            WEST = West,
            Up = North,
            Down = South,
            Right = East,
            Left = West
        }

	    public bool VisibleCadControl { get; set; }
		
        public bool VisibleMapProperty { get; set; }

        public bool VisibleMapScale { get; set; }

        public Direction VisibleDirection { get; set; }

        public int ScaleDrawableId { get; set; }
        public string ScaleText { get; set; }

        public MapInfo()
        {
            this.VisibleMapProperty = false;
            this.VisibleDirection = Direction.None;
            this.ScaleDrawableId = 0;
            this.ScaleText = string.Empty;
        }

        /// <summary>
        /// Only the GNSSMap type gets a north arrow, and its screen direction follows the view
        /// rotation: at R90 north points West and at R270 East. Any rotation outside the four cases
        /// keeps North.
        /// </summary>
        public void SetVisibleCadControl(CadControlPrmIO cadControlPrmIO, CadControl.Type type)
        {
            this.VisibleCadControl = true;
            if (type == CadControl.Type.GNSSMap) {
				VisibleDirection = Direction.North;
				switch (cadControlPrmIO.Rotation) {
                case CadControl.Rotation.R0:
					VisibleDirection = Direction.North;
					break;
				case CadControl.Rotation.R90:
					VisibleDirection = Direction.West;
					break;
				case CadControl.Rotation.R180:
					VisibleDirection = Direction.South;
					break;
				case CadControl.Rotation.R270:
					VisibleDirection = Direction.East;
					break;
				}
			}
			else {
				this.VisibleDirection = Direction.None;
			}
			this.ScaleDrawableId = global::ObveDex.Mobile.App.Resource.Drawable.Icon_Scale;
			// The scale icon and text are fixed here; only the scale's visibility comes from the
			// settings.
			this.ScaleText = "20m";
            this.VisibleMapScale = cadControlPrmIO.Scale;
            this.VisibleMapProperty = true;

        }
    }
}
