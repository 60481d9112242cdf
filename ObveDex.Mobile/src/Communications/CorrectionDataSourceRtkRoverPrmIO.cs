namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// RTKローバ時の基地局情報送受信情報
    /// </summary>
    public class CorrectionDataSourceRtkRoverPrmIO : BaseCorrectionDataSourceRtkPrmIO
    {

    }
}
