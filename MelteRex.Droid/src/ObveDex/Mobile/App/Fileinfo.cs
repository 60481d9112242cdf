namespace ObveDex.Mobile.App
{
    /// <summary>
    /// A file that ProgramInformation.xml lists for a program (an Install, Document or Tool node):
    /// its name, where to download it from and the folder to save it in.
    /// </summary>
    public class Fileinfo
    {
        public string name = string.Empty;
        public string dowloadURL = string.Empty;
        public string savePath = string.Empty;
    }
}
