/*
 * Extends the four-slot display data with the choice of what each slot shows, and fills the slots
 * from raw instrument readings, GNSS readings and an RTK base coordinate. MeasureViewItem holds
 * one item kind per slot. SetDefaultTitleString turns those kinds into titles, title codes and
 * view types. The SetMsrData overloads and SetMsrDataRTKBase walk the same array and pass each
 * value to the matching base-class formatter by slot index. Zero directions come from the
 * AnglePrmIO, and coordinate labels and components from the CoordinateResources, both given to the
 * constructor. MeasureTitleTool keeps two static title tables that are filled through AddMsr and
 * AddStakeout before titles are read.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// BSPVTTXpanel³πŚ
    /// </summary>
    public class MeasureDataTool : ListMeasureData
    {
        /// <summary>
        /// BSPVTTXpanelįŽĘ
        /// </summary>
        public enum MeasurePageIndexType
        {
            /// <summary>
            /// BIbZįŽĘ
            /// </summary>
            PageRawData = 0,
            /// <summary>
            /// £ĪįŽĘ
            /// </summary>
            PageDistance = 1,
            /// <summary>
            /// =įŽĘ
            /// </summary>
            PageSlope = 2,
            /// <summary>
            /// γŠįŽĘ
            /// </summary>
            PageCoordinate = 3,
            /// <summary>
            /// XvįŽĘ
            /// </summary>
            PageBubble = 4,
            /// <summary>
            /// ĮĮ0
            /// </summary>
            PageAdd0 = 5,
            /// <summary>
            /// ĮĮ1
            /// </summary>
            PageAdd1 = 6,
            /// <summary>
            /// ĮĮ2
            /// </summary>
            PageAdd2 = 7,
            /// <summary>
            /// ĮĮ3
            /// </summary>
            PageAdd3,
            /// <summary>
            /// Members after PageAdd3 continue the implicit numbering: PageAdd3 is 8, PageCommon 9,
            /// PageDebug 10 and Photo 11.
            /// </summary>
            PageCommon,
            PageDebug,
            Photo,
            /// <summary>
            /// The remaining names are aliases that share values with earlier members; for example
            /// MEASURE, Measurement and Measure1 are all 0, and MT_NaviView and TSTracking are both
            /// 6. A switch therefore cannot list two aliases of one value, and ToString on such a
            /// value may return any of its names.
            /// </summary>
            GNSSBubblePage = PageBubble,
            Local3 = PageCoordinate,
            Measure1 = PageRawData,
            MEASURE = PageRawData,
            Measurement = PageRawData,
            Result = PageAdd0,
            MT_NaviView = PageAdd1,
            MT_PostureView = PageAdd2,
            TSTracking = PageAdd1,
        }

        /// <summary>
        /// View types are numbered from None = 0 in declaration order; the base class stores one
        /// per slot and SetDefaultTitleString chooses them from the item kinds.
        /// </summary>
        public enum MeasureViewType
        {
            /// <summary>
            /// blNVú
            /// </summary>
            None = 0,
            /// <summary>
            /// p¨
            /// </summary>
            Angle,
            /// <summary>
            /// psΘ
            /// </summary>
            AngleAverage,
            /// <summary>
            /// o±Ð·
            /// </summary>
            AngleSigma,
            /// <summary>
            /// γŠ
            /// </summary>
            Coordinate,
            /// <summary>
            /// γŠC³
            /// </summary>
            CoordinateCorr,
            /// <summary>
            /// IoĘ
            /// </summary>
            CumulativDist,
            /// <summary>
            /// £
            /// </summary>
            Distance,
            /// <summary>
            /// £C³
            /// </summary>
            DistanceCorr,
            /// <summary>
            /// ŤśC£
            /// </summary>
            DistanceSD,
            /// <summary>
            /// »ĖĄŐi
            /// </summary>
            Other,
            /// <summary>
            /// ©ÅY
            /// </summary>
            Wide,
            /// <summary>
            /// X°­v
            /// </summary>
            SlopeVP,
            /// <summary>
            /// X°n
            /// </summary>
            SlopeGP,
            /// <summary>
            /// ³ö
            /// </summary>
            Stakeout_Right,
            /// <summary>
            /// ŗö
            /// </summary>
            Stakeout_Left,
            /// <summary>
            /// ś
            /// </summary>
            Stakeout_Back,
            /// <summary>
            /// O
            /// </summary>
            Stakeout_Front,
            /// <summary>
            /// E
            /// </summary>
            Stakeout_Up,
            /// <summary>
            /// ŗ
            /// </summary>
            Stakeout_Down,
            /// <summary>
            /// ę
            /// </summary>
            Stakeout_temp,
            /// <summary>
            /// āHA@[÷
            /// </summary>
            Stakeout_dHA_Right,
            /// <summary>
            /// āHA@[
            /// </summary>
            Stakeout_dHA_Left,
            /// <summary>
            /// ĮĮp
            /// </summary>
            Tsuikai_Angle,
            /// <summary>
            /// ĮĮČ„C£
            /// </summary>
            Tsuikai_DistanceSD,
            /// <summary>
            /// Empty is an alias of None; both are 0.
            /// </summary>
            Empty = None,

        }

        /// <summary>
        /// Title codes start at HA = 0 and None is declared last, as 32, so a default Title value
        /// means HA, not None; the base constructor sets None explicitly for this reason. These
        /// codes are also the keys of the stakeout title table.
        /// </summary>
        public enum Title
        {
            /// <summary>
            /// HA
            /// </summary>
            HA = 0,
            /// <summary>
            /// HR
            /// </summary>
            HR,
            /// <summary>
            /// HĘs
            /// </summary>
            HAAve,
            /// <summary>
            /// Ve
            /// </summary>
            VA,
            /// <summary>
            /// Ve1
            /// </summary>
            VA1,
            /// <summary>
            /// HL
            /// </summary>
            HL,
            /// <summary>
            /// £(³ąį)
            /// </summary>
            SD,
            /// <summary>
            /// £(êÔŹl)
            /// </summary>
            SD1,
            /// <summary>
            /// ³¨v£
            /// </summary>
            VD,
            /// <summary>
            /// Hv£
            /// </summary>
            HD,
            /// <summary>
            /// Hv£1
            /// </summary>
            HD1,
            /// <summary>
            /// Xv
            /// </summary>
            VP,
            /// <summary>
            /// X«
            /// </summary>
            X,
            /// <summary>
            /// Y«
            /// </summary>
            Y,
            /// <summary>
            /// Z«
            /// </summary>
            Z,
            /// <summary>
            /// Ęu
            /// </summary>
            AZ,
            /// <summary>
            /// óū£
            /// </summary>
            rSD,
            /// <summary>
            /// óūp
            /// </summary>
            rHA,
            /// <summary>
            /// óū„£
            /// </summary>
            rHD,
            /// <summary>
            /// óū³¨£
            /// </summary>
            rVD,
            /// <summary>
            /// óūXv
            /// </summary>
            rVP,
            /// <summary>
            /// óūź¸
            /// </summary>
            rGD,
            /// <summary>
            /// ³ö
            /// </summary>
            Stakeout_Right,
            /// <summary>
            /// ŗö
            /// </summary>
            Stakeout_Left,
            /// <summary>
            /// ś
            /// </summary>
            Stakeout_Back,
            /// <summary>
            /// O
            /// </summary>
            Stakeout_Front,
            /// <summary>
            /// E
            /// </summary>
            Stakeout_Up,
            /// <summary>
            /// ŗ
            /// </summary>
            Stakeout_Down,
            /// <summary>
            /// āHA(÷)
            /// </summary>
            Stakeout_dHA,
            /// <summary>
            /// dX(÷)
            /// </summary>
            dX,
            /// <summary>
            /// dY(÷)
            /// </summary>
            dY,
            /// <summary>
            /// dZ(÷)
            /// </summary>
            dZ,
            /// <summary>
            /// ³é
            /// </summary>
            None
        }

        /// <summary>
        /// Item kinds chosen per slot; None is 0, which is also the default value of each element
        /// of a new array of this type.
        /// </summary>
        public enum MeasureViewItemsType
        {
            /// <summary>
            /// ³é
            /// </summary>
            None = 0,
            /// <summary>
            /// Ve
            /// </summary>
            VA,
            /// <summary>
            /// HA
            /// </summary>
            HA,
            /// <summary>
            /// HĘs
            /// </summary>
            HAAve,
            /// <summary>
            /// Hv£
            /// </summary>
            HD,
            /// <summary>
            /// ³¨v£
            /// </summary>
            VD,
            /// <summary>
            /// £(³ąį)
            /// </summary>
            SD,
            /// <summary>
            /// HL
            /// </summary>
            HL,
            /// <summary>
            /// Xv
            /// </summary>
            VP,
            /// <summary>
            /// X«
            /// </summary>
            X,
            /// <summary>
            /// Y«
            /// </summary>
            Y,
            /// <summary>
            /// Z«
            /// </summary>
            Z,
            /// <summary>
            /// Ęu
            /// </summary>
            AZ,
            /// <summary>
            /// óū£
            /// </summary>
            rSD,
            /// <summary>
            /// óūp
            /// </summary>
            rHA,
            /// <summary>
            /// óū„£
            /// </summary>
            rHD,
            /// <summary>
            /// óū³¨£
            /// </summary>
            rVD,
            /// <summary>
            /// óūXv
            /// </summary>
            rVP,
            /// <summary>
            /// óūź¸
            /// </summary>
            rGD,
            /// <summary>
            /// ÜxiEł®ij
            /// </summary>
            Lat,
            /// <summary>
            /// oxiEł®ij
            /// </summary>
            Lon,
            /// <summary>
            /// ģū­ė
            /// </summary>
            WgsHgt,
            /// <summary>
            /// WIXh
            /// </summary>
            GeoidH,
            /// <summary>
            /// h
            /// </summary>
            h,
            /// <summary>
            /// H
            /// </summary>
            H,
            /// <summary>
            /// ĘźŹč
            /// </summary>
            PDOP,
            /// <summary>
            /// ½źŹč
            /// </summary>
            VDOP,
            /// <summary>
            /// šźŹč
            /// </summary>
            HDOP,
            /// <summary>
            /// GNSSoįį
            /// </summary>
            GNSSStakeoutWide,
            /// <summary>
            /// GNSSoįŚ
            /// </summary>
            GNSSStakeoutDetail,
            /// <summary>
            /// GNSSXv
            /// </summary>
            GNSSBubble,
            /// <summary>
            /// Two aliases: GNSSStakeoutScale has the value of GNSSStakeoutWide and
            /// GNSSStakeoutCoordinate the value of GNSSStakeoutDetail.
            /// </summary>
            GNSSStakeoutScale = GNSSStakeoutWide,
            GNSSStakeoutCoordinate = GNSSStakeoutDetail,
        }

        /// <summary>
        /// {^
        /// </summary>
        private MeasurePageIndexType m_MeasurePageIndex;
        /// <summary>
        /// üļlX^bNéļÜ
        /// </summary>
        private MeasureViewItemsType[] m_MeasureViewItems = new MeasureViewItemsType[4];
        /// <summary>
        /// Starts true; the property below only stores and returns it.
        /// </summary>
        private bool m_Visible = true;


        /// <summary>
        /// RXgN^B
        /// </summary>
        public MeasureDataTool(AnglePrmIO anglePrmIO, CoordinateResources coordRes)
            : base()
        {
            // Every slot starts as None, which SetDefaultTitleString maps to title code SD with
            // view type None, and which every SetMsrData loop here skips.
            for (int iIndex = 0; iIndex < m_MeasureViewItems.Length; iIndex++)
                m_MeasureViewItems[iIndex] = MeasureViewItemsType.None;

            // Both references are stored as given, without null checks; they are dereferenced
            // later whenever a slot needs a zero direction, a coordinate label or a coordinate
            // component.
            this.AnglePrm = anglePrmIO;
            this.CoordRes = coordRes;
        }

        /// <summary>
        /// ÜpīĘpvA^[BĶŻęļÉĶé±Ę¾B
        /// </summary>
        private AnglePrmIO AnglePrm { get; set; }

        /// <summary>
        /// ίWīĘpvA^[BĶŻęļÉĶé±Ę¾B
        /// </summary>
        private CoordinateResources CoordRes { get; set; }
        /// <summary>
        /// üļlXĢčū`
        /// </summary>
        public MeasureViewItemsType[] MeasureViewItem { get { return m_MeasureViewItems; } set { m_MeasureViewItems = value; } }

        /// <summary>
        /// {^
        /// </summary>
        public MeasurePageIndexType MeasurePageIndex { get { return m_MeasurePageIndex; } set { m_MeasurePageIndex = value; } }
        
        /// <summary>
        /// Ś·
        /// </summary>
        public bool Visible { get { return m_Visible; } set { m_Visible = value; } }

        /// <summary>
        /// ÅšŻ¼\[X
        /// </summary>
        public CompassService CompassService { get; set; }

        /// <summary>
        /// f[^ĢļĢŔ
        /// </summary>
        public void SetDefaultTitleString()
        {
            // index follows the array position, so the array must not hold more than four items,
            // or the writes into the four-entry base lists throw ArgumentOutOfRangeException.
            int index = 0;
            foreach (MeasureViewItemsType item in m_MeasureViewItems)
            {
                switch (item)
                {
                    case MeasureViewItemsType.HA:
                        // Most kinds take their first-form title from MeasureTitleTool, which
                        // returns null for a kind never registered through AddMsr.
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.HA;
                        // HA, AZ, HAAve, VA and HL all use the Angle view type, each with its own
                        // title code.
                        this.ListViewType[index] = MeasureViewType.Angle;
                        break;
                    case MeasureViewItemsType.AZ:
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.AZ;
                        this.ListViewType[index] = MeasureViewType.Angle;
                        break;
                    case MeasureViewItemsType.HAAve:
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.HAAve;
                        this.ListViewType[index] = MeasureViewType.Angle;
                        break;
                    case MeasureViewItemsType.VA:
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.VA;
                        this.ListViewType[index] = MeasureViewType.Angle;
                        break;
                    case MeasureViewItemsType.HL:
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.HL;
                        this.ListViewType[index] = MeasureViewType.Angle;
                        break;
                    case MeasureViewItemsType.HD:
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.HD;
                        // Distances use three different view types: HD gets DistanceCorr, SD gets
                        // DistanceSD and VD plain Distance.
                        this.ListViewType[index] = MeasureViewType.DistanceCorr;
                        break;
                    case MeasureViewItemsType.SD:
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.SD;
                        this.ListViewType[index] = MeasureViewType.DistanceSD;
                        break;
                    case MeasureViewItemsType.VD:
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.VD;
                        this.ListViewType[index] = MeasureViewType.Distance;
                        break;
                    case MeasureViewItemsType.VP:
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.VP;
                        this.ListViewType[index] = MeasureViewType.SlopeVP;
                        break;
                    case MeasureViewItemsType.X:
                        // Coordinate kinds take their labels from CoordinateResources instead of
                        // the title table; X and Y use CoordinateCorr, while Z uses Coordinate.
                        this.ListTitleF1[index] = CoordRes.GetLabelFirst();
                        this.ListTitleF2[index] = Title.X;
                        this.ListViewType[index] = MeasureViewType.CoordinateCorr;
                        break;
                    case MeasureViewItemsType.Y:
                        this.ListTitleF1[index] = CoordRes.GetLabelSecond();
                        this.ListTitleF2[index] = Title.Y;
                        this.ListViewType[index] = MeasureViewType.CoordinateCorr;
                        break;
                    case MeasureViewItemsType.Z:
                        this.ListTitleF1[index] = CoordRes.GetLabelThird();
                        this.ListTitleF2[index] = Title.Z;
                        this.ListViewType[index] = MeasureViewType.Coordinate;
                        break;
                    case MeasureViewItemsType.Lat:
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        // Latitude and longitude reuse the HA and VA title codes with the Angle
                        // view type.
                        this.ListTitleF2[index] = Title.HA;
                        this.ListViewType[index] = MeasureViewType.Angle;
                        break;
                    case MeasureViewItemsType.Lon:
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.VA;
                        this.ListViewType[index] = MeasureViewType.Angle;
                        break;
                    case MeasureViewItemsType.WgsHgt:
                    case MeasureViewItemsType.GeoidH:
                    case MeasureViewItemsType.h:
                    case MeasureViewItemsType.H:
                        // All four height kinds share title code Z and the Coordinate view type;
                        // only the first-form title tells them apart.
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.Z;
                        this.ListViewType[index] = MeasureViewType.Coordinate;
                        break;
                    case MeasureViewItemsType.PDOP:
                    case MeasureViewItemsType.VDOP:
                    case MeasureViewItemsType.HDOP:
                        // The three DOP kinds share title code Z but use the Distance view type.
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.Z;
                        this.ListViewType[index] = MeasureViewType.Distance;
                        break;
                    case MeasureViewItemsType.None:
                        // An empty slot still gets a title looked up for None, title code SD and
                        // view type None.
                        this.ListTitleF1[index] = MeasureTitleTool.TitleMsr(item);
                        this.ListTitleF2[index] = Title.SD;
                        this.ListViewType[index] = MeasureViewType.None;
                        break;
                    // Kinds not listed, such as rSD or GNSSBubble, leave the slot's earlier title,
                    // code and view type in place while index still advances.
                    default:
                        break;
                }
                index++;
            }
        }

        /// <summary>
        /// pfľÆŪÝlðÝèéB
        /// </summary>
        /// <param name="tsRawData">BIf[^B</param>
        /// <param name="station">wogbZ[W</param>
        /// <param name="horizontalDistance">ūbČĄW B</param>
        public void SetMsrData(TSRawData tsRawData, Station station, Distance horizontalDistance)
        {

            // isSD is true only when the slope distance is not DataEmpty; the distance and
            // coordinate items below pass it as the flag, so without a slope distance those slots
            // get DataEmpty formatting, while the angle items are written regardless of isSD.
            Boolean isSD = false;
            if (tsRawData.SlopeDistance != Distance.DataEmpty)
            {
                isSD = true;
            }

            // The target coordinate is computed once before the loop, even when no slot shows a
            // coordinate.
            Coordinate targetCoord = station.GetTargetCoordinate(tsRawData);

            //MKŮÉSķB
            int index = 0;
            foreach (MeasureViewItemsType item in m_MeasureViewItems)
            {
                switch (item)
                {
                    case MeasureViewItemsType.HA:
                        // HA uses the configured zero direction from AnglePrm together with the
                        // station's backsight angle.
                        SetMsrData(index, tsRawData.HorizontalAngle, AnglePrm.H0Direction, station.BackSightAngle);
                        break;
                    case MeasureViewItemsType.AZ:
                        // AZ differs from HA only by passing AngleH0Direction.North in place of
                        // the configured zero direction.
                        SetMsrData(index, tsRawData.HorizontalAngle, AngleH0Direction.North, station.BackSightAngle);
                        break;
                    case MeasureViewItemsType.VA:
                        // The vertical angle is converted here with the configured V0 direction
                        // and handed to the plain Angle overload, which gives the same result as
                        // the base overload taking AngleV0Direction.
                        Angle vp = AppResources.ConvertVA(tsRawData.VerticalAngle, AnglePrm.V0Direction);
                        SetMsrData(index, vp);
                        break;
                    case MeasureViewItemsType.HL:
                        SetMsrDataHL(index, tsRawData.HorizontalAngle, AnglePrm.H0Direction, station.BackSightAngle);
                        break;
                    case MeasureViewItemsType.HD:
                        // The horizontal distance comes from the caller, not from tsRawData, but
                        // is still gated by isSD.
                        SetMsrData(index, horizontalDistance, isSD);
                        break;
                    case MeasureViewItemsType.SD:
                        SetMsrData(index, tsRawData.SlopeDistance, isSD);
                        break;
                    case MeasureViewItemsType.VD:
                        // VD goes through SetMsrDataVD and so is range-checked against the
                        // narrower 9999.999 limit.
                        SetMsrDataVD(index, station.GetTargetVerticalDistance(tsRawData), isSD);
                        break;
                    case MeasureViewItemsType.VP:
                        // The grade text goes through the string overload, so only the first form
                        // and part 0 of this slot are written.
                        SetMsrData(index, CreateSlantPerStr(tsRawData));
                        break;
                    case MeasureViewItemsType.X:
                        // Coordinate components come from CoordRes and are gated by isSD like the
                        // distances.
                        SetMsrData(index, CoordRes.GetCoordinateFirst(targetCoord), isSD);
                        break;
                    case MeasureViewItemsType.Y:
                        SetMsrData(index, CoordRes.GetCoordinateSecond(targetCoord), isSD);
                        break;
                    case MeasureViewItemsType.Z:
                        SetMsrData(index, CoordRes.GetCoordinateThird(targetCoord), isSD);
                        break;
                    default:
                        break;
                }
                index++;
            }
        }
        
        /// <summary>
        /// Xri%j¶¬B
        /// </summary>
        private string CreateSlantPerStr(TSRawData tsRawData)
        {
            Distance dat=Distance.DataEmpty;

            //0ļÆāĀ
            if ((0.00000 <= (double)tsRawData.VerticalAngle) && ((double)tsRawData.VerticalAngle < 0.7853981633974483)) 
            {
                // The vertical angle is compared in radians: 0.7853981633974483 is π/4,
                // 2.356194490192345 is 3π/4, 3.141592653589793 is π, 3.9269908169872414 is 5π/4,
                // 5.497787143782138 is 7π/4 and 6.283185307179586 is 2π. Within π/4 of 0 or 2π the
                // fixed value 101 is returned, and within π/4 of π the fixed value -101, so the
                // cotangent below is never taken near its poles.
                dat =(Distance) 101;
                return AppResources.ToString_rVp((double)dat);
            }
            //180xøļÆāĀ
            if ((2.356194490192345 < (double)tsRawData.VerticalAngle) && ((double)tsRawData.VerticalAngle <= 3.141592653589793)) 
            {
                // An angle of exactly π is caught here first, because this test includes π and the
                // next one also starts at π.
                dat =(Distance) (-101);
                return AppResources.ToString_rVp((double)dat);
            }
            //180xūĶļÆāĀB
            if ((3.141592653589793 <= (double)tsRawData.VerticalAngle) && ((double)tsRawData.VerticalAngle < 3.9269908169872414)) 
            {
                dat = (Distance)(-101);
                return AppResources.ToString_rVp((double)dat);
            }
            //0xOļÆāĀB
            if ((5.497787143782138 < (double)tsRawData.VerticalAngle) && ((double)tsRawData.VerticalAngle <= 6.283185307179586)) 
            {
                dat = (Distance)101;
                return AppResources.ToString_rVp((double)dat);
            }
            // Otherwise the result is cot(angle) times 100. For example, 1.0 rad gives 0.5403 /
            // 0.8415 ≈ 0.642, so 64.2; 2.0 rad gives about -45.8; and π/2 gives 0.
            dat = (Distance)((Math.Cos((double)tsRawData.VerticalAngle) / Math.Sin((double)tsRawData.VerticalAngle)) * 100);
            //180°Č­š¤ąé±Ćŗtį»½B
            if ((3.141592653589793 <= (double)tsRawData.VerticalAngle) && ((double)tsRawData.VerticalAngle < 6.283185307179586))
            {
                // For angles from π up to 2π the sign is flipped: 4.0 rad gives cot ≈ 0.864, so
                // 86.4 becomes -86.4. Negative angles and angles above 2π pass none of the tests
                // above and are not flipped.
                dat = ((Distance)(-1)) * dat;
            }
            // Every path ends in ToString_rVp, so the fixed ±101 values and computed grades are
            // formatted the same way.
            return AppResources.ToString_rVp((double)dat);
        }



        /// <summary>
        /// GNSSpfľÆŪÝlðÝèéB
        /// </summary>
        /// <param name="gnssRawData">TOXšlf[^B</param>
        /// <param name="isUseCoordConvert">įWĻhÓŻ¶L³βLÉµÄne[^šmÛłéź,true,łµŅłŲ¨ępłéź,falseB</param>
        public void SetMsrData(DataCenter dataCenter, GNSSRawData gnssRawData, bool isUseCoordConvert = false)
        {
            // isUseCoordConvert is only passed on to DataCenter.GetTargetCoordinate; the
            // coordinate is computed once before the loop.
            Coordinate targetCoord = dataCenter.GetTargetCoordinate(gnssRawData, isUseCoordConvert);

            //MKŮÉSķB
            int index = 0;
            foreach (MeasureViewItemsType item in m_MeasureViewItems)
            {
                switch (item)
                {
                    case MeasureViewItemsType.Lat:
                        // Latitude and longitude go to the first form only, through
                        // SetMsrDataLatLon, with no presence check at this point.
                        SetMsrDataLatLon(index, gnssRawData.PositionGroundLatitude);
                        break;
                    case MeasureViewItemsType.Lon:
                        SetMsrDataLatLon(index, gnssRawData.PositionGroundLongitude);
                        break;
                    case MeasureViewItemsType.WgsHgt:
                        // When PositionGroundWgsHgt has no value, the slot is filled through the
                        // Distance.DataEmpty path with the wide limit.
                        if (!gnssRawData.PositionGroundWgsHgt.HasValue)
                        {
                            // ģū­ėŖłøéÅĘeµŹol²ĘäKvĶø¢
                            this.SetMsrData(index, Distance.DataEmpty);
                            break;
                        }
                        // With true, no DataEmpty is substituted, so the height is range-checked
                        // against 9999999.999 and formatted.
                        this.SetMsrData(index, gnssRawData.PositionGroundWgsHgt, true);
                        break;
                    case MeasureViewItemsType.GeoidH:
                        // GeoidH is gated on the same height presence but shows the third
                        // component of the target coordinate.
                        if (!gnssRawData.PositionGroundWgsHgt.HasValue)
                        {
                            // ģū­ėŖłøéÅĘeµŹol²ĘäKvĶø¢
                            this.SetMsrData(index, Distance.DataEmpty);
                            break;
                        }
                        this.SetMsrData(index, CoordRes.GetCoordinateThird(targetCoord), true);
                        break;
                    case MeasureViewItemsType.X:
                        // X and Y are gated on latitude presence, unlike the height items, which
                        // check PositionGroundWgsHgt.
                        if (!gnssRawData.PositionGroundLatitude.HasValue)
                        {
                            // ģū­ėŖłøéÅĘeµŹol²ĘäKvĶø¢
                            this.SetMsrData(index, Distance.DataEmpty);
                            break;
                        }
                        this.SetMsrData(index, CoordRes.GetCoordinateFirst(targetCoord), true);
                        break;
                    case MeasureViewItemsType.Y:
                        if (!gnssRawData.PositionGroundLatitude.HasValue)
                        {
                            // ģū­ėŖłøéÅĘeµŹol²ĘäKvĶø¢
                            this.SetMsrData(index, Distance.DataEmpty);
                            break;
                        }
                        this.SetMsrData(index, CoordRes.GetCoordinateSecond(targetCoord), true);
                        break;
                    case MeasureViewItemsType.Z:
                    // Z, h and H all show the same third coordinate component, gated on height
                    // presence.
                    case MeasureViewItemsType.h:
                    case MeasureViewItemsType.H:
                        if (!gnssRawData.PositionGroundWgsHgt.HasValue)
                        {
                            // ģū­ėŖłøéÅĘeµŹol²ĘäKvĶø¢
                            this.SetMsrData(index, Distance.DataEmpty);
                            break;
                        }
                        this.SetMsrData(index, CoordRes.GetCoordinateThird(targetCoord), true);
                        break;
                    // Kinds not handled here, such as HA, SD or the DOP kinds, leave the slot
                    // unchanged.
                    default:
                        break;
                }
                index++;
            }
        }

        /// <summary>
        /// pfľÆŪÝlðÝèéikÅŻę kŲ½šÉp äßéŲ«p³ąćÉbsÉliniGUIŪšĢÖŚp³ąéŻęĶneik¤æNmF¾¤¬tŲŌßļløāįŲó·½int½āÉfĘŌB
        /// </summary>
        /// <param name="baseCoord">įWf[^B</param>
        public void SetMsrDataRTKBase(RTKBaseCoordinate baseCoord)
        {

            // The base coordinate is built from X, Y and Height so that CoordRes can return its
            // components; unlike the GNSS overload, nothing here checks for missing values.
            Coordinate targetCoord = new Coordinate((double)baseCoord.X,(double)baseCoord.Y, baseCoord.Height);

            //MKŮÉSķB
            int index = 0;
            foreach (MeasureViewItemsType item in m_MeasureViewItems)
            {
                switch (item)
                {
                    case MeasureViewItemsType.Lat:
                        // Latitude and longitude are cast to Angle and written to the first form
                        // only.
                        SetMsrDataLatLon(index, (Angle)baseCoord.Latitude);
                        break;
                    case MeasureViewItemsType.Lon:
                        SetMsrDataLatLon(index, (Angle)baseCoord.Longitude);
                        break;
                    case MeasureViewItemsType.WgsHgt:
                        // Height is written directly, while GeoidH, Z, h and H all go through the
                        // third coordinate component.
                        this.SetMsrData(index, (Distance)baseCoord.Height, true);
                        break;
                    case MeasureViewItemsType.GeoidH:
                        this.SetMsrData(index, CoordRes.GetCoordinateThird(targetCoord), true);
                        break;
                    case MeasureViewItemsType.X:
                        this.SetMsrData(index, CoordRes.GetCoordinateFirst(targetCoord), true);
                        break;
                    case MeasureViewItemsType.Y:
                        this.SetMsrData(index, CoordRes.GetCoordinateSecond(targetCoord), true);
                        break;
                    case MeasureViewItemsType.Z:
                    case MeasureViewItemsType.h:
                    case MeasureViewItemsType.H:
                        this.SetMsrData(index, CoordRes.GetCoordinateThird(targetCoord), true);
                        break;
                    default:
                        break;
                }
                index++;
            }
        }

        /// <summary>
        /// Copies only the slot lists; PageTitle, MeasureViewItem, MeasurePageIndex and Visible of
        /// this object keep their own values.
        /// </summary>
        public void Copy(ListMeasureData input)
        {
            // Each assignment goes through a base setter that copies element by element into this
            // object's four-entry lists, so each list in input needs at least four entries. For
            // ListMsrF2Data the copied elements are Face2String references, so both objects then
            // share those slot objects, and a later write to one shows in the other.
            this.ListInfo = input.ListInfo;
            this.ListMsrF1Data = input.ListMsrF1Data;
            this.ListMsrF2Data = input.ListMsrF2Data;
            this.ListTitleF1 = input.ListTitleF1;
            this.ListTitleF2 = input.ListTitleF2;
            this.ListViewType = input.ListViewType;
        }
    }



    /// <summary>
    /// BSPVTTXpanel³πŚąp·ééĢļĢįÉÖĖOæXC³
    /// </summary>
    public static class MeasureTitleTool
    {
        /// <summary>
        /// f[^Ś·Ćp³BNA
        /// </summary>
        public static void ClearMsr()
        {
            // The two tables are static, so clearing here removes titles for every MeasureDataTool
            // at once; TitleMsr then returns null for each kind until AddMsr is called again.
            if (m_DictionaryData != null)
            {
                m_DictionaryData.Clear();
            }
        }

        /// <summary>
        /// f[^ÉĢļĢštĆĮé±Ę
        /// </summary>
        /// <param name="data">f[^ļÞ</param>
        /// <param name="title">\¦eLXg</param>
        public static void AddMsr(MeasureDataTool.MeasureViewItemsType data, string title)
        {
            if (m_DictionaryData != null)
            {
                // Dictionary.Add throws ArgumentException for a kind already present, so
                // re-registering a kind needs ClearMsr first.
                m_DictionaryData.Add(data, title);
            }
        }

        /// <summary>
        /// f[^ļÞĢļĢÉĢē·éĢļĢį¾³B
        /// </summary>
        public static string TitleMsr(MeasureDataTool.MeasureViewItemsType data)
        {
            string title = string.Empty;
            if (m_DictionaryData != null)
            {
                // TryGetValue writes null into title when the key is missing, so an unregistered
                // kind yields null; the empty start value is returned only when the table is null.
                m_DictionaryData.TryGetValue(data, out title);
            }
            return title;
        }


        /// <summary>
        /// oįļÞĢļĢš½sūReClAvĮģBN
        /// </summary>
        public static void ClearStakeout()
        {
            if (m_DicStakeoutData != null)
            {
                // Empties the stakeout title table shared by all callers; TitleStakeout then
                // returns null for every code.
                m_DicStakeoutData.Clear();
            }
        }

        /// <summary>
        /// oįļÞĢļĢÉĢē·éĢļĢštĆĮé±ĘB
        /// </summary>
        /// <param name="data">Xe[^XĢļÞ</param>
        /// <param name="title">ĢļĢ³¾</param>
        public static void AddStakeout(MeasureDataTool.Title data, string title)
        {
            if (m_DicStakeoutData != null)
            {
                // As with AddMsr, adding a Title code that is already present throws
                // ArgumentException.
                m_DicStakeoutData.Add(data, title);
            }
        }

        /// <summary>
        /// oįļÞĢļĢÉĢē·éĢļĢį¾³B
        /// </summary>
        /// <param name="data">Xe[^XĢļÞ</param>
        public static string TitleStakeout(MeasureDataTool.Title data)
        {
            string title = string.Empty;
            if (m_DicStakeoutData != null)
            {
                // A missing code leaves title as null after TryGetValue, the same as in TitleMsr.
                m_DicStakeoutData.TryGetValue(data, out title);
            }
            return title;
        }

        // f[^ļÞ¢ļĢś\.
        private static Dictionary<MeasureDataTool.MeasureViewItemsType, string> m_DictionaryData = new Dictionary<MeasureDataTool.MeasureViewItemsType, string>();

        // Xe[^XĢļÞ¢ļĢŲ\.
        private static Dictionary<MeasureDataTool.Title, string> m_DicStakeoutData = new Dictionary<MeasureDataTool.Title, string>();

    }
}
