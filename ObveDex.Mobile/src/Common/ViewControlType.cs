/*
 * Lists the kinds of control a view object can be shown as, from plain text and editors through
 * spinners, lists, switches and coordinate pickers to CAD, web and composite views.
 */
namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Kind of control a view object is shown as.
    /// </summary>
    public enum ViewControlType
    {
        /// <summary>
        /// TextView is pinned to 0, so each later member counts up by one from it in declaration
        /// order.
        /// </summary>
        TextView = 0,
        String,
        Edit,
        EditText,
        Select,
        Spinner,
        ReadOnlySpinner,
        ListView,
        ListForString,
        Detail,
        Menu,
        Progress,
        Title,
        LabelI,
        Bool,
        CheckBox,
        Switch,
        Angle,
        Coordinate,
        SurveyCoordinate,
        SelectSurveyCoordinate,
        Measure,
        RawData,
        Cad,
        WebView,
        TextViewButtonSelect,
        TextViewImageList,
        TextViewSpinner,
    }
}
