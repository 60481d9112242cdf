/*
 * Turns job data read from XML into fixed-width text records in two layouts chosen by
 * m_param.ExportFormat: 4-character names with 10-character fields, or 16-character names and
 * fields. The overrides build header, station, backsight, observation and coordinate records, each
 * by delegating to a private builder per record code. Most builders return the record with a line
 * end, or an empty string when the format fits neither layout. The static m_HT links the builders
 * across calls: a height record is emitted only when the height changes, and the header resets it.
 * Coordinate order in station and point records follows Settings.CoordinateOrder.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App;


namespace ObveDex.Mobile.DataExchange
{
    class SDRRawState : BellerioRawState
    {
        /// <summary>
        /// The last instrument or target height written is static. It is shared across instances
        /// and is reset when each export writes its header.
        /// </summary>
        private static Distance m_HT = Distance.DataEmpty;

        # region Input side
        protected override int CreateHeaderRecordString(
            ref List<string> stringList, XmlReader reader)
        {
            // All attributes are read before reader.Read() moves the reader on, since they belong
            // to the current element.
            string soft = GetAttribute(reader, AtrNo.Job_SOFT);
            string ver = GetAttribute(reader, AtrNo.Job_VER);
            string inst = GetAttribute(reader, AtrNo.Job_INST);
            string sn = GetAttribute(reader, AtrNo.SvXSec_Serial);
            string tilt = GetAttribute(reader, AtrNo.Job_TILT);
            string date = GetAttribute(reader, AtrNo.Job_DATE);
            string jobName = GetAttribute(reader, AtrNo.Job_SPN);
            // Clearing the stored height makes the first observation of this export always write
            // its height record.
            m_HT = Distance.DataEmpty;

            reader.Read();
            // Header records are added in a fixed order: 00NM, 10NM and 01KI, then the base-class
            // header lines. The return value is 1 in every case.
            stringList.Add(Create00NMRecordString());
            stringList.Add(Create10NMRecordString(jobName));
            stringList.Add(Create01KIRecordString(inst, sn));
            stringList.Add(CreateHeaderDownloadedRecordString());
            stringList.Add(CreateHeaderSoftVerRecordString(soft, ver));
            stringList.Add(CreateHeaderInstrumentRecordString(inst));
            stringList.AddRange(CreateHeaderUnitRecordStringList());
            stringList.Add(CreateHeaderClientRecordString());
            stringList.Add(CreateHeaderDescriptionRecordString());
            stringList.Add(CreateHeaderTiltRecordString(tilt));
            stringList.Add(CreateHeaderJobCreatedRecordString(date, jobName));
            return 1;
        }

        protected override string CreateSTRecordString(
            DbStation dbStation, Angle az, Angle bs, string bsInput)
        {
            string stationName, backname;
            GetStationName(dbStation, out stationName, out backname);
            // The station record gets an empty code field, and the backsight record follows it in
            // the same returned string.
            string stString = Create02KIRecordStrin(stationName, dbStation, string.Empty);
            string bbString = Create07KIRecordString(stationName, backname, az, bs);
            return stString + bbString;
        }

        protected override string CreateRERecordString(
            string ip, Distance ni, Distance ei, Distance zi)
        {
            // Wraps the point name and coordinates in a new DbCoordinate so the same 08KI builder
            // used for stored points formats them. As a side effect this sets IsExsitData.
            DbCoordinate dbCoord = new DbCoordinate();
            dbCoord.CoordValue = new Coordinate(ni, ei, zi);
            dbCoord.PointCtrl = new DbPointNameControl();
            dbCoord.PointCtrl.PointName = ip;
            return Create08KIRecordString(dbCoord);
        }

        protected override string CreateSSRecordString(
            XmlReader reader, ref string pn, DateTime time, DbTSRawData dbTSRawData)
        {
            string fcode = string.Empty;

            string stationName, backname;
            GetStationName(DbStation, out stationName, out backname);
            // pn and fcode are passed by reference, so the measurement record below uses the
            // values this call leaves in them.
            GetPointNameAndFCode(dbTSRawData.PointID, ref pn, ref fcode);
            string prismConstString = CreatePrisimConstString(reader);
            string htString = Create03NMRecordString(dbTSRawData.Ht);
            // Raw angles are converted to the zero directions from settings before writing. The
            // horizontal conversion also takes XMLAngleBS0.
            Angle ha = ConvertHAToView(dbTSRawData.HA, m_param.Settings.H0Direction, XMLAngleBS0);
            Angle va = ConvertVAToView(dbTSRawData.VA, m_param.Settings.V0Direction);
            string mcString = Create09MCRecordString(
                stationName, pn, dbTSRawData.SD, va, ha, fcode);
            // Order within the observation: prism constant string, then the height record if the
            // height changed, then the measurement record.
            string id01String = prismConstString + htString + mcString;

            string string20 = id01String;
            // When the element carries an HA1 angle, an F1 record built from it is placed ahead of
            // the observation.
            if (AngleParse(reader, AtrNo.TSRaw_HA1) != Angle.DataEmpty)
            {
                string rfString = this.CreateF1RecordString(reader, pn, true);
                string20 = rfString + id01String;
            }
            return string20;
        }

        protected override string CreateSORecordString(
            XmlReader reader, DateTime time, DbTSRawData dbTSRawData)
        {
            string fcode = string.Empty;

            string stationName, backname;
            GetStationName(DbStation, out stationName, out backname);
            // Unlike CreateSSRecordString, the point name comes straight from the Coord_Point
            // attribute, the code field stays empty and no F1 record is prepended.
            string pn = GetAttribute(reader, AtrNo.Coord_Point);
            string prismConstString = CreatePrisimConstString(reader);
            string htString = Create03NMRecordString(dbTSRawData.Ht);
            Angle ha = ConvertHAToView(dbTSRawData.HA, m_param.Settings.H0Direction, XMLAngleBS0);
            Angle va = ConvertVAToView(dbTSRawData.VA, m_param.Settings.V0Direction);
            string mcString = Create09MCRecordString(
                stationName, pn, dbTSRawData.SD, va, ha, fcode);

            return prismConstString + htString + mcString;
        }

        protected override string CreateF1F2RecordString(
            string face, string st, string pn,
            Distance ht, Distance sd, Angle ha, Angle va, DateTime time)
        {
            string fcode = string.Empty;
            string f1f2Format = string.Empty;
            // Names are fitted before formatting, either to 4 zero-padded characters or to the
            // last 16 characters. The face string follows the record code 13 directly, and the
            // code field is always empty here.
            switch (m_param.ExportFormat)
            {
                case ExportFormat.SDR2x_Raw:
                    st = StringTools.Get4ZeroNameString(st);
                    pn = StringTools.Get4ZeroNameString(pn);
                    f1f2Format = "13{0}{1,4}{2,4}{3,-10}{4,-10}{5,-10}{6,-16}";
                    break;
                case ExportFormat.SDR33_Raw:
                    st = StringTools.Get16String(st);
                    pn = StringTools.Get16String(pn);
                    f1f2Format = "13{0}{1,16}{2,16}{3,-16}{4,-16}{5,-16}{6,-16}";
                    break;
            }
            if (!string.IsNullOrEmpty(f1f2Format))
            {
                string f12String = StringFormat(f1f2Format, face, st, pn, sd, va, ha, fcode);
                // The height record, present only when the height changed, goes ahead of the face
                // record.
                f12String = AddCRLF(f12String);
                string htString = Create03NMRecordString(ht);
                return htString + f12String;
            }
            else
                return string.Empty;
        }

        protected override string CreateCCRecordString(DbCoordBase dbCoord)
        {
            int dbPointType = dbCoord.PointType;
            DataSource dbDataSource = dbCoord.DataSource;

            // Point type 256 is written unless it came from a resection, and types 32, 1 and 64
            // are never written. Every other type is written unless its data source is Upload: for
            // example, type 8 from Upload yields an empty string.
            if (dbPointType == 256)
            {
                if (dbDataSource != DataSource.Resection)
                {
                    return Create08KIRecordString(dbCoord);
                }
            }
            else if (dbPointType == 32 ||
                dbPointType == 1 ||
                dbPointType == 64)
            {
                return string.Empty;
            }
            else
            {
                if (dbDataSource != DataSource.Upload)
                {
                    return Create08KIRecordString(dbCoord);
                }
            }
            return string.Empty;
        }

        protected override string CreateUPRecordString(DbCoordBase dbCoord)
        {
            // Every coordinate given here is written, whatever its type or source.
            return Create08KIRecordString(dbCoord);
        }

        protected override string AddCommentHeader(string input)
        {
            // Prefixes "13NM" to the comment text unchanged.
            return string.Format("13NM" + "{0:s}", input);
        }

        protected override string ToStringAngle(Angle input)
        {
            // For DMS the angle is written as decimal degrees: π/2 radians becomes "90.0000" in
            // the 4-character layout and "90.00000000" in the 16-character layout, with any
            // decimal comma turned into a period. Other export formats leave the string empty
            // before that replacement.
            if (ConstantData.AngleUnit == AngleUnit.DMS)
            {
                double angle = Angle.RadianToDegree(input);
                string ret = string.Empty;
                switch (m_param.ExportFormat)
                {
                    case ExportFormat.SDR2x_Raw:
                        ret = angle.ToString("F4");
                        break;
                    case ExportFormat.SDR33_Raw:
                        ret = angle.ToString("F8");
                        break;
                }
                ret = NumberDecimalSeparator.ReplaceToPeriod(ret);
                return ret;
            }
            else
            {
                // In other angle units, the 4-character layout uses the base formatting and the
                // 16-character layout calls ToStringOutput with 0.00000001 as its last argument.
                // Any other format yields an empty string.
                switch (m_param.ExportFormat)
                {
                    case ExportFormat.SDR2x_Raw:
                        return base.ToStringAngle(input);
                    case ExportFormat.SDR33_Raw:
                        return State.ToStringOutput(input, ConstantData.AngleUnit, 
                            0.00000001);
                    default:
                        return string.Empty;
                }
            }
        }
        #endregion

        #region SDR specific
        private static string Create00NMRecordString()
        {
            string sdr20 = "00NMSDR20V03-05     ";
            string sdr33 = "00NMSDR33V04-01     ";

            // The record starts with a fixed version text chosen by layout, then the date, the
            // time and the five unit digits, and ends in 1.
            string recordRoot = AddCRLF(((m_param.ExportFormat == ExportFormat.SDR2x_Raw) ?
                sdr20 : sdr33) + "0000{0} {1} {2}{3}{4}{5}{6}1");
            string au, du, pu, tu, co;
            GetCurrentUnit(out au, out du, out pu, out tu, out co);
            DateTime cur = DateTime.Now;
            // The date uses invariant culture, so the month abbreviation does not depend on the
            // device language. Date and time come from DateTime.Now at the moment of export.
            string date = cur.ToString("dd-MMM-yy", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            string time = cur.ToString("HH:mm");
            return string.Format(recordRoot,
                date, time, au, du, pu, tu, co);
        }

        private static void GetCurrentUnit(
            out string au, out string du, out string pu, out string tu, out string co)
        {
            // DMS and Degree share digit 1, Gon is 2 and Mil is 4. Any other unit falls back to 1.
            switch (ConstantData.AngleUnit)
            {
                case AngleUnit.DMS:
                    au = "1"; break;
                case AngleUnit.Degree:
                    au = "1"; break;
                case AngleUnit.Gon:
                    au = "2"; break;
                case AngleUnit.Mil:
                    au = "4"; break;
                default:
                    au = "1"; break;
            }

            // Meter gives 1 and every other distance unit gives 2.
            if (ConstantData.DistanceUnit == DistanceUnit.Meter)
            {
                du = "1";
            }
            else
            {
                du = "2";
            }

            // Pressure maps hPa to 3, inHg to 2 and mmHg to 1, with 3 for others. Temperature maps
            // Celsius to 1 and Fahrenheit to 2, with 1 for others. Coordinate order true gives 1
            // and false gives 2.
            switch (ConstantData.PressureUnit)
            {
                case PressureUnit.HechtPascal:
                    pu = "3";
                    break;
                case PressureUnit.InchHg:
                    pu = "2";
                    break;
                case PressureUnit.MillimeterHg:
                    pu = "1";
                    break;
                default:
                    pu = "3";
                    break;
            }

            switch (ConstantData.TemperatureUnit)
            {
                case TemperatureUnit.Celsius:
                    tu = "1";
                    break;
                case TemperatureUnit.Fahrenheit:
                    tu = "2";
                    break;
                default:
                    tu = "1";
                    break;
            }

            co = (m_param.Settings.CoordinateOrder) ? "1" : "2";
        }

        private static string Create10NMRecordString(string jname)
        {
            string sdrUnit = string.Empty,
                typUnit = string.Empty, metUnit = string.Empty,
                crOn = string.Empty, crConst = string.Empty,
                cylindricalOn = string.Empty;

            // For formats other than the two layouts all six flags stay empty, so the record
            // carries only the job name padded to 16.
            switch (m_param.ExportFormat)
            {
                case ExportFormat.SDR2x_Raw:
                case ExportFormat.SDR33_Raw:
                    sdrUnit = "1";
                    typUnit = "2";
                    // Each flag is 2 when its setting is on and 1 when it is off.
                    metUnit = (m_param.Settings.Meteorological) ? "2" : "1";
                    crOn = (m_param.Job.UseCRCorrection) ? "2" : "1";
                    // A refraction constant of 0.14 or below is written as "1" and anything else as "2".
                    // For example, 0.14 gives "1" and 0.20 gives "2".
                    crConst = (m_param.Job.CRConst <= 0.14) ? "1" : "2";
                    cylindricalOn = (m_param.Job.UseProjectionCorrection) ? "2" : "1";
                    break;
                default:
                    break;
            }
            return string.Format(AddCRLF("10NM{0,-16}{1}{2}{3}{4}{5}{6}"),
                jname, sdrUnit, typUnit, metUnit, crOn, crConst, cylindricalOn);
        }

        private static string Create01KIRecordString(string inst, string sn)
        {
            // Keeps the last six characters of the serial, so "1234567" becomes "234567".
            sn = CheckLength(sn, 6);

            string db01Tilt = string.Empty;
            // The vertical zero direction selects the digit: Zenith 1, Horizontal 2, Compass 3 and
            // 1 for anything else.
            switch (m_param.Settings.V0Direction)
            {
                case AngleV0Direction.Zenith:
                    db01Tilt = "1"; break;
                case AngleV0Direction.Horizontal:
                    db01Tilt = "2"; break;
                case AngleV0Direction.Compass:
                    db01Tilt = "3"; break;
                default:
                    db01Tilt = "1"; break;
            }

            // Instrument and serial are each written twice, right-aligned to 16 and 6 columns.
            // Alignment pads but does not cut, so an instrument name longer than 16 widens the
            // record. Three constant 0.000 fields close it.
            string recordFormat = AddCRLF("01KI1{0,16}{1,6}{2,16}{3,6}1{4,1}{5,10}{6,10}{7,10}");
            return string.Format(recordFormat,
                inst, sn, inst, sn, db01Tilt, "0.000", "0.000", "0.000");
        }

        private static string CheckLength(string input, int length)
        {
            if (input.Length > length)
            {
                int s = input.Length - length;
                return input.Substring(s, length);
            }
            return input;
        }


        private static string Create02KIRecordStrin(
            string ip, DbStation dbStation, string cd)
        {
            string recordFormat = string.Empty;
            switch (m_param.ExportFormat)
            {
                case ExportFormat.SDR2x_Raw:
                    ip = StringTools.Get4ZeroNameString(ip);
                    // The name is right-aligned in 4 or 16 columns, followed by three coordinates,
                    // the station height Hi and the code, each left-aligned.
                    recordFormat = "02KI{0,4:s}{1,-10:s}{2,-10:s}{3,-10:s}{4,-16:s}{5,-16:s}";
                    break;
                case ExportFormat.SDR33_Raw:
                    ip = StringTools.Get16String(ip);
                    recordFormat = "02KI{0,16:s}{1,-16:s}{2,-16:s}{3,-16:s}{4,-16:s}{5,-16:s}";
                    break;
            }
            if (!string.IsNullOrEmpty(recordFormat))
            {
                string record;
                // CoordinateOrder true writes north before east, and false swaps them. Z is always
                // third.
                if (m_param.Settings.CoordinateOrder)
                {
                    record = StringFormat(recordFormat,
                        ip, dbStation.Ni, dbStation.Ei, dbStation.Zi, dbStation.Hi, cd);
                }
                else
                {
                    record = StringFormat(recordFormat,
                        ip, dbStation.Ei, dbStation.Ni, dbStation.Zi, dbStation.Hi, cd);
                }
                record = AddCRLF(record);
                return record;
            }
            else
            {
                return string.Empty;
            }
        }

        private static string Create03NMRecordString(Distance ht)
        {
            // Empty heights never produce a record, and a height equal to the last one written
            // returns empty too. For example, 1.500, 1.500 and 1.650 yield a record, nothing, then
            // a record.
            if (ht == Distance.DataEmpty)
            {
                return string.Empty;
            }
            if (ht != m_HT)
            {
                // The height is stored before the format check, so it counts as written even when
                // the format produces no record.
                m_HT = ht;
                string htInput = State.ToStringOutput(ht);
                string recordFormat = string.Empty;
                switch (m_param.ExportFormat)
                {
                    case ExportFormat.SDR2x_Raw:
                        // The 4-character layout keeps at most the last 10 characters of the
                        // height text before placing it in the record.
                        if (htInput.Length > 10)
                        {
                            htInput = htInput.Substring(htInput.Length - 10, 10);
                        }
                        recordFormat = "03NM{0,-4}";
                        break;
                    case ExportFormat.SDR33_Raw:
                        htInput = StringTools.Get16String(htInput);
                        recordFormat = "03NM{0,-16}";
                        break;
                }
                if (!string.IsNullOrEmpty(recordFormat))
                {
                    return AddCRLF(string.Format(recordFormat, htInput));
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        private static string Create07KIRecordString(
            string ip, string bp, Angle az, Angle bs)
        {
            string recordFormat = string.Empty;
            switch (m_param.ExportFormat)
            {
                case ExportFormat.SDR2x_Raw:
                    ip = StringTools.Get4ZeroNameString(ip);
                    bp = StringTools.Get4ZeroNameString(bp);
                    // The station name comes first, then the backsight name, both right-aligned,
                    // then the azimuth and backsight angle, left-aligned.
                    recordFormat = "07KI{0,4}{1,4}{2,-10}{3,-10}";
                    break;
                case ExportFormat.SDR33_Raw:
                    ip = StringTools.Get16String(ip);
                    bp = StringTools.Get16String(bp);
                    recordFormat = "07KI{0,16}{1,16}{2,-16}{3,-16}";
                    break;
            }
            if (!string.IsNullOrEmpty(recordFormat))
            {
                string record = StringFormat(recordFormat, ip, bp, az, bs);
                return AddCRLF(record);
            }
            else
            {
                return string.Empty;
            }
        }

        protected static string Create08KIRecordString(DbCoordBase dbCoord)
        {
            string recordFormat = string.Empty;
            string pn = dbCoord.PointCtrl.PointName;
            string fc = dbCoord.PointCtrl.FCode;
            // Besides the two layouts, GSI_Raw shares the 4-character layout and GSI8_Raw the
            // 16-character one.
            switch (m_param.ExportFormat)
            {
                case ExportFormat.SDR2x_Raw:
                case ExportFormat.GSI_Raw:
                    pn = StringTools.Get4ZeroNameString(pn);
                    recordFormat = "08KI{0, 4:s}{1,-10:s}{2,-10:s}{3,-10:s}{4,-16:s}";
                    break;
                case ExportFormat.SDR33_Raw:
                case ExportFormat.GSI8_Raw:
                    pn = StringTools.Get16String(pn);
                    recordFormat = "08KI{0, 16:s}{1,-16:s}{2,-16:s}{3,-16:s}{4,-16:s}";
                    break;
            }
            if (!string.IsNullOrEmpty(recordFormat))
            {
                string record;
                if (m_param.Settings.CoordinateOrder)
                {
                    record = StringFormat(recordFormat,
                       pn, dbCoord.CoordValue.N, dbCoord.CoordValue.E, dbCoord.CoordValue.Z, fc);
                }
                else
                {
                    record = StringFormat(recordFormat,
                       pn, dbCoord.CoordValue.E, dbCoord.CoordValue.N, dbCoord.CoordValue.Z, fc);
                }
                record = AddCRLF(record);
                // Marks that some coordinate was written. It is set only when a record is actually
                // produced.
                IsExsitData = true;
                return record;
            }
            else
            {
                return string.Empty;
            }
        }

        private static string Create09MCRecordString(
            string st, string pn, Distance sd, Angle va, Angle ha, string cd)
        {
            string recordFormat = string.Empty;
            // The measurement record lists station, point, slope distance, vertical angle,
            // horizontal angle and code, in that order.
            switch (m_param.ExportFormat)
            {
                case ExportFormat.SDR2x_Raw:
                    pn = StringTools.Get4ZeroNameString(pn);
                    st = StringTools.Get4ZeroNameString(st);
                    recordFormat = "09F1{0,4}{1,4}{2,-10}{3,-10}{4,-10}{5,-16}";
                    break;
                case ExportFormat.SDR33_Raw:
                    pn = StringTools.Get16String(pn);
                    st = StringTools.Get16String(st);
                    recordFormat = "09F1{0,16}{1,16}{2,-16}{3,-16}{4,-16}{5,-16}";
                    break;
            }
            if (!string.IsNullOrEmpty(recordFormat))
            {
                string record = StringFormat(recordFormat, st, pn, sd, va, ha, cd);
                return AddCRLF(record);
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion
    }
}
