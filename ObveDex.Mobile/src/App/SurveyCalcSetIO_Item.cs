namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Calculation settings items.
    /// </summary>
    public static class SurveyCalcSetIO_Item
    {
        public static class Calc_Definition
        {
            /// <summary>
            /// Resolution of seconds in DMS: Normal and S keep the tenths of a second, S5 rounds
            /// to 5 seconds and any other value to 10 seconds (CalcTsuikai).
            /// </summary>
            public enum ResolutionParam
            {
                Normal,
                S,
                S5,
            }
        }
    }
}
