/*
 * Builds SQL WHERE-clause text by string concatenation. ConvertWildCard processes user text: it
 * doubles quote characters, turns '*' and '?' into LIKE wildcards, and returns a fragment that
 * starts with a space so the Make methods can append it straight after a column name. The Command
 * methods bind these fragments to fixed columns (PointName, FCode, PointID, HorizontalID,
 * PointType). CommandLink joins two or three fragments with AND or OR and adds no parentheses.
 */
using System;




namespace ObveDex.Mobile.DBManager
{
   class SqlHelper
    {
        public const string IgnoreCondition = "_ThisConditionIsIgnored";

        /// <summary>
        /// データベースのワイルドカードの変換機能
        /// TSにあわせて判定条件を変更
        /// WHERE句の条件文
        /// </summary>
        /// <param name="text">特殊文字を含んでいる可能性がある文字列</param>
        /// <returns>SQLコマンドが使用できる形式の文字列</returns>
        public static string ConvertWildCard(string text)
        {
            // This is the equality form: text without wildcards is compared with '=', while
            // ConvertWildCardLike uses an escaped LIKE instead.
            return ConvertWildCard(text, false);
        }

        /// <summary>
        /// データベースのワイルドカードの変換機能
        /// TSにあわせて判定条件を変更
        /// WHERE句の条件文
        /// </summary>
        /// <param name="text">特殊文字を含んでいる可能性がある文字列</param>
        /// <param name="flag">LIKE使用フラグ</param>
        /// <returns>SQLコマンドが使用できる形式の文字列</returns>
        static string ConvertWildCard(string text, bool flag)
        {
            string result;

            // null is handled before ConvertSpecialChar, whose Replace call would fail on a null
            // string. It yields IS NULL, because = NULL matches no rows in SQL.
            if (null == text)
            {
                //TSにあわせてIS NULLに修正
                result = " IS NULL";
            }
            else
            {
                // first pass: Remove escaping character
                text = ConvertSpecialChar(text);

                // '*' | '?' が入っていなかった場合、= 'xxx' と同義
                int i = text.IndexOfAny(new char[] { '*', '?' });
                // Quote doubling adds only quote characters, so this wildcard search is unaffected
                // by it. With flag false, A'B becomes  = 'A''B'. With flag true, a_b becomes  LIKE
                // 'a\_b' ESCAPE '\'.
                if (0 > i)
                {
                    // 入っていなかったら = 条件 ('SYMBOL表示と同じ動き')
                    if (false == flag)
                    {
                        result = " = '" + text + "'";
                    }
                    else
                    {
                        // LIKE makes the match ignore case; '%', '_' and '\' are escaped so that
                        // no other text matches.
                        result = " LIKE '" + text.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "' ESCAPE '\\'";
                    }
                }
                // '*' | '?' が入っていたら LIKE 'xxx%xxx' または 'xxx_xxx'
                else
                {
                    // second pass: Replace wild char and escape '%' and '_'
                    char[] buf = new char[text.Length * 2];
                    // Each input character writes at most two output characters ('%' and '_'
                    // become a backslash pair), so a buffer of twice the length cannot overflow.
                    // bufLength counts the characters actually used.
                    int bufLength = 0;

                    // Flag if previous character is '\\'
                    bool escaping = false;
                    // Example: ab*c? maps to  LIKE 'ab%c_' ESCAPE '\', and 50%* maps to  LIKE
                    // '50\%%' ESCAPE '\'.
                    for (int j = 0; j < text.Length; ++j)
                    {
                        // The character after a backslash is copied as it is and the backslash is
                        // dropped, so \* stays a literal asterisk instead of becoming '%'.
                        if (true == escaping)
                        {
                            buf[bufLength++] = text[j];
                            escaping = false;
                            continue;
                        }

                        switch (text[j])
                        {
                            // Set next character is escaping char
                            case ('\\'):
                                {
                                    // Nothing is written for the backslash itself, so a backslash
                                    // at the very end of the text disappears.
                                    escaping = true;
                                }
                                break;
                            case ('%'):
                            case ('_'):
                                {
                                    // This backslash matches the ESCAPE '\' clause appended below,
                                    // so a literal percent or underscore in the input matches only
                                    // itself.
                                    buf[bufLength++] = '\\';
                                    buf[bufLength++] = text[j];
                                    break;
                                }
                            case ('*'):
                                {
                                    buf[bufLength++] = '%';
                                    break;
                                }
                            case ('?'):
                                {
                                    buf[bufLength++] = '_';
                                    break;
                                }
                            default:
                                {
                                    buf[bufLength++] = text[j];
                                    break;
                                }
                        }
                    }

                    result = " LIKE '" + (new string(buf, 0, bufLength)) + "' ESCAPE '\\'";
                }
            }
            return result;
        }


        /// <summary>
        /// データベースのワイルドカードの変換機能
        /// ワイルドカードが入って入力しても使える条件文
        /// </summary>
        /// <param name="text">特殊文字を含んでいる可能性がある文字列</param>
        /// <returns>SQLコマンドが使用できる形式の文字列</returns>
        public static string ConvertWildCardLike(string text)
        {
            // Same conversion, except that text without '*' or '?' becomes an escaped LIKE instead
            // of '='.
            return ConvertWildCard(text, true);
        }

        /// <summary>
        /// 特殊文字列の変換
        /// </summary>
        /// <param name="text">特殊文字が含まれているもしれない文字列</param>
        /// <returns>SQLで正当に解釈できる文字列</returns>
        public static string ConvertSpecialChar(string text)
        {
            // convert quote characters: '\'' -> '\'\'', '"' -> '""'
            return text.Replace("'", "''").Replace("\"","\"\"");
        }

        #region 条件文

        /// <summary>
        /// コマンド文を作る(指定したIDのもの)
        /// </summary>
        /// <param name="input"></param>
        /// <param name="searchID"></param>
        /// <returns></returns>
        public static string MakeID(string input, int searchID)
        {
            // Produces text such as PointID = 5; the column text is inserted exactly as given.
            return string.Format("{0} = {1}", input, searchID.ToString());
        }

        /// <summary>
        /// コマンド文を作る(指定したIDのもの)
        /// </summary>
        /// <param name="input"></param>
        /// <param name="searchID"></param>
        /// <returns></returns>
        public static string MakeID(string input, Nullable<int> searchID)
        {
            //"= 1" or "IS NULL"が返ってくる想定
            string commandText = string.Format("{0} = {1}", input, searchID.ToString());
            // Both forms are built up front, but the '=' form is returned only when searchID has a
            // value. For 3 the result is col = 3; for null it is col IS NULL.
            string commandNullText = string.Format("{0} IS NULL", input);

            //分かり易くif文を分かれてある
            if (!searchID.HasValue)
            {
                //NULLの場合は、IS NULL条件で検索を行う
                return commandNullText;
            }

            return commandText;
        }
       

        /// <summary>
        /// コマンド文を作る(指定した文字のもの)
        /// </summary>
        /// <param name="input"></param>
        /// <param name="searchName"></param>
        /// <returns></returns>
        public static string MakeString(string input, string searchName)
        {
            // No separator is added because ConvertWildCard's result starts with a space: FCode
            // with A* gives FCode LIKE 'A%' ESCAPE '\'.
            return string.Format("{0}{1}", input, ConvertWildCard(searchName));
        }

        /// <summary>
        /// コマンド文を作る(指定した文字のもの)
        /// </summary>
        /// <param name="input"></param>
        /// <param name="searchName"></param>
        /// <returns></returns>
        public static string MakeLike(string input, string searchName)
        {
            return string.Format("{0}{1}", input, ConvertWildCardLike(searchName));
        }

        /// <summary>
        /// コマンド文を二つのコマンド文の結合位置の作成
        /// </summary>
        /// <param name="inputA"></param>
        /// <param name="inputB"></param>
        /// <param name="mode">TRUEAND FALSE OR</param>
        /// <returns></returns>
        public static string CommandLink(string inputA, string inputB, bool mode)
        {
            // mode true joins with AND and false with OR. No parentheses are added, so a caller
            // that combines the result with further conditions has to wrap it.
            if (false == mode)
            {
                return SqlCommandOr(inputA, inputB);
            }
            else
            {
                return SqlCommandAdd(inputA, inputB);
            }


        }

        private static string SqlCommandAdd(string inputA, string inputB)
        {
            return string.Format("{0} AND {1}", inputA, inputB);
        }

        private static string SqlCommandOr(string inputA, string inputB)
        {
            return string.Format("{0} OR {1}", inputA, inputB);
        }

        /// <summary>
        /// コマンド文を三つのコマンド文の結合位置の作成
        /// </summary>
        /// <param name="inputA"></param>
        /// <param name="inputB"></param>
        /// <param name="inputC"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static string CommandLink(string inputA, string inputB, string inputC, bool mode)
        {
            // The first two inputs are always joined with AND, and mode picks only the operator
            // before inputC. With mode false the text is A AND B OR C, which SQL evaluates as (A
            // AND B) OR C because AND binds tighter.
            return CommandLink(CommandLink(inputA, inputB, true), inputC, mode);
        }
        #endregion


        #region 共通項目を用いたコマンド作成

        internal static string MakeTypeCondition(int pointType)
        {
            // A non-zero pointType is treated as a bit mask: 6 gives (PointType & 6) != 0, which
            // matches rows with bit value 2 or 4 set. Zero cannot be tested by a mask, so it
            // selects rows whose PointType is exactly 0.
            if (pointType != 0)
            {
                return string.Format("(PointType & {0}) != 0", pointType);
            }
            else
            {
                return "PointType = 0";
            }
        }


        /// <summary>
        /// PointNameコマンドを作る
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string CommandPointName(string name)
        {
            // Names always use the LIKE form, so a name without wildcards is still matched through
            // an escaped LIKE rather than '='.
            return MakeLike("PointName", name);
        }

        /// <summary>
        /// FCodeコマンドを作る
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string CommandFCode(string code)
        {
            // Codes use '=' unless they contain '*' or '?'.
            return MakeString("FCode", code);
        }

        /// <summary>
        /// Pointのコマンドを作る
        /// </summary>
        /// <param name="pointID"></param>
        /// <returns></returns>
        public static string CommandPointID(int pointID)
        {
            return MakeID("PointID", pointID);
        }

        /// <summary>
        /// HorizontalIDコマンドを作る
        /// </summary>
        /// <param name="horizontalID"></param>
        /// <returns></returns>
        public static string CommandHorizontalID(int horizontalID)
        {
            return MakeID("HorizontalID", horizontalID);
        }

        /// <summary>
        /// FCode + Point名のコマンドを作る
        /// </summary>
        /// <param name="name"></param>
        /// <param name="code"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static string CommandPointName_FCode(string name, string code, bool mode)
        {
            string commandText1 = CommandPointName(name);
            string commandText2 = CommandFCode(code);


            // Example: name P*, code F1 and mode true give PointName LIKE 'P%' ESCAPE '\' AND
            // FCode = 'F1'.
            return CommandLink(commandText1, commandText2, mode);
        }

        /// <summary>
        /// FCode + Point IDのコマンドを作る
        /// </summary>
        /// <param name="pointID"></param>
        /// <param name="code"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static string CommandPointID_FCode(int pointID, string code, bool mode)
        {
            string commandText1 = CommandPointID(pointID);
            string commandText2 = CommandFCode(code);


            return CommandLink(commandText1, commandText2, mode);
        }

        internal static string CommandFCode_PointType(string code, int pointType, bool mode)
        {
            string commandText1 = CommandFCode(code);
            // pointType 0 yields the exact-zero test instead of a mask test.
            string commandText2 = MakeTypeCondition(pointType);
            return CommandLink(commandText1, commandText2, mode);
        }

        internal static string CommandPointName_PointType(string name, int pointType, bool mode)
        {
            string commandText1 = CommandPointName(name);
            string commandText2 = MakeTypeCondition(pointType);
            return CommandLink(commandText1, commandText2, mode);
        }
        #endregion

    }
}
