/*
 * Parsing helpers for demo script arguments. They split an argument string into
 * whitespace-separated tokens and turn the value part of a KEY=value token into an Angle or a
 * Distance. GetAngle chains GetNumericalString, which keeps the text after the first '=', with
 * ConvertToAngle. ConvertToAngle reads a signed degrees.minutes-seconds number by rewriting it
 * into the hyphenated form parsed as DMS.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// デモスクリプト ツールクラス
    /// </summary>
    internal class DemoScriptTool
    {
        /// <summary>
        /// 引数をスペースで区切って格納
        /// </summary>
        /// <param name="value">引数</param>
        /// <returns>区切られた文字列リスト</returns>
        public static List<string> DivideBySpace( string value )
        {
            // Stays null when the input is empty or contains only whitespace, so callers test for
            // null rather than for an empty list.
            List<string> val = null;
            if( string.IsNullOrEmpty( value ) == true )
            {
                return val;
            }

            // Each match is one run of non-whitespace characters. For example, "HA=90 SPEED=SLOW"
            // yields "HA=90" and "SPEED=SLOW".
            Match match = new Regex( @"(?<DATA>[^\s]+)" ).Match( value );
            while( match.Success == true )
            {
                string v = match.Groups[ "DATA" ].Value;
                if( string.IsNullOrEmpty( v ) == false )
                {
                    if( val == null )
                    {
                        val = new List<string>();
                    }
                    val.Add( v );
                }
                match = match.NextMatch();
            }

            return val;
        }
        /// <summary>
        /// 角度取得
        /// </summary>
        /// <param name="value">角度文字列</param>
        /// <returns>角度</returns>
        public static Angle GetAngle( string value )
        {
            Angle a = Angle.DataEmpty;
            if( string.IsNullOrEmpty( value ) == true )
            {
                return a;
            }

            string str = GetNumericalString( value );
            if( string.IsNullOrEmpty( str ) == false )
            {
                a = ConvertToAngle( str );
            }
    
            return a;
        }
        /// <summary>
        /// 数値文字列抽出
        /// </summary>
        /// <param name="value">角度文字列</param>
        /// <returns>数値文字列</returns>
        public static string GetNumericalString( string value )
        {
            if( string.IsNullOrEmpty( value ) == false )
            {
                int index = value.IndexOf( "=" );
                if( 0 <= index && index < value.Length )
                {
                    string val = value.Substring( index + 1, value.Length - index - 1 );
                    // The pattern is not anchored, so the text passes if it contains a digit
                    // anywhere. "HA=+90.3000" returns "+90.3000", while "HA=" or "SPEED=SLOW"
                    // return an empty string, and GetAngle then gives DataEmpty.
                    if( new Regex( @"[+-]?[0-9]*[.]*[0-9]+" ).Match( val ).Success == true )
                    {
                        return val;
                    }
                }
            }
            return string.Empty;
        }        
        /// <summary>
        /// 距離に変換
        /// </summary>
        /// <param name="value">距離文字列</param>
        /// <returns>距離</returns>
        public static Distance ConvertToDistance( string value )
        {
            if( string.IsNullOrEmpty( value ) == true )
            {
                return Distance.DataEmpty;
            }
            // Expects at least six characters. It inserts a decimal point after the sixth and
            // reads the result in metres, so "0012345" becomes "001234.5".
            return Distance.Parse( value.Substring( 0, 6 ) + "." + value.Substring( 6, value.Length - 6 ), DistanceUnit.Meter );
        }
        /// <summary>
        /// 角度に変換
        /// </summary>
        /// <param name="value">角度文字列</param>
        /// <returns>角度</returns>
        public static Angle ConvertToAngle( string value )
        {
            if( string.IsNullOrEmpty( value ) == true )
            {
                return Angle.DataEmpty;
            }
            
            int mojiretu = 1;
            string StrValue = value;
            // The first '+' or '-' found sets the sign, and that character and everything before
            // it are dropped.
            Match match = new Regex( @"[+-]" ).Match( StrValue );
            if( match.Success == true )
            {
                mojiretu = match.Value == "-" ? -1 : 1;
                int begin = match.Index+1;
                StrValue = StrValue.Substring(begin, StrValue.Length - begin );
            }
            
            // Only the first '.' is replaced. The part before it becomes the degrees and the rest
            // follows a hyphen, with "0" when nothing precedes the dot. For example, "-12.3000"
            // gives sign -1 and "12-3000", and ".30" gives "0-30".
            int icur = StrValue.IndexOf( "." );
            if( 0 <= icur && icur < StrValue.Length )
            {
                string capData = StrValue.Substring( 0, icur );
                int icur2 = icur + 1;
                string lowData = StrValue.Substring( icur2, StrValue.Length - icur2 );
                if (capData != string.Empty)
                {
                    StrValue = string.Format("{0}-{1}", capData, lowData);
                }
                else
                {
                    StrValue = string.Format("0-{0}", lowData);
                }
            }
            // The sign character was removed before the DMS parse, so the sign is applied
            // afterwards by multiplying.
            return (Angle)(double)mojiretu * Angle.Parse( StrValue, AngleUnit.DMS );
        }
    }
}
