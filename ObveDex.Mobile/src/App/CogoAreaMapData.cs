/*
 * One picked point of the area polygon: its map icon, the line drawn to it, and its survey
 * coordinate.
 */
namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.Cad;

    public class CogoAreaMapData
    {
        public CogoAreaMapData(CadIconEntity cadIconEntity, CadLineEntity cadLineEntity, SurveyCoordinate surveyCoordinate)
        {
            this.CadIconEntity = cadIconEntity;
            this.CadLineEntity = cadLineEntity;
            this.SurveyCoordinate = surveyCoordinate;
        }

        public CadIconEntity CadIconEntity { get; set; }

        /// <summary>
        /// The line ending at this point, drawn from the point before it; for the first entry it is
        /// the closing line from the last point. It is null when no line is drawn.
        /// </summary>
        public CadLineEntity CadLineEntity { get; set; }

        public SurveyCoordinate SurveyCoordinate { get; private set; }
    }
}
