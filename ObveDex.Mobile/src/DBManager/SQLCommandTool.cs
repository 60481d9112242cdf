/*
 * Wraps command execution, reader creation and connection opening in one retry pattern. Each entry
 * method calls a private attempt helper up to two times, sleeps 500 ms after each failed attempt,
 * and then makes one last unguarded call whose exception reaches the caller. The helpers recover
 * in different ways: the non-query helper runs VACUUM on the same command and re-executes it, the
 * reader helper only reports failure, and the open helper runs a cleanup executable found beside
 * the running assembly and waits for it. No state is shared between calls.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Threading;

namespace ObveDex.Mobile.DBManager
{
    class SQLCommandTool
    {
        /// <summary>
        /// [共通]
        /// データベース登録メソッド
        /// データベースに対するExecuteNonQueryを呼び出すにラップングされたメゾットで
        /// 失敗した場合は間隔をあけて再試行する
        /// </summary>
        /// <returns></returns>
        /// <param name="sqlCommand"></param>
        internal static int ExecuteNonQuery(DbCommand sqlCommand)
        {
            // -1 is only a starting value; every path that returns overwrites it with the
            // affected-row count.
            int data = -1;
            // There are two guarded attempts, and each failed one is followed by a 500 ms sleep
            // before the next attempt or the final call.
            for (int i = 0; i < 2; ++i)
            {
                // The helper returns true or throws, because its catch block re-executes without a
                // guard. An exception from the VACUUM or the second execution therefore leaves
                // this method at once.
                if (ExecuteNonQueryMain(sqlCommand, ref data))
                {
                    return data;
                }
                System.Threading.Thread.Sleep(500);
            }
            // Reached only if both attempts return false; it has no catch, so the provider's
            // exception propagates.
            data = sqlCommand.ExecuteNonQuery();
            return data;
        }

        /// <summary>
        /// [共通]
        /// データベース登録メソッド
        /// データベースに対するExecuteNonQueryを呼び出すにラップングされたメゾットで
        /// エラー終了した場合に、VACUUMを実行してから再実行する
        /// </summary>
        /// <returns></returns>
        /// <param name="sqlCommand"></param>
        /// <param name="data"></param>
        private static bool ExecuteNonQueryMain(DbCommand sqlCommand, ref int data)
        {
            bool isSuccess = false;
            try
            {
                data = sqlCommand.ExecuteNonQuery();
                isSuccess = true;
            }
            catch
            {
                // The original text is saved so the same command object can carry the VACUUM
                // statement and then be restored for the repeat execution.
                string commandtmp = sqlCommand.CommandText;
                sqlCommand.CommandText = "VACUUM";
                sqlCommand.ExecuteNonQuery();
                sqlCommand.CommandText = commandtmp;
                // Any exception here is not caught and propagates through ExecuteNonQuery.
                data = sqlCommand.ExecuteNonQuery();
                isSuccess = true;
            }
            return isSuccess;
        }

        /// <summary>
        /// [共通]
        /// データベースからデータ取得関連メソッド
        /// データベースに対するExecuteReaderを呼び出すにラップングされたメゾットで
        /// 失敗した場合は間隔をあけて再試行する
        /// </summary>
        /// <returns></returns>
        /// <param name="sqlCommand"></param>
        internal static DbDataReader ExecuteReader(DbCommand sqlCommand)
        {
            DbDataReader data = null;
            for (int i = 0; i < 2; ++i)
            {
                if (ExecuteReaderMain(sqlCommand, ref data))
                {
                    return data;
                }
                Thread.Sleep(500);
            }
            //最後に条件を問わずに実施する
            data = sqlCommand.ExecuteReader();
            return data;
        }

        /// <summary>
        /// [共通]
        /// データベースからデータ取得関連メソッド
        /// データベースに対するExecuteReaderを呼び出し、成功したかどうかを返す
        /// </summary>
        /// <returns></returns>
        /// <param name="sqlCommand"></param>
        /// <param name="data"></param>
        private static bool ExecuteReaderMain(DbCommand sqlCommand, ref DbDataReader data)
        {
            bool isSuccess = false;
            // All exceptions are swallowed so the caller can pause and retry; data keeps its
            // previous value on failure.
            try
            {
                data = sqlCommand.ExecuteReader();
                isSuccess = true;
            }
            catch
            {
            }
            return isSuccess;
        }

        /// <summary>
        /// [共通]
        /// データベース接続メソッド
        /// 接続に失敗した場合に、クリーンアップ用のプロセスを起動して復帰し、再接続する
        /// </summary>
        /// <param name="sqlconnection"></param>

        internal static void Open(DbConnection sqlconnection)
        {
            for (int i = 0; i < 2; ++i)
            {
                if (OpenMain(sqlconnection))
                {
                    return;
                }
                Thread.Sleep(500);
            }
            //最後に条件を問わずに実施する
            sqlconnection.Open();
        }

        /// <summary>
        /// [共通]
        /// データベース接続メソッド
        /// 接続に失敗した場合に、クリーンアップ用のプロセスを起動して終了を待つ
        /// </summary>
        /// <returns></returns>
        /// <param name="sqlconnection"></param>
        private static bool OpenMain(DbConnection sqlconnection)
        {
            bool isSuccess = false;
            try
            {
                sqlconnection.Open();
                isSuccess = true;
            }
            catch
            {
                // CreateCommand wraps both the executable path and the database name in double
                // quotes, so a value with spaces reaches the process as one argument. WaitForExit
                // blocks until the cleanup ends, and the false result then makes Open sleep and
                // try again.
                string dataBasename = CreateCommand(sqlconnection.Database);
                Process.Start(CreateCommand(SqlServerCeCleanPath), dataBasename).WaitForExit();
            }
            return isSuccess;
        }
        private static string SqlServerCeCleanPath
        {
            get
            {
                Uri assemblyPath=new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase);
                return Path.Combine(Path.GetDirectoryName(assemblyPath.LocalPath+Uri.UnescapeDataString(assemblyPath.Fragment)), "SqlServerCeClean.exe");
            }
        }
        private static string CreateCommand(string path)
        {
            return string.Format("\"{0}\"", path);
        }

    }


}
