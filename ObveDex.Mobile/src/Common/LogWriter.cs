/*
 * Appends entries to an XML log file whose root element, log, is kept closed on disk between
 * entries. Create makes the file with an empty root if it is missing, and the constructor then
 * scans backwards for the closing tag and records where it starts. The first WriteStart at depth 0
 * cuts the file at that point and appends a new top-level element stamped with local time and UTC
 * offset. Attributes and nested elements follow, and the WriteEnd that returns to depth 0
 * re-appends a line break and the closing tag and records the new cut point. Repair rebuilds a
 * damaged file from its prologue, root start tag and complete top-level entries in a .tmp file,
 * then swaps it in and keeps the old file as .bak.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// ログ書込みクラス。
    /// </summary>
    public class LogWriter : IDisposable
    {
        #region 定数[RootElementName]
        /// <summary>
        /// ログのルート要素名
        /// </summary>
        private const String RootElementName = "log";
        #endregion
        #region 定数[LogDateName]
        /// <summary>
        /// ログファイルの日時情報を置く属性名
        /// </summary>
        private const String LogDateName = "T";
        #endregion
        #region 定数[LogDateUTCOffsetName]
        /// <summary>
        /// ログファイルの標準時間からのUTCオフセット情報を置く属性名
        /// </summary>
        private const String LogDateUTCOffsetName = "TUO";
        #endregion
        #region 定数[RootElementEndTag]
        /// <summary>
        /// ログのルート要素終了タグ
        /// </summary>
        private static readonly byte[] RootElementEndTag = Encoding.UTF8.GetBytes("</log>");
        #endregion
        #region 定数[NewLineChars]
        /// <summary>
        /// 行区切り文字の表現
        /// </summary>
        private static readonly byte[] NewLineChars = Encoding.UTF8.GetBytes("\r\n");
        #endregion
        #region フィールド[fileStreamField]
        /// <summary>
        /// ログファイルストリーム
        /// </summary>
        private FileStream fileStreamField;
        #endregion
        #region フィールド[xmlWriterField]
        /// <summary>
        /// XMLライタ
        /// </summary>
        private XmlWriter xmlWriterField;
        #endregion
        #region フィールド[endTagPositionField]
        /// <summary>
        /// ルート要素終了タグの最初の文字のファイルポジション
        /// </summary>
        private long endTagPositionField;
        #endregion
        #region フィールド[levelField]
        /// <summary>
        /// 書込みレベル
        /// </summary>
        private int levelField;
        #endregion

        #region プロパティ[Level]
        /// <summary>
        /// 書込みレベルのゲッタ。
        /// </summary>
        public int Level
        {
            get
            {
                // Counts elements opened by WriteStart and not yet ended: 0 between entries, 1 or
                // more inside an entry, and -1 after Close.
                return levelField;
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// ログライタが新規に作られることのないようにするためのコンストラクタ。
        /// </summary>
        private LogWriter()
        {
        }

        /// <summary>
        /// 書込みのために指定されたファイルストリームを開く。
        /// </summary>
        /// <param name="logPath">ログパス</param>
        private LogWriter(String logPath)
        {
            // Set to null first so the catch below can tell whether the stream was opened before a
            // failure.
            this.fileStreamField = null;

            try
            {
                // FileMode.Open needs an existing file, which Create makes sure of; read access
                // serves the end-tag search, and write access serves the later truncation and
                // appends.
                this.fileStreamField = new FileStream(logPath, FileMode.Open, FileAccess.ReadWrite);

                // ルート要素終了タグを見つける
                this.fileStreamField.Seek(0L, SeekOrigin.End);
                // The scan starts at the end of the file and steps back one byte at a time; i
                // indexes the expected byte of "</log>", starting at its last character.
                this.endTagPositionField = this.fileStreamField.Position;
                int i = RootElementEndTag.Length - 1;

                // Trailing bytes that do not equal the tag's last character, such as line breaks,
                // are skipped until a '>' is met; from then on every byte must match the tag going
                // backwards.
                while (this.endTagPositionField > 0L)
                {
                    this.endTagPositionField--;
                    this.fileStreamField.Position = this.endTagPositionField;
                    // Example: a file ending in "</log>\r\n" skips '\n' and '\r', then matches
                    // '>', 'g', 'o', 'l', '/' and '<' in turn.
                    if (this.fileStreamField.ReadByte() == RootElementEndTag[i])
                    {
                        // When i reaches 0 the whole tag has matched, and the break leaves
                        // endTagPositionField on the '<'.
                        if (i == 0)
                            break;
                        i--;
                    }
                    else if (i != RootElementEndTag.Length - 1)
                    {
                        // A partial match followed by a different byte means the tail is not a
                        // clean end tag; Repair catches this XmlException when it first opens the
                        // log.
                        throw new XmlException();
                    }
                }
            }
            catch
            {
                // Any failure, including the XmlException above, closes the stream before
                // rethrowing, so a half-built writer does not keep the file open.
                if (this.fileStreamField != null)
                {
                    this.fileStreamField.Close();
                }
                throw;
            }

            // XMLライタを初期化
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.OmitXmlDeclaration = false;
            // Each top-level entry is written as another element in the same writer, after the
            // root's end tag has been cut off: that is a fragment, not a document, and a fragment
            // writes no XML declaration or byte-order mark into the middle of the file.
            xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;
            // UTF-8 without a byte-order mark, so appended entries add no BOM bytes in the middle
            // of the file.
            xmlWriterSettings.Encoding = new UTF8Encoding(false);
            xmlWriterSettings.Indent = true;
            xmlWriterSettings.NewLineChars = "\r\n";
            // CloseOutput makes closing the XML writer also close the file stream; Close relies on
            // this because it never closes the stream itself.
            xmlWriterSettings.CloseOutput = true;
            // WriteStart truncates the stream and moves it to the end before the writer emits its
            // first bytes.
            this.xmlWriterField = XmlWriter.Create(this.fileStreamField, xmlWriterSettings);

            // 書込みレベルを初期化
            this.levelField = 0;
        }
        #endregion

        #region メソッド[IDisposable.Dispose]
        /// <summary>
        /// 破棄。
        /// </summary>
        public void Dispose()
        {
            // The XML writer is closed first so its buffered output reaches the stream before the
            // stream is closed. Both fields are nulled, so a second Dispose does nothing. Unlike
            // Close, this does not run WriteEnd, so the root end tag is not re-appended while an
            // entry is open.
            if (this.xmlWriterField != null)
            {
                this.xmlWriterField.Close();
                this.xmlWriterField = null;
            }
            if (this.fileStreamField != null)
            {
                this.fileStreamField.Close();
                this.fileStreamField = null;
            }
        }
        #endregion

        #region メソッド[Create]
        /// <summary>
        /// ログファイルのログライタを生成する。
        /// ログファイルがない場合は、新規に作成する。
        /// </summary>
        /// <param name="logPath">ログパス</param>
        /// <returns>生成したログライタ</returns>
        public static LogWriter Create(String logPath)
        {
            // ログファイルがない場合は、ログファイルを新規作成
            if (!File.Exists(logPath))
            {
                // The new file is written by a normal document writer, which puts the XML
                // declaration first, then log with a line break as its text.
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.Indent = true;
                xmlWriterSettings.CloseOutput = true;

                using (XmlWriter xmlWriter = XmlWriter.Create(logPath, xmlWriterSettings))
                {
                    xmlWriter.WriteStartElement(RootElementName);
                    xmlWriter.WriteString(xmlWriterSettings.NewLineChars);
                    // WriteFullEndElement forces a separate </log> tag instead of a self-closing
                    // root, which the constructor's backward scan needs to find.
                    xmlWriter.WriteFullEndElement();
                }
            }

            // New or existing, the file is opened by the constructor, which throws XmlException
            // when the file's tail is a damaged end tag.
            return new LogWriter(logPath);
        }
        #endregion

        #region メソッド[Close]
        /// <summary>
        /// ログファイルを閉じる。
        /// </summary>
        public void Close()
        {
            // Ends every open element through WriteEnd, so the last entry is completed and the
            // root end tag is re-appended before the writer closes.
            try
            {
                // ルート要素を閉じていないなら閉じる
                while (this.levelField > 0)
                {
                    this.WriteEnd();
                }
            }
            finally
            {
                // ログライタをクローズ
                if (this.xmlWriterField != null)
                {
                    // Closing the writer also closes the file stream. After this, Level is -1, so
                    // WriteEnd throws InvalidOperationException.
                    this.xmlWriterField.Close();
                }
                // 書込みレベルを初期化
                this.levelField = -1;
            }
        }
        #endregion

        #region メソッド[WriteStart]
        /// <summary>
        /// ログファイルの指定されたタグ名の開始タグを書き込む。
        /// </summary>
        /// <param name="tagName">タグ名</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void WriteStart(String tagName)
        {
            // At depth 0 the file is first cut at the recorded end-tag position, which removes the
            // line break and "</log>", and the stream moves to the new end so the element goes
            // inside the root. Only top-level elements get the T timestamp and TUO offset
            // attributes; nested ones carry none. Each call raises the depth by one and must be
            // matched by a WriteEnd.
            if (tagName == null)
                throw new ArgumentNullException();

            // ログが登録されていないなら
            if (this.levelField == 0)
            {
                // 終了タグを削除
                this.fileStreamField.SetLength(this.endTagPositionField);

                // ファイルポジションをログの最後に設定
                this.fileStreamField.Seek(0L, SeekOrigin.End);
            }

            // 指定されたタグ名の開始タグを書き込む
            this.xmlWriterField.WriteStartElement(tagName);

            // ログが登録されていないなら
            if (this.levelField == 0)
            {
                // 現在時刻の取得
                DateTime currentLocalTime = DateTime.Now;

                // 現在の時刻（T属性）の書き込み
                this.xmlWriterField.WriteAttributeString(LogDateName,
                    currentLocalTime.ToString("yyyy\\-MM\\-dd\\THH:mm:ss"));

                // 標準時間からのオフセット計算
                DateTime localTimeDate = currentLocalTime.ToLocalTime();
                // DateTime.Now is already local, so ToLocalTime leaves it unchanged, and its
                // difference from the UTC conversion is the current UTC offset, daylight saving
                // included.
                DateTime UniversalTimeDate = currentLocalTime.ToUniversalTime();
                // Hours and Minutes carry the same sign, so an offset of -3:30 gives -3 and -30,
                // which add up to -3.5.
                int hour = (localTimeDate - UniversalTimeDate).Hours;
                int minute = (localTimeDate - UniversalTimeDate).Minutes;
                // Example: +5:30 gives 5 + 30/60 = 5.5, and +9:00 gives 9.0.
                double totalHour = hour + (minute / 60.0);

                // The "f2" format follows the current culture, so 5.5 may come out as "5,50"
                // instead of "5.50".
                string sOffset = totalHour.ToString("f2");
                // ReplaceToPeriod turns the separator after the leading digits into a period, so
                // the attribute reads "5.50" whatever decimal mark the culture uses.
                sOffset = NumberDecimalSeparator.ReplaceToPeriod(sOffset);

                this.xmlWriterField.WriteAttributeString(LogDateUTCOffsetName, sOffset );
            }

            // ブロックレベルを加算
            this.levelField++;
        }
        #endregion
        #region メソッド[WriteEnd]
        /// <summary>
        /// ログファイルの指定されたタグ名の終了タグを書き込む。
        /// </summary>
        /// <exception cref="System.InvalidOperationException">WriteStartメソッドの呼出し回数が、WriteEndメソッドのそれを超えている</exception>
        public void WriteEnd()
        {
            // データを書き込めるかチェック
            if (this.levelField < 1)
                throw new InvalidOperationException();

            // Depth below 1, including after Close, throws InvalidOperationException.
            // WriteEndElement closes the innermost open element and writes the short "/>" form
            // when that element has no content.
            WriteState writeState = this.xmlWriterField.WriteState;

            // 指定されたタグ名の終了タグを書き込む
            this.xmlWriterField.WriteEndElement();

            // ブロックレベルを減算
            this.levelField--;

            // ログが登録されていたら
            if (this.levelField == 0)
            {
                // ログ終了タグの先頭位置を記録
                this.xmlWriterField.Flush();
                // The writer is flushed first so the stream position lies just past the finished
                // entry; that position is the next cut point for WriteStart.
                this.endTagPositionField = this.fileStreamField.Position;

                // 行区切り文字、終了タグの順に登録
                this.fileStreamField.Write(NewLineChars, 0, NewLineChars.Length);
                // The line break and end tag go straight to the stream, not through the XML
                // writer, so the root is closed on disk after every finished entry while the
                // writer only ever handles a fragment.
                this.fileStreamField.Write(RootElementEndTag, 0, RootElementEndTag.Length);

                // バッファリングを解除
                this.fileStreamField.Flush();
            }
        }
        #endregion
        #region メソッド[WriteAttribute(1)]
        /// <summary>
        /// ログファイルに値を複写する。
        /// </summary>
        /// <typeparam name="T">書込みオブジェクト型</typeparam>
        /// <param name="tagName">複写データタグ名</param>
        /// <param name="value">複写値</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void WriteAttribute<T>(String tagName, T value)
        {
            // The attribute goes onto the element opened by the latest WriteStart, so it must come
            // before any nested element or WriteEnd; otherwise the XML writer throws
            // InvalidOperationException.
            if (tagName == null)
                throw new ArgumentNullException();
            // For value types this check never fires; a null reference gets ArgumentNullException
            // here instead of a NullReferenceException from ToString.
            if (value == null)
                throw new ArgumentNullException();

            // Plain ToString, so numbers and dates follow the current culture; the overloads below
            // take a format or a provider.
            this.xmlWriterField.WriteAttributeString(tagName, value.ToString());
        }
        #endregion
        #region メソッド[WriteAttribute(2)]
        /// <summary>
        /// ログファイルに値を複写する。
        /// </summary>
        /// <typeparam name="T">書込みオブジェクト型</typeparam>
        /// <param name="tagName">複写データタグ名</param>
        /// <param name="value">複写値</param>
        /// <param name="format">複写値変換時の書式</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void WriteAttribute<T>(String tagName, T value, String format) where T : IFormattable
        {
            if (tagName == null)
                throw new ArgumentNullException();
            if (value == null)
                throw new ArgumentNullException();

            // A null provider leaves the culture to the current one; only the format string is
            // fixed.
            this.xmlWriterField.WriteAttributeString(tagName, value.ToString(format, null));
        }
        #endregion
        #region メソッド[WriteAttribute(3)]
        /// <summary>
        /// ログファイルに値を複写する。
        /// </summary>
        /// <typeparam name="T">書込みオブジェクト型</typeparam>
        /// <param name="tagName">複写データタグ名</param>
        /// <param name="value">複写値</param>
        /// <param name="formatProvider">複写値変換時の書式提供</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void WriteAttribute<T>(String tagName, T value, IFormatProvider formatProvider) where T : IFormattable
        {
            if (tagName == null)
                throw new ArgumentNullException();
            if (value == null)
                throw new ArgumentNullException();

            // A null format selects the type's general format, so here only the culture is chosen,
            // for example the invariant culture for period decimals.
            this.xmlWriterField.WriteAttributeString(tagName, value.ToString(null, formatProvider));
        }
        #endregion
        #region メソッド[WriteAttribute(4)]
        /// <summary>
        /// ログファイルに値を複写する。
        /// </summary>
        /// <typeparam name="T">書込みオブジェクト型</typeparam>
        /// <param name="tagName">複写データタグ名</param>
        /// <param name="value">複写値</param>
        /// <param name="format">複写値変換時の書式</param>
        /// <param name="formatProvider">複写値変換時の書式提供</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void WriteAttribute<T>(String tagName, T value, String format, IFormatProvider formatProvider) where T : IFormattable
        {
            if (tagName == null)
                throw new ArgumentNullException();
            if (value == null)
                throw new ArgumentNullException();

            // Both format and provider are passed through, which fixes the output fully, for
            // example "F3" with the invariant culture.
            this.xmlWriterField.WriteAttributeString(tagName, value.ToString(format, formatProvider));
        }
        #endregion

        #region Method: Repair
        /// <summary>
        /// ファイル名に対応したログ ファイルを復旧する。
        /// </summary>
        /// <param name="logPath">ログファイルのパス</param>
        public static void Repair(String logPath)
        {
            // ルート要素終了タグの確保を試みる
            try
            {
                // Create turns a missing file into an empty log and leaves a file with a clean end
                // tag as it is. A damaged tail makes the constructor throw XmlException, which is
                // ignored; other exceptions propagate. Repair_ then runs in every case.
                LogWriter.Create(logPath).Close();
            }
            catch (XmlException)
            {
            }

            // ログをできるだけ復旧する
            if (Repair_(logPath))
                return;

            // 復旧できない場合は元のログを退避して、ログを新規作成する。
            string tmpPath = Path.Combine(Path.GetDirectoryName(logPath), Path.GetFileNameWithoutExtension(logPath)) + ".tmp";
            // When no root element or no complete entry can be recovered, the damaged file is kept
            // as .bak and a fresh empty log replaces it; any earlier .bak is lost.
            string bakPath = Path.Combine(Path.GetDirectoryName(logPath), Path.GetFileNameWithoutExtension(logPath)) + ".bak";
            // Reached only when Repair_ found no root element or no complete entry; any .tmp that
            // Repair_ left behind is removed here.
            File.Delete(tmpPath);
            File.Delete(bakPath);
            // File.Move fails if the target exists, which is why the .bak is deleted first; Create
            // then writes a fresh empty log at the original path.
            File.Move(logPath, bakPath);
            LogWriter.Create(logPath).Close();
        }
        #endregion

        #region Method: Repair_
        /// <summary>
        /// ファイル名に対応したログ ファイルをできるだけ復旧する。
        /// </summary>
        /// <param name="logPath">ログファイルのパス</param>
        private static bool Repair_(String logPath)
        {
            // Stays 0 until a complete top-level entry has been copied; after that it holds the
            // .tmp length just past the last such entry.
            long endTagPosition = 0L;

            // ログ ファイルの最後に行区切り文字を書き込む。
            using (FileStream logFile = new FileStream(logPath, FileMode.Open, FileAccess.ReadWrite))
            {
                logFile.Seek(0L, SeekOrigin.End);
                // The original log is changed on disk here, so even a failed repair leaves it two
                // bytes longer, and the .bak keeps them.
                logFile.Write(NewLineChars, 0, NewLineChars.Length);
                logFile.Flush();
            }

            // 元のパスと同じフォルダ上に、拡張子の異なる一時パスを作成。
            string tmpPath = Path.Combine(Path.GetDirectoryName(logPath), Path.GetFileNameWithoutExtension(logPath)) + ".tmp";

            // tmpPath にログ ファイルを作る。
            using (FileStream tmpFile = new FileStream(tmpPath, FileMode.Create, FileAccess.ReadWrite))
            {
                // A document writer with default settings, so the declaration and root start tag
                // written by CopyToFollowingRootElement_ form a normal prologue.
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.Indent = true;
                // CloseOutput is false, so the .tmp stream stays open after the XML writer is
                // disposed, which allows the truncation and end-tag append below.
                xmlWriterSettings.CloseOutput = false;

                using (XmlWriter xmlWriter = XmlWriter.Create(tmpFile, xmlWriterSettings))
                {
                    XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
                    xmlReaderSettings.ValidationType = ValidationType.None;

                    using (XmlReader xmlReader = XmlReader.Create(logPath, xmlReaderSettings))
                    {
                        // If no log start tag is found, for example in an empty file or a broken
                        // prologue, the method returns false and Repair replaces the log; the .tmp
                        // file stays on disk for Repair to delete.
                        if (!CopyToFollowingRootElement_(xmlWriter, xmlReader))
                            return false;

                        try
                        {
                            if (!xmlReader.EOF)
                            {
                                // The reader is on the root start tag, and this Read moves it to
                                // the root's first child.
                                xmlReader.Read();
                            }

                            while (xmlReader.EOF == false)
                            {
                                if (xmlReader.NodeType == XmlNodeType.Element)
                                {
                                    try
                                    {
                                        // WriteNode copies a whole entry with its attributes and
                                        // children and leaves the reader on the following node. An
                                        // entry that is cut off or malformed throws XmlException,
                                        // which ends the copy at the previous entry.
                                        xmlWriter.WriteNode(xmlReader, false);
                                        xmlWriter.Flush();
                                        // Flushing makes the .tmp position exact; it becomes the
                                        // truncation point that discards any partial output of a
                                        // later broken entry.
                                        endTagPosition = tmpFile.Position;
                                    }
                                    catch (XmlException)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    // 要素ノード以外は再書き込みする。
                                    switch (xmlReader.NodeType)
                                    {
                                        // Nodes between entries are re-written one at a time. Node
                                        // types not listed, such as plain Whitespace, are dropped,
                                        // and only the Read below moves past them.
                                        case XmlNodeType.Text:
                                            xmlWriter.WriteString(xmlReader.Value);
                                            break;
                                        case XmlNodeType.ProcessingInstruction:
                                        case XmlNodeType.XmlDeclaration:
                                            xmlWriter.WriteProcessingInstruction(xmlReader.Name, xmlReader.Value);
                                            break;
                                        case XmlNodeType.SignificantWhitespace:
                                            xmlWriter.WriteWhitespace(xmlReader.Value);
                                            break;
                                        case XmlNodeType.Comment:
                                            xmlWriter.WriteComment(xmlReader.Value);
                                            break;
                                        // The root's own closing tag arrives here; it is cut off
                                        // later along with everything after the last complete
                                        // entry.
                                        case XmlNodeType.EndElement:
                                            xmlWriter.WriteFullEndElement();
                                            break;
                                    }

                                    if (!xmlReader.EOF)
                                    {
                                        xmlReader.Read();
                                    }
                                }
                            }
                        }
                        catch (XmlException)
                        {
                        }
                    }
                }

                //終わっていないエレメント
                // With no complete entry copied there is nothing to keep, and cutting at 0 would
                // also drop the declaration and the root start tag: the caller makes a new log.
                if (endTagPosition == 0L)
                    return false;
                // Truncating at the last complete entry removes any partial entry output, the root
                // end tag, and whatever the XML writer emitted when it was disposed with elements
                // still open.
                tmpFile.SetLength(endTagPosition);
                tmpFile.Seek(0L, SeekOrigin.End);
                // This is the same line break and end tag that WriteEnd appends, so the
                // constructor's backward scan finds the tag at the end of the file.
                tmpFile.Write(NewLineChars, 0, NewLineChars.Length);
                tmpFile.Write(RootElementEndTag, 0, RootElementEndTag.Length);
            }

            // ログ ファイルと同じフォルダ上に、拡張子の異なる退避パスを作成。
            string bakPath = Path.Combine(Path.GetDirectoryName(logPath), Path.GetFileNameWithoutExtension(logPath)) + ".bak";
            // The original, with the line break appended above, becomes .bak and replaces any
            // earlier one; the rebuilt .tmp then takes the log's name.
            File.Delete(bakPath);
            File.Move(logPath, bakPath);
            File.Move(tmpPath, logPath);

            return true;
        }
        #endregion
        #region Method: CopyToFollowingRootElement_
        /// <summary>
        /// 現在位置ルート要素以後の内容を複写する。
        /// </summary>
        /// <param name="writer">複写先XMLライタ</param>
        /// <param name="reader">XMLリーダー</param>
        private static bool CopyToFollowingRootElement_(XmlWriter writer, XmlReader reader)
        {
            // Reads from the start of the document and re-writes each node until the first element
            // named log has had its start tag written, which leaves the reader on that element.
            bool isFind = false;

            try
            {
                while (isFind == false && reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Only the element name is copied, not its attributes, so a root that
                            // had attributes is rebuilt without them; elements before the root are
                            // opened the same way.
                            writer.WriteStartElement(reader.Name);
                            if (reader.Name == RootElementName)
                            {
                                isFind = true;
                            }
                            break;
                        case XmlNodeType.Text:
                            writer.WriteString(reader.Value);
                            break;
                        case XmlNodeType.ProcessingInstruction:
                        case XmlNodeType.XmlDeclaration:
                            // An XML declaration is re-written through WriteProcessingInstruction
                            // with the name "xml", which a document writer accepts as the
                            // declaration at the start.
                            writer.WriteProcessingInstruction(reader.Name, reader.Value);
                            break;
                        case XmlNodeType.SignificantWhitespace:
                            writer.WriteWhitespace(reader.Value);
                            break;
                        case XmlNodeType.Comment:
                            writer.WriteComment(reader.Value);
                            break;
                        case XmlNodeType.EndElement:
                            writer.WriteFullEndElement();
                            break;
                    }
                }
                // Flushing puts the prologue into the .tmp stream. An XmlException while reading
                // ends the search, and the result is whether the root was reached before it.
                writer.Flush();
            }
            catch (XmlException)
            {
            }

            return isFind;
        }
        #endregion
    }
}
