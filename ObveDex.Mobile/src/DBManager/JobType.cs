namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Kind of a job (JobInfo.JobType). New jobs are Muramasa jobs, which hold coordinates and roads
    /// (X-Y-H); the other screens name the same kind Road, Normal, Usually, Norma and JobType_X_Y_H.
    /// TSForm2006 jobs are made from a construction-history XML file; the export screen names them NFB.
    /// </summary>
    public enum JobType
    {
        TSForm2006 = 0,
        Muramasa = 1,
        NFB = TSForm2006,
        ISTSOPT = 3,
        Road = Muramasa,
        Normal = Muramasa,
        Usually = Muramasa,
        Norma = Muramasa,
        JobType_X_Y_H = Muramasa,
    }
}
