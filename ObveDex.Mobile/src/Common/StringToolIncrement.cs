/*
 * Adds a signed amount to a number held as a digit string while keeping its width. Inputs under 10
 * characters are parsed as one Int64, clamped at zero, zero-padded to the input length and
 * prefixed with the separator. Longer inputs are cut into chunks of up to 10 characters: list[0]
 * gets the amount, Up and Down flags from CheckIncrement pass +1 or -1 on to later chunks, and
 * Combine joins the chunks from last to first. A chunk with a leading zero is held with 10^length
 * added so its zeros survive, and Combine strips that extra digit again.
 */
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.Common
{
    internal class StringToolIncrement
    {
        /// <summary>
        /// Null or empty input returns only addNum as text, without the separator, and the long
        /// path ignores the separator as well; on the short path "007" with 5 and "-" gives "-012".
        /// </summary>
        internal static string AddNum(string input, int addNum, string sepalater) //Number
        {
            if (input == null || input == String.Empty)
            {
                return addNum.ToString();
            }

            String ret = String.Empty;

            if (input.Length < 10)
            {
                ret = AddNumNormal(input, addNum, sepalater);
            }
            else
            {
                ret = AddNumNormalEx(input, addNum);
            }
            return (ret);
        }

        /// <summary>
        /// Int64.Parse throws on text that is not a number. The "d" format sets only a minimum
        /// width, so "999" plus 1 gives "1000", while "003" minus 5 clamps to 0 and gives "000".
        /// </summary>
        private static string AddNumNormal(string input, int addNum, string sepalater)
        {
            #region
            long strParse = Int64.Parse(input);
            strParse = strParse + addNum;
            #endregion

            if (strParse < 0)
            {
                strParse = 0;
            }
            #region

            string tmpFormatNum = "d";
            tmpFormatNum += input.Length.ToString();
            string outputStr = String.Empty;
            outputStr += strParse.ToString(tmpFormatNum);

            return (sepalater + outputStr);
            #endregion
        }

        private static string AddNumNormalEx(string input, int addNum)
        {
            #region
            List<IncrementDataEx> dataList = new List<IncrementDataEx>();
            AddToList(input, dataList);
            IncrementAddNum(addNum, dataList);
            return Combine(input, dataList);
            #endregion
        }

        /// <summary>
        /// A chunk is flushed every 10 characters of StrRev(input) and the remainder last, so a
        /// 23-character input gives chunks of 10, 10 and 3 in list order; AddToListMain applies
        /// StrRev again to each chunk.
        /// </summary>
        private static void AddToList(string input, List<IncrementDataEx> list)
        {
            #region
            string reverseStr = StringToolDivide.StrRev(input);
            string result = String.Empty;

            for (int i = 0; i < reverseStr.Length; i++)
            {
                result += reverseStr.Substring(i, 1);

                if (result.Length >= 10)
                {
                    AddToListMain(result, list);
                    result = String.Empty;
                }
            }

            if (result != String.Empty)
            {
                AddToListMain(result, list);
                result = String.Empty;
            }
            #endregion
        }

        private static void AddToListMain(string str, List<IncrementDataEx> list)
        {
            #region
            str = StringToolDivide.StrRev(str);
            IncrementDataEx data = new IncrementDataEx();

            SetupIncrementData(str, data.InputData);
            SetupIncrementData(str, data.AddData);

            list.Add(data);
            #endregion
        }

        /// <summary>
        /// A leading zero would be lost by the parse, so 10^length is added: "0042" becomes 10042
        /// with AddFlag set, and adding 1 later gives 10043, which Combine trims to "0043".
        /// </summary>
        private static void SetupIncrementData(string str, IncrementData data)
        {
            data.DataNum = Int64.Parse(str);
            data.DataStr = str;

            data.DataNum = data.DataNum;
            data.DataStr = str;

            if (str.Substring(0, 1) == "0")
            {
                data.DataNum += (long)(Math.Pow(10, str.Length));
                data.DataStr = data.DataNum.ToString();
                data.AddFlag = true;
            }
        }

        /// <summary>
        /// Only list[0] gets addNum; each chunk marked Up gives +1 to the next, and if the last one
        /// is Up a chunk "1" is appended as the highest place. Example: "9999999999" plus 1 turns
        /// its single chunk into 10000000000, marked Up, so "1" is appended and Combine yields
        /// "10000000000".
        /// </summary>
        private static void IncrementAddNum(int addNum, List<IncrementDataEx> list)
        {
            #region
            IncrementMain(addNum, list[0]);

            if (list[0].IncrementFlag == IncrementDataEx.IncrementType.Up)
            {
                for (int i = 1; i < list.Count; i++)
                {
                    if (list[i - 1].IncrementFlag == IncrementDataEx.IncrementType.Up)
                    {
                        IncrementMain(1, list[i]);
                    }
                }

                if (list[list.Count - 1].IncrementFlag == IncrementDataEx.IncrementType.Up)
                {
                    AddToListMain("1", list);
                }
            }
            else if (list[0].IncrementFlag == IncrementDataEx.IncrementType.Down)
            {
                // On Down the next chunk gets -1 and the lower chunk's AddFlag is cleared, because
                // its value has lost the added leading digit: "0000000000" is held as 10000000000,
                // and minus 1 gives 9999999999, which must be emitted whole.
                for (int i = 1; i < list.Count; i++)
                {
                    if (list[i - 1].IncrementFlag == IncrementDataEx.IncrementType.Down)
                    {
                        IncrementMain(-1, list[i]);
                        list[i - 1].AddData.AddFlag = false;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// A sum of zero or less leaves the chunk text empty, and Combine then skips that chunk.
        /// </summary>
        private static void IncrementMain(int addNum, IncrementDataEx data)
        {
            #region
            data.AddData.DataNum = data.InputData.DataNum + addNum;

            if (data.AddData.DataNum > 0)
            {
                data.AddData.DataStr = data.AddData.DataNum.ToString();
            }
            else
            {
                data.AddData.DataStr = String.Empty;
            }
            data.CheckIncrement();

            // A chunk that shrank without a borrow keeps its width with leading zeros.
            if (data.IncrementFlag == IncrementDataEx.IncrementType.None && data.AddData.DataStr != String.Empty)
            {
                data.AddData.DataStr = data.AddData.DataStr.PadLeft(data.InputData.DataStr.Length, '0');
            }
            #endregion
        }

        /// <summary>
        /// A chunk longer than 10 characters or marked AddFlag loses its first character, either
        /// the carry digit or the added 10^length digit; if every chunk came out empty, the input
        /// is returned unchanged.
        /// </summary>
        private static string Combine(string input, List<IncrementDataEx> list)
        {
            #region
            string result = String.Empty;

            for (int i = list.Count - 1; i >= 0; i--)
            {
                string tmp = list[i].AddData.DataStr;

                if (tmp != String.Empty)
                {
                    if ((tmp.Length > 10) || (list[i].AddData.AddFlag))
                    {
                        tmp = tmp.Substring(1, tmp.Length - 1);
                    }
                    result += tmp;
                }
            }

            if (result == String.Empty)
            {
                return input;
            }

            return result;
            #endregion
        }

        #region
        /// <summary>
        /// One chunk's value in text and number form; AddFlag marks a DataNum that carries an added
        /// leading 1, which Combine must strip.
        /// </summary>
        private class IncrementData
        {

            #region
            private String m_DataStr = String.Empty;
            public String DataStr
            {
                get { return (m_DataStr); }
                set { m_DataStr = value; }
            }
            #endregion

            #region
            private Int64 m_DataNum = -1;
            public Int64 DataNum
            {
                get { return (m_DataNum); }
                set { m_DataNum = value; }
            }
            #endregion

            #region
            private bool m_AddFlag = false;
            public bool AddFlag
            {
                get { return (m_AddFlag); }
                set { m_AddFlag = value; }
            }
            #endregion
        }
        #endregion

        #region
        /// <summary>
        /// InputData keeps the chunk as parsed and AddData the result after adding; AddToListMain
        /// sets both the same way, so a chunk no carry reaches is combined from its original text.
        /// </summary>
        private class IncrementDataEx
        {

            public enum IncrementType
            {
                None = 0,
                Up = 1,
                Down = 2
            }

            #region
            private IncrementData m_InputData = new IncrementData();
            public IncrementData InputData
            {
                get { return (m_InputData); }
            }
            #endregion

            #region
            private IncrementData m_AddData = new IncrementData();
            public IncrementData AddData
            {
                get { return (m_AddData); }
            }
            #endregion

            private IncrementType m_IncrementFlag = IncrementType.None;
            public IncrementType IncrementFlag
            {
                get { return (m_IncrementFlag); }
                private set { m_IncrementFlag = value; }
            }

            /// <summary>
            /// Only a change in length sets a flag: growing past 10 characters is Up and shrinking
            /// from more than 10 is Down. Padded chunks already hold 11 characters, so "0999999999"
            /// plus 1 goes from 10999999999 to 11000000000 and stays None.
            /// </summary>
            public void CheckIncrement()
            {
                if (AddData.DataStr.Length != InputData.DataStr.Length)
                {
                    if (AddData.DataStr.Length > InputData.DataStr.Length)
                    {
                        if (AddData.DataStr.Length > 10)
                        {
                            IncrementFlag = IncrementType.Up;

                        }
                        else
                        {
                            IncrementFlag = IncrementType.None;
                        }
                    }
                    else
                    {
                        if (InputData.DataStr.Length > 10)
                        {
                            IncrementFlag = IncrementType.Down;
                        }
                        else
                        {
                            IncrementFlag = IncrementType.None;
                        }
                    }
                }
                else
                {
                    IncrementFlag = IncrementType.None;
                }
            }
        }
        #endregion
    }
}
