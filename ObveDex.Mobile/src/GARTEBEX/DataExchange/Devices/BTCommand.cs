/*
 * Builds and parses the text commands of a device file-exchange protocol. Every command is a fixed
 * prefix from _CommandList followed by a payload; file-info commands carry
 * "relativePath,modified,size". AnalyzeCommand identifies a received message by its prefix. For
 * directory and file requests it builds the reply list through BTHelper: one SendInfo line per
 * local entry, always closed by an EOF line. SetFileInfo does the reverse, turning received
 * SendInfo lines into SyncFileInfo objects. Received payloads are expected to end with one extra
 * character, which the parsers strip.
 */
using GARTEBEX.DataExchange.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GARTEBEX.DataExchange.Devices
{
    /// <summary>
    /// An instance's path, modification time and size are used only by SendInfo(), SendFile() and
    /// RecvFile(). The other builders and all parsers ignore them, so a parameterless instance is
    /// enough for those.
    /// </summary>
    public class BTCommand
    {
        /// <summary>
        /// Values start at -1 for DEFAULT, and GetCommandType and AnalyzeCommand return (Type)(-1)
        /// for any message they cannot identify.
        /// </summary>
        public enum Type
        {
            DEFAULT = -1,   //コマンドなし
            GetDirectory,   //ディレクトリ構造転送要求
            GetFiles,       //ディレクトリ内ファイル要求(サブフォルダを含む)
            SendFile,       //ファイルの送信通知
            RecvFile,       //ファイルの受信要求（未使用）
            SendInfo,       //ファイル情報の送信通知
            EOF,            //通信終了
            ACK,            //ファイル送受信応答
            NAK,            //処理エラー
            PSH             //回線転送要求（非推奨、未使用）
        }
        /// <summary>
        /// Each prefix is the enum name plus a colon, and GetData relies on this by skipping
        /// Name.Length + 1 characters. No prefix begins another, so at most one matches a message.
        /// DEFAULT and PSH have no entry, so they are never built or recognised.
        /// </summary>
        private static readonly Dictionary<Type, string> _CommandList = new Dictionary<Type, string>()
        {
            {Type.GetDirectory, "GetDirectory:" },
            {Type.GetFiles, "GetFiles:" },
            {Type.SendFile, "SendFile:" },
            {Type.RecvFile, "RecvFile:" },
            {Type.SendInfo, "SendInfo:" },
            {Type.EOF, "EOF:" },
            {Type.ACK, "ACK:" },
            {Type.NAK, "NAK:" }
        };

        private string _relativePath { get; set; }
        public string RelativePath => _relativePath;

        private DateTime? _modifiedOnRemote { get; set; }
        /// <summary>
        /// Empty when unset. Otherwise it uses DateTime.ToString() in the current culture, which
        /// GetSyncData later reads back with DateTime.Parse.
        /// </summary>
        private string ModifiedOnRemote => (!_modifiedOnRemote.HasValue) ? string.Empty : _modifiedOnRemote.ToString();

        private long _size { get; set; }
        /// <summary>
        /// Gives "0" when no size was supplied.
        /// </summary>
        public string Size => _size.ToString();

        public BTCommand() { }
        public BTCommand(string relativePath)
        {
            _relativePath = relativePath;
        }

        public BTCommand(string relativePath, DateTime? modifiedOnRemote, long size)
        {
            _relativePath = relativePath;
            _modifiedOnRemote = modifiedOnRemote;
            _size = size;
        }

        /// <summary>
        /// The path builders return an empty string rather than a bare prefix when path is null or
        /// empty.
        /// </summary>
        public string GetDirectory(string path)
        {
            return MakeStr(Type.GetDirectory, path);
        }

        public string GetFiles(string path)
        {
            return MakeStr(Type.GetFiles, path);
        }

        public string SendFile(string path)
        {
            return MakeStr(Type.SendFile, path);
        }

        public string RecvFile(string path)
        {
            return MakeStr(Type.RecvFile, path);
        }

        public string SendInfo()
        {
            // Both a path and a modification time are required; without them the result is an
            // empty string, which GetFileInfo still adds to its reply list.
            if (string.IsNullOrEmpty(_relativePath) || !_modifiedOnRemote.HasValue)
                return string.Empty;

            // 相対パス, 最終更新日時, ファイルサイズ
            return $"{_CommandList[Type.SendInfo]}{RelativePath},{ModifiedOnRemote},{Size}";
        }

        public string SendFile()
        {
            if (string.IsNullOrEmpty(_relativePath) || !_modifiedOnRemote.HasValue)
                return string.Empty;

            // 相対パス, 最終更新日時, ファイルサイズ
            return $"{_CommandList[Type.SendFile]}{RelativePath},{ModifiedOnRemote},{Size}";
        }

        public string RecvFile()
        {
            if (string.IsNullOrEmpty(_relativePath))
                return string.Empty;

            return $"{_CommandList[Type.RecvFile]}{RelativePath}";
        }

        public string EOF()
        {
            return _CommandList[Type.EOF];
        }

        public string ACK()
        {
            return _CommandList[Type.ACK];
        }

        /// <summary>
        /// With a message, NAK("busy") gives "NAK:busy"; with a null or empty message the result is
        /// just "NAK:".
        /// </summary>
        public string NAK(string mes)
        {
            if (!string.IsNullOrEmpty(mes))
            {
                return $"{_CommandList[Type.NAK]}{mes}";
            }

            return _CommandList[Type.NAK];
        }

        //受信したメッセージからコマンドを判定する
        public Type AnalyzeCommand(string mes, ref List<string> sendList, ref SyncFileInfo sendInfo)
        {
            // A null sendList returns DEFAULT without even classifying the message, so callers
            // must pass an existing list. sendList is replaced only for GetDirectory and GetFiles,
            // and sendInfo only for RecvFile; other types leave both untouched.
            if (sendList == null)
                return (Type)(-1);

            Type ret = GetCommandType(mes);
            switch (ret)
            {
                case Type.GetDirectory: //フォルダ
                    // Directory requests reply with subfolder names taken from GetLocalJobLists.
                    sendList = GetFileInfo(mes, ret, false);
                    break;

                case Type.GetFiles: //ファイル
                    // File requests reply with each file's relative path taken from GetLocalFiles.
                    sendList = GetFileInfo(mes, ret, true);
                    break;

                case Type.RecvFile:  //ファイル送信要求（未使用）
                    string relativePath = GetData(mes, Type.RecvFile);
                    if (!string.IsNullOrEmpty(relativePath))
                    {
                        // Drops the payload's final character, just as GetFileInfo and GetSyncData
                        // do.
                        relativePath = relativePath.Substring(0, relativePath.Length - 1);
                        var dir = Path.GetDirectoryName(relativePath);
                        var fileInfos = BTHelper.GetLocalFiles(dir);
                        // Lists the files in the requested path's directory and picks the one
                        // whose FullPath equals the payload exactly. sendInfo becomes null when
                        // none matches.
                        sendInfo = (fileInfos.Where(x => x.FullPath == relativePath)).FirstOrDefault();
                    }
                    else
                    {
                        sendInfo = null;
                    }
                    break;

                case Type.SendInfo: //ファイル情報
                case Type.EOF:
                case Type.ACK:  //ファイル送受信応答
                case Type.NAK:  //処理エラー
                    //送信なし
                    break;
            }

            return ret;
        }

        private Type GetCommandType(string mes)
        {
            if (string.IsNullOrEmpty(mes))
                return (Type)(-1);

            try
            {
                // Matching is by prefix only; the empty catch turns any failure while matching
                // into DEFAULT.
                if (_CommandList.Any(x => mes.StartsWith(x.Value)))
                {
                    var key = _CommandList.Where(x => mes.StartsWith(x.Value)).First();
                    return key.Key;
                }
            }
            catch { }

            return (Type)(-1);
        }

        private List<string> GetFileInfo(string mes, Type type, bool isFile)
        {
            var ret = new List<string>();

            string temp = GetData(mes, type);
            if (!string.IsNullOrEmpty(temp))
            {
                // Removes the one trailing character of the payload. For example, "GetFiles:docs"
                // plus one trailing character gives the root path "docs".
                temp = temp.Substring(0, temp.Length - 1);
                List<SyncFileInfo> fileInfos = null;
                if(isFile)
                {
                    fileInfos = BTHelper.GetLocalFiles(temp);
                }
                else
                {
                    fileInfos = BTHelper.GetLocalJobLists(temp);
                }
                
                foreach (var item in fileInfos)
                {
                    // Folders are announced by bare name and files by RelativePath. Entries
                    // lacking a path or ModifiedOnLocal become empty strings in the list.
                    var command = new BTCommand(isFile ? item.RelativePath : item.FileName, item.ModifiedOnLocal, item.Size);
                    ret.Add(command.SendInfo());
                }
            }
            // EOF is appended even when the payload was empty or nothing was found, so every reply
            // ends with exactly one "EOF:" line.
            var eofCommand = new BTCommand();
            ret.Add(eofCommand.EOF());

            return ret;
        }

        //受信したメッセージリストから同期ファイル情報を取得
        public List<SyncFileInfo> SetFileInfo(List<string> list)
        {
            // A null list gives an empty result. Lines that do not parse as SendInfo data are
            // skipped instead of failing the whole list.
            var ret = new List<SyncFileInfo>();
            if (list == null)
                return ret;

            foreach (var mes in list)
            {
                // Every line is treated as SendInfo; GetData skips that prefix's length without
                // checking the text.
                string data = GetData(mes, Type.SendInfo);
                if (!string.IsNullOrEmpty(data))
                {
                    var syncData = GetSyncData(data);
                    if(syncData != null)
                        ret.Add(syncData);
                }
            }

            return ret;
        }

        /// <summary>
        /// Parses one message of the given type, returning null for empty input or for a payload
        /// that GetSyncData rejects.
        /// </summary>
        public SyncFileInfo SetFileInfo(string mes, Type type)
        {
            if (string.IsNullOrEmpty(mes))
                return null;

            string data = GetData(mes, type);
            if (string.IsNullOrEmpty(data))
                return null;
            return GetSyncData(data);
        }

        private string GetData(string mes, Type type)
        {
            if (string.IsNullOrEmpty(mes))
                return string.Empty;

            // Skips the enum name and its colon, for example 9 characters for SendInfo, without
            // checking that mes really starts with that prefix. mes must therefore be at least
            // that long.
            return mes.Substring(type.ToString().Length + 1);
        }

        private string MakeStr(Type type, string str)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;

            return $"{_CommandList[type]}{str}";
        }

        //ファイル情報(日付,サイズ)からSyncFileInfoを作成
        private SyncFileInfo GetSyncData(string mes)
        {
            // Malformed payloads give null instead of an exception.
            if (string.IsNullOrEmpty(mes))
                return null;
            try
            {
                mes = mes.Substring(0, mes.Length - 1);

                var data = mes.Split(',');
                // Exactly three comma-separated parts are required (path, time, size), so a path
                // or time text containing a comma gives null.
                if (data.Length != 3)
                {
                    return null;
                }

                var date = DateTime.Parse(data[1]);
                var size = long.Parse(data[2]);

                // For example, the payload "dir/a.txt,<time>,42" gives FileName "a.txt",
                // RelativePath "dir/a.txt" and Size 42, with ModifiedOnRemote and SyncDate both
                // set to the parsed time. The entry is marked remote and not present locally.
                return new SyncFileInfo
                {
                    FileName = Path.GetFileName(data[0]),
                    ModifiedOnRemote = date,
                    IsRemoteFile = true,
                    PhysicallyExists = false,
                    RelativePath = data[0],
                    Size = size,
                    SyncDate = date
                };
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
