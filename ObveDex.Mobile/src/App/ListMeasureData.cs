/*
 * Holds four display slots of measurement data, each kept as the same index across parallel lists:
 * a first-form title and value string, a second-form title code, a second-form value split into up
 * to four string parts, an info string and a view type. The constructor fills every list with
 * exactly four entries, and the list setters copy element by element into those entries, so the
 * slot count stays at four. The SetMsrData overloads format a Distance, Angle or string into one
 * slot by index. The angle variants first convert the raw angle through AppResources and then
 * reuse the plain Angle overload. The Empty methods blank one group of lists in place.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// BSPVTTXpanel³ąNXBChOp©UXg
    /// </summary>
    public class ListMeasureData
    {
        /// <summary>
        /// R­`Ųxp»łļ«
        /// õ­`ÅæŗP¢É’K]łé
        /// </summary>
        public class Face2String
        {
            /// <summary>
            /// R­`Ųxp»łļ«
            /// õ­`ÅæŗP¢É’K]łé
            /// </summary>
            private List<string> m_ListF2Data = new List<string>();

            /// <summary>
            /// êśR­`Ųxp»łļ«
            /// õ­`ÅæŗP¢É’K]łé
            /// </summary>
            public Face2String()
            {
                // Four parts are created so callers can write indexes 0 to 3 directly; sexagesimal
                // angles fill all four, while distances use only parts 0 and 1.
                m_ListF2Data.Add(string.Empty);
                m_ListF2Data.Add(string.Empty);
                m_ListF2Data.Add(string.Empty);
                m_ListF2Data.Add(string.Empty);
            }

            /// <summary>
            /// R­`Ųxp»łļ«
            /// õ­`ÅæŗP¢É’K]łé
            /// </summary>
            public List<string> ListF2Data { get { return m_ListF2Data; } set { m_ListF2Data = value; } }

            /// <summary>
            /// »łlðNAłéB
            /// </summary>
            public void Clear()
            {
                // Blanks each part in place rather than replacing the list, so the part count is
                // kept; if ListF2Data was replaced through its setter, the loop follows the new
                // list's length.
                for (int index = 0; index < this.ListF2Data.Count; index++)
                    this.ListF2Data[index] = string.Empty;
            }
        }
        /// <summary>
        /// pxÉXĢį¢itĆĮĖÉź¢ĢļlšļāįąĮź){4
        /// </summary>
        private List<string> m_ListTitleF1 = new List<string>();
        /// <summary>
        /// Second-form title codes per slot; the constructor sets each to Title.None, because None
        /// is the last Title member and not the zero value.
        /// </summary>
        private List<MeasureDataTool.Title> m_ListTitleF2 = new List<MeasureDataTool.Title>();
        /// <summary>
        /// First-form value strings per slot, written by every SetMsrData overload that takes a
        /// slot index.
        /// </summary>
        private List<string> m_ListMsrF1Data = new List<string>();
        /// <summary>
        /// One Face2String per slot; the SetMsrData overloads write its parts and ListMsrDataEmpty
        /// clears them in place.
        /// </summary>
        private List<Face2String> m_ListMsrF2Data = new List<Face2String>();
        /// <summary>
        /// Info strings per slot; the methods here only ever set them to empty, in the constructor
        /// and in ListInfoEmpty.
        /// </summary>
        private List<string> m_ListInfo = new List<string>();
        /// <summary>
        /// One view type per slot, read together with the title and value at the same index.
        /// </summary>
        private List<MeasureDataTool.MeasureViewType> m_ListViewType = new List<MeasureDataTool.MeasureViewType>();

        /// <summary>
        /// RXgN^
        /// </summary>
        public ListMeasureData()
        {
            //^CgZbg
            this.m_ListTitleF1.Clear();
            // Every list gets exactly four entries; the copying setters and every slot index
            // passed to SetMsrData rely on this count, so an index outside 0 to 3 throws
            // ArgumentOutOfRangeException.
            this.m_ListTitleF1.Add(string.Empty);
            this.m_ListTitleF1.Add(string.Empty);
            this.m_ListTitleF1.Add(string.Empty);
            this.m_ListTitleF1.Add(string.Empty);
            //^CgZbg
            this.m_ListTitleF2.Clear();
            // Title.None is not the enum's zero value, so it is set explicitly to mark each slot
            // as having no title code.
            this.m_ListTitleF2.Add(MeasureDataTool.Title.None);
            this.m_ListTitleF2.Add(MeasureDataTool.Title.None);
            this.m_ListTitleF2.Add(MeasureDataTool.Title.None);
            this.m_ListTitleF2.Add(MeasureDataTool.Title.None);
            //tlZbg
            this.m_ListMsrF1Data.Clear();
            this.m_ListMsrF1Data.Add(string.Empty);
            this.m_ListMsrF1Data.Add(string.Empty);
            this.m_ListMsrF1Data.Add(string.Empty);
            this.m_ListMsrF1Data.Add(string.Empty);
            //R­`ĮZbg
            this.m_ListMsrF2Data.Clear();
            // Each slot needs its own Face2String instance; a single shared instance would make a
            // write to one slot show in all four.
            Face2String f2_1 = new Face2String();
            this.m_ListMsrF2Data.Add(f2_1);
            Face2String f2_2 = new Face2String();
            this.m_ListMsrF2Data.Add(f2_2);
            Face2String f2_3 = new Face2String();
            this.m_ListMsrF2Data.Add(f2_3);
            Face2String f2_4 = new Face2String();
            this.m_ListMsrF2Data.Add(f2_4);
            //æIDZbg
            this.m_ListInfo.Clear();
            this.m_ListInfo.Add(string.Empty);
            this.m_ListInfo.Add(string.Empty);
            this.m_ListInfo.Add(string.Empty);
            this.m_ListInfo.Add(string.Empty);
            //æIDZbg
            this.m_ListViewType.Clear();
            // MeasureViewType.None is 0, the same value as its Empty alias.
            this.m_ListViewType.Add(MeasureDataTool.MeasureViewType.None);
            this.m_ListViewType.Add(MeasureDataTool.MeasureViewType.None);
            this.m_ListViewType.Add(MeasureDataTool.MeasureViewType.None);
            this.m_ListViewType.Add(MeasureDataTool.MeasureViewType.None);

            // PageTitle starts empty, and none of the Empty methods reset it later.
            PageTitle = string.Empty;
        }

        /// <summary>
        /// xC^Cg
        /// </summary>
        public List<string> ListTitleF1 { get { return m_ListTitleF1; } set { for (int index = 0; index < m_ListTitleF1.Count; index++) { m_ListTitleF1[index] = value[index]; } } }

        /// <summary>
        /// pŅxC^COüs^Cvš\¦µo«
        /// õ«ÅæŗPæPÉZbgłéiÅxAşÉvłŲįei[^éj
        /// </summary>
        public List<MeasureDataTool.Title> ListTitleF2 { get { return m_ListTitleF2; } set { for (int index = 0; index < m_ListTitleF2.Count; index++) { m_ListTitleF2[index] = value[index]; } } }

        /// <summary>
        /// xÉ\¦³én£ô«
        /// </summary>
        public List<string> ListMsrF1Data { get { return m_ListMsrF1Data; } set { for (int index = 0; index < m_ListMsrF1Data.Count; index++) { m_ListMsrF1Data[index] = value[index]; } } }

        /// <summary>
        /// pÅxÉĢļĢłŁÔéįö½ss®ŗ·é
        /// R­`Ųô«
        /// </summary>
        public List<Face2String> ListMsrF2Data { get { return m_ListMsrF2Data; } set { for (int index = 0; index < m_ListMsrF2Data.Count; index++) { m_ListMsrF2Data[index] = value[index]; } } }

        /// <summary>
        /// R[UXæIDps±Ž¢šĶ®·é
        /// æIDZbg
        /// </summary>
        public List<string> ListInfo { get { return m_ListInfo; } set { for (int index = 0; index < m_ListInfo.Count; index++) { m_ListInfo[index] = value[index]; } } }

        /// <summary>
        /// pø¦Ų£plłŁÔéįö½EBhEš\¦·é
        /// Ašs®(^CvF1äiÅxejp»łļô«)ÅFBt.e.[.j
        /// æIDZbg
        /// </summary>
        public List<MeasureDataTool.MeasureViewType> ListViewType { get { return m_ListViewType; } set { for (int index = 0; index < m_ListViewType.Count; index++) { m_ListViewType[index] = value[index]; } } }

        /// <summary>
        /// øAÅŻ¼
        /// </summary>
        public string PageTitle { get; set; }

        /// <summary>
        /// pf[^šÝèéB¦Ģé±Ć¼¢A~±Ģ·
        /// </summary>
        /// <param name="item">üļltÔš¦·ø½</param>
        /// <param name="input">Ż½τßl</param>
        /// <param name="flag">true:Ż½τßlšÝ½,false:f[^Õ</param>
        public void SetMsrData(int item, Distance input, bool flag)
        {
            // With flag false the measured value is replaced by Distance.DataEmpty, which then
            // goes through the same range check and formatting as a real value.
            if (flag)
            {
                SetMsrData(item, input);
            }
            else
            {
                SetMsrData(item, Distance.DataEmpty);
            }
        }

        /// <summary>
        /// pf[^šÝèéB
        /// </summary>
        /// <param name="item">üļltÔš¦·ø½</param>
        /// <param name="input">Ż½τßl</param>
        public void SetMsrData(int item, Distance input)
        {
            // The wide limit 9999999.999 applies here, while SetMsrDataVD passes 9999.999;
            // SetMsrDataMain compares the limit against the magnitude after unit conversion.
            SetMsrDataMain(item, input, (Distance)9999999.999);
        }

        /// <summary>
        /// pf[^šÝèéB
        /// </summary>
        /// <param name="item">üļltÔš¦·ø½</param>
        /// <param name="input">Ż½τßl</param>
        /// <param name="maxNum">å</param>
        private void SetMsrDataMain(int item, Distance input, Distance maxNum)
        {
            //å¬(ŖCi[X){
            Distance abs = (Distance)Math.Abs((double)input);
            // The magnitude is converted with ToIFeet or ToUFeet for the feet units before the
            // range check, so the limit is compared in that unit; for Meter and any other unit abs
            // stays unchanged.
            switch (ConstantData.DistanceUnit)
            {
                // Ŗ`(UŹp)
                case DistanceUnit.IFeet:
                    abs = (Distance)abs.ToIFeet();
                    break;
                // Ŗ`(pŹp)
                case DistanceUnit.UFeet:
                    abs = (Distance)abs.ToUFeet();
                    break;
                // [g
                case DistanceUnit.Meter:
                    break;
                default:
                    break;
            }
            // Example with metres and the 9999.999 limit: input -12000 gives abs 12000, which
            // exceeds the limit, so the slot shows the over-range text; input -12.5 gives 12.5 and
            // is formatted with its sign, because the formatting below uses input, not abs.
            if (Math.Abs((double)abs) > Math.Abs((double)maxNum))
            {
                string overText = Properties.Resources.View_OverRange;
                ListMsrF1Data[item] = overText;
                // Over range, part 0 carries the text and part 1 is blanked; parts 2 and 3 keep
                // whatever they held before.
                ListMsrF2Data[item].ListF2Data[0] = overText;
                ListMsrF2Data[item].ListF2Data[1] = string.Empty;

                return;
            }

            // In range, the first form comes from AppResources.ToString(input); the second form
            // puts the number formatted with false in part 0 and the unit string from
            // GetUnitDistanceStr in part 1.
            ListMsrF1Data[item] = AppResources.ToString(input);
            ListMsrF2Data[item].ListF2Data[0] = AppResources.ToString(input, false);
            ListMsrF2Data[item].ListF2Data[1] = AppResources.GetUnitDistanceStr();
        }

        /// <summary>
        /// váÕšßč³”Źol
        /// </summary>
        /// <param name="item">üļltÔš¦·ø½</param>
        /// <param name="input">Ż½Vď³l</param>
        /// <param name="flag">true:Ż½l¨ÝŠįéB,false:f[^Õ</param>
        internal void SetMsrDataVD(int item, Distance input, bool flag)
        {
            // A narrower limit than the 9999999.999 used by SetMsrData(int, Distance), applied to
            // both real and empty input.
            Distance maxnum = (Distance)9999.999;

            //å¬(“¬F‰ņü‰o)
            if (flag)
            {
                SetMsrDataMain(item, input, maxnum);
            }
            else
            {
                // Distance.DataEmpty goes through SetMsrDataMain with the same narrower limit.
                SetMsrDataMain(item, Distance.DataEmpty, maxnum);
            }
        }

        /// <summary>
        /// pf[^šÝèéB
        /// </summary>
        /// <param name="item">üļltÔš¦·ø½</param>
        /// <param name="input">Ż½τßl</param>
        public void SetMsrData(int item, Angle input)
        {
            // The first form is written before the unit switch, so it is set even when the unit
            // falls into the default branch.
            ListMsrF1Data[item] = AppResources.ToString(input);

            string degStr;
            string minStr;
            string secString1;
            string secString2;
            AngleUnit unit = ConstantData.AngleUnit;
            switch (unit)
            {
                // x|dms.ššßč·épXCbV
                case AngleUnit.sexagesimal:
                    // AngleUnit.sexagesimal is split into four strings, one per Face2String part.
                    AppResources.ToStringDMSViewNoUnit(input, out degStr, out minStr, out secString1, out secString2);
                    // Clear runs before the writes so no part keeps text left from an earlier
                    // distance or angle.
                    ListMsrF2Data[item].Clear();
                    ListMsrF2Data[item].ListF2Data[0] = degStr;
                    ListMsrF2Data[item].ListF2Data[1] = minStr;
                    ListMsrF2Data[item].ListF2Data[2] = secString1;
                    ListMsrF2Data[item].ListF2Data[3] = secString2;
                    break;
                // ONV(400)
                case AngleUnit.NewGrad:
                // ONV(360)
                case AngleUnit.Sexagecimal:
                    // Both NewGrad and Sexagecimal show one formatted number in part 0 and leave
                    // parts 1 to 3 empty after Clear.
                    ListMsrF2Data[item].Clear();
                    ListMsrF2Data[item].ListF2Data[0] = AppResources.ToString(input, false);
                    break;

                default:
                    // Any other unit returns with the Face2String parts untouched, so they keep
                    // earlier content while the first form is already updated.
                    return;
            }
        }

        /// <summary>
        /// pf[^šÝèéB
        /// </summary>
        /// <param name="item">üļltÔš¦·ø½</param>
        /// <param name="input">Ż½τßl</param>
        public void SetMsrData(int item, string input)
        {
            // Only the first form and part 0 are written; parts 1 to 3 keep earlier content, since
            // no Clear is done here.
            ListMsrF1Data[item] = input;
            ListMsrF2Data[item].ListF2Data[0] = input;
        }

        /// <summary>
        /// pf[^šÝèéB
        /// </summary>
        /// <param name="item">üļltÔš¦·ø½</param>
        /// <param name="input">Ż½τßp</param>
        /// <param name="angleH0">åZp¼p­ÄƪsłŲįAæD[DMS]p·é</param>
        /// <param name="bsAngle">Ż½τßp</param>
        public void SetMsrData(int item, Angle input, AngleH0Direction angleH0, Angle bsAngle)
        {
            // ConvertHA turns the raw horizontal angle into the displayed one from angleH0 and
            // bsAngle, and the plain Angle overload then formats it per the configured unit.
            Angle hAngle = AppResources.ConvertHA(input, angleH0, bsAngle);
            SetMsrData(item, hAngle);
        }

        /// <summary>
        /// pf[^šÝèéB
        /// </summary>
        /// <param name="item">üļltÔš¦·ø½</param>
        /// <param name="input">Ż½τßp¨p</param>
        /// <param name="angleH0">åZp¼p­ÄƪsłŲįAæD[DMS]p·é</param>
        /// <param name="bsAngle">BSp</param>
        public void SetMsrDataHL(int item, Angle input, AngleH0Direction angleH0, Angle bsAngle)
        {
            // Same flow as the horizontal-angle overload, but the conversion goes through
            // AppResources.ConvertHL.
            Angle hAngle = AppResources.ConvertHL(input, angleH0, bsAngle);
            SetMsrData(item, hAngle);
        }

        /// <summary>
        /// pf[^šÝèéB
        /// </summary>
        /// <param name="item">üļltÔš¦·ø½</param>
        /// <param name="input">Ż½τßp</param>
        /// <param name="angleV0">åZp</param>
        public void SetMsrData(int item, Angle input, AngleV0Direction angleV0)
        {
            //’pfľÆšĮöķçVľÆšßé
            Angle vAngle = AppResources.ConvertVA(input, angleV0);

            // The converted vertical angle goes through the plain Angle overload, so its unit
            // switch decides the second form.
            SetMsrData(item, vAngle);
        }

        /// <summary>
        /// pf[^šÝèéB
        /// </summary>
        /// <param name="item">üļltÔš¦·ø½</param>
        /// <param name="input">Ż½τßpLatEL|flg</param>
        public void SetMsrDataLatLon(int item, Angle input)
        {
            // Only the first form is written, with true passed to ToStringLatLon; the Face2String
            // parts of this slot keep their earlier content.
            ListMsrF1Data[item] = AppResources.ToStringLatLon(input, true);
        }

        /// <summary>
        /// xÉ\¦³én£ô«Ślķš
        /// äżl][ķÝŹéĐa®ōŪĻXš‰OšęU«³üimd
        /// </summary>
        public void ListTitleEmpty()
        {
            // Only the first-form titles are blanked; second-form title codes and view types stay
            // as they are.
            for (int index = 0; index < this.m_ListTitleF1.Count; index++)
            {
                this.m_ListTitleF1[index] = string.Empty;
            }
        }

        /// <summary>
        /// xÉ\¦³én£ô«Ślķš
        /// äżl][ķÝŹéĐa®ōŪĻXš‰OšęU«³üimd
        /// </summary>
        public void ListMsrDataEmpty()
        {
            // Both value forms are cleared; titles, info and view types are left alone.
            for (int index = 0; index < this.m_ListMsrF1Data.Count; index++)
            {
                this.m_ListMsrF1Data[index] = string.Empty;
            }

            //R­`ĘŲé
            foreach (Face2String F2 in this.m_ListMsrF2Data)
            {
                // Face2String.Clear blanks the parts in place, so slot objects shared with another
                // instance through Copy are blanked there too.
                F2.Clear();
            }
        }

        /// <summary>
        /// æIDps±Ž¢ps®ŗ
        /// äżl][ķÝŹéĐa®ō¨Ķ½ØĐiČ|ö{p®äŪĻšńĘś>31~}äßÖš\ŗ·é½ßGļOÖb©index˜0Å­˜é{Aj
        /// </summary>
        public void ListInfoEmpty()
        {
            // Blanks the four info strings in place without changing the list's length.
            for (int index = 0; index < this.m_ListInfo.Count; index++)
            {
                this.m_ListInfo[index] = string.Empty;
            }
        }
    }
}
