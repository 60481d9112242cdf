/*
 * Converts a log file to HTML in two passes. Transform first has TransformLogToXML copy the log's
 * entries into a temporary XML file at TmpXMLFile. Only entries that pass the date range and class
 * filter in LogSettings are copied, and WriteLoop, WriteLoopTimeSpan, IsSearchByTime and
 * ContainsTag decide this for each entry. TransformXMLToHTML then applies the XSLT stylesheet to
 * that temporary file to write the HTML.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;


namespace ObveDex.Mobile.App
{
    public class HtmlTransform
    {
        private const string RootElementName = "log";

        /// <summary>
        /// Every run writes its intermediate XML to this same file under the app download folder,
        /// replacing the previous contents.
        /// </summary>
        public static string TmpXMLFile
        {
            get { return Path.Combine(Common.ConstantData.AppDownloadPath, "LogWork.xml"); }
        }


        /// <summary>
        /// The HTML pass runs only after the filtered XML has been written, because the stylesheet
        /// is applied to TmpXMLFile and not to the raw log.
        /// </summary>
        public static bool Transform(string pathXSLT, string pathLog, string pathHTML, LogSettings logSetting)
        {
            string pathParent = Path.GetDirectoryName(pathHTML);
            string pathXML = TmpXMLFile;

            if (TransformLogToXML(pathXSLT, pathLog, pathXML, logSetting) == true)
            {
                TransformXMLToHTML(pathXSLT, pathXML, pathHTML);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Returns false before touching any file when the stylesheet or log is missing, the XML
        /// path is empty or no settings are given.
        /// </summary>
        static bool TransformLogToXML(string pathXSLT, string pathLog, string pathXML, LogSettings logSetting)
        {
            // Check for file existence
            if (!File.Exists(pathXSLT) || !File.Exists(pathLog))
                return false;

            if (string.IsNullOrEmpty(pathXML) || logSetting == null)
                return false;

            // Set XmlReader Settings
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // Ignoring comments and whitespace keeps the loop in WriteLoopTimeSpan from stopping
            // on formatting text or comment nodes between log entries.
            readerSettings.ValidationType = ValidationType.None;
            readerSettings.IgnoreComments = true;
            readerSettings.IgnoreWhitespace = true;
            // Set XmlWriter Settings
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Indent = true;
            writerSettings.CloseOutput = true;
            try
            {
                using (XmlWriter writer = XmlWriter.Create(pathXML, writerSettings))
                {
                    // 安全のため XSLT ファイル名を相対パスにし、
                    // log.xml と同一フォルダに XSLT ファイルをコピーして使用する
                    string fileXSLT = Path.GetFileName(pathXSLT);
                    writer.WriteProcessingInstruction("xml-stylesheet", "href=\"" + fileXSLT + "\" type=\"text/xsl\"");
                    // The log root is written before the source is read, so the output always has
                    // a log element even if the source has none or no entry passes the filters.
                    writer.WriteStartElement(RootElementName);

                    using (XmlReader reader = XmlReader.Create(pathLog, readerSettings))
                    {
                        // ReadToFollowing leaves the reader on the source's log start element; if
                        // none is found, nothing is copied and only the empty root is written.
                        if (reader.ReadToFollowing(RootElementName) == true)
                        {
                            // Any range other than All switches on date filtering in WriteLoop.
                            bool timeSearch = logSetting.ShowRange != LogSettings.RangeType.All;
                            WriteLoop(reader, writer, logSetting, timeSearch);
                        }
                    }

                    // WriteFullEndElement writes an explicit closing tag rather than a
                    // self-closing element, even when no entry was copied.
                    writer.WriteFullEndElement();
                }
            }
            catch(Exception ex)
            {
                // Errors while reading or writing are reported through the message box rather than
                // thrown to the caller.
                Common.MesBox.ShowUnexpected(ex);
            }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pathXSLT"></param>
        /// <param name="pathXML"></param>
        /// <param name="pathHTML"></param>
        /// <returns></returns>
        static bool TransformXMLToHTML(string pathXSLT, string pathXML, string pathHTML)
        {
            // The stylesheet, the intermediate XML and a target HTML path are all required, and
            // any exception while loading or applying the stylesheet turns into false.
            if (!File.Exists(pathXSLT) || !File.Exists(pathXML) || string.IsNullOrEmpty(pathHTML))
                return false;

            try
            {
                XslCompiledTransform transformer = new XslCompiledTransform();
                transformer.Load(pathXSLT);
                // The HTML is written as UTF-8 through XmlTextWriter, which creates or overwrites
                // the file at pathHTML.
                using (XmlTextWriter writer = new XmlTextWriter(pathHTML, System.Text.Encoding.UTF8))
                {
                    transformer.Transform(pathXML, writer);
                    writer.Close();
                }
            }
            catch
            {
                return false;
            }

            return true;
        }


        static bool WriteLoop(XmlReader reader, XmlWriter writer, LogSettings logSetting, bool timeSearch)
        {
            if (reader == null || writer == null || logSetting == null)
                return false;

            // Convert start and stop dates
            DateTime from = DateTime.MinValue;
            // Leaving both at MinValue when timeSearch is false is what disables the date test in
            // IsSearchByTime, so only the tag filter applies.
            DateTime to = DateTime.MinValue;
            // 検索期間を指定する場合、検索開始日時と検索終了以外の場合は空日時を設定
            if (timeSearch == true)
            {
                SetSearchDateTime(logSetting, out from, out to);
            }

            return WriteLoopTimeSpan(reader, writer, logSetting, from, to);
        }

        /// <summary>
        /// 開始日時と終了日時を検索用にわける
        /// </summary>
        static void SetSearchDateTime(LogSettings logSetting, out DateTime from, out DateTime to)
        {
            if (logSetting == null)
            {
                from = DateTime.MinValue;
                to = DateTime.MinValue;
                return;
            }

            switch (logSetting.ShowRange)
            {
                // Week covers seven calendar days ending today: from is today minus six days, e.g.
                // today as day 10 gives days 4 through 10. Both ends are included because
                // IsSearchByTime compares whole dates.
                case LogSettings.RangeType.Week:
                    to = DateTime.Today;
                    from = to.Subtract(new TimeSpan(6, 0, 0, 0));
                    break;
                // Span takes the user's start and end dates as given; their times of day are
                // dropped later by the .Date comparisons.
                case LogSettings.RangeType.Span:
                    from = logSetting.StartDate;
                    to = logSetting.EndDate;
                    break;
                // Every other range limits output to entries dated today, with from and to both
                // set to today.
                default:
                    from = to = DateTime.Today;
                    break;
            }
        }

        /// <summary>
        /// 1周の検索間隔にわけたときの検索
        /// </summary>
        static bool WriteLoopTimeSpan(XmlReader reader, XmlWriter writer, LogSettings logSetting, DateTime from, DateTime to)
        {
            if (reader == null || writer == null || logSetting == null)
                return false;

            // Read moves from the source's log start element to its first child, so the loop
            // begins at the first entry and ends at the log end element or end of file.
            reader.Read();
            while (reader.EOF == false && reader.LocalName != RootElementName)
            {
                bool timeFlag = true;

                // A false result means this entry is dated after to, and the loop stops there;
                // entries after it are never examined, even ones with earlier dates.
                if (IsSearchByTime(reader, from, to, ref timeFlag) == false)
                    break;

                bool include = ContainsTag(reader, logSetting);

                // WriteNode copies the whole entry with its children and moves past it, and Skip
                // moves past a rejected entry, so every pass moves the reader forward.
                if (timeFlag == true && include == true)
                    writer.WriteNode(reader, false);
                else
                    reader.Skip();
            }

            return true;
        }

        /// <summary>
        /// タグフィルタリング
        /// </summary>
        static bool ContainsTag(XmlReader reader, LogSettings logSetting)
        {
            if (reader == null || logSetting == null)
                return false;

            // SelectedClass All means no class filter, so every entry passes; otherwise the
            // entry's tag name is checked with LogSettings.ContainsTag against the selected class
            // and family.
            LogSettings selected = (logSetting.SelectedClass == LogSettings.LogClassCode.All) ? null : logSetting;

            if (selected == null)
                return true;

            return LogSettings.ContainsTag(reader.LocalName, selected.SelectedClass, selected.SelectedFamily);
        }

        /// <summary>
        /// 指定期間のログかどうか
        /// </summary>
        static bool IsSearchByTime(XmlReader reader, DateTime from, DateTime to, ref bool timeFlag)
        {
            // 日にち指定がないときはtrue（タグだけで判定したい）
            if (from == DateTime.MinValue || to == DateTime.MinValue)
            {
                timeFlag = true;
                return true;
            }

            if (reader != null)
            {
                // 各ログの日付を参照
                string strTime = reader["T"];
                // Each entry's date comes from its T attribute. DateTime.Parse throws on a missing
                // or unreadable value, and the exception propagates to the catch in
                // TransformLogToXML.
                DateTime date = DateTime.Parse(strTime);

                // 日付が toよりあとなら処理終了
                if (date.Date > to.Date)
                    return false;

                // Entries before from stay in the loop but are not written, e.g. with from at day
                // 4 an entry from day 3 gets timeFlag false and is skipped.
                timeFlag = (date.Date >= from.Date);
                return true;
            }

            return false;
        }
    }
}
