/*
 * Holds one set of pile data: a numeric template ID fixed at construction, an editable template
 * string, and separate left and right lists of SIMAElementSection objects.
 */
using System.Collections.Generic;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// 杭データ保持クラス
    /// </summary>
    public class PallingData
    {
        public int TemplateID { get; private set; }
        public string TemplateString { get; set; }
        public List<SIMAElementSection> LeftPalingSectionList { get; private set; }
        public List<SIMAElementSection> RightPalingSectionList { get; private set; }


        /// <summary>
        /// 杭テーブルにある杭情報
        /// </summary>
        public PallingData(int templateID, List<SIMAElementSection> leftPalingSectionList, List<SIMAElementSection> rightPallingSectionList, string templateString)
        {
            this.TemplateID = templateID;
            // The list arguments are stored as references, so later changes the caller makes to
            // either list show through these properties.
            this.LeftPalingSectionList = leftPalingSectionList;
            this.RightPalingSectionList = rightPallingSectionList;
            this.TemplateString = templateString;
        }
    }
}
