/*
 * Select control whose options are whole numbers, each labelled with a unit. Item reads and sets
 * the selected value as an int.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class ViewTime : ViewObject
    {
        public ViewTime(int min, int max, string unitStr)
        {
            this.UnitString = unitStr;
            this.ViewControlType = ViewControlType.Select;
            for (int i = min; i <= max; i++)
            {
                this.StackList.Add(new SelectItemData(i, ToString(i, unitStr)));
            }
            this.Item = 0;
        }

        /// <summary>
        /// Each step is multiplied by coefficient, so min 1, max 3 and coefficient 5 give options
        /// 5, 10 and 15.
        /// </summary>
        public ViewTime(int min, int max, int coefficient, string unitStr)
        {
            this.UnitString = unitStr;
            this.ViewControlType = ViewControlType.Select;
            for (int i = min; i <= max; i++)
            {
                var code = i * coefficient;
                this.StackList.Add(new SelectItemData(code, ToString(code, unitStr)));
            }
            this.Item = 0;
        }

        public int Item
        {
            // The cast expects the selected data to be a boxed int, which is what both
            // constructors and the setter store.
            get { return (int)this.SelectItemData.Data; }
            set { this.SetData(value, ToString(value, this.UnitString)); }
        }

        public override string ToString()
        {
            return this.SelectItemData.Text;
        }

        /// <summary>
        /// Produces the number followed by a space and the unit, or just the number when the unit
        /// is null or empty.
        /// </summary>
        static string ToString(int type, string unitString)
        {
            var result = type.ToString();
            if (!string.IsNullOrEmpty(unitString))
            {
                return string.Format("{0} {1}", result, unitString);
            }
            return result;
        }
    }
}
