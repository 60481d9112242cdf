/*
 * Entry point for turning a log file into HTML. It checks the log path, the HTML path and the
 * settings, then hands off to HtmlTransform.Transform with the LogData.xsl stylesheet, which
 * Utility.GetAssertFile copies into the folder returned by Utility.GetAssertFolder. The result is
 * true only when HtmlTransform reports success.
 */
using System.IO;


namespace ObveDex.Mobile.App
{
    class LogToHTML
    {
        public const string FileExtension = ".html";

        // Log.xml  -->  HTML  
        static readonly string DefaultXslFile = Path.Combine(Utility.GetAssertFolder(), "LogData.xsl");

        public static bool Transform(string logfile, string pathHTML, LogSettings logSetting)
        {
            if (TransformMain(logfile, pathHTML, logSetting)  == false)
            {
                return false;
            }

            return true;
        }


        /// LogData.xslへの相対パスを取得する
        public static string FileName_LogCSS { get { return @"LogData.xsl"; } }

        static bool TransformMain(string pathLogFile, string pathHTML, LogSettings logSetting)
        {
            if (string.IsNullOrEmpty(pathLogFile) || string.IsNullOrEmpty(pathHTML))
                return false;

            if (logSetting == null)
                return false;

            string pathXSLT = DefaultXslFile;
            string pathLog = pathLogFile;

            return HtmlTransform.Transform(pathXSLT, pathLog, pathHTML, logSetting);
        }
    };
}
