/*
 * Static helpers that edit a cross-section's ComposedPoints list, in which left points come before
 * the single Center point and right points come after it. A span index i names the segment from
 * point i to point i+1. IsRight treats the span that starts at the center as a right span. Insert,
 * edit and delete change one span measured from its inner end toward the outside.
 * ShiftComposedPoint then moves every point further out by the same change, so the outer spans
 * keep their shape, and RenameComposedPoints renumbers the codes. CalcXSectionPrm reverses this,
 * turning a span back into width, height, slope and ratio. There are also copy and clear helpers,
 * and SetupData refreshes the road data for the DataCenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    static class XSectionEditTool
    {
        /// <summary>中央点の配列要素番号を検索する</summary>
        public static int FindCenterIndex(XSection xSection)
        {
            // Returns the index of the first Center point. It gives -1 for a null section, a null
            // list or a list with no center, and callers treat any negative result as "no center".
            if (xSection == null) return -1;
            if (xSection.ComposedPoints == null) return -1;
            for (int i = 0; i < xSection.ComposedPoints.Count; i++)
            {
                var cmp = xSection.ComposedPoints[i];
                if (cmp.SlopeType == DBManager.SlopeType.Center) return i;
            }
            return -1;
        }

        public static ComposedPoint GetComposedPoint(XSection xSection, int index)
        {
            // Gives null for a null section, a null list or an index outside 0..Count-1, so
            // callers can probe neighbouring indexes without their own range checks.
            if (xSection != null)
            {
                var cmps = xSection.ComposedPoints;
                if (cmps != null
                    && (0 <= index && index < cmps.Count))
                {
                    return cmps[index];
                }
            }
            return null;
        }
        public static ComposedPoint GetComposedPointCenter(XSection xSection)
        {
            int index = FindCenterIndex(xSection);
            if (0 <= index)
            {
                return GetComposedPoint(xSection, index);
            }
            return null;
        }

        public static DBManager.DbBuildForm GetBuildForm(XSection xSection, int index)
        {
            if (xSection != null)
            {
                var forms = xSection.BuildForm;
                if (forms != null)
                {
                    if (0 <= index && index < forms.Count)
                    {
                        return forms[index];
                    }
                }
            }
            return null;
        }

        public static ComposedPoint CopyComposedPoint(XSection xSection, int index)
        {
            var cmp = GetComposedPoint(xSection, index);
            if (cmp != null)
            {
                // Builds a new ComposedPoint through its copy constructor from the stored one, so
                // a later edit of the list element does not change the returned object.
                return new ComposedPoint(cmp);
            }
            return null;
        }
        /// <summary>
        /// Clears the target's existing points, then appends copies of every input point. It
        /// returns false only when the input or its list is null, so an empty input still succeeds
        /// and leaves the target empty.
        /// </summary>
        public static bool CopyComposedPoints(XSection input, ref XSection xSection)
        {
            if (input == null) return false;

            var inputCmps = input.ComposedPoints;
            if (inputCmps == null) return false;
            if (xSection == null)
            {
                xSection = new XSection();
            }

            if (xSection.ComposedPoints != null)
            {
                xSection.ComposedPoints.Clear();
            }

            int length = inputCmps.Count;
            for (int i = 0; i < length; i++)
            {
                var cmp = CopyComposedPoint(input, i);
                if (cmp != null)
                {
                    if (xSection.ComposedPoints == null) xSection.ComposedPoints = new List<ComposedPoint>();
                    xSection.ComposedPoints.Add(cmp);
                }
            }
            return true;
        }
        /// <summary>
        /// Copies the section's scalar fields but not its ComposedPoints, which CopyComposedPoints
        /// handles. It then appends only the single build form at index, and only when that index
        /// is in range.
        /// </summary>
        public static bool CopyXSection(XSection input, int index, ref XSection xSection)
        {
            if (input == null) return false;
            if (xSection == null)
            {
                xSection = new XSection();
            }

            xSection.Name               = input.Name;
            xSection.AddDistance        = input.AddDistance;
            xSection.AlignmentValid     = input.AlignmentValid;
            xSection.Attributes         = input.Attributes;
            xSection.CenterComposedPoint = input.CenterComposedPoint;
            xSection.CenterCoordinate   = input.CenterCoordinate;
            xSection.ControlSect        = input.ControlSect;
            xSection.CumulativDist      = input.CumulativDist;
            xSection.DirectionAngle     = input.DirectionAngle;
            xSection.Name               = input.Name;
            xSection.StationNo          = input.StationNo;
            xSection.Status             = input.Status;
            xSection.StructureType      = input.StructureType;
            xSection.TangentLineAngle   = input.TangentLineAngle;
            xSection.TargetPntID        = input.TargetPntID;
            xSection.XSectChg           = input.XSectChg;

            if (input.BuildForm != null)
            {
                if(0 <= index && index < input.BuildForm.Count)
                {
                    // Adds to the existing BuildForm list, creating it first when it is null,
                    // like CopyBuildForm.
                    if (xSection.BuildForm == null)
                    {
                        xSection.BuildForm = new List<DBManager.DbBuildForm>();
                    }
                    xSection.BuildForm.Add(input.BuildForm[index]);
                }
            }
            return true;
        }
        /// <summary>
        /// Appends every build form from the input to the target's list without clearing the target
        /// first, so repeated calls add the entries again.
        /// </summary>
        public static bool CopyBuildForm(XSection input, ref XSection xSection)
        {
            if (input == null) return false;
            if (xSection == null)
            {
                xSection = new XSection();
            }

            if (input.BuildForm != null)
            {
                if (xSection.BuildForm == null)
                {
                    xSection.BuildForm = new List<DBManager.DbBuildForm>();
                }

                int length = input.BuildForm.Count;
                for (int i = 0; i < length; i++)
                {
                    xSection.BuildForm.Add(input.BuildForm[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// Walks the list from the end so that RemoveAt never shifts an entry that has not yet been
        /// visited. It removes every point whose BuildFormID differs from the given form's ID,
        /// which leaves only that form's points.
        /// </summary>
        public static bool RemoveComposedPoint(ref XSection xSection, DBManager.DbBuildForm buildForm)
        {
            if (xSection != null && buildForm != null)
            {
                int length = xSection.ComposedPoints.Count;
                for (int i = 0; i < length; i++)
                {
                    int index = length - i - 1;
                    if (0 <= index && index < xSection.ComposedPoints.Count)
                    {
                        if (buildForm.BuildFormID != xSection.ComposedPoints[index].BuildFormID)
                        {
                            xSection.ComposedPoints.RemoveAt(index);
                        }
                    }
                }
                return true;
            }
            return false;
        }
        public static bool ClearXSection(ref XSection xSection)
        {
            if (xSection != null)
            {
                xSection.Clear();
                if (xSection.BuildForm != null)
                {
                    xSection.BuildForm.Clear();
                }
                return true;
            }
            return false;
        }

        /// <summary>中央点より右側かどうか</summary>
        public static bool IsRight(XSection xSection, int index)
        {
            int indexCenter = FindCenterIndex(xSection);
            if (indexCenter < 0) return false;
            if (indexCenter <= index) return true;
            return false;
        }
        public static bool IsCenter(XSection xSection, int index)
        {
            int indexCenter = FindCenterIndex(xSection);
            return indexCenter == index;
        }

        /// <summary>
        /// Gives the code for the next point to be appended on one side: the distance of that
        /// side's outermost point from the center, plus one. For example, with 5 points and the
        /// center at 2, the right side gives R{no}n3 and the left side gives L{no}n3.
        /// </summary>
        public static string GetPntName(XSection xSection, bool isRight, int no)
        {
            int indexCenter = -1;
            if (CheckPntNameInstance(xSection, ref indexCenter) == false)
            {
                return string.Empty;
            }
            int index = isRight ? (xSection.ComposedPoints.Count - 1) : 0;
            int pntNo = ConvertToPntNo(isRight, index, indexCenter);

            pntNo++;
            if (0 < pntNo)
            {
                return ToStringPntNo(isRight, no, pntNo);
            }
            return string.Empty;
        }
        static bool CheckPntNameInstance(XSection xSection, ref int indexCenter)
        {
            if (xSection == null || xSection.ComposedPoints == null)
                return false;

            indexCenter = FindCenterIndex(xSection);
            if (indexCenter < 0)
                return false;

            return true;
        }
        /// <summary>
        /// Returns the distance from the center counted outward on the given side, so a point on
        /// that side always gets a positive number.
        /// </summary>
        static int ConvertToPntNo(bool isRight, int index, int indexCenter)
        {
            if (isRight == false)
            {
                return indexCenter - index;
            }
            return index - indexCenter;
        }
        /// <summary>
        /// The code depends on the point's position relative to the center. With no = 1 and the
        /// center at 2, index 0 gives "L1n2", index 2 gives "F1n0" and index 4 gives "R1n2".
        /// </summary>
        public static string GetPntName(XSection xSection, int index, int no)
        {
            int indexCenter = -1;
            if (CheckPntNameInstance(xSection, ref indexCenter) == false)
            {
                return string.Empty;
            }

            if (indexCenter == index)
            {
                // 中央点の場合
                return string.Format("F{0}n0", no.ToString());
            }

            bool isRight = (indexCenter < index);
            int pntNo = ConvertToPntNo(isRight, index, indexCenter);
            if (0 < pntNo)
            {
                return ToStringPntNo(isRight, no, pntNo);
            }
            return string.Empty;
        }
        /// <summary>ポイント名を設定する</summary>
        static string ToStringPntNo(bool isRight, int no, int pntNo)
        {
            string nc = isRight ? "R" : "L";
            return string.Format("{0}{1}n{2}", nc, no.ToString(), pntNo.ToString());
        }

        /// <summary>
        /// Maps a span index to the point that the span moves: left spans keep the index, and right
        /// spans move one further out. For example, with the center at 2, index 1 stays 1 and index
        /// 2 becomes 3.
        /// </summary>
        public static int GetIndexEdit(XSection xSection, int index)
        {
            if (IsRight(xSection, index) == false)
            {
                return index;
            }
            return index + 1;
        }
        
        /// <summary>
        /// No captures exactly one digit, and the pattern is not anchored. "L1n23" gives 1, while
        /// "R12n3" has no match, so GetPntNo falls back to 1.
        /// </summary>
        private const string rePntNo = @"[LFR](?<No>[0-9])[n][0-9]";
        public static int GetPntNo(string input)
        {
            Match m = new Regex(rePntNo).Match(input);
            if (m.Success == true)
            {
                return int.Parse(m.Groups["No"].Value);
            }
            return 1;
        }

        public static void InitComposedPoints(ref XSection xSection, int no)
        {
            if (xSection == null)
            {
                xSection = new XSection();
            }
            if (xSection.ComposedPoints == null)
            {
                xSection.ComposedPoints = new System.Collections.Generic.List<ComposedPoint>();
            }

            // Adds a center point only to an empty list. It sits at CLLength 0, with its height
            // taken from the section's center Z unless that Z is DataEmpty.
            if (xSection.ComposedPoints.Count == 0)
            {
                var cmp             = new ComposedPoint();
                cmp.SlopeType       = DBManager.SlopeType.Center;
                cmp.CLLength        = 0;
                cmp.Height          = 0;
                if (xSection.CenterCoordinate.Z != Distance.DataEmpty)
                {
                    cmp.Height += xSection.CenterCoordinate.Z;
                }
                xSection.ComposedPoints.Add(cmp);
                // The code is set after the Add because GetPntName needs to find the center in the
                // list. The point then gets "F{no}n0".
                cmp.Code = GetPntName(xSection, 0, no);
            }
        }

        /// <summary>
        /// Extends the outermost point on one side. For example, on the right, a last point at
        /// CLLength 5 and height 0.2 with width 3 and height -0.1 gives a new point at 8 and 0.1;
        /// on the left the width is subtracted and the point is inserted at 0.
        /// </summary>
        public static bool AddComposedPoint(ref XSection xSection, Distance width, Distance height, DBManager.SlopeType slopeType, bool isRight, int no)
        {
            if (xSection == null || xSection.ComposedPoints == null) return false;
            if (width == Distance.DataEmpty || height == Distance.DataEmpty) return false;

            int index = isRight ? (xSection.ComposedPoints.Count-1) : 0;
            if (0 <= index && index < xSection.ComposedPoints.Count)
            {
                Distance dir = isRight ? +1 : -1;
                var cmp         = new ComposedPoint();
                cmp.CLLength    = dir * width + xSection.ComposedPoints[index].CLLength;
                cmp.Height      = height + xSection.ComposedPoints[index].Height;
                // The name is taken before the point is added, because GetPntName numbers the
                // point that is about to be placed outside the current end.
                cmp.Code        = GetPntName(xSection, isRight, no);
                cmp.SlopeType   = slopeType;

                if (isRight)
                {
                    xSection.ComposedPoints.Add(cmp);
                }
                else
                {
                    xSection.ComposedPoints.Insert(index, cmp);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// After the new point goes in at indexSpan+1, cmpOrg is the span's inner point (indexSpan
        /// on the right, indexSpan+2 on the left). ShiftComposedPoint therefore moves every point
        /// beyond the new one outward by the new width and height, so the old outer spans keep
        /// their shape.
        /// </summary>
        public static bool InsertComposedPoint(ref XSection xSection, int indexSpan, Distance width, Distance height, DBManager.SlopeType slopeType, int no)
        {
            if (InsertComposedPointMain(ref xSection, indexSpan, width, height, slopeType) == false)
            {
                return false;
            }

            bool isRight    = IsRight(xSection, indexSpan);
            int offset1     = isRight ? 0 : 1;
            int offset2     = isRight ? 0 : 2;
            var cmpOrg      = GetComposedPoint(xSection, indexSpan+offset2);
            return ShiftComposedPoint(ref xSection, (indexSpan + offset1), cmpOrg, no);
        }
        /// <summary>
        /// Measures the new point from the span's inner end: point indexSpan on the right, or point
        /// indexSpan+1 on the left, because left points come before the center. Its Code is left
        /// unset and is filled in later by RenameComposedPoints.
        /// </summary>
        private static bool InsertComposedPointMain(ref XSection xSection, int indexSpan, Distance width, Distance height, DBManager.SlopeType slopeType)
        {
            if (xSection == null || xSection.ComposedPoints == null) return false;
            if (width == Distance.DataEmpty || height == Distance.DataEmpty) return false;

            bool isRight = IsRight(xSection, indexSpan);
            int index    = isRight ? indexSpan : indexSpan + 1;
            var cmpOrg = GetComposedPoint(xSection, index);
            if (cmpOrg == null)
            {
                return false;
            }
            var cmp         = new ComposedPoint();
            Distance dir    = isRight ? +1 : -1;
            cmp.CLLength    = dir * width + cmpOrg.CLLength;
            cmp.Height      = height + cmpOrg.Height;
            xSection.ComposedPoints.Insert(indexSpan + 1, cmp);
            cmp.SlopeType   = slopeType;
            return true;
        }
        /// <summary>
        /// The point at index is the span's moved outer end, and cmpOrg is where it stood before
        /// the change. The difference (w, h) is subtracted from every point further out: after
        /// index on the right, or before index on the left. Every code is then renumbered.
        /// </summary>
        private static bool ShiftComposedPoint(ref XSection xSection, int indexSpan, ComposedPoint cmpOrg, int no)
        {
            bool isRight = IsRight(xSection, indexSpan);
            int index    = isRight ? indexSpan+1 : indexSpan;
            var cmp = GetComposedPoint(xSection, index);
            if (cmp == null)
            {
                return false;
            }
            if (cmpOrg == null)
            {
                return false;
            }
            var w = cmpOrg.CLLength - cmp.CLLength;
            var h = cmpOrg.Height - cmp.Height;
            if(w == Distance.DataEmpty || h == Distance.DataEmpty)
            {
                return false;
            }

            int top = isRight ? (index + 1) : 0;
            int end = isRight ? xSection.ComposedPoints.Count : index;
            for (int i = top; i < end; i++)
            {
                if (0 <= i && i < xSection.ComposedPoints.Count)
                {
                    xSection.ComposedPoints[i].CLLength -= w;
                    xSection.ComposedPoints[i].Height   -= h;
                }
            }
            return RenameComposedPoints(ref xSection, no);
        }

        static bool RenameComposedPoints(ref XSection xSection, int no)
        {
            if (xSection != null && xSection.ComposedPoints != null)
            {
                int length = xSection.ComposedPoints.Count;
                for (int i = 0; i < length; i++)
                {
                    string name = GetPntName(xSection, i, no);
                    xSection.ComposedPoints[i].Code = name;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// cmpOrg must hold the outer point's position from before the edit. EditComposedPointMain
        /// changes that point in place, so passing the live list element would make the shift zero.
        /// </summary>
        public static bool EditComposedPoint(ref XSection xSection, int indexSpan, Distance width, Distance height, DBManager.SlopeType slopeType, ComposedPoint cmpOrg, int no)
        {
            if (EditComposedPointMain(ref xSection, indexSpan, width, height, slopeType, no) == false)
            {
                return false;
            }
            return ShiftComposedPoint(ref xSection, indexSpan, cmpOrg, no);
        }
        private static bool EditComposedPointMain(ref XSection xSection, int indexSpan, Distance width, Distance height, DBManager.SlopeType slopeType, int no)
        {
            if (xSection == null || xSection.ComposedPoints == null) return false;
            if (width == Distance.DataEmpty || height == Distance.DataEmpty) return false;

            bool isRight = IsRight(xSection, indexSpan);
            // indexF is the inner end of the span and indexT the outer end. For example, with the
            // center at 2 and left span 1, F is 2 and T is 1, and width 3 puts T at F.CLLength -
            // 3.
            int indexF = isRight ? indexSpan : (indexSpan + 1);
            int indexT = isRight ? (indexSpan + 1) : indexSpan;

            var cmpF = GetComposedPoint(xSection, indexF);
            if (cmpF == null)
            {
                return false;
            }
            var cmpT = GetComposedPoint(xSection, indexT);
            if (cmpT == null)
            {
                return false;
            }

            Distance dir = isRight ? +1 : -1;
            cmpT.CLLength = dir * width + cmpF.CLLength;
            cmpT.Height   = height + cmpF.Height;
            cmpT.Code       = GetPntName(xSection, indexT, no);
            cmpT.SlopeType = slopeType;

            return true;
        }
        /// <summary>
        /// Copies the outer point, collapses the span to zero width and height so that point sits
        /// on the inner one, and shifts the outer points inward by the removed span's width and
        /// height. It then deletes the collapsed point and renumbers the codes.
        /// </summary>
        public static bool DelteComposedPoint(ref XSection xSection, int indexSpan, int no)
        {
            if (xSection == null || xSection.ComposedPoints == null) return false;

            bool isRight = IsRight(xSection, indexSpan);
            int indexT = isRight ? (indexSpan + 1) : indexSpan;

            var cmpCopy = CopyComposedPoint(xSection, indexT);
            if (cmpCopy == null)
            {
                return false;
            }

            var slopeType = DBManager.SlopeType.WidthHeight;
            if (EditComposedPointMain(ref xSection, indexSpan, 0, 0, slopeType, no) == false)
            {
                return false;
            }
            if (ShiftComposedPoint(ref xSection, indexSpan, cmpCopy, no) == false)
            {
                return false;
            }
            xSection.ComposedPoints.RemoveAt(indexT);
            return RenameComposedPoints(ref xSection, no);
        }

        /// <summary>
        /// Moves every non-null point by the same width and height offsets. It is rejected when
        /// either offset is DataEmpty.
        /// </summary>
        public static bool OffsetComposedPoint(ref XSection xSection, Distance offsetW, Distance offsetH)
        {
            if(xSection == null || xSection.ComposedPoints == null) return false;
            if(offsetW == Distance.DataEmpty || offsetH == Distance.DataEmpty) return false;

            for(int i=0;i<xSection.ComposedPoints.Count;i++) {
                var c = xSection.ComposedPoints[i];
                if(c != null) {
                    c.CLLength  += offsetW;
                    c.Height    += offsetH;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads span index..index+1. Width is the left-to-right CLLength difference, and height is
        /// signed so it is measured outward from the center. Slope is h/w*100 and ratio is w/h. For
        /// example, w 2 and h -1 give a slope of -50 and a ratio of -2. The slope becomes DataEmpty
        /// when w is 0 or its size exceeds 100, and the ratio becomes DataEmpty when h is 0 or its
        /// size exceeds 10. The slope type comes from the span's outer point.
        /// </summary>
        public static bool CalcXSectionPrm(XSection xSection, int index, ref bool isRight, ref Distance width, ref Distance height, ref Distance slope, ref Distance slopeRatio, ref DBManager.SlopeType slopeType)
        {
            if (xSection == null || xSection.ComposedPoints == null) return false;

            var cmp1                = GetComposedPoint(xSection, index);
            if (cmp1 == null) return false;
            var cmp2                = GetComposedPoint(xSection, index+1);
            if (cmp2 == null) return false;

            isRight = IsRight(xSection, index);
            Distance dir            = isRight ? 1 : -1;
            var w = (cmp2.CLLength - cmp1.CLLength);
            var h = dir * (cmp2.Height - cmp1.Height);
            width   = w;
            height  = h;
            slope   = w == 0 ? Mobile.Common.Distance.DataEmpty : (h / w) * 100;
            if(Math.Abs((double)slope) > 100) {
                slope = Mobile.Common.Distance.DataEmpty;
            }
            slopeRatio = h == 0 ? Mobile.Common.Distance.DataEmpty : (w / h);
            if(Math.Abs((double)slopeRatio) > 10) {
                slopeRatio = Mobile.Common.Distance.DataEmpty;
            }
            slopeType = isRight ? cmp2.SlopeType : cmp1.SlopeType;
            return true;
        }
        #region setup

        public static void SetupData(DataCenter dataCenter)
        {
            if (dataCenter != null)
            {
                if (dataCenter.Horizontal != null)
                {
                    // The road selection is set only when the alignment for the current
                    // HorizontalID is found, but SetupCadRoadData runs whenever Horizontal is
                    // non-null.
                    var alignment = DBManager.DbAlignment.SearchDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                    if (alignment != null)
                    {
                        RoadSelect.SetSelectRoad(ref dataCenter, alignment, dataCenter.Horizontal, dataCenter.XSectType);
                    }
                    RoadSelect.SetupCadRoadData(dataCenter);
                }
            }
        }
        #endregion
    }
}
