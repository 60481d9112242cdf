using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// Get the View line element type.
	/// </summary>
	public class ViewLineElementType : ViewObject
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObveDex.Mobile.App.ViewLineElementType"/> class.
		/// </summary>
		public ViewLineElementType ()
		{
			Initialize (false);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ObveDex.Mobile.App.ViewLineElementType"/> class.
		/// </summary>
		/// <param name="addEndItem">If set to <c>true</c> add end item.</param>
		public ViewLineElementType (bool addEndItem)
		{
			Initialize (addEndItem);
		}

		/// <summary>
		/// Initialize the specified addEndItem.
		/// </summary>
		/// <param name="addEndItem">If set to <c>true</c> add end item.</param>
		void Initialize (bool addEndItem)
		{
			//Select item.
			this.StackList.Add (GetSelectItemData (CenterLineTool.InputElementType.Line));
			this.StackList.Add (GetSelectItemData (CenterLineTool.InputElementType.CurveRight));
			this.StackList.Add (GetSelectItemData (CenterLineTool.InputElementType.CurveLeft));
			this.StackList.Add (GetSelectItemData (CenterLineTool.InputElementType.ClothoidRight));
			this.StackList.Add (GetSelectItemData (CenterLineTool.InputElementType.ClothoidLeft));
			// The End choice is offered only when the caller asks for it.
			if (addEndItem) {
				this.StackList.Add (GetSelectItemData (CenterLineTool.InputElementType.End));
			}
			this.ViewControlType = ViewControlType.Select;
		}

		/// <summary>
		/// Get the type of the select item data.
		/// </summary>
		/// <returns>The select item data.</returns>
		/// <param name="type">Type.</param>
		static SelectItemData GetSelectItemData (CenterLineTool.InputElementType type)
		{
			return new SelectItemData (type, ToString (type));
		}

		/// <summary>
		/// Gets or sets the item.
		/// </summary>
		/// <value>The item.</value>
		public CenterLineTool.InputElementType Item {
			get {
				// The cast assumes every entry's Data is an InputElementType, which holds for
				// every entry added in this class.
				return (CenterLineTool.InputElementType)this.SelectItemData.Data;
			}
			set {
				// The display text comes from the type, so setting a value keeps the shown label
				// in step with it.
				this.SetData (value, ToString (value));
			}
		}

		/// <summary>
		/// Removes the end point from stack list.
		/// </summary>
		public void RemoveEndPointFromStackList ()
		{
			// Only the first End entry is removed; the loop stops after one removal.
			for (int i = 0; i < this.StackList.Count; i++) {
				if ((CenterLineTool.InputElementType)this.StackList [i].Data == CenterLineTool.InputElementType.End) {
					this.StackList.RemoveAt (i);
					break;
				}
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
		public override string ToString ()
		{
			return this.SelectItemData.Text;
		}

		/// <summary>
		/// Gets the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="type">Type.</param>
		static string ToString (CenterLineTool.InputElementType type)
		{
			switch (type) {
				case CenterLineTool.InputElementType.Line:
					return Resources.RoadManagerRoad_Line;
				case CenterLineTool.InputElementType.CurveRight:
					return GetString (Resources.RoadManagerRoad_Curve, Resources.RoadManagerRoad_Clockwise);
				case CenterLineTool.InputElementType.CurveLeft:
					return GetString (Resources.RoadManagerRoad_Curve, Resources.RoadManagerRoad_Counterclockwise);
				case CenterLineTool.InputElementType.ClothoidRight:
					return GetString (Resources.RoadManagerRoad_Clothoid, Resources.RoadManagerRoad_Clockwise);
				case CenterLineTool.InputElementType.ClothoidLeft:
					return GetString (Resources.RoadManagerRoad_Clothoid, Resources.RoadManagerRoad_Counterclockwise);
				case CenterLineTool.InputElementType.End:
					return Resources.RoadManagerRoad_EndPoint;
				default:
					break;
			}
			// Any value without a case, including End's neighbours added later, is shown as a
			// straight line.
			return Resources.RoadManagerRoad_Line;
		}

		/// <summary>
		/// Gets the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="strType">String type.</param>
		/// <param name="strClocktype">String clocktype.</param>
		internal static string GetString (string strType, string strClocktype)
		{
			// Example: "Curve" and "Clockwise" give "Curve(Clockwise)".
			return string.Format ("{0}({1})", strType, strClocktype);
		}
	}
}
