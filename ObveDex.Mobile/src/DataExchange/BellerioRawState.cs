/*
 * Reads an instrument's XML activity log one element at a time and turns each recognised element
 * into Bellerio raw text records: CO comment lines and CC, MP, UP, SS, CP, SO, F1/F2, ST and RE
 * lines. Coordinates, stations and shot readings are pulled from the job database by matching
 * record times. ExportExecute drives a single pass: it loads station coordinates and sorts
 * uploaded points by receive time. Then, for each element, it first writes UP records for uploads
 * received before that element's time and then calls the handler that OutputProcTable maps to the
 * element name. Handlers share static state: the log units and zero directions from the latest
 * header, the backsight azimuth of the latest station setup, the current station's readings, the
 * last temperature, pressure and prism constant, and cached offset header lines. Elements must
 * therefore be handled in log order. Some handlers read ahead into the elements that follow and
 * return how many extra nodes they moved past.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// This converts the XML activity log plus stored station, shot and point records into
    /// Bellerio-style comma-separated raw records. Almost all state is static and shared, and
    /// m_Instance is set by the latest constructor so that static code can reach virtual overrides.
    /// </summary>
    class BellerioRawState : State 
    {
        // ----------------------
        // static member
        // ----------------------

        // Instance
        private static BellerioRawState m_Instance = null;


        //--------------------
        //定数
        //--------------------

        //distance unit
        private const string ConstDistanceUnitMeter = "Metres";
        /// <summary>
        /// These texts are matched exactly against the distance-unit attribute of a log header in
        /// GetUnitData, and the same texts label the output's Dist Units record in
        /// GetOutputUnitStr.
        /// </summary>
        private const string ConstDistanceUnitIFeet = "Feet INTL";
        private const string ConstDistanceUnitFeetUS = "Feet US";

        //angle (radian)
        private const double Pai = Math.PI;
        /// <summary>
        /// Quarter and three-quarter turns in radians; they are the boundaries used when vertical
        /// angles are converted between zenith, horizontal and compass zero directions.
        /// </summary>
        private const double AngleOf90Degrees = Math.PI / 2;
        private const double AngleOf270Degrees = Math.PI * 3 / 2;

        //angle unit
        protected const string ConstAngleUnitDMS = "DDDMMSS";
        /// <summary>
        /// Matched against the log's angle-unit attribute; when the log unit is DDDMMSS, angle text
        /// such as 67-07-45 is rewritten by ConvertToAngleString before parsing.
        /// </summary>
        protected const string ConstAngleUnitGon = "Gons";
        protected const string ConstAngleUnitMil = "Mils 6400";

        //temperature unit
        private const string ConstTemperatureUnitCelsius = "C";
        /// <summary>
        /// Only the exact text F is recognised as Fahrenheit; any other temperature unit text
        /// present in a header falls back to Celsius in GetUnitData.
        /// </summary>
        private const string ConstTemperatureUnitFahrenheit = "F";

        //pressure unit
        private const string ConstPressureUnitHechtPascal = "hPa";
        /// <summary>
        /// Unrecognised pressure unit text in a header is read as hPa; GetUnitStr appends these
        /// same texts to pressures written in prism lines.
        /// </summary>
        private const string ConstPressureUnitInchHg = "inHg";
        private const string ConstPressureUnitMillimeterHg = "mmHg";

        //VaO
        private const string ConstV0DirectionZenith = "Zenith";
        /// <summary>
        /// Names of the vertical-angle zero direction as written in the log header; the log's
        /// direction and the output setting together decide how every VA value is converted.
        /// </summary>
        private const string ConstV0DirectionHorizontal = "Horizontal";
        private const string ConstV0DirectionCompass = "Compass";

        //HaO
        private const string ConstH0DirectionAzimuth = "Azimuth";
        /// <summary>
        /// Azimuth means the log measures horizontal angles from north; HA zero to BS means they
        /// are measured from the backsight, so XMLAngleBS0 must be added to reach north.
        /// </summary>
        private const string ConstH0DirectionHAzerotoBS = "HA zero to BS";

        
        // Global
        protected static DataExchangeParam m_param = new DataExchangeParam();

        /// <summary>
        /// Cached header lines of the latest offset-line survey, offset-curve survey and stakeout
        /// offset-line calculation. A later repeated data element replays them with its own station
        /// and offset values. Each list is cleared at the start of every export and again by its
        /// own calculation handler.
        /// </summary>
        private static List<string> m_svyOfsLineCalcList = new List<string>();
        private static List<string> m_svyOfsCurvCalcList = new List<string>();
        private static List<string> m_stkOfsLineCalcList = new List<string>();

        /// <summary>
        /// Raised by the first target element of a run so that this first one always writes its
        /// temperature, pressure and prism line; only the constructor resets it, ExportExecute does
        /// not.
        /// </summary>
        private static bool m_TargetOut = false;

        // XML
        private static readonly Dictionary<string, OutputProc> OutputProcTable = new Dictionary<string, OutputProc>()
        {
            {LogTools.CngTagName(TagNo.JobCreate),      OutputJobCreate     },
            {LogTools.CngTagName(TagNo.CdtCreate),      OutputCdtCreate     },
            {LogTools.CngTagName (TagNo.SvyRDMData),    OutputSvyRDMData    },
            {LogTools.CngTagName (TagNo.SvyREMData),    OutputSvyREMData    },
            {LogTools.CngTagName(TagNo.SvyOfsLineCalc), OutputSvyOfsLine    },
            {LogTools.CngTagName(TagNo.SvyOfsLineData), OutputSvyOfsLineData},
            {LogTools.CngTagName(TagNo.SvyOfsCurvCalc), OutputSvyOfsCurv    },
            {LogTools.CngTagName(TagNo.SvyOfsCurvData), OutputSvyOfsCurvData},
            {LogTools.CngTagName(TagNo.StkRoadData),    OutputStk           },
            {LogTools.CngTagName(TagNo.StkCoord),       OutputStk           },
            {LogTools.CngTagName(TagNo.StkCd2RwData),   OutputStk           },
            {LogTools.CngTagName(TagNo.StkDivisionData),OutputStk           },
            {LogTools.CngTagName(TagNo.StkOfsLineCalc), OutputStkOfsLine    },
            {LogTools.CngTagName(TagNo.StkOfsLineData), OutputStkOfsLineData},
            {LogTools.CngTagName(TagNo.StkCnrLineData), OutputStk           },
            {LogTools.CngTagName(TagNo.StkCnrCurvData), OutputStk           },
            {LogTools.CngTagName(TagNo.CogoInt4P),      OutputCogoInt4P     },
            {LogTools.CngTagName(TagNo.CogoInt2L),      OutputCogoInt2L     },
            {LogTools.CngTagName(TagNo.CogoIntCL),      OutputCogoIntCL     },
            {LogTools.CngTagName(TagNo.CogoInt2C),      OutputCogoInt2C     },
            {LogTools.CngTagName(TagNo.CogoIntPT),      OutputCogoIntPT     },
            {LogTools.CngTagName(TagNo.CogoOfsLen),     OutputCogoOfsLen    },
            {LogTools.CngTagName(TagNo.CogoRw2Cd),      OutputCogoOfsAng    },
            {LogTools.CngTagName(TagNo.CogoArea),       OutputCogoArea      },
            {LogTools.CngTagName(TagNo.FobsBase),       OutputFobsBase      },
            {LogTools.CngTagName (TagNo.TargetSet),     OutputTargetSet     },
            {LogTools.CngTagName(TagNo.OfsTape),        OutputOfsTape       },
            {LogTools.CngTagName(TagNo.OfsAngle),       OutputOfsAngle      },
            {LogTools.CngTagName(TagNo.OfsTarget),      OutputOfsTarget     },
            {LogTools.CngTagName(TagNo.OfsHD),          OutputOfsHD         },
            {LogTools.CngTagName(TagNo.OfsSD),          OutputOfsSD         },
            {LogTools.CngTagName(TagNo.OfsCylinder),    OutputOfsCylinder   },
            {LogTools.CngTagName(TagNo.StnSetKpt),      OutputStnSetKpt     },
            {LogTools.CngTagName(TagNo.StnSetRsct),     OutputStnSetRsct    },
            {LogTools.CngTagName(TagNo.StnSetBM),       OutputStnSetBM      },
            {LogTools.CngTagName(TagNo.StnSetBS),       OutputStnSetBS      },
            {LogTools.CngTagName(TagNo.StnSetKln),      OutputStnSetKln     },
            {LogTools.CngTagName(TagNo.StnSetQuick),    OutputStnSetQuick   },
            {LogTools.CngTagName(TagNo.StnSetBase),     OutputStnSetBase    },
            {LogTools.CngTagName(TagNo.StnSetAngDist),  OutputStnSetAngDist },
            {LogTools.CngTagName(TagNo.HASet),          OutputHASet         },
            {LogTools.CngTagName(TagNo.Memo),           OutputMemo          },
            {LogTools.CngTagName(TagNo.CtrPrmHead),     OutputPrmHead       },
        };

        // Station
        private static DbStation m_DbStation  = null;
        /// <summary>
        /// All stations of the job, loaded by ListInit and scanned by setup time in
        /// FindDbStationFromRecordTime; ListClear sets it back to null after each export.
        /// </summary>
        private static List<DbStation> m_ListDbStation = null;
        /// <summary>
        /// Coordinate records rebuilt from each station's own Ni, Ei, Zi and point name;
        /// CompareStationCoord returns one of these instead of a database coordinate that has the
        /// same CoordID.
        /// </summary>
        private static List<DbCoordinate> m_ListCoordStation = null;

        //Param
        private static AngleUnit m_AngleUnit = AngleUnit.DMS;
        /// <summary>
        /// Units and zero directions in which the log itself writes values, as set by GetUnitData
        /// from the latest header. An absent attribute leaves the previous value, and ExportExecute
        /// does not reset them, so values can carry over from an earlier export.
        /// </summary>
        private static DistanceUnit m_DistanceUnit = DistanceUnit.Meter;
        private static TemperatureUnit m_TemperatureUnit = TemperatureUnit.Celsius;
        private static PressureUnit m_PressureUnit = PressureUnit.HechtPascal;
        private static AngleV0Direction m_AngleV0Direction = AngleV0Direction.Zenith;
        private static AngleH0Direction m_AngleH0Direction = AngleH0Direction.North;
        /// <summary>
        /// Backsight azimuth of the latest station setup. Horizontal angles recorded from the
        /// backsight become north-based by adding it and backsight-based output by subtracting it.
        /// </summary>
        private static Angle m_AngleBS0;
        /// <summary>
        /// Temperature, pressure and prism constant of the last prism line written; a new prism
        /// line is written before a shot or target only when its values differ from these.
        /// </summary>
        private static Temperature m_Temperature;
        private static Pressure m_Pressure = Pressure.DataEmpty;
        private static string m_PrismConst = string.Empty;

        /// <summary>
        /// Handler signature: fills the records for one element and returns how many extra nodes it
        /// read past the element it was given, so the main loop's count includes them.
        /// </summary>
        private delegate int OutputProc(out List<string> stringList, XmlReader reader);

        // ----------------------
        // instance member
        // ----------------------

        // Construct
        public BellerioRawState()
        {
            m_Instance = this;
            // Besides publishing the instance, the constructor resets the UTC offset, the
            // data-found flag, the first-target flag and the loop-break flag, which are static or
            // shared and would otherwise keep values from an earlier export.
            UTCOffset = 0;
            IsExsitData = false;
            m_TargetOut = false;
            IsLoopBreak = false;
        }

        // Export class function
        public override State ExportExecute (Context context, DataExchangeParam param, out List<string> stringList)
        {
            // Runs one export pass and returns null, delivering all records through stringList.
            // The finally block empties the station, coordinate, reading and upload lists even
            // when a handler or the reader throws.
            try
            {
            // Every static helper reads the job, settings and database connection from m_param, so
            // it must be stored before the lists are built or any element is handled.
            m_param = param;

            // No target has been read yet in this run, so CreatePrisimConstString writes no prism
            // line until a target element supplies temperature and pressure.
            XMLPressure = Pressure.DataEmpty;
            XMLTemperature = Temperature.DataEmpty;
            XMLPrismConst = string.Empty;
            m_svyOfsLineCalcList.Clear();
            m_svyOfsCurvCalcList.Clear();
            m_stkOfsLineCalcList.Clear();

            // Stations and station-derived coordinates must exist before any element asks for
            // them, because station setups and coordinate records are matched against these lists.
            ListInit();
            

            string strOutputName =  param.Job.LogFilePath;
            
            // Settings
            XmlReaderSettings settings = new XmlReaderSettings ();
            settings.ValidationType = ValidationType.None;
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;

            GetFileLineCount(strOutputName);

            stringList = new List <string> ();

            // XmlReader
            using (XmlReader reader = XmlReader.Create (strOutputName, settings)) 
            {
                // Search
                if (reader.ReadToFollowing ("log")) 
                {
                    // Output
                    int count = 0;

                    // Steps into the first node after the opening log element. A document without
                    // a log element raises ERR_NODATA in the else branch below.
                    reader.Read ();
                    // The count tallies every node read, including those that handlers consume by
                    // reading ahead.
                    count ++;

                    // Both stay at MinValue until the first element, whose T attribute then
                    // becomes the start of the first upload window in OutputUploadCreate.
                    DateTime timeBefor = DateTime.MinValue;
                    DateTime timeNow = DateTime.MinValue;

                    // Uploaded points are gathered and sorted by receive time once per export, so
                    // OutputUploadCreate can slice them into windows between successive element
                    // times.
                    CreateUpdateList();

                    // The loop ends at the end of the document or when the reader reaches a node
                    // named log, which is the closing element.
                    while(!reader.EOF && reader.LocalName != "log")
                    {
                        try
                        {
                            // UP records for points received since the previous element are
                            // written ahead of this element's own records, which keeps uploads in
                            // time order with the log.
                            OutputUploadCreate(ref stringList, reader, ref timeBefor, ref timeNow);

                            List<string> l;
                            // An element name missing from OutputProcTable raises
                            // KeyNotFoundException, which is caught below so the element is
                            // skipped. An ArgumentException from a handler likewise drops that
                            // element's records, because AddRange is never reached for it.
                            count += OutputProcTable[reader.LocalName]( out l, reader );
                            stringList.AddRange(l);

                            // Cancellation is checked only after an element's records have been
                            // added to the output.
                            State.CheckCancel( context );

                            if (IsLoopBreak)
                            {
                                break;
                            }
                        }
                        catch (KeyNotFoundException)
                        {
                        }
                        catch (ArgumentException)
                        {
                        }

                        // Moves past the current node; when a handler has already read ahead, this
                        // moves past the node the handler stopped on, so that node is not
                        // dispatched on its own.
                        reader.Read();
                        count++;
                    }
                    // At the closing element or end of document there is no T attribute, so the
                    // last window ends at DateTime.MaxValue and every upload not yet written is
                    // flushed.
                    OutputUploadCreate(ref stringList, reader, ref timeBefor, ref timeNow);

                    // IsExsitData is raised by a station match or by any CC, MP or UP record; if
                    // none occurred in the whole log the export fails with ERR_NODATA.
                    if (IsExsitData == false)
                    {
                        throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
                    }
                }
                else
                {
                    throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
                }

                return null;
            }
            }
            finally
            {
                ListClear();
            }
        }

        private static int GetFileLineCount(string fileName)
        {
            // Counts newline bytes (value 10) and adds one for the last line. Example: the bytes
            // a, newline, b give 2; an empty file gives 1; a file ending with a newline counts one
            // more than its visible lines.
            FileInfo fileInfo = new FileInfo(fileName);

            FileStream fs = fileInfo.OpenRead();
            int b;
            int count = 0;

            while ((b = fs.ReadByte()) != -1)
            {
                if (b == 10)
                {
                    count++;
                }
            }
            count++;

            fs.Close();

            return count;
        }

        //ジョブ情報出力.
        private static int OutputJobCreate(out List<string> stringList, XmlReader reader)
        {
            // A job element is expected to be followed by the parameter IO element and then the
            // job header; when either is missing no records are written and only the nodes
            // actually matched are counted.
            stringList = new List<string>();

            int r = 0;

            // read <JobParamIO>
            if (reader.Read() && reader.LocalName == LogTools.CngTagName(TagNo.CrtPrmIO))
            {
                // Each matched node is counted because it was read past the job element that the
                // main loop dispatched.
                r++;

                // read <paramJobHeader>
                if (reader.Read() && reader.LocalName == LogTools.CngTagName(TagNo.CtrPrmHead))
                {
                    r++;

                    // The log's units must be known before any later value is parsed, since every
                    // distance, angle, temperature and pressure parser reads the XML unit
                    // properties set here.
                    GetUnitData(reader);

                    // The header builder is virtual so derived exporters can change the header
                    // block; it reads one node further itself and returns 1 for that node.
                    r += m_Instance.CreateHeaderRecordString(ref stringList, reader);
                }
            }

            return r;
        }

        private static void GetOutputUnitStr(out string dun, out string aun, out string cod, out string za0, out string ha0, out string va0)
        {
            // These labels describe the output settings from ConstantData and m_param.Settings,
            // not the log's own units; any distance unit other than the two feet kinds is labelled
            // Metres.
            switch (ConstantData.DistanceUnit)
            {
                case DistanceUnit.IFeet:
                    dun = ConstDistanceUnitIFeet;
                    break;
                case DistanceUnit.UFeet:
                    dun = ConstDistanceUnitFeetUS;
                    break;
                default:
                    dun = ConstDistanceUnitMeter;
                    break;
            }

            switch (ConstantData.AngleUnit)
            {
                case AngleUnit.Gon:
                    aun = ConstAngleUnitGon;
                    break;
                case AngleUnit.Mil:
                    aun = ConstAngleUnitMil;
                    break;
                default:
                    // With DMS angles selected, the four DEG export formats label angles as
                    // Dec.Degree instead of DDDMMSS.
                    switch (m_param.ExportFormat)
            {
                        case ExportFormat.Carpo_Raw_DEG:
                        case ExportFormat.Sokkitext_Raw_DEG:
                        case ExportFormat.SDR2x_Raw_DEG:
                        case ExportFormat.SDR33_Raw_DEG:
                            aun = "Dec.Degree";
                            break;
                        default:
                    aun = ConstAngleUnitDMS;
                            break;
                    }
                    break;
            }

            switch (m_param.Settings.V0Direction)
            {
                case AngleV0Direction.Compass:
                    va0 = ConstV0DirectionCompass;
                    break;
                case AngleV0Direction.Horizontal:
                    va0 = ConstV0DirectionHorizontal;
                    break;
                default:
                    va0 = ConstV0DirectionZenith;
                    break;
            }

            // Only the North setting is labelled Azimuth; any other H0 setting is labelled HA zero
            // to BS.
            ha0 = m_param.Settings.H0Direction == AngleH0Direction.North ? ConstH0DirectionAzimuth : ConstH0DirectionHAzerotoBS;
            // CoordinateOrder true means northing first, the same order CheckCoordOrder keeps
            // without swapping.
            cod = m_param.Settings.CoordinateOrder ? "NEZ" : "ENZ";
            za0 = m_param.Job.CoordinateAzimuth == CoordinatePrmIO.AzimuthDirection.North ? "North" : "South";
        }

        /// <summary>
        /// Writes the fixed header block from the job header element: format banner, job name,
        /// empty Description, Client and Comments, download time, software and version, instrument,
        /// unit records, tilt, job creation record and serial number, in that order. Derived
        /// exporters can override it. It reads one node past the header and returns 1 for that
        /// node.
        /// </summary>
        protected virtual int CreateHeaderRecordString(ref List<string> stringList, XmlReader reader)
        {
            
            //スタンプ情報の取得.
            string soft = GetAttribute(reader, AtrNo.Job_SOFT);
            string ver = GetAttribute(reader, AtrNo.Job_VER);
            string inst = GetAttribute(reader, AtrNo.Job_INST);
            string serial = GetAttribute(reader, AtrNo.SvXSec_Serial);
            string tilt = GetAttribute(reader, AtrNo.Job_TILT);
            string date = GetAttribute(reader, AtrNo.Job_DATE);
            string spn = GetAttribute(reader, AtrNo.Job_SPN);

            // Then skip
            reader.Read();

            string data;

            // Format
            data = StringFormat(AddCOHead_CRLF("Bellerio RAW data format V2.00"));
            stringList.Add(data);

            data = StringFormat(AddCOHead_CRLF("{0:s}"), spn);
            stringList.Add(data);

            // Description
            stringList.Add(CreateHeaderDescriptionRecordString());
            // Client
            stringList.Add(CreateHeaderClientRecordString());
            // Comments
            stringList.Add(CreateHeaderCommentsRecordString());
            // Downloaded
            stringList.Add(CreateHeaderDownloadedRecordString());
            // Soft & Version
            stringList.Add(CreateHeaderSoftVerRecordString(soft, ver));

            // Instrument
            stringList.Add(CreateHeaderInstrumentRecordString(inst));

            // Units
            stringList.AddRange(CreateHeaderUnitRecordStringList());

            // Tilt
            stringList.Add(CreateHeaderTiltRecordString(tilt));

            // JobCreated
            stringList.Add(CreateHeaderJobCreatedRecordString(date, spn));

            data = StringFormat(AddCOHead_CRLF("S/N:{0:s}"), serial);
            stringList.Add(data);

            return 1;
        }

        //設定情報出力.
        private static int OutputPrmHead(out List<string> stringList, XmlReader reader)
        {
            // A later parameter header only refreshes the log units used by the parsers; it writes
            // no records and reads no further nodes, so it returns 0.
            stringList = new List<string>();
            int r = 0;

            // paramJobHeader
            if (reader.LocalName == LogTools.CngTagName(TagNo.CtrPrmHead))
            {
                GetUnitData(reader);
            }

            return r;
        }

        private static void GetUnitData(XmlReader reader)
        {
            //スタンプ情報の取得.
            string distanceUnit = GetAttribute(reader, AtrNo.Job_DUN);
            // A missing attribute leaves the distance unit from the previous header unchanged;
            // text matching none of the three names also leaves it unchanged.
            if (distanceUnit != null)
            {
                switch (distanceUnit)
                {
                    case ConstDistanceUnitMeter:
                        XMLDistanceUnit = DistanceUnit.Meter;
                        break;
                    case ConstDistanceUnitIFeet:
                        XMLDistanceUnit = DistanceUnit.IFeet;
                        break;
                    case ConstDistanceUnitFeetUS:
                        XMLDistanceUnit = DistanceUnit.UFeet;
                        break;
                }
            }

            string angleUnit = GetAttribute(reader, AtrNo.Job_AUN);
            if (angleUnit != null)
            {
                switch (angleUnit)
                {
                    case ConstAngleUnitDMS:
                        XMLAngleUnit = AngleUnit.DMS;
                        break;
                    case ConstAngleUnitGon:
                        XMLAngleUnit = AngleUnit.Gon;
                        break;
                    case ConstAngleUnitMil:
                        XMLAngleUnit = AngleUnit.Mil;
                        break;
                }
            }
            // Unlike distance and angle units, any temperature text other than F resets the unit
            // to Celsius rather than keeping the previous one.
            string temperatureUnit = GetAttribute(reader, AtrNo.Job_TUN);
            if (temperatureUnit != null)
            {
                switch (temperatureUnit)
                {
                    case ConstTemperatureUnitFahrenheit:
                        XMLTemperatureUnit = TemperatureUnit.Fahrenheit;
                        break;
                    default:
                        XMLTemperatureUnit = TemperatureUnit.Celsius;
                        break;
                }
            }
            // Any pressure text other than inHg or mmHg resets the unit to hPa.
            string pressureUnit = GetAttribute(reader, AtrNo.Job_PUN);
            if (pressureUnit != null)
            {
                switch (pressureUnit)
                {
                    case ConstPressureUnitInchHg:
                        XMLPressureUnit = PressureUnit.InchHg;
                        break;
                    case ConstPressureUnitMillimeterHg:
                        XMLPressureUnit = PressureUnit.MillimeterHg;
                        break;
                    case ConstPressureUnitHechtPascal:
                    default:
                        XMLPressureUnit = PressureUnit.HechtPascal;
                        break;
                }
            }
            // Vertical zero text matching none of the three names leaves the previous direction;
            // the same holds for the horizontal zero below.
            string vaO = GetAttribute(reader, AtrNo.Job_VA0);
            if (vaO != null)
            {
                switch (vaO)
                {
                    case ConstV0DirectionZenith:
                        XMLAngleV0Direction = AngleV0Direction.Zenith;
                        break;
                    case ConstV0DirectionHorizontal:
                        XMLAngleV0Direction = AngleV0Direction.Horizontal;
                        break;
                    case ConstV0DirectionCompass:
                        XMLAngleV0Direction = AngleV0Direction.Compass;
                        break;
                }
            }
            string haO = GetAttribute(reader, AtrNo.Job_HA0);
            if (haO != null)
            {
                switch (haO)
                {
                    case ConstH0DirectionAzimuth:
                        XMLAngleH0Direction = AngleH0Direction.North;
                        break;
                    case ConstH0DirectionHAzerotoBS:
                        XMLAngleH0Direction = AngleH0Direction.BackSight;
                        break;
                }
            }
        }


        private static void CreateUpdateList()
        {
            // Rebuilt from the seven global point lists on every export; only points that came
            // from an upload and have point type 0 are kept, as decided by CheckUploadPoint.
            ListCoordUpload = new List<DbCoordBase>();

            ListCoordUpload.Clear();

            //Localからアップロードの対象をリストに挙げる
            AddListUP(m_param.DbGlobalList.ListCC);
            AddListUP(m_param.DbGlobalList.ListSS);
            AddListUP(m_param.DbGlobalList.ListUDF);
            AddListUP(m_param.DbGlobalList.ListCP);
            AddListUP(m_param.DbGlobalList.ListEM);
            AddListUP(m_param.DbGlobalList.ListIP);
            AddListUP(m_param.DbGlobalList.ListMid);

            //受信時間順に並び変える
            ListCoordUpload.Sort(delegate (DbCoordBase aa, DbCoordBase bb) {
                // Sorting by RecDate keeps UP records in receive order inside each window;
                // RecDate.Value means every kept point must carry a receive date, as a null one
                // would throw.
                return DateTime.Compare(aa.RecDate.Value, bb.RecDate.Value);
            });
        }

        private static void AddListUP (List<DbCoordinate> listInput)
        {
            // The five overloads differ only in element type; each appends the qualifying points
            // in the order of its input list.
            foreach ( var item2 in listInput)
            {
                if (CheckUploadPoint(item2.DataSource, item2.PointType))
                {
                    ListCoordUpload.Add(item2);
                }
            }
        }

        private static void AddListUP(List<DbControlPoint> listInput)
        {
            foreach (var item2 in listInput)
            {
                if (CheckUploadPoint(item2.DataSource, item2.PointType))
                {
                    ListCoordUpload.Add(item2);
                }
            }
        }

        private static void AddListUP(List<DbElementPnt> listInput)
        {
            foreach (var item2 in listInput)
            {
                if (CheckUploadPoint(item2.DataSource, item2.PointType))
                {
                    ListCoordUpload.Add(item2);
                }
            }
        }

        private static void AddListUP(List<DbPI> listInput)
        {
            foreach (var item2 in listInput)
            {
                if (CheckUploadPoint(item2.DataSource, item2.PointType))
                {
                    ListCoordUpload.Add(item2);
                }
            }
        }

        private static void AddListUP(List<DbIntermediatePnt> listInput)
        {
            foreach (var item2 in listInput)
            {
                if (CheckUploadPoint(item2.DataSource, item2.PointType))
                {
                    ListCoordUpload.Add(item2);
                }
            }
        }

        private static bool CheckUploadPoint (DataSource dataSource, int pointType)
        {
            // Both conditions must hold: the data source must be Upload and the point type must be
            // 0; the byte casts compare the underlying enum values.
            if(((byte)dataSource == (byte)DataSource.Upload) &&
               pointType == 0)
            {
                return true;
            }

            return false;
        }

        private static void OutputUploadCreate (ref List<string> stringList, XmlReader reader, ref DateTime timeBefor, ref DateTime timeNow)
        {
            // The element's T attribute is its log time; a TUO attribute, when present, replaces
            // the hour offset used from now on to turn log times into UTC.
            string str = reader.GetAttribute("T");

            //LogTimeTUO
            string tuo = GetAttribute(reader, AtrNo.LogTimeTUO);
            if (!string.IsNullOrEmpty(tuo))
            {
                // Example: TUO of 9 makes a log time of 10:00 become 01:00 in
                // ConvertToDateTimeUTC, including the time of this same element.
                UTCOffset = double.Parse(NumberDecimalSeparator.Replace(tuo));
            }

            // The first call only fixes the start of the first window and writes nothing.
            if (timeBefor == DateTime.MinValue)
            {
                timeBefor = ConvertToDateTime(str);
                timeNow = ConvertToDateTime(str);

                timeBefor = ConvertToDateTimeUTC(timeBefor);
                timeNow = ConvertToDateTimeUTC(timeNow);
                return;
            }
            else
            {
                // A node without T, such as the closing log element, ends the window at
                // DateTime.MaxValue so all remaining uploads fall inside it.
                timeNow = (str != null) ? ConvertToDateTime(str) : DateTime.MaxValue;
            }
            timeNow = ConvertToDateTimeUTC(timeNow);

            List<DbCoordBase> tmp = FindUploadData(timeBefor, timeNow);

            if (tmp != null)
            {
                OutputUploadCreate(tmp, ref stringList);
            }
            // The end of this window becomes the start of the next, so consecutive windows meet
            // without overlapping and a point is written in at most one of them.
            timeBefor = timeNow;
        }

        private static List<DbCoordBase> FindUploadData (DateTime timeBefor, DateTime timeNow)
        {
            // Returns null rather than an empty list when no point falls in the window; the caller
            // checks for null before writing.
            List<DbCoordBase> answer = null;

            foreach ( DbCoordBase listInput in ListCoordUpload )
            {
                DateTime dt = listInput.RecDate.Value;
                int kekaa = DateTime.Compare(dt, timeBefor);
                int kekab = DateTime.Compare(dt, timeNow);
                // The window is half-open. Example: for 10:00:00 to 10:05:00, a point received at
                // 10:00:00 is included and one at 10:05:00 is left for the next window.
                if((0 <= kekaa) && (kekab < 0))
                {
                    if(answer == null)
                    {
                        answer = new List<DbCoordBase>();
                    }
                    answer.Add(listInput);
                }
            }
            return answer;
        }

        private static void OutputUploadCreate (List<DbCoordBase> list, ref List<string> stringList)
        {
            string data;

            foreach ( DbCoordBase item in list)
            {
                // A point that is also a station coordinate is written with the station's point
                // name and coordinates instead of the stored ones.
                DbCoordBase db = CompareStationCoord(item);
                // Each UP record goes through the virtual builder, so derived exporters can change
                // its layout.
                data = m_Instance.CreateUPRecordString(db);
                stringList.Add(data);
            }
        }

        //CooGeoManual.
        private static int OutputCdtCreate(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();

            //時間の取得.
            DateTime time = ConvertToDateTimeEx(reader, AtrNo.TSRaw_OT, AtrNo.TSRaw_OTMS);
            //Codeの取得.
            string code = GetAttribute(reader, AtrNo.Coord_PType);

            // The stored coordinate is matched by receive time within 5 ms across the global
            // lists. The time is shifted by the UTC offset only when the milliseconds attribute is
            // present, as ConvertToDateTimeEx shows.
            DbCoordBase coordDB = FindDbCoordFromRecordTime(time);

            if (coordDB != null)
            {
                coordDB = CompareStationCoord(coordDB);
                // The CC builder returns an empty string for point types it does not write, and
                // that empty entry is still added to the list.
                string data = m_Instance.CreateCCRecordString(coordDB);
                stringList.Add(data);
            }

            // Writes nothing when no coordinate matches; it reads no further nodes, so it returns
            // 0.
            return 0;
        }

        //CooGeoEdit.
        private static int OutputCdtEdit(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();

            //PointName ID の取得.
            string odpn = reader.GetAttribute("ODPN");

            //StationPointName の取得.
            string spn = GetAttribute(reader, AtrNo.Coord_Point);

            // The old name comes from the ODPN attribute and the new one from the point attribute,
            // both written into one comment record.
            string coEditString = string.Format(AddCOHead_CRLF("PT changed Old PT={0:s} New PT={1:s}"), odpn, spn);
            stringList.Add(coEditString);
            return 0;
        }

        //CooGeoDelete.
        private static int OutputCdtDelete(out List<string> stringList, XmlReader reader)
        {
            // Produces no records and reads no further nodes.
            stringList = new List<string>();
            return 0;
        }

        //Remote distance data.
        private static int OutputSvyRDMData(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();

            // In
            string fr = GetAttribute (reader, AtrNo.SvFrm_DPoint);
            string to = GetAttribute (reader, AtrNo.Coord_Point);
            Distance rsd = DistanceParse(reader, AtrNo.SvRmt_RSD);
            Distance rvd = DistanceParse(reader, AtrNo.SvRmt_RVD);
            Distance rhd = DistanceParse(reader, AtrNo.SvRmt_RHD);
            Angle raz = AngleParse (reader, AtrNo.SvRmt_RAZ);
            string rvp = GetAttribute (reader, AtrNo.SvAsBLT_Slope);
            rvp = Convert_rVp (rvp);
            string rgd = GetAttribute (reader, AtrNo.SvRmt_RGD);
            rgd = Convert_rGd (rgd);

            // Two comment records are written: the point pair with slope, vertical and horizontal
            // distances, then the azimuth, slope percent and grade after Convert_rVp and
            // Convert_rGd.
            string str = StringFormat (AddCOHead_CRLF("RDM Fr){0:s} To){1:s} rSD:{2:s} rVD:{3:s} rHD:{4:s}"),
                                       fr, to, rsd, rvd, rhd);
            stringList.Add(str);
            str = StringFormat (AddCOHead_CRLF("    rAZ:{0:s} rV%:{1:s} rGD:{2:s}"),
                                       raz, rvp,rgd  );
                stringList.Add(str);

                return 0;
        }

        private static string Convert_rVp (string input)
        {
            //作り方次第で " %" = 2文字で作られてしまうので. 
            string sr = " %";
            // Example: 12.5 % becomes 12.5%; anything after the first space-percent pair is
            // dropped, and text without that pair is returned unchanged.
            int snum = input.IndexOf(sr);
            if (snum >= 0)
            {
                return (input.Substring(0, snum) + "%");
            }

            return input;
        }

        private static string Convert_rGd (string input)
        {
            // Keeps what follows the first colon and appends :1, so 1:250 becomes 250:1. Text
            // without a colon, or with the colon as its last character, is returned unchanged.
            Regex reg = new Regex ("[:]");
            Match match = reg.Match (input);

            if (match.Success)
            {
                int start = match.Index + 1;
                int lengthR = input.Length - start;
                if ((0 <= start) && (start < input.Length) &&
                    (0 < lengthR))
                {
                    // 数字だけを抜き取って追加.

                    return (input.Substring (start, lengthR) + ":1");
                }

            }
            return input;
        }



        //Remote elevation data.
        private static int OutputSvyREMData(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();

            // In
            string remMemo = GetAttribute(reader, AtrNo.MemoData);
            Angle rva = AngleParseVA (reader, AtrNo.TSRaw_VA);
            Distance rvh = DistanceParse (reader, AtrNo.SvRmt_HM);

            string noLabel = "Note:";

            // With no memo the label becomes null, which StringFormat writes as an empty field, so
            // the record ends without the Note: label.
            if ((remMemo == null) || (remMemo == string.Empty))
            {
                noLabel = null;
            }

            string str = StringFormat (AddCOHead_CRLF ("REM Vh:{0:s} VA:{1:s} {2:s}{3:s}"), 
                                       rvh, rva, noLabel, remMemo);
            stringList.Add(str);

                return 0;
        }

        //OFFSET LINE(CALC)
        private static int OutputSvyOfsLine(out List<string> stringList, XmlReader reader)
        {
            // A new calculation replaces the cached header, so later repeated data elements refer
            // to this calculation only.
            m_svyOfsLineCalcList.Clear();

            stringList = new List<string>();
            int r = 0;
            //2PointRef
            string pt1 = GetAttribute (reader, AtrNo.Coord_Point1);
            string pt2 = GetAttribute (reader, AtrNo.Coord_Point2);

            Angle ha = AngleParse (reader, AtrNo.TSRaw_HA);

            // SvyOfsLineData 
            if(reader.Read() == false || 
                reader.LocalName != LogTools.CngTagName(TagNo.SvyOfsLineData))
            {
                // The calculation must be followed immediately by its first data element; the
                // distances and the shot record below are read from that data element, not from
                // the calculation element.
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }
            r++;

            Distance length = DistanceParse (reader, AtrNo.SvOfsL_Length);
                Distance width = DistanceParse(reader, AtrNo.SvOfsL_Width);
                Distance height = DistanceParse(reader, AtrNo.SvOfsL_Height);

                string str = StringFormat(AddCOHead_CRLF("2pt-Ref Pt:{0:s} & Pt:{1:s} Az:{2:s}")
                                                        , pt1, pt2, ha);
            stringList.Add(str);
            // Only the reference record is cached; the station and offset record is rebuilt from
            // each data element.
            m_svyOfsLineCalcList.Add(str);

            str = StringFormat(AddCOHead_CRLF("Sta={0:s} Offset={1:s} dZ={2:s}")
                                                      , length, width, height);
            stringList.Add(str);

            // ShootSetStamp
            string siten = CreateSSRecordString(reader);
            // Without a matching reading in the current station the whole group is dropped, header
            // records included, though the reference record stays cached.
            if (string.IsNullOrEmpty (siten))
            {
                stringList.Clear();
            }
            else
            {
                stringList.Add(siten);
            }

            // Returns 1 for the data element consumed here, so the main loop's next read moves
            // past it and it is not handled again.
            return r;
        }

        //OFFSET LINE(DATA)
        private static int OutputSvyOfsLineData(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;
            // A data element with no preceding calculation in this export raises ERR_NODATA.
            if (m_svyOfsLineCalcList.Count == 0)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }

            Distance length = DistanceParse(reader, AtrNo.SvOfsL_Length);
            Distance width = DistanceParse(reader, AtrNo.SvOfsL_Width);
            Distance height = DistanceParse(reader, AtrNo.SvOfsL_Height);

            // SvyOfsLineData
            stringList.AddRange (m_svyOfsLineCalcList);

            // The cached reference record is replayed first, followed by this element's station,
            // offset and height difference and then its shot record.
            string str = StringFormat(AddCOHead_CRLF("Sta={0:s} Offset={1:s} dZ={2:s}")
                                                      , length, width, height);
            stringList.Add(str);


            // ShootSetStamp
            string siten = CreateSSRecordString(reader);
            if (string.IsNullOrEmpty(siten))
            {
                stringList.Clear();
            }
            else
            {
                stringList.Add(siten);
            }

            return r;
        }

        //OFFSET CURVE(CALC)
        private static int OutputSvyOfsCurv(out List<string> stringList, XmlReader reader)
        {
            // The arc header is cached as two records, points with start azimuth and then end
            // azimuth with radius and arc length, for later curve data elements.
            m_svyOfsCurvCalcList.Clear();

            stringList = new List<string>();
            int r = 0;

            //2PointRef
            Angle ha1 = AngleParse(reader, AtrNo.SvOfsC_HA1);
            Angle ha2 = AngleParse(reader, AtrNo.SvOfsC_HA2);
            Distance radius = DistanceParse(reader, AtrNo.SvOfsC_Radius);
            Distance arclength = DistanceParse(reader, AtrNo.SvOfsC_ArcLeng);
            string pt1 = GetAttribute(reader, AtrNo.Coord_Point1);
            string pt2 = GetAttribute(reader, AtrNo.Coord_Point2);

            // SvyOfsCurvData
            if (reader.Read() == false ||
                reader.LocalName != LogTools.CngTagName(TagNo.SvyOfsCurvData))
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }
            r++;

            Distance length = DistanceParse(reader, AtrNo.SvOfsL_Length);
            Distance width = DistanceParse(reader, AtrNo.SvOfsL_Width);
            Distance height = DistanceParse(reader, AtrNo.SvOfsL_Height);

            // Distances below the arc header come from the data element read above, in the same
            // way as the offset-line handler.
            string str = StringFormat(AddCOHead_CRLF("Arc P1:{0:s} AZ1={1:s} P2:{2:s}")
                                                ,pt1, ha1, pt2);
            stringList.Add(str);
            m_svyOfsCurvCalcList.Add(str);

            str = StringFormat(AddCOHead_CRLF("    AZ2={0:s} Radius={1:s} Length={2:s}")
                                                  ,ha2, radius, arclength);
            stringList.Add(str);
            m_svyOfsCurvCalcList.Add(str);

            str = StringFormat(AddCOHead_CRLF("    Sta={0:s} Offset={1:s} dZ={2:s}")
                                                  , length, width, height);
            stringList.Add(str);

            // ShootSetStamp
            string siten = CreateSSRecordString(reader);
            if (string.IsNullOrEmpty(siten))
            {
                stringList.Clear();
            }
            else
            {
                stringList.Add(siten);
            }

            return r;
        }

        //OFFSET CURVE(DATA)
        private static int OutputSvyOfsCurvData(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;
            // A curve data element without a preceding curve calculation in this export raises
            // ERR_NODATA; otherwise the two cached arc records are replayed before its own values.
            if (m_svyOfsCurvCalcList.Count == 0)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }

            Distance length = DistanceParse(reader, AtrNo.SvOfsL_Length);
            Distance width = DistanceParse(reader, AtrNo.SvOfsL_Width);
            Distance height = DistanceParse(reader, AtrNo.SvOfsL_Height);

            // SvyOfsCurvData
            stringList.AddRange(m_svyOfsCurvCalcList);

            string str = StringFormat(AddCOHead_CRLF("    Sta={0:s} Offset={1:s} dZ={2:s}")
                                                      , length, width, height);
            stringList.Add(str);

            // ShootSetStamp
            string siten = CreateSSRecordString(reader);
            if (string.IsNullOrEmpty(siten))
            {
                stringList.Clear();
            }
            else
            {
                stringList.Add(siten);
            }

            return r;
        }

        //Stakeout.
        private static int OutputStk(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;

            // Both strings are added even when empty; which of them is filled depends on the
            // element's StoreDB value in CreateStakeoutString.
            r += CreateStakeoutString(reader, out string coString, out string soString);
            stringList.Add(coString);
            stringList.Add(soString);
            
            return r;
        }

        // SO
        // ST
        private static int CreateStakeoutString(XmlReader reader, out string coString, out string soString)
        {
            // in.
            DateTime time = ConvertToDateTime(reader, AtrNo.TSRaw_OT);
            Distance dn = DistanceParse(reader, AtrNo.StkData_dN);
            Distance de = DistanceParse(reader, AtrNo.StkData_dE);
            Distance dz = DistanceParse(reader, AtrNo.StkData_dZ);

            // The reading is searched only among the current station's readings loaded by the last
            // station match, matching time to the second.
            DbTSRawData tsraw = FindDbTSRawDataFromRecordTime(time);

            bool mode = true;
            bool mode2 = true;
            if (tsraw == null)
            {
                // When the database has no reading, one is built from the element's own height,
                // distance, angles and time; it has no point ID, so the measured point name comes
                // out empty.
                tsraw = GetDbTSRawDataFromXML(reader);
            }

            // StoreDB selects the records: 1 writes only the SO record, 2 only the delta comment,
            // and anything else, including a missing attribute (default -1), writes both.
            int style = IntParse(reader, AtrNo.StoreDB, -1).Value;
            switch (style)
            {
                case 1:
                    mode2 = false;
                    break;
                case 2:
                    mode = false;
                    break;
                default:
                    break;
            }

            if (tsraw != null)
            {
                string labelN = string.Empty;
                string labelE = string.Empty;
                // Labels and the order of the northing and easting deltas follow the coordinate
                // order and label settings; see GetCoordLabel.
                GetCoordLabel(ref labelN, ref labelE, ref dn, ref de);

                string pn = GetPointName(tsraw.PointID);

                // Placeholders 4 and 5 carry the labels. Example: easting-first order with label
                // setting 2 swaps the values and gives E:<dE> N:<dN>.
                string cString = AddCOHead_CRLF("Pt:{0:s} SO deltas {4}:{1:s} {5}:{2:s} Z:{3:s}");
                coString = (mode2) ? StringFormat(cString, pn, dn, de, dz, labelN, labelE) : string.Empty;

                soString = (mode) ? m_Instance.CreateSORecordString(reader, time, tsraw) : string.Empty;
            }
            else
            {
                coString = string.Empty;
                soString = string.Empty;
            }

            return 0;
        }

        private static DbTSRawData GetDbTSRawDataFromXML(XmlReader reader)
        {
            // Only height, slope distance, horizontal and vertical angles and measurement time are
            // filled from the element; point ID and point type are left at their defaults.
            DbTSRawData tsraw = new DbTSRawData();
            tsraw.Ht = DistanceParse(reader, AtrNo.StnKpt_HT);
            tsraw.SD = DistanceParse(reader, AtrNo.TSRaw_SD);
            tsraw.HA = AngleParseHA(reader, AtrNo.TSRaw_HA);
            tsraw.VA = AngleParseVA(reader, AtrNo.TSRaw_VA);

            tsraw.MsrDate = ConvertToDateTime(reader, AtrNo.TSRaw_OT);
            return tsraw;
        }

        //STAKEOUT OFFSET LINE(CALC)
        private static int OutputStkOfsLine(out List<string> stringList, XmlReader reader)
        {
            m_stkOfsLineCalcList.Clear();
            
            stringList = new List<string>();
            int r = 0;
            //2PointRef
            string pt1 = GetAttribute(reader, AtrNo.Coord_Point1);
            string pt2 = GetAttribute(reader, AtrNo.Coord_Point2);
            Distance length = DistanceParse(reader, AtrNo.SvOfsL_Length);
            Distance width = DistanceParse(reader, AtrNo.SvOfsL_Width);
            Distance height = DistanceParse(reader, AtrNo.SvOfsL_Height);
            Angle ha = AngleParse(reader, AtrNo.SvOfsL_Ha);

            // When the offset-line azimuth is absent, the element's TSRaw_AZ value is used
            // instead.
            if(ha == Angle.DataEmpty)
            {
                ha = AngleParse(reader, AtrNo.TSRaw_AZ);
            }

            // StkOfsLineData 
            if (reader.Read() == false ||
                reader.LocalName != LogTools.CngTagName(TagNo.StkOfsLineData))
            {
                // The calculation must be followed immediately by its data element; the stakeout
                // deltas and SO record come from that data element.
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }
            r++;

            // Stakeout.
            r += CreateStakeoutString(reader, out string coString, out string soString);
            // Output order is delta comment, reference record, station and offset record, then the
            // SO record; both comment records are cached for later data elements.
            stringList.Add(coString);

            string str = StringFormat(AddCOHead_CRLF("2pt-Ref Pt:{0:s} & Pt:{1:s} Az:{2:s}")
                                                   , pt1, pt2, ha);
            stringList.Add(str);
            m_stkOfsLineCalcList.Add(str);

            str = StringFormat(AddCOHead_CRLF("Sta={0:s} Offset={1:s} dz={2:s}")
                                                   , length, width, height);
            stringList.Add(str);
            stringList.Add(soString);
            m_stkOfsLineCalcList.Add(str);

            // The count includes the data element read above plus anything CreateStakeoutString
            // reports.
            return r;
        }

        //STAKEOUT OFFSET LINE(DATA)
        private static int OutputStkOfsLineData(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;
            if (m_stkOfsLineCalcList.Count == 0)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }

            // Stakeout
            r += CreateStakeoutString(reader, out string coString, out string soString);
            // New deltas come before the replayed reference and offset records and the SO record
            // last, the same order as for the calculation element.
            stringList.Add(coString);
            stringList.AddRange(m_stkOfsLineCalcList);
            stringList.Add(soString);

            return r;
        }

        //Intersection 4 Point.
        private static int OutputCogoInt4P(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();

            string pt1 = GetAttribute(reader, AtrNo.Coord_Point1);
            string pt2 = GetAttribute(reader, AtrNo.Coord_Point2);
            string pt3 = GetAttribute(reader, AtrNo.Coord_Point3);
            string pt4 = GetAttribute(reader, AtrNo.Coord_Point4);
            string ipt = GetAttribute(reader, AtrNo.CogoCP_CPoint1);

            // Writes the four defining points over two comment records.
            string str1 = StringFormat(AddCOHead_CRLF("Int BB P1:{0:s} P2:{1:s}"),pt1, pt2);
            stringList.Add(str1);
            string str2 = StringFormat(AddCOHead_CRLF(" P3:{0:s} P4:{1:s}")   ,pt3, pt4);
            stringList.Add(str2);

            return 0;
        }

        //Intersection 2 Line
        private static int OutputCogoInt2L(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();

            string def1 = GetAttribute(reader, AtrNo.CogoCP_SLineDef1);
            string pt1 = GetAttribute(reader, AtrNo.Coord_Point1);
            string pt2 = GetAttribute(reader, AtrNo.Coord_Point2);
            Angle originAngle = AngleParse(reader, AtrNo.CogoCP_Angle1);
            string def2 = GetAttribute(reader, AtrNo.CogoCP_SLineDef2);
            string pt3 = GetAttribute(reader, AtrNo.Coord_Point3);
            string pt4 = GetAttribute(reader, AtrNo.Coord_Point4);
            Angle originAngle2 = AngleParse(reader, AtrNo.CogoCP_Angle2);
            string ipt = GetAttribute(reader, AtrNo.CogoCP_CPoint1);
            Angle ofa1 = AngleParse(reader, AtrNo.CogoCP_OfAngle1);
            Angle ofa2 = AngleParse(reader, AtrNo.CogoCP_OfAngle2);
            Distance ofd1 = DistanceParse(reader, AtrNo.CogoCP_OfLength1);
            Distance ofd2 = DistanceParse(reader, AtrNo.CogoCP_OfLength2);
            string str1 = string.Empty;
            // Line1で,Ptがある場合,
            string str2 = string.Empty;
            string format;
            // PTPT means the line runs through two points; any other definition is one point with
            // an azimuth and optional angle and distance offsets.
            if (def1 == "PTPT")
            {
                str1 = StringFormat(AddCOHead_CRLF("Int BB P1:{0:s} P2:{1:s}"), pt1, pt2);
            }
            else
            {
                str1 = GetCogoIntP1AngRecord(AddCOHead("Int BB P1:{0:s} AZ:{1:s}"), pt1, originAngle, ofa1, ofd1);
                str1 = AddCRLF(str1);
            }
            stringList.Add(str1);

            if (def2 == "PTPT")
            {
                if (def1 == "PTPT")
                {
                    format = AddCOHead_CRLF(" P3:{0:s} P4:{1:s}");
                }
                else
                {
                    format = AddCOHead_CRLF(" P2:{0:s} P3:{1:s}");
                }
                str2 = StringFormat(format, pt3, pt4);
            }
            else
            {
                if (def1 == "PTPT")
                {
                    // The line break is added only after GetCogoIntP1AngRecord, so the optional
                    // O/S part stays on the same record.
                    format = AddCOHead(" P3:{0:s} AZ:{1:s}");
                }
                else
                {
                    format = AddCOHead(" P2:{0:s} AZ:{1:s}");
                }
                str2 = GetCogoIntP1AngRecord(format, pt3, originAngle2, ofa2, ofd2);
                str2 = AddCRLF(str2);
            }
            stringList.Add(str2);

            return 0;
        }
        private static string GetCogoIntP1AngRecord(string format, string p1, Angle a1, Angle ofa, Distance ofd)
        {
            // A missing offset angle counts as 0 and therefore receives the plus marker.
            Angle offsetAng = 0;
            if (ofa != Angle.DataEmpty)
            {
                offsetAng = ofa;
            }
            // Non-negative offsets are joined with a space and plus sign, negatives with a space
            // only. Example: azimuth text A and offset text B give A +B.
            string maker = ((double)offsetAng >= 0) ? " +" : " ";
            string str = StringFormat(format, p1, ToStringOutput(a1) + maker + ToStringOutput(offsetAng));
            // O/S with the offset distance is appended only when an offset distance was recorded.
            if (ofd != Distance.DataEmpty)
            {
                str += " O/S:" + ToStringOutput(ofd);
            }
            return str;
        }

        //Intersection CL
        private static int OutputCogoIntCL(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();

            string def1 = GetAttribute(reader, AtrNo.CogoCP_SLineDef);
            string pt1 = GetAttribute(reader, AtrNo.Coord_Point1);
            string pt2 = GetAttribute(reader, AtrNo.Coord_Point2);
            Angle originAngle = AngleParse(reader, AtrNo.CogoCP_Angle1);
            Angle ofa1 = AngleParse(reader, AtrNo.CogoCP_OfAngle1);
            Distance ofd1 = DistanceParse(reader, AtrNo.CogoCP_OfLength1);
            string cpt = GetAttribute(reader, AtrNo.CogoCP_CntPoint1);
            Distance radius = DistanceParse(reader, AtrNo.CogoCP_Radius1);
            string ipt = GetAttribute(reader, AtrNo.CogoCP_CPoint1);
            string ipt2 = GetAttribute(reader, AtrNo.CogoCP_CPoint2);

            // The circle is written as its centre point with the radius labelled HD; its point
            // label is P3 after a two-point line and P2 after a point-and-azimuth line.
            if (def1 == "PTPT")
            {
                string str = StringFormat(AddCOHead_CRLF("Int BD P1:{0:s} P2:{1:s}")
                                                       , pt1, pt2);
                stringList.Add(str);

                str = StringFormat(AddCOHead_CRLF("  P3:{0:s} HD:{1:s}")
                                                       , cpt, radius);
                stringList.Add(str);
            }
            else
            {
                string str = GetCogoIntP1AngRecord(AddCOHead("Int BD P1:{0:s} AZ={1:s}"), pt1, originAngle, ofa1, ofd1);
                str = AddCRLF(str);
                stringList.Add(str);

                str = StringFormat(AddCOHead_CRLF("  P2:{0:s} HD:{1:s}")
                                                       , cpt, radius);
                stringList.Add(str);
            }

            return 0;
        }

        //Intersection 2 Circle
        private static int OutputCogoInt2C(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();

            string pt1 = GetAttribute(reader, AtrNo.CogoCP_CntPoint1);
            Distance radius = DistanceParse(reader, AtrNo.CogoCP_Radius1);
            string pt2 = GetAttribute(reader, AtrNo.CogoCP_CntPoint2);
            Distance radius2 = DistanceParse(reader, AtrNo.CogoCP_Radius2);
            string ipt = GetAttribute(reader, AtrNo.CogoCP_CPoint1);
            string ipt2 = GetAttribute(reader, AtrNo.CogoCP_CPoint2);

            // Each circle is written as its centre point and radius, one comment record per
            // circle.
            string str = StringFormat(AddCOHead_CRLF("Int DD P1:{0:s} HD:{1:s}")
                                                   , pt1, radius);
            stringList.Add(str);
            str = StringFormat(AddCOHead_CRLF (" P2:{0:s} HD:{1:s}")
                                                   , pt2, radius2);
            stringList.Add(str);

            return 0;
        }

        //Intersection Pt from Line
        private static int OutputCogoIntPT(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();

            string def1 = GetAttribute(reader, AtrNo.CogoCP_SLineDef);
            string pt1 = GetAttribute(reader, AtrNo.Coord_Point1);
            string pt2 = GetAttribute(reader, AtrNo.Coord_Point2);
            Angle originAngle = AngleParse(reader, AtrNo.CogoCP_Angle1);
            Angle ofa1 = AngleParse(reader, AtrNo.CogoCP_OfAngle1);
            Distance ofd1 = DistanceParse(reader, AtrNo.CogoCP_OfLength1);
            string pt3 = GetAttribute(reader, AtrNo.Coord_Point3);
            string ipt = GetAttribute(reader, AtrNo.CogoCP_CPoint1);

            // The extra point keeps the label P3 whichever way the line is defined.
            if (def1 == "PTPT")
            {
                string str = StringFormat(AddCOHead_CRLF("Int PtLine P1:{0:s} P2:{1:s}")
                                                       , pt1, pt2);
                stringList.Add(str);

                str = StringFormat(AddCOHead_CRLF(" P3:{0:s}")
                                    , pt3);
                stringList.Add(str);
            }
            else
            {
                string str = GetCogoIntP1AngRecord(AddCOHead("Int PtLine P1:{0:s} AZ:{1:s}"), pt1, originAngle, ofa1, ofd1);
                str = AddCRLF(str);
                stringList.Add(str);

                str = StringFormat(AddCOHead_CRLF(" P3:{0:s}")
                    , pt3);
                stringList.Add(str);
            }

            return 0;
        }

        //Offset Distance.
        private static int OutputCogoOfsLen(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();

            string def1 = GetAttribute(reader, AtrNo.CogoCP_SLineDef);
            string pt1 = GetAttribute(reader, AtrNo.Coord_Point1);
            string pt2 = GetAttribute(reader, AtrNo.Coord_Point2);
            Angle originAngle = AngleParse(reader, AtrNo.CogoCP_Angle1);
            Distance length = DistanceParse(reader, AtrNo.SvOfsL_Length);
            Distance width = DistanceParse(reader, AtrNo.SvOfsL_Width);
            Distance height = DistanceParse(reader, AtrNo.SvOfsL_Height);

            // Only the values that define the line are kept: a two-point line sets the azimuth to
            // DataEmpty, a point-and-azimuth line sets the second point to null, which is written
            // as an empty field.
            if (def1 == "PTPT")
            {
                originAngle = Angle.DataEmpty;
            }
            else
            {
                pt2 = null;
            }

            string str = StringFormat(AddCOHead_CRLF("Line & O/S Pt1:{0:s} Pt2:{1:s} AZ:{2:s}")
                                                      , pt1, pt2, originAngle);
            stringList.Add(str);

            str = StringFormat(AddCOHead_CRLF ("Sta={0:s}, O/S={1:s} dVD={2:s}")
                                                     ,length,width, height);
            stringList.Add(str);
                
            return 0;
        }

        //Offset Angle.
        private static int OutputCogoOfsAng(out List<string> stringList, XmlReader reader)
        {
            // Writes no records and reads no further nodes.
            stringList = new List<string>();

            return 0;
        }

        //Area.
        private static int OutputCogoArea(out List<string> stringList,XmlReader reader)
        {
            stringList = new List<string>();
            // Area
            int r = 0;

            string area = GetAttribute(reader, AtrNo.CogoAra_AREA);
            Distance perim = DistanceParse(reader, AtrNo.CogoAra_PER);
            string memo = GetAttribute(reader, AtrNo.MemoData);


            // Consumes the Apex elements that follow; the loop stops on the first node that is not
            // an Apex, which is counted as well, and the main loop's next read moves past it.
            while (reader.Read() && reader.LocalName == LogTools.CngTagName(TagNo.Apex))
            {
                r++;
            }
            r++;

            string str = AddCOHead_CRLF("Area Name:{0:s} Area:{1:s} Perim:{2:s}");

            // The area text is restated in the output distance unit before it is placed in the
            // record.
            area = ReCalcArea(area);
            string coAreaString = StringFormat(str, memo, area, perim);
            stringList.Add(coAreaString);

            return r;
        }

        private static string ReCalcArea(string input)
        {
            // A root that is not positive, from empty text (-1) or zero area (0), leaves the text
            // exactly as it was.
            double sqrtLength = GetLength(input);
            if (sqrtLength > 0)
            {
                return ToStringArea(CalcArea(sqrtLength));
            }
            return input;
        }

        
        // 数字部分を抜き出して平方根に変換する.
        private static double GetLength (string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                // Cuts the text at the first whitespace so a trailing unit is dropped, then takes
                // the square root. Example: 100.000 sqf gives 10.
                Regex reg = new Regex("[\\s]");
                Match match = reg.Match(input);

                if (match.Success)
                {
                    input = input.Substring(0, match.Index);
                }

                return System.Math.Sqrt(double.Parse(NumberDecimalSeparator.Replace(input)));

            }
            return -1;
        }

        private static Distance CalcArea (double sqrtLength)
        {
            Distance length;

            // The root is treated as a side length in the log's unit, converted to metres and
            // squared. Example: 100 square international feet gives root 10 ft, which is 3.048 m,
            // giving 9.290304 square metres.
            switch (XMLDistanceUnit)
            {
                case DistanceUnit.IFeet:
                    length = Distance.IFeetToMeter(sqrtLength);
                    break;
                case DistanceUnit.UFeet:
                    length = Distance.UFeetToMeter(sqrtLength);
                    break;
                default:
                    length = sqrtLength;
                    break;
            }
            return (length * length);
        }

        private static string ToStringArea (Distance input)
        {
            // The area in square metres is passed through the length conversion twice, once for
            // each length factor of the area.
            switch (ConstantData.DistanceUnit)
            {
                case DistanceUnit.UFeet:
                    input = input.ToUFeet();
                    input = input.ToUFeet();
                    break;
                case DistanceUnit.IFeet:
                    input = input.ToIFeet();
                    input = input.ToIFeet();
                    break;
                default:
                    break;
            }
            // Rounded with the coordinate precision, written with a period as decimal separator,
            // then suffixed with the area unit of the output distance setting.
            string context = RoundEx.ToString(input,
                                              DistanceUnit.Meter,ConstantData.DistanceCoordinateRound, false);
            context = NumberDecimalSeparator.ReplaceToPeriod(context);

            switch (ConstantData.DistanceUnit)
            {
                case DistanceUnit.Meter:
                    context = context + " sqm"; 
                    break;
                case DistanceUnit.UFeet:
                    context = context + " sqF";
                    break;
                case DistanceUnit.IFeet:
                    context = context + " sqf";
                    break;
            }

            return context;
        }

        private static int OutputFobsBase(out List<string> stringList, XmlReader reader)
        {
            
            stringList = new List<string>();
            int ii = 0;
            // Writes only the shot record; when the current station has no reading at the
            // element's time nothing is written.
            string str = CreateSSRecordString(reader);
            if (string.IsNullOrEmpty (str))
            {
                // エラー
                stringList.Clear();
            }
            else
            {
                stringList.Add(str);
            }

            return ii;
        }

        private static int OutputTargetSet(out List<string> stringList, XmlReader reader)
        {

            stringList = new List<string>();
            int ii = 0;

            // A standalone target is written only when it is the first of the run or its prism
            // constant, temperature or pressure changed; otherwise an empty string is added.
            string str = CreateTargetRecordString(reader, false);
            stringList.Add(str);

            return ii;
        }

        // Tape offset
        private static int OutputOfsTape(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int ii = 0;

            Distance left = DistanceParse(reader, AtrNo.TSRawOfs_LftRgt);
            Distance forward = DistanceParse(reader, AtrNo.TSRawOfs_FwdBk);
            Distance up = DistanceParse(reader, AtrNo.TSRawOfs_UpDwn);

            Distance sd = DistanceParse(reader, AtrNo.TSRawOfs_COSD);
            Angle ha = AngleParseHA(reader, AtrNo.TSRawOfs_COHA);
            Angle va = AngleParseVA(reader, AtrNo.TSRawOfs_COVA);
            Distance ht = DistanceParse(reader, AtrNo.TSRawOfs_COHT);

            string str;
            string pName = string.Empty;
            // The shot lookup also returns the point name used in the O/S Msr record; without a
            // reading no records are written at all.
            string checkringString = CreateSSRecordString(reader, out pName);

            if (string.IsNullOrEmpty (checkringString))
            {
                stringList.Clear();
                return 0;
            }
            else
            {
                stringList.Add(checkringString);
            }

            str = CreateOSMsrRecordString (pName, ht, sd, ha, va);
            stringList.Add(str);

            // Signs pick the direction words and Math.Abs gives unsigned magnitudes. Example: a
            // left/right value of -0.5 is written as LEFT with magnitude 0.5; zero counts as
            // RIGHT, OUT or UP.
            string s1 = (double)left >= 0 ? "RIGHT" : "LEFT";
            string s2 = (double)forward >= 0 ? "OUT" : "IN";
            string s3 = (double)up >= 0 ? "UP" : "DOWN";

            // The magnitudes are doubles, which StringFormat formats as distances.
            str = StringFormat (AddCOHead_CRLF ("OFFSET:{0:s}={1:s} {2:s}={3:s} {4:s}={5:s}"), 
                                s1, System.Math.Abs ((double)left), s2, System.Math.Abs ((double)forward), s3, System.Math.Abs ((double)up));
            stringList.Add(str);

            return ii;
        }
        
        // Angle offset
        private static int OutputOfsAngle(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;

            // These TSRawOfs CO values are the ones reported in the O/S Msr record after the shot
            // record.
            Distance sd = DistanceParse(reader, AtrNo.TSRawOfs_COSD);
            Angle ha = AngleParseHA(reader, AtrNo.TSRawOfs_COHA);
            Angle va = AngleParseVA(reader, AtrNo.TSRawOfs_COVA);
            Distance ht = DistanceParse(reader, AtrNo.TSRawOfs_COHT);

            string str;

            string pName = string.Empty;
            string siteng = CreateSSRecordString(reader, out pName);
            if (string.IsNullOrEmpty(siteng))
            {
                stringList.Clear();
                return 0;
            }
            else
            {
                stringList.Add(siteng);
            }
            

            str = CreateOSMsrRecordString(pName, ht, sd, ha, va);
            stringList.Add(str);

            return r;
        }

        // 2 prism offset
        private static int OutputOfsTarget(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;

            Distance dP1P2 = DistanceParse(reader, AtrNo.TSRawOfs_P1P2);
            Distance dP2Pt = DistanceParse(reader, AtrNo.TSRawOfs_P2Pt);
            Distance dP1P2Calc = DistanceParse(reader, AtrNo.TSRawOfs_P1P2Calc);

            string str;

            string siten = CreateSSRecordString(reader);
            if (string.IsNullOrEmpty (siten))
            {
                stringList.Clear();
                return 0;
            }
            else
            {
                stringList.Add(siten);
            }
            

            // Writes the measured distance between the two prisms with the calculated one in
            // brackets, then the distance from the second prism to the target.
            str = StringFormat (AddCOHead_CRLF("2Prism O/S: P1-P2={0:s}({1:s}) P2-Tgt={2:s}"),
                                   dP1P2, dP1P2Calc, dP2Pt);

            stringList.Add(str);
        
            return r;
        }

        // Horizontal distance offset
        private static int OutputOfsHD(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;

            Distance hd = DistanceParse(reader, AtrNo.TSRawOfs_AHD);

            string str;

            string siten = CreateSSRecordString(reader);
            if (string.IsNullOrEmpty (siten))
            {
                stringList.Clear();
                return 0;
            }
            else
            {
                stringList.Add(siten);
            }
            

            // The entered horizontal distance follows the shot record.
            str = StringFormat (AddCOHead_CRLF ("Input HD:{0:s}"), hd);
            stringList.Add(str);

            return r;
        }

        // Slope distance offset
        private static int OutputOfsSD(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;

            
            Distance sd = DistanceParse(reader, AtrNo.TSRawOfs_ASD);

            Distance cosd = DistanceParse(reader, AtrNo.TSRawOfs_COSD);
            Angle coha = AngleParseHA(reader, AtrNo.TSRawOfs_COHA);
            Angle cova = AngleParseVA(reader, AtrNo.TSRawOfs_COVA);
            Distance coht = DistanceParse(reader, AtrNo.TSRawOfs_COHT);

            string str;

            string pName = string.Empty;
            string siten = CreateSSRecordString(reader, out pName);
            if (string.IsNullOrEmpty(siten))
            {
                stringList.Clear();
                return 0;
            }
            else
            {
                stringList.Add(siten);
            }
            

            str = CreateOSMsrRecordString(pName, coht, cosd, coha, cova);
            stringList.Add(str);

            // The entered slope distance follows the O/S Msr record.
            str = StringFormat(AddCOHead_CRLF("Input +SD:{0:s}"), sd);
            stringList.Add(str);

            return r;
        }
        
        // Cylinder offset
        private static int OutputOfsCylinder(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;

            Distance cosd = DistanceParse(reader, AtrNo.TSRawOfs_COSD);
            Angle coha = AngleParseHA(reader, AtrNo.TSRawOfs_COHA);
            Angle cova = AngleParseVA(reader, AtrNo.TSRawOfs_COVA);
            Distance coht = DistanceParse(reader, AtrNo.TSRawOfs_COHT);

            Distance sd = DistanceParse(reader, AtrNo.TSRawOfs_ASD);
            Angle ha1 = AngleParseHA(reader, AtrNo.TSRawOfs_HA1);
            Angle ha2 = AngleParseHA(reader, AtrNo.TSRawOfs_HA2);
            Angle va1 = AngleParseVA(reader, AtrNo.TSRawOfs_VA1);
            Angle va2 = AngleParseVA(reader, AtrNo.TSRawOfs_VA2);
            Distance radius = DistanceParse(reader, AtrNo.TSRawOfs_Radius);
            // The second field of both PT records is written as zero.
            Distance ht = 0;



            string str;

            string pName = string.Empty;
            string siten = CreateSSRecordString(reader, out pName);
            if (string.IsNullOrEmpty(siten))
            {
                stringList.Clear();
                return 0;
            }
            else
            {
                stringList.Add(siten);
            }
            

            str = StringFormat(AddCOHead_CRLF("PT1,{0:s},{1:s},{2:s},{3:s}"), coht, ht, ha1 ,va1);
            stringList.Add(str);
            str = StringFormat(AddCOHead_CRLF("PT2,{0:s},{1:s},{2:s},{3:s}"), coht, ht, ha2, va2);

            // PT2 is added only when both of its angles were recorded.
            if (ha2 != Angle.DataEmpty && va2 != Angle.DataEmpty)
            {
                stringList.Add(str);
            }

            str = CreateOSMsrRecordString(pName, coht, cosd, coha, cova);
            stringList.Add(str);

            string calc = StringFormat(AddCOHead_CRLF("Input +SD:{0:s}"), sd);
            // Input +SD is added only when the slope distance is present and not zero; the radius
            // record below is always added.
            if (sd != Distance.DataEmpty && sd != 0)
            {
                stringList.Add(calc);
            }

            string str2 = StringFormat(AddCOHead_CRLF("Radius of circle {0:s}"), radius);
            stringList.Add(str2);

            return r;

        }


        // Station Set
        private static int OutputStnSetKpt(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;

            DateTime time;
            Angle bs, az;
            // The backsight azimuth is updated first so that horizontal angles parsed from this
            // element already use it.
            GetInstBSAZ(reader, out time, out bs, out az);

            // The station is matched by setup time to the second; a match also loads its readings
            // and marks data as found. Without a match nothing is written and the following target
            // element is left for the main loop.
            DbStation stationPoint = FindDbStationFromRecordTime(time);
            
            if (stationPoint != null)
            {
                List<string> stringListX = new List<string>();

                GetStationName(stationPoint, out string ipName, out string bpName);
                
                // The backsight name from the database is passed on as the ST backsight field.
                stringListX.Add(m_Instance.CreateSTRecordString(stationPoint, az, bs, bpName));

                stringListX.Add(m_Instance.CreateF1RecordString(reader, bpName, false));

                //RE Record.
                string targetRecord = ReadTargetSet_CreateTargetRecordString(reader, ref r);
                // Output order is target record, ST record, then F1 record; the target is always
                // written here because it is read in station mode.
                stringList.Add(targetRecord);
                stringList.AddRange(stringListX);
            }
            return r;
        }

        //Input Base Backsight Azimuthを取得.STレコードのインプットの為.
        private static void GetInstBSAZ(XmlReader reader, out DateTime time, out Angle bs, out Angle az)
        {
            // An absent azimuth falls back to the backsight angle.
            time = ConvertToDateTime(reader, AtrNo.StnData_OT);
            bs = AngleParse(reader, AtrNo.StnData_BS);
            az = AngleParse(reader, AtrNo.StnData_AZ);

            if (az == Angle.DataEmpty)
            {
                az = bs;
            }
            // The log's backsight azimuth becomes the reference for all backsight-based horizontal
            // angles until the next station setup.
            XMLAngleBS0 = az;
            if (m_param.Settings.H0Direction == AngleH0Direction.BackSight)
            {
                // With backsight-zero output the ST record shows 0 as the backsight angle.
                bs = 0;
            }
        }

        private static int OutputStnSetRsct(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;
            List<string> stringListF1 = new List<string>();
            List<string> stringListCO = new List<string>();

            //プリズム
            string prism = GetAttribute(reader, AtrNo.StnData_BP);
            DateTime time;
            Angle bs, az;
            GetInstBSAZ(reader, out time, out bs, out az);

            //Standard Deviation.
            Distance stdN = DistanceParse(reader, AtrNo.StnRsct_stdN);
            Distance stdE = DistanceParse(reader, AtrNo.StnRsct_stdE);
            Distance stdZ = DistanceParse(reader, AtrNo.StnRsct_stdZ);

            DbStation stationPoint;

            // Each following known-point element gives an F1 record and a residual comment; the
            // loop stops at the first other node, which is counted and skipped, and the node after
            // it must be the target.
            while (reader.Read() && reader.LocalName == LogTools.CngTagName(TagNo.StnKwnp))
            {
                r++;

                //ポイント名を取得.
                string kpt = GetAttribute (reader, AtrNo.StnRsct_KPoint);
                Angle dha = AngleParse(reader, AtrNo.StnRsct_dHA);
                Distance dvd = DistanceParse(reader, AtrNo.StnRsct_dVD);
                Distance dhd = DistanceParse (reader, AtrNo.StnRsct_dHD);

                //F1レコード出力.
                stringListF1.Add(m_Instance.CreateF1RecordString(reader, kpt, false));

                //Co[値]の出力.
                string siten = StringFormat(AddCOHead_CRLF("{0:s}:dHA={1:s} dVD={2:s} dHD={3:s}")
                                                             , kpt, dha, dvd, dhd);
                stringListCO.Add(siten);
            }

            r++;

            // A resection without any known point raises ERR_NODATA.
            if (stringListF1.Count == 0)
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }

            // Standard deviations follow the same order swap as coordinates.
            CheckCoordOrder(ref stdN, ref stdE);

            stationPoint = FindDbStationFromRecordTime(time);
            if (stationPoint != null)
            {
                GetStationName(stationPoint, out string ip, out string bp);

                // Output order is banner, F1 records, RE with the station's coordinates,
                // residuals, standard deviations, target, then ST, whose backsight field is the
                // element's StnData_BP attribute, or the database name when that is empty.
                string str = StringFormat(AddCOHead_CRLF("Start of Resection"));
                stringList.Add(str);

                foreach (string item in stringListF1)
                {
                    stringList.Add(item);
                }

                Distance stN = stationPoint.Ni;
                Distance stE = stationPoint.Ei;

                CheckCoordOrder (ref stN, ref stE);

                string str2 = m_Instance.CreateRERecordString(ip, stN, stE, stationPoint.Zi);
                stringList.Add(str2);

                // Co
                foreach (string item in stringListCO)
                {
                    stringList.Add(item);
                }

                // 標準偏差値.
                string stdDevRecord = StringFormat(AddCOHead_CRLF ("Std Dev of Coords: X:{0:s} Y:{1:s} Z:{2:s}"),
                                                  stdN, stdE, stdZ);
                stringList.Add(stdDevRecord);

                // RE Record.
                string targetRecord = ReadTargetSet_CreateTargetRecordString(reader, ref r);
                stringList.Add(targetRecord);

                string stRecord = m_Instance.CreateSTRecordString(stationPoint, az, bs, prism);
                stringList.Add(stRecord);
            }
            
            return r;
        }

        // Station bench mark.
        private static int OutputStnSetBM(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();

            // Bench Mark PointName.
            GetAttribute (reader, AtrNo.Coord_Point);

            // BM Value
            Distance benchmark = DistanceParse(reader, AtrNo.StnData_Zi);

            // Calculation Way
            string def = GetAttribute(reader, AtrNo.StnData_BenDesignMethod);

            // HI.
            Distance hi = DistanceParse(reader, AtrNo.StnData_HI);
            string str = string.Empty;

            // INSTHEIGHT selects the HI record; any other or missing method writes Z from the
            // benchmark value.
            if(def != null && def == "INSTHEIGHT")
            {
                str = StringFormat (AddCOHead_CRLF ("Remote BM Calc.HI={0:s} -Stn Point Updated"), hi);
            }
            else
            {
                str = StringFormat (AddCOHead_CRLF ("Remote BM Calc.Z={0:s} -Stn Point Updated"), benchmark);
            }
            stringList.Add(str);

            return 0;
        }

        // Station backsight check.
        private static int OutputStnSetBS(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();

            // Reset Ha.
            Angle ha = AngleParseHA(reader, AtrNo.StnBS_NewBSH);

            // 以前の地点.
            Angle oldha = AngleParseVA(reader, AtrNo.StnBS_OldBSH);

            DateTime time = ConvertToDateTime(reader, AtrNo.TSRaw_OT);

            // The time is written as HH:mm:ss; an absent OT gives DateTime.MinValue and so
            // 00:00:00.
            string bsCheckRecord = StringFormat(AddCOHead_CRLF("BSchk HA={0:s} Reset to HA={1:s} {2:s}")
                                         ,oldha, ha, time.ToString("HH:mm:ss") );

            stringList.Add(bsCheckRecord);
            return 0;
        }

        // Station Known line.
        private static int OutputStnSetKln(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;

            DateTime time;
            Angle bs, az;
            GetInstBSAZ(reader, out time, out bs, out az);

            Distance dN = DistanceParse(reader, AtrNo.StnRsct_dHD);
            Distance dE = DistanceParse(reader, AtrNo.StkData_dZ);
           
            Distance hd = DistanceParse(reader, AtrNo.StnKln_HD);
            Distance vd = DistanceParse(reader, AtrNo.StnKln_VD);

            string std = GetAttribute (reader, AtrNo.StnKln_StdAxInstMethod);

            DbStation stationPoint;

            // As with other setups, only a station matched by setup time writes records and
            // consumes the known points and target.
            stationPoint = FindDbStationFromRecordTime(time);

            if (stationPoint != null)
            {
                GetStationName(stationPoint, out string ip, out string bp);

                Distance x = stationPoint.Ni;
                Distance z = stationPoint.Ei;

                CheckCoordOrder(ref x, ref z);

                // The RE record with the station's coordinates comes first, before the known-line
                // banner.
                string data = m_Instance.CreateRERecordString(ip, x, z, stationPoint.Zi);
                stringList.Add(data);

                // Control P1.
                string data2 = StringFormat(AddCOHead_CRLF("Start of KnownLine"));
                stringList.Add(data2);

                string siten = string.Empty;
                // Each known point is taken from the next node only if it has the expected name;
                // the node is counted either way, and a mismatch adds an empty record.
                if (reader.Read() && reader.LocalName == LogTools.CngTagName(TagNo.StnKwnp1))
                {
                    string pn = GetAttribute(reader, AtrNo.StnKpt_KPoint);
                    siten = CreateStnSetKlnF1RecordString(reader, pn);
                }
                r++;

                stringList.Add(siten);

                // Control P2.
                string siten2 = string.Empty;
                if (reader.Read() && reader.LocalName == LogTools.CngTagName(TagNo.StnKwnp2))
                {
                    string pn = GetAttribute(reader, AtrNo.StnKpt_KPoint);
                    siten2 = CreateStnSetKlnF1RecordString(reader, pn);
                }
                r++;

                stringList.Add(siten2);

                // result
                reader.Read();
                // One more node is read past without being examined before the target is read.
                r++;
 
                string p1P2Record = string.Empty;
                // StdAxInstMethod COD selects the coordinate-difference form; any other value
                // writes the measured HD and VD.
                if (std == "COD")
                {
                    p1P2Record = StringFormat(AddCOHead_CRLF("P1-P2 dHD={0:s} dZ={1:s}"), dN, dE);
                }
                else
                {
                    p1P2Record = StringFormat(AddCOHead_CRLF("P1-P2 HD={0:s} VD={1:s}"), hd, vd);
                }
                stringList.Add(p1P2Record);
                string targetRecord = ReadTargetSet_CreateTargetRecordString(reader, ref r);
                stringList.Add(targetRecord);

                // A null backsight input makes the ST record use the database backsight name.
                string stRecord = m_Instance.CreateSTRecordString(stationPoint, az, bs, null);
                stringList.Add(stRecord);
            }

            return r;
        }

        private static string CreateStnSetKlnF1RecordString (XmlReader reader, string pn)
        {
            Distance ht = DistanceParse(reader, AtrNo.StnKpt_HT);
            Distance sd = DistanceParse(reader, AtrNo.TSRaw_SD1);
            Angle ha = AngleParseHA(reader, AtrNo.TSRaw_HA1);
            Angle va = AngleParseVA(reader, AtrNo.TSRaw_VA1);
            string ot = GetAttribute(reader, AtrNo.TSRaw_OT1);
            bool mode = true;

            // Falls back to the single StnKpt reading when any face-1 value is missing; in that
            // case no F2 record is paired.
            if ((ha == Angle.DataEmpty) || (va == Angle.DataEmpty) ||
                (ot == null) || (ot == string.Empty))
            {
                mode = false;

                ha = AngleParseHA(reader, AtrNo.StnKpt_HA);
                va = AngleParseVA(reader, AtrNo.StnKpt_VA);
                sd = DistanceParse(reader, AtrNo.StnKpt_SD);
                ot = GetAttribute(reader, AtrNo.StnKpt_OT);
            }

            DateTime time = ConvertToDateTime(ot);

            string face = StringTools.GetAngleFaceString(va, AngleV0Direction.Zenith);


            string prism = CreatePrisimConstString(reader);

            string tmp = m_Instance.CreateF1F2RecordString(face, null, pn, ht, sd, ha, va, time);

            string result = prism + tmp;

            string result2 = result;
            // With both faces the earlier reading goes first. An absent F2 leaves time2 at the
            // current time, so F1 comes first followed by an empty string.
            if (mode == true)
            {
                DateTime time2 = DateTime.Now;
                string f2Record;
                f2Record = CreateStnSetKlnF2RecordString(reader, pn, ref time2);

                // F1の方が古い場合は後ろに付ける
                if (DateTime.Compare(time, time2) < 0)
                {
                    result2 = result + f2Record;
                }
                else
                {
                    result2 = f2Record + result;
                }
            }

            return result2;
        }

        private static string CreateStnSetKlnF2RecordString(XmlReader reader, string pn, ref DateTime time)
        {
            Distance ht = DistanceParse(reader, AtrNo.StnKpt_HT);
            Distance sd = DistanceParse(reader, AtrNo.TSRaw_SD2);
            Angle ha = AngleParseHA(reader, AtrNo.TSRaw_HA2);
            Angle va = AngleParseVA(reader, AtrNo.TSRaw_VA2);
            string ot = GetAttribute(reader, AtrNo.TSRaw_OT2);

            // Returns empty unless HA2, VA2 and OT2 are all present; the caller's time is updated
            // only in that case.
            if ((ha == Angle.DataEmpty) || (va == Angle.DataEmpty) ||
                (ot == null) || (ot == string.Empty))
            {
                return string.Empty;
            }

            time = ConvertToDateTime(ot);

            string face = "F2";

            string prism = CreatePrisimConstString(reader);
            string tmp = m_Instance.CreateF1F2RecordString(face, null, pn, ht, sd, ha, va, time);

            return prism + tmp;
        }



        // Station Quick.
        private static int OutputStnSetQuick(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;
            DateTime time;
            Angle bs, az;
            GetInstBSAZ(reader, out time, out bs, out az);

            DbStation stationPoint = FindDbStationFromRecordTime(time);

            if (stationPoint != null)
            {
                // Output order is target record, a fixed orientation note, then ST.
                string targetRecord = ReadTargetSet_CreateTargetRecordString(reader, ref r);
                stringList.Add(targetRecord);
                
                string haSetRecord = AddCOHead_CRLF("HA set in Quick Station");
                stringList.Add(haSetRecord);
                
                string stRecord = m_Instance.CreateSTRecordString(stationPoint, az, bs, null);
                stringList.Add(stRecord);
            }

            return r;
        }

        // Station Base
        private static int OutputStnSetBase(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;

            // Station.
            DateTime time = ConvertToDateTime(reader, AtrNo.StnData_OT);
            // A base setup matches by setup time only and does not call GetInstBSAZ, so the
            // backsight azimuth is left as it was.
            DbStation stationPoint2 = FindDbStationFromRecordTime(time);
           
            if (stationPoint2 != null)
            {
                // RE Record.
                string targetRecord = ReadTargetSet_CreateTargetRecordString(reader, ref r);
                stringList.Add(targetRecord);

                Distance dN = stationPoint2.Ni;
                Distance dE = stationPoint2.Ei;
                string label1 = "N";
                string label2 = "E";
                // Labels and value order follow GetCoordLabel, so the Base XYZ record matches the
                // coordinate settings.
                GetCoordLabel(ref label1, ref label2, ref dN, ref dE);
                string xc = StringFormat(AddCOHead_CRLF("Base XYZ HI={0:s} {4}={1:s} {5}={2:s} Z={3:s}")
                                                         , stationPoint2.Hi, dN, dE, stationPoint2.Zi, label1, label2);
                stringList.Add(xc);
            }
            return r;
        }

        // Station Angle Distance
        private static int OutputStnSetAngDist(out List<string> stringList, XmlReader reader)
        {
            
            stringList = new List<string>();
            int r = 0;

            DateTime time;
            Angle bs, az;
            GetInstBSAZ(reader, out time, out bs, out az);

            DbStation stationPoint2 = FindDbStationFromRecordTime(time);
            
            if (stationPoint2 != null)
            {
                // RE Record.
                string targetRecord = ReadTargetSet_CreateTargetRecordString(reader, ref r);
                stringList.Add(targetRecord);

                // Same shape as the quick setup: target record, fixed note, then ST with the
                // database backsight name.
                string haSetRecord = AddCOHead_CRLF("HA set in AngleDistance Station");
                stringList.Add(haSetRecord);

                string stRecord = m_Instance.CreateSTRecordString(stationPoint2, az, bs, null );
                stringList.Add(stRecord);
            }
            

            return r;
        }

        // HA set.
        private static int OutputHASet(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;
            AngleParse(reader, AtrNo.TSRaw_HA);
           
            string tes;
            // Writes a fixed orientation note; the HA value read above is not placed in the
            // record.
            tes = AddCOHead_CRLF("Use current orientation.");
            stringList.Add(tes);
           
            return r;
        }

        // Memo
        private static int OutputMemo(out List<string> stringList, XmlReader reader)
        {
            stringList = new List<string>();
            int r = 0;
            string memo = GetAttribute(reader, AtrNo.MemoData);
            
            string mem;
            // A missing memo becomes an empty comment record holding only CO and a comma.
            mem = StringFormat(AddCOHead_CRLF("{0:s}"), memo);
            stringList.Add(mem);
            
            return r;
        }

        #region プロテクト
        protected static string CreateHeaderDescriptionRecordString()
        {
            // Description, Client and Comments are always written with empty values.
            return StringFormat(AddCOHead_CRLF("Description:{0:s}"), string.Empty);
        }

        protected static string CreateHeaderClientRecordString()
        {
            return StringFormat(AddCOHead_CRLF("Client:{0:s}"), string.Empty);
        }

        private static string CreateHeaderCommentsRecordString()
        {
            return StringFormat(AddCOHead_CRLF("Comments:{0:s}"), string.Empty);
        }

        protected static string CreateHeaderDownloadedRecordString()
        {
            // Convert Date.
            DateTime time = DateTime.Now;
            // The download time is the time of export, with the date as day, English three-letter
            // month and four-digit year from invariant culture.
            string now = ConvertToDateString(time);

            string co = AddCOHead_CRLF ("Downloaded {0:s} {1:s}");
            co = StringFormat(co, now, time.ToString("HH:mm:ss"));

            return co;
        }

        protected static string CreateHeaderSoftVerRecordString(string soft, string ver)
        {
            string co = AddCOHead_CRLF("Software: {0:s} version: {1:s}");
            co = StringFormat(co, soft, ver);
            return co;
        }

        protected static string CreateHeaderInstrumentRecordString(string inst)
        {
            string co = AddCOHead_CRLF("Instrument: {0:s}");
            co = StringFormat(co, inst);
            return co;
        }

        protected static List<string> CreateHeaderUnitRecordStringList()
        {
            string dun, aun, cod, za0, ha0, va0;
            // Records are written in the order distance, angle, zero azimuth and zero VA, optional
            // corrections, coordinate order, then the optional HA raw record.
            GetOutputUnitStr(out dun, out aun, out cod, out za0, out ha0, out va0);

            List<string> answer = new List<string>();

            string DunCO = AddCOHead_CRLF("Dist Units: {0:s}");
            string dunRecordString;
            dunRecordString = StringFormat(DunCO, dun);
            answer.Add(dunRecordString);

            string AunCO = AddCOHead_CRLF("Angle Units: {0:s}");
            string aunRecordString;
            aunRecordString = StringFormat(AunCO, aun);
            answer.Add(aunRecordString);

            string za0CO = AddCOHead_CRLF("Zero azimuth: {0:s}");
            string za0RecordString;
            za0RecordString = StringFormat(za0CO, za0);
            answer.Add(za0RecordString);

            string va0CO = AddCOHead_CRLF("Zero VA: {0:s}");
            string va0RecordString;
            va0RecordString = StringFormat(va0CO, va0);
            answer.Add(va0RecordString);

            // Projection and C&R correction records appear only for the four DEG formats.
            switch (m_param.ExportFormat)
            {
                case ExportFormat.Carpo_Raw_DEG:
                case ExportFormat.Sokkitext_Raw_DEG:
                case ExportFormat.SDR2x_Raw_DEG:
                case ExportFormat.SDR33_Raw_DEG:
                    {
                        //補正
                        string PdCorrectionCO = AddCOHead_CRLF("Projection correction: {0:s}");
                        string pdCorrection;
                        pdCorrection = (m_param.Job.UseProjectionCorrection == false) ? "OFF" : "ON";
                        string pdCorrectionRecordString;
                        pdCorrectionRecordString = StringFormat(PdCorrectionCO, pdCorrection);
                        answer.Add(pdCorrectionRecordString);

                        string CandRCorrectionCO = AddCOHead_CRLF("C&R correction: {0:s}");
                        string cRCorrection;
                        cRCorrection = (m_param.Job.UseCRCorrection == false) ? "OFF" : "ON";
                        string cRCorrectionRecordString;
                        cRCorrectionRecordString = StringFormat(CandRCorrectionCO, cRCorrection);
                        answer.Add(cRCorrectionRecordString);
                    }
                    break;
                default:
                    break;
            }

            string CodCO = AddCOHead_CRLF("Coord Order: {0:s}");
            string codRecordString;
            codRecordString = StringFormat(CodCO, cod);
            answer.Add(codRecordString);

            // The HA raw record appears only for Bellerio_Raw, SDR2x_Raw and SDR33_Raw.
            switch (m_param.ExportFormat)
            {
                case ExportFormat.Bellerio_Raw:
                case ExportFormat.SDR2x_Raw:
                case ExportFormat.SDR33_Raw:
                    string HaRawCO = AddCOHead_CRLF("HA Raw data: {0:s}");
                    string haRecordString;
                    haRecordString = StringFormat(HaRawCO, ha0);
                    answer.Add(haRecordString);
                    break;
                default:
                    break;
            }

            return answer;
        }

        // CO Tilt Correction.
        protected static string CreateHeaderTiltRecordString(string tilt)
        {
            string tiltCO = AddCOHead_CRLF("Tilt Correction:  {0:s}");
            return StringFormat(tiltCO, tilt);
        }

        protected static string CreateHeaderJobCreatedRecordString(string date, string spn)
        {
            //Convert Date.
            DateTime time = (date != null) ? ConvertToDateTime(date) : DateTime.Now;

            // Without a DATE attribute the job creation time falls back to the current time.
            string jcCO = AddCOHead_CRLF (" {0:s} <JOB> Created {1:s} {2:s}");
            return StringFormat(jcCO, spn, ConvertToDateString(time), time.ToString("HH:mm:ss"));
        }

        protected static string CreatePrisimConstString(XmlReader reader)
        {
            string pc = GetAttribute(reader, AtrNo.TSRaw_PrismConst);
            Distance sd = DistanceParse(reader, AtrNo.TSRaw_SD);
            DateTime time = ConvertToDateTime(reader, AtrNo.TSRaw_OT);

            // A prism line comes before a shot only when the shot has a slope distance, its prism
            // constant differs from the stored one, and temperature and pressure are known from a
            // target. Example: stored -30 and shot 0 writes a line and stores 0.
            if (sd != Distance.DataEmpty && pc != XMLPrismConst &&
                XMLTemperature != Temperature.DataEmpty && XMLPressure != Pressure.DataEmpty)
            {
                string co = CreatePrisimConstString(XMLTemperature, XMLPressure, pc, time);
                // An empty constant is written but not stored, so the stored value stays in place
                // for later comparisons.
                if (pc != string.Empty)
                {
                    XMLPrismConst = pc;
                }
                return co;
            }

            return string.Empty;
        }

        private static string CreatePrisimConstString(Temperature tmp, Pressure prs, string pc, DateTime time)
        {
            return StringFormat (AddCOHead_CRLF ("Temp:{0:s} Press:{1:s} Prism:{2:s} {3:s} {4:s}"),
                                 tmp, prs, pc, ConvertToDateString (time), time.ToString ("HH:mm:ss"));
        }

        /// <summary>
        /// Decides per point type whether a coordinate becomes a record: control points not from
        /// resection give CC, MC and SS types give nothing, UP types give nothing, and every other
        /// type gives MP unless it came from an upload. Derived exporters can override it.
        /// </summary>
        protected virtual string CreateCCRecordString(DbCoordBase dbCoord)
        {
            string cd2 = dbCoord.PointCtrl.PointName;

            int pointType = dbCoord.PointType;
            DataSource dataSource = dbCoord.DataSource;
            Distance n = dbCoord.CoordValue.N;
            Distance e = dbCoord.CoordValue.E;
            Distance z = dbCoord.CoordValue.Z;
            string fc = dbCoord.PointCtrl.FCode;

            // The first and second coordinate follow the coordinate order setting.
            CheckCoordOrder(ref n, ref e);

            if (pointType == (int)DbCoordinate.PointTypeSet.TypeCP)
            {
                if (dataSource != DataSource.Resection)
                {
                    // CP
                    return CreateCCRecordString(cd2, n, e, z, fc, false);
                }
            }
            else if (pointType == (int)DbCoordinate.PointTypeSet.TypeMC ||
                     pointType == (int)DbCoordinate.PointTypeSet.TypeSS)
            {
                // MC
            }
            else if (pointType != (int)DbCoordinate.PointTypeSet.TypeUP)
            {
                if (dataSource != DataSource.Upload)
                {
                    // CC, UDF, AP
                    return CreateCCRecordString(cd2, n, e, z, fc, true);
                }
            }
            return string.Empty;
        }

        private static string CreateCCRecordString(string pn, Distance n, Distance e, Distance z, string cd, bool mode)
        {
            // Writing any coordinate record counts as data for the final no-data check.
            IsExsitData = true;
            
            string co;
            string md;

            // mode false gives CC and true gives MP; the second field is always empty. Example:
            // MP,P1,,<first>,<second>,<Z>,CODE.
            md = (mode == false) ? "CC," : "MP,";

            co = md + AddCRLF ("{0:s},{1:s},{2:s},{3:s},{4:s},{5:s}");
            return StringFormat(co, pn, null, n, e, z, cd);
        }

        protected virtual string CreateUPRecordString(DbCoordBase dbCoord)
        {
            // Writing an upload record also counts as data; the layout matches the CC record with
            // UP as its tag.
            IsExsitData = true;

            string pointName = dbCoord.PointCtrl.PointName;
            int pointType = dbCoord.PointType;
            DataSource dataSource = dbCoord.DataSource;
            Distance dn = dbCoord.CoordValue.N;
            Distance de = dbCoord.CoordValue.E;
            Distance dz = dbCoord.CoordValue.Z;
            string fCode = dbCoord.PointCtrl.FCode;

            CheckCoordOrder(ref dn, ref de);

            // UP
            return StringFormat(AddCRLF ("UP,{0:s},{1:s},{2:s},{3:s},{4:s},{5:s}"), pointName, null, dn, de, dz, fCode);
        }

        private static string CreateSSRecordString(XmlReader reader)
        {
            string pn = string.Empty;
            return CreateSSRecordString (reader, out pn);
        }

        private static string CreateSSRecordString(XmlReader reader, out string pn)
        {
            pn = string.Empty;

            //Timeの取得.
            DateTime time = ConvertToDateTime(reader, AtrNo.TSRaw_OT);

            //Data.
            DbTSRawData tsraw = FindDbTSRawDataFromRecordTime(time);
            // Empty when the current station has no reading at the element's time; the offset
            // handlers treat that as dropping their whole group.
            if (tsraw != null)
            {
                return m_Instance.CreateSSRecordString (reader, ref pn, time, tsraw);
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds the optional F1/F2 block, the prism line and the SS record from the stored
        /// reading. A reading of backsight point type gives a CP record with an extra empty field
        /// after the name.
        /// </summary>
        protected virtual string CreateSSRecordString(XmlReader reader, ref string pn, DateTime time, DbTSRawData dbTSRawData)
        {
            string pc = CreatePrisimConstString(reader);
            string siten = AddCRLF ("SS,{0:s},{1:s},{2:s},{3:s},{4:s},{5:s},{6:s}");
            if (dbTSRawData.PointType == (int) DbPointNameControl.PointTypeSet.TypeBS)
            {
                siten = AddCRLF ("CP,{0:s},,{1:s},{2:s},{3:s},{4:s},{5:s},{6:s}");
            }

            string fCode = string.Empty;
            GetPointNameAndFCode(dbTSRawData.PointID, ref pn, ref fCode);

            // Stored angles are converted with the current backsight azimuth and the output zero
            // settings.
            Angle ha = ConvertHAToView(dbTSRawData.HA, m_param.Settings.H0Direction, XMLAngleBS0);
            Angle va = ConvertVAToView(dbTSRawData.VA, m_param.Settings.V0Direction);

            string data;
            data = pc +
                    StringFormat(siten, pn, dbTSRawData.Ht, dbTSRawData.SD,
                                                ha, va, time.ToString("HH:mm:ss"), fCode);

            string data2 = data;
            // F1はHA1がある場合のみ出力する.
            if (AngleParse(reader, AtrNo.TSRaw_HA1) != Angle.DataEmpty)
            {
                // The F1/F2 block goes before the prism line and the SS record.
                data2 = CreateF1RecordString(reader, pn, true) + data;
            } 
            return data2;
        }

        protected virtual string CreateSORecordString(XmlReader reader, DateTime time, DbTSRawData dbTSRawData)
        {
            // The design point comes from the element and the measured point name from the stored
            // reading; the last field is left empty.
            string pName = GetAttribute(reader, AtrNo.Coord_Point);
            string pn = GetPointName(dbTSRawData.PointID);

            string siten2 = AddCRLF ("SO,{0:s},{1:s},{2:s},{3:s},{4:s},{5:s},{6:s},{7:s}");

            Angle ha = ConvertHAToView(dbTSRawData.HA, m_param.Settings.H0Direction, XMLAngleBS0);
            Angle va = ConvertVAToView(dbTSRawData.VA, m_param.Settings.V0Direction);

            string co = CreatePrisimConstString(reader);
            return co + StringFormat(siten2,
                           pn, pName,
                           dbTSRawData.Ht, dbTSRawData.SD, ha, va,
                           time.ToString("HH:mm:ss"), null);
        }

        protected virtual string CreateF1RecordString(XmlReader reader, string pn, bool ss)
        {
            Distance ht = DistanceParse(reader, AtrNo.TSRaw_HT);
            Distance sd = DistanceParse(reader, AtrNo.TSRaw_SD1);
            Angle ha = AngleParseHA(reader, AtrNo.TSRaw_HA1);
            Angle va = AngleParseVA(reader, AtrNo.TSRaw_VA1);
            string ot = GetAttribute(reader, AtrNo.TSRaw_OT1);

            bool mode = true;

            // For a shot (ss true) a missing face-1 set yields nothing so the SS record stands
            // alone; otherwise it falls back to the single TSRaw reading and no F2 record is
            // paired.
            if ((ha == Angle.DataEmpty) || (va == Angle.DataEmpty) ||
                (ot == null) || (ot == string.Empty))
            {
                mode = false;
                if (ss)
                {
                    return string.Empty;
                }

                ha = AngleParseHA(reader, AtrNo.TSRaw_HA);
                va = AngleParseVA(reader, AtrNo.TSRaw_VA);
                sd = DistanceParse(reader, AtrNo.TSRaw_SD);
                ot = GetAttribute(reader, AtrNo.TSRaw_OT);
            }

            DateTime time = ConvertToDateTime(ot);

            string face = StringTools.GetAngleFaceString(va, AngleV0Direction.Zenith);
           
           
            string prism = CreatePrisimConstString(reader);

            string tmp = CreateF1F2RecordString(face, null, pn, ht, sd, ha, va, time);

            string result = prism + tmp;

            string result2 = result;
            // 比較して古い方を先に.
            if (mode == true)
            {
                // time2 starts at the current time, so when no F2 exists F1 comes first followed
                // by an empty string; otherwise the earlier of the two readings goes first.
                DateTime time2 = DateTime.Now;
                string f2Record;
                f2Record = CreateF2RecordString(reader, pn, ref time2);

                // F1の方が古い場合は後ろに付ける
                if (DateTime.Compare(time, time2) < 0)
                {
                    result2 = result + f2Record;
                }
                else
                {
                    result2 = f2Record + result;
                }
            }

            return result2;
        }

        private static string CreateF2RecordString(XmlReader reader, string pn, ref DateTime time)
        {
            Distance ht = DistanceParse(reader, AtrNo.TSRaw_HT);
            Distance sd = DistanceParse(reader, AtrNo.TSRaw_SD2);
            Angle ha = AngleParseHA(reader, AtrNo.TSRaw_HA2);
            Angle va = AngleParseVA(reader, AtrNo.TSRaw_VA2);
            string ot = GetAttribute(reader, AtrNo.TSRaw_OT2);

            // Returns empty unless HA2, VA2 and OT2 are all present; the caller's time is updated
            // only in that case.
            if ((ha == Angle.DataEmpty) || (va == Angle.DataEmpty) ||
                (ot == null) || (ot == string.Empty))
            {
                return string.Empty;
            }

            time = ConvertToDateTime(ot);
            
            string face = "F2";

            string prism = CreatePrisimConstString(reader);
            string tmp = m_Instance.CreateF1F2RecordString(face, null, pn, ht, sd, ha, va, time);

            return prism + tmp;
        }

        protected virtual string CreateF1F2RecordString(string face, string st, string pn,
                                                     Distance ht, Distance sd, Angle ha, Angle va, DateTime time)
        {
           string co;
           // Layout: face label, point, height, slope distance, HA, VA and time as HH:mm:ss.
           co = StringFormat (AddCRLF ("{0},{1:s},{2:s},{3:s},{4:s},{5:s},{6:s}")
                , face, pn, ht, sd, ha, va, time.ToString ("HH:mm:ss"));
            return co;
        }

        protected virtual string CreateSTRecordString(DbStation dbStation, Angle az, Angle bs, string bsInput)
        {
            return CreateSTRecordString_(dbStation , az, bs, bsInput);
        }

        private static string CreateSTRecordString_(DbStation dbStation, Angle az, Angle bs, string bsInput)
        {
            string ip, bp;
            GetStationName(dbStation, out ip, out bp);

            // A non-empty bsInput replaces the backsight name from the database.
            if (!string.IsNullOrEmpty(bsInput))
            {
                bp = bsInput;
            }

            if (m_param.Settings.H0Direction == AngleH0Direction.BackSight)
            {
                bs = 0;
            }

            string st, st2;
            st = AddCRLF ("ST,{0:s},{1:s},{2:s},{3:s},{4:s},{5:s},{6:s}");
            // Layout: ST, station point, empty, backsight point, empty, instrument height,
            // azimuth, backsight angle.
            st2 = StringFormat(st, ip, null, bp, null, dbStation.Hi, az, bs);

            return st2;
        }

        protected virtual string CreateRERecordString(string ip, Distance ni, Distance ei, Distance zi)
        {
            string co;
            // Layout: RE, station point, empty, first and second coordinate in the caller's order,
            // Z, then a trailing empty field.
            co = StringFormat(AddCRLF ("RE,{0:s},{1:s},{2:s},{3:s},{4:s},"), ip, null, ni, ei, zi);
            return co;
        }

        private static string ReadTargetSet_CreateTargetRecordString(XmlReader reader, ref int count)
        {
            // Station handlers require the next node to be a target element; anything else raises
            // ERR_NODATA. The target is then written in station mode, which always writes its
            // line.
            if (reader.Read() == false || reader.LocalName != LogTools.CngTagName(TagNo.TargetSet))
            {
                throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_NODATA);
            }
            count++;
            return CreateTargetRecordString(reader, true);
        }

        private static string CreateTargetRecordString(XmlReader reader, bool mode)
        {
            string pc = GetAttribute(reader, AtrNo.TSRaw_PrismConst);
            Temperature tmp = TemperatureParse(reader, AtrNo.Job_Temp);
            Pressure prs = PressureParse(reader, AtrNo.Job_Press);
            DateTime time = ConvertToDateTime(reader, AtrNo.TSRaw_OT);

            // The first target of a run always writes its line and stores its values.
            if (m_TargetOut == false)
            {
                m_TargetOut = true;

                XMLPressure = prs;
                XMLTemperature = tmp;
                XMLPrismConst = pc;
                return CreatePrisimConstString(tmp, prs, pc, time);
            }

            // In station mode the line is always written; a standalone target only when a value
            // changed. The stored values are updated whenever a line is written.
            if ((XMLPrismConst != pc || XMLPressure != prs || XMLTemperature != tmp) | mode == true)
            {
                XMLPressure = prs;
                XMLTemperature = tmp ;
                XMLPrismConst = pc;
                return CreatePrisimConstString(tmp, prs, pc, time);
            }
            return string.Empty;
        }

        private static string CreateOSMsrRecordString(string pointName, Distance coht, Distance cosd, Angle coha, Angle cova)
        {
            // Writes the point name, height, slope distance, HA and VA of the offset measurement
            // in one comment record.
            return StringFormat(AddCOHead_CRLF("O/S Msr:{0:s} {1:s} {2:s} {3:s} {4:s}"),
                                                  pointName, coht, cosd, coha, cova);
        }

        #endregion

        #region static　メソッド
        // アトリビュートの取得.

        protected static string GetAttribute(XmlReader reader, AtrNo atrNo)
        {
            // Maps the attribute number to its log name; returns null when the element lacks the
            // attribute.
            string atrName = LogTools.CngAtrName (atrNo);
            return reader.GetAttribute(atrName);
        }

        // Parse


        protected static Distance DistanceParse(XmlReader reader, AtrNo atrNo)
        {
            string input = GetAttribute(reader, atrNo);
            return DistanceParse(input);
        }

        private static Distance DistanceParse(string input)
        {
            // Missing or empty text gives Distance.DataEmpty, which builders compare against to
            // skip optional fields.
            if (string.IsNullOrEmpty(input))
            {
                return Distance.DataEmpty;
            }

            // Distances are read in the log's own unit, taken from the latest header; the log
            // writes the unit after the number ("1.600 m"), which is dropped here.
            return Distance.Parse(NumberDecimalSeparator.Replace(input.Split(' ')[0]), XMLDistanceUnit);
        }

        protected static Angle AngleParse(XmlReader reader, AtrNo atrNo)
        {
            string input = GetAttribute(reader, atrNo);
            return AngleParse(input);
        }

        private static Angle AngleParse(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return Angle.DataEmpty;
            }
            // DMS text is rewritten to degrees, then minutes and seconds as decimal digits, before
            // parsing; other units pass through with only the decimal separator normalised.
            return Angle.Parse(NumberDecimalSeparator.Replace(ConvertToAngleString(input)), XMLAngleUnit);
        }

        private static string ConvertToAngleString (string angle)
        {
            // 67-07-45
            if (string.IsNullOrEmpty(angle))
            {
                return string.Empty;
            }

            // Gon and mil values need no rewriting.
            if (XMLAngleUnit != AngleUnit.DMS)
            {
                return angle;
            }
            // The log keeps the display marks of minutes and seconds ("89-56-'34\""); they are dropped.
            angle = angle.Replace("'", string.Empty).Replace("\"", string.Empty);
            // Minutes and seconds are joined digit for digit, so 89-56-34 becomes 89.5634, and a
            // negative degree keeps its sign. Text that does not match becomes empty.
            Regex reg = new Regex ("^(?<deg>[-]{0,1}\\d+)\\-(?<min>\\d+)\\-(?<sec>\\d+)$");
            Match match = reg.Match(angle);

            if (match.Success)
            {
                string deg = match.Groups["deg"].Value; // = 67
                string min = match.Groups["min"].Value; // = 07
                string sec = match.Groups["sec"].Value; // = 45

                return string.Format("{0}.{1}{2}", 
                                       deg, min, sec);
            }

            return string.Empty;
        }


        /// <summary>
        /// Reads a horizontal angle in the log's zero convention, turns it to north-based with the
        /// backsight azimuth, then to the output convention. Example with azimuth 30°: a
        /// backsight-based 10° becomes 40°, is written as 10° for backsight output and stays 40°
        /// for north output.
        /// </summary>
        protected static Angle AngleParseHA(XmlReader reader, AtrNo atrNo)
        {
            // change translate NorthHA
            return ConvertHAToView( AngleParse(reader, atrNo, XMLAngleH0Direction, XMLAngleBS0),
                        m_param.Settings.H0Direction, XMLAngleBS0);
        }

        // private
        private static Angle AngleParse(XmlReader reader, AtrNo atrNo, AngleH0Direction angleH0, Angle bsAngle)
        {
            return ConvertHAToNorth0(AngleParse(reader, atrNo), angleH0, bsAngle);
        }

        private static Angle ConvertHAToNorth0(Angle input, AngleH0Direction angleH0, Angle bsAngle)
        {
            switch (angleH0)
            {
                case AngleH0Direction.North:
                    return input;
                case AngleH0Direction.BackSight:
                    if (bsAngle != Angle.DataEmpty)
                    {
                        // Without a backsight azimuth the angle is returned unchanged.
                        return Angle.Normalization(input + bsAngle);
                    }
                    return input;
            }

            return input;
        }

        /// <summary>
        /// Reads a vertical angle, converts it to zenith-based from the log's zero direction, then
        /// to the output zero direction.
        /// </summary>
        protected static Angle AngleParseVA(XmlReader reader, AtrNo atrNo)
        {
            // change translate zenithVA
            return ConvertVAToView(AngleParse(reader, atrNo, XMLAngleV0Direction),
                                                m_param.Settings.V0Direction);
        }

        private static Angle AngleParse(XmlReader reader, AtrNo atrNo, AngleV0Direction angleV0)
        {
            // change translate zenithVA
            return ConvertVAToZenith(AngleParse(reader, atrNo), angleV0);
        }

        private static Angle ConvertVAToZenith(Angle input, AngleV0Direction angleV0)
        {
            switch (angleV0)
            {
                case AngleV0Direction.Horizontal:
                    // Horizontal to zenith is 2π − v + π/2, normalised. Example: 10° above level
                    // gives 360 − 10 + 90 = 440, normalised to 80°.
                    input = (Pai * 2 - input + (AngleOf90Degrees)).Normalization();
                    break;
                case AngleV0Direction.Compass:
                    // Compass values from 0 up to 90° use the same formula; all others become 90°
                    // − v, so −10° gives 100°.
                    if (0 <= input && input < (AngleOf90Degrees))
                    {
                        input = (Pai * 2 - input + (AngleOf90Degrees)).Normalization();
                    }
                    else
                    {
                        input = -1 * input + (AngleOf90Degrees);
                    }
                    break;
            }

            return input;
        }
        #endregion

        protected static Temperature TemperatureParse(XmlReader reader, AtrNo atrNo)
        {
            string input = GetAttribute(reader, atrNo);
            return TemperatureParse(input);
        }



        private static Temperature TemperatureParse(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return Temperature.DataEmpty;
            }

            // 末尾の単位文字を取り除く (例:"10.846C").
            string lastTempValue = input.Substring(input.Length - 1, 1);
            // Only one trailing non-digit is removed; text such as -5 keeps its last character.
            Regex reg = new Regex("\\D");
            Match match = reg.Match(lastTempValue);

            if (match.Success)
            {
                input = input.Remove(input.Length - 1, 1);
            }

            return Temperature.Parse(NumberDecimalSeparator.Replace(input), XMLTemperatureUnit);
        }

        protected static Pressure PressureParse(XmlReader reader, AtrNo atrNo)
        {
            string input = GetAttribute(reader, atrNo);
            return PressureParse(input);
        }

        private static Pressure PressureParse(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return Pressure.DataEmpty;
            }

            // 末尾の単位文字を取り除く.
            string swap = StringToolDivide.StrRev(input);

            // On the StrRev text the first digit is the last digit of the original, so every unit
            // character after it is cut: 1013.2hPa becomes 1013.2 and 29.92 inHg becomes 29.92.
            // Text without digits is kept whole.
            Regex reg = new Regex("\\d");
            Match match = reg.Match(swap);

            if (match.Success)
            {
                swap = swap.Substring(match.Index, swap.Length - match.Index);
            }

            swap = StringToolDivide.StrRev(swap);


            return Pressure.Parse(NumberDecimalSeparator.Replace(swap), XMLPressureUnit);
        }

        protected static DateTime ConvertToDateTime(XmlReader reader, AtrNo atrNo)
        {
            // Parse.
            string tmp = GetAttribute(reader, atrNo);
            // Missing or empty text gives DateTime.MinValue, which callers such as
            // ConvertToDateTimeEx check as no time.
            if (!string.IsNullOrEmpty(tmp))
            {
                return ConvertToDateTime(tmp);
            }

            return DateTime.MinValue;
        }

        protected static DateTime ConvertToDateTime(string ot)
        {
            // Parses with the current culture; a null string throws ArgumentNullException.
            return DateTime.Parse(ot);
        }

        protected static string ConvertToDateString(DateTime time)
        {
            // Invariant month names keep the date text independent of the device language.
            return time.ToString("dd-MMM-yyyy", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }

        protected static DateTime ConvertToDateTimeEx(XmlReader reader, AtrNo atrNo, AtrNo atrNoOTMS)
        {
            DateTime time = ConvertToDateTime(reader, atrNo);
            // Milliseconds and the UTC shift are applied only when the main time parsed and the
            // milliseconds attribute is present. Example: 12:00:05 with 250 ms and offset 9 gives
            // 03:00:05.250.
            if (time != DateTime.MinValue)
            {
                // milli sec parse.
                string otms = GetAttribute(reader, atrNoOTMS);
                if (!string.IsNullOrEmpty(otms))
                {
                    int tmp = int.Parse(otms);
                    double dTMP1 = tmp;

                    time = time.AddMilliseconds(dTMP1);
                    time = ConvertToDateTimeUTC(time);
                }
            }
            return time;
        }

        private static DateTime ConvertToDateTimeUTC (DateTime localTime)
        {
            // DateTime.MaxValue is returned untouched so the open upper bound of the last upload
            // window is kept.
            if (localTime != DateTime.MaxValue)
            {
                return localTime.AddHours(-1*UTCOffset);        // 逆側
            }
            return localTime;
        }

        protected static Angle ConvertHAToView(Angle input, AngleH0Direction angleH0, Angle bsAngle)
        {
            switch (angleH0)
            {
                case AngleH0Direction.North:
                    return input;
                case AngleH0Direction.BackSight:
                    if (bsAngle != Angle.DataEmpty)
                    {
                        return Angle.Normalization(input - bsAngle);
                    }
                    return input;
            }
            return input;
        }

        protected static Angle ConvertVAToView(Angle input, AngleV0Direction angleV0)
        {
            switch (angleV0)
            {
                case AngleV0Direction.Horizontal:
                    // The horizontal formula is its own inverse: zenith 80° gives 360 − 80 + 90 =
                    // 370, normalised to 10°.
                    input = (Pai * 2 - input + (AngleOf90Degrees)).Normalization();
                    break;
                case AngleV0Direction.Compass:
                    // Compass from zenith: below 180° the result is 90° − z (80° gives 10°, 100°
                    // gives −10°); from 180° to 360° it is z − 270° (280° gives 10°, 260° gives
                    // −10°). Values outside 0 to 360° are left unchanged.
                    if (0 <= input && input < (AngleOf90Degrees))
                    {
                        input = input - (AngleOf90Degrees);
                        input = -1 * input;
                    }
                    else if ((AngleOf90Degrees) <= input && input < Pai)
                    {
                        input = input - (AngleOf90Degrees);
                        input = -1 * input;
                    }
                    else if (Pai <= input && input < (AngleOf270Degrees))
                    {
                        input = input - (AngleOf270Degrees);
                    }
                    else if ((AngleOf270Degrees) <= input && input < (Pai * 2))
                    {
                        input = input - (AngleOf270Degrees);
                    }
                    break;
            }
            return input;
        }

        protected static int? IntParse(XmlReader reader, AtrNo atrNo, int? defaultValue)
        {
            string input = GetAttribute(reader, atrNo);
            // int.Parse throws on text that is not a whole number; only missing or empty text
            // yields the default.
            if (!string.IsNullOrEmpty(input))
            {
                return (int.Parse(input));
            }

            return defaultValue;
        }


        private static void GetCoordLabel(ref string label1, ref string label2,
                                            ref Distance n, ref Distance e)
        {
            // default
            label1 = "N";
            label2 = "E";

            // Northing-first order keeps the values in place, labelled X and Y for setting 0 or 1
            // and N and E for setting 2. Easting-first order swaps the values and labels them X
            // and Y or E and N.
            if (m_param.Settings.CoordinateOrder == true)
            {
                switch (m_param.Settings.CoordinateDspLabel)
                {
                    //0.Label is XY
                    //1.Label is XY and NS EW
                    case 0:
                    case 1:
                        label1 = "X";
                        label2 = "Y";
                        break;

                    //2.Label is NSEW 
                    case 2:
                        break;
                }
            }
            else
            {
                switch (m_param.Settings.CoordinateDspLabel)
                {
                    case 0:
                    case 1:
                        label1 = "X";
                        label2 = "Y";
                        break;

                    case 2:
                        label1 = "E";
                        label2 = "N";
                        break;
                }

                CheckCoordOrder(ref n, ref e);
            }
        }

        private static void CheckCoordOrder(ref Distance n, ref Distance e)
        {

            // Example: n = 100 and e = 200 with easting-first order return n = 200 and e = 100;
            // northing-first returns them unchanged.
            Coordinate tmp = new Coordinate(n, e, Distance.DataEmpty);

            if (m_param.Settings.CoordinateOrder == true)
            {
                n = tmp.N;
                e = tmp.E;
                return;
            }
            n = tmp.E;
            e = tmp.N;
        }

        protected static string StringFormat(string format)
        {
            // Used for fixed text passed without arguments.
            return string.Format(format);
        }

        protected static string StringFormat(string format, params object[] values)
        {
            // Every argument is converted to text first, so each placeholder receives a string and
            // specifiers such as :s have no effect.
            string[] stringValues = new string[values.Length];
            string tmpName = string.Empty;
            for (int i = 0; i < values.Length; i++)
            {
                // Null arguments become empty fields; this is how the empty columns of the records
                // are produced.
                if (values[i] == null)
                {
                    stringValues[i] = string.Empty;
                    continue;
                }

                // Distance
                tmpName = values[i].GetType().Name;
                // Types are matched by simple name; a value of a type not listed stays null in the
                // array and is written as an empty field.
                if (tmpName == typeof(Distance).Name)
                {
                    stringValues[i] = ToStringOutput((Distance)values[i]);
                }

                // double Distance
                else if (tmpName == typeof(System.Double).Name)
                {
                    double dTmp = (double)values[i];
                    stringValues[i] = ToStringOutput((Distance)dTmp);
                }

                //Angle.
                else if (tmpName == typeof(Angle).Name)
                {
                    // Angles go through the virtual ToStringAngle, so derived exporters can change
                    // angle text.
                    stringValues[i] = m_Instance.ToStringAngle((Angle)values[i]);
                }

                // Temperature.
                else if (tmpName == typeof(Temperature).Name)
                {
                    // Temperature and pressure get the output unit suffix from ConstantData, such
                    // as C or hPa.
                    stringValues[i] = string.Format("{0}{1}",
                                                    ToStringOutput((Temperature)values[i]),
                                                    GetUnitStr(ConstantData.TemperatureUnit));
                }

                // Pressure.
                else if (tmpName == typeof(Pressure).Name)
                {
                    stringValues[i] = string.Format("{0}{1}",
                                                    ToStringOutput((Pressure)values[i]),
                                                    GetUnitStr(ConstantData.PressureUnit));
                }

                // Int.
                else if (tmpName == typeof(int).Name)
                {
                    int dTmp = (int)values[i];
                    stringValues[i] = dTmp.ToString();
                }

                // float.
                else if (tmpName == typeof(float).Name)
                {
                    float dTmp = (float)values[i];
                    stringValues[i] = dTmp.ToString();
                }

                // string 
                else if (tmpName == typeof(string).Name)
                {
                    stringValues[i] = (string)values[i];
                }

                // bool          
                else if (tmpName == typeof(bool).Name)
                {
                    bool dTmp = (bool)values[i];
                    stringValues[i] = dTmp.ToString();
                }


            }

            return string.Format(format, stringValues);
        }


        private static string GetUnitStr(PressureUnit unit)
        {
            // An unlisted unit falls back to hPa, as the temperature variant below falls back to
            // C.
            switch (unit)
            {
                case PressureUnit.HechtPascal:
                    return ConstPressureUnitHechtPascal;
                case PressureUnit.InchHg:
                    return ConstPressureUnitInchHg;
                case PressureUnit.MillimeterHg:
                    return ConstPressureUnitMillimeterHg;
            }
            return ConstPressureUnitHechtPascal;
        }

        private static string GetUnitStr(TemperatureUnit unit)
        {
            switch (unit)
            {
                case TemperatureUnit.Celsius:
                    return ConstTemperatureUnitCelsius;
                case TemperatureUnit.Fahrenheit:
                    return ConstTemperatureUnitFahrenheit;
            }

            return ConstTemperatureUnitCelsius;
        }

        protected static string AddCRLF(string input)
        {
            // Every record ends with a carriage return and line feed.
            return input = input + "\r\n";
        }

        private static string AddCOHead(string input)
        {
            return m_Instance.AddCommentHeader(input);
        }

        private static string AddCOHead_CRLF(string input)
        {
            // Empty input yields an empty string rather than a bare comment record.
            if (!string.IsNullOrEmpty(input))
            {
                return AddCRLF(AddCOHead(input));
            }

            return string.Empty;
        }


        protected virtual string AddCommentHeader(string input)
        {
            // The input is passed as an argument, not as the format, so its own {0:s} placeholders
            // pass through untouched for the later StringFormat call.
            return string.Format("CO,{0:s}", input);
        }

        protected virtual string ToStringAngle(Angle input)
        {
            return ToStringOutput(input);
        }

        private static DbStation FindDbStationFromRecordTime(DateTime time)
        {
           List<DbStation> answer = ListDbStation;
            if (answer == null)
            {
                return null;
            }

            // ToUniversalTime treats a time of unspecified kind as local time; the result is
            // compared to the second with each station's setup date.
            DateTime timeU = time.ToUniversalTime();
           
            foreach ( DbStation dbStation in answer)
            {
                if (DateTimeCompare(dbStation.SetupDate.Value, timeU))
                {
                    // A match loads that station's readings for every later shot lookup and
                    // becomes the current station.
                    ListDbTSRawData = DbTSRawData.SearchDbByStationID(m_param.DataCenter.DBConnection, dbStation.StationID);
                    DbStation = dbStation;
                    IsExsitData = true;
                    return dbStation;
                }
            }
            return null;
        }

        private static DbTSRawData FindDbTSRawDataFromRecordTime(DateTime time)
        {
            if (ListDbTSRawData != null)
            {
                // Only the readings of the last matched station are searched, to the second; the
                // first match wins.
                DateTime timeU = time.ToUniversalTime();
               
                foreach ( DbTSRawData listDbTSRaw in ListDbTSRawData)
                {
                    if (DateTimeCompare(listDbTSRaw.MsrDate, timeU))
                    {
                        return listDbTSRaw;
                    }
                }
            }
            return null;
        }


        private static DbCoordBase FindDbCoordFromRecordTime(DateTime timeUTC)
        {
            // The lists are searched in the fixed order CC, SS, UDF, CP, EM, IP, Mid with the 5 ms
            // tolerance, and the first hit wins.
            DbCoordinate CC = m_param.DbGlobalList.ListCC.Find(delegate (DbCoordinate aa)
            {
                return DateTimeCompare(aa.RecDate, timeUTC, true);
            }
            );
            if (CC != null) { return CC; }


            DbCoordinate SS = m_param.DbGlobalList.ListSS.Find(delegate (DbCoordinate aa)
            {
                return DateTimeCompare(aa.RecDate, timeUTC, true);
            }
            );
            if (SS != null) { return SS; }


            DbCoordinate UDF = m_param.DbGlobalList.ListUDF.Find(delegate (DbCoordinate aa)
            {
                return DateTimeCompare(aa.RecDate, timeUTC, true);
            }
            );
            if (UDF != null) { return UDF; }

            DbControlPoint CP = m_param.DbGlobalList.ListCP.Find(delegate (DbControlPoint aa)
            {
                return DateTimeCompare(aa.RecDate, timeUTC, true);
            }
            );
            if (CP != null) { return CP; }

            DbElementPnt EM = m_param.DbGlobalList.ListEM.Find(delegate (DbElementPnt aa)
            {
                return DateTimeCompare(aa.RecDate, timeUTC, true);
            }
            );
            if (EM != null) { return EM; }

            DbPI IP = m_param.DbGlobalList.ListIP.Find(delegate (DbPI aa)
            {
                return DateTimeCompare(aa.RecDate, timeUTC, true);
            }
            );
            if (IP != null) { return IP; }

             DbIntermediatePnt Mid = m_param.DbGlobalList.ListMid.Find(delegate (DbIntermediatePnt aa)
            {
                return DateTimeCompare(aa.RecDate, timeUTC, true);
            }
            );
            if (Mid != null) { return Mid; }


            return null;
        }

        protected static void GetStationName(DbStation dbStation, out string ip, out string bp)
        {
            ip = bp = string.Empty;

            // 器械点.
            ip = GetPointName(dbStation.StnPointID);

            //BS NAME.
            bp = string.Empty;
            // The backsight name is the point of the first backsight reading stored for the
            // station; when there is none the name stays empty.
            List<DbBSRawData> bsraw = DbBSRawData.SearchDbByStationID(m_param.DataCenter.DBConnection, dbStation.StationID);
            if ((bsraw != null) && (bsraw.Count >= 1))
            {
                bp = GetPointName(bsraw[0].PointID);
            }
        }


        protected static string GetPointName(int? pointID)
        {
            // Null or 0 IDs and IDs not found in the database give an empty name.
            if (pointID.HasValue && pointID != 0)
            {
                DbPointNameControl pn = DbPointNameControl.SearchDB(m_param.DataCenter.DBConnection, pointID.Value);
                if (pn != null)
                {
                    return pn.PointName;
                }
            }
            return string.Empty;
        }

        protected static void GetPointNameAndFCode(int? pointID, ref string pointName, ref string pointFCode)
        {
            // Both references are left unchanged when no point is found.
            if (pointID.HasValue &&  pointID != 0)
            {
                DbPointNameControl pn = DbPointNameControl.SearchDB(m_param.DataCenter.DBConnection, pointID.Value);

                if (pn != null)
                {
                    pointName = pn.PointName;
                    pointFCode = pn.FCode;
                }
            }
        }

        private static bool DateTimeCompare(DateTime aa, DateTime bb)
        {
            return DateTimeCompare(aa, bb, false);
        }

        private static bool DateTimeCompare(DateTime? a0, DateTime bb, bool mode)
        {
            // A missing date never matches.
            if (a0.HasValue == false)
            {
                return false;
            }

            DateTime aa = a0.Value;

            // All fields must match down to the second; with mode true the milliseconds must also
            // differ by less than 5. Example: .003 and .006 match, .002 and .010 do not, and .998
            // and .001 across a second boundary never match.
            if ((aa.Year == bb.Year) &&
                (aa.Month == bb.Month) &&
                (aa.Day == bb.Day) &&
                (aa.Hour == bb.Hour) &&
                (aa.Minute == bb.Minute) &&
                (aa.Second == bb.Second))
            {
                // ms range　付加
                if (mode)
                {
                    if (System.Math.Abs(aa.Millisecond - bb.Millisecond) < 5)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        protected static DbStation DbStation
        {
            get { return m_DbStation; }
            set { m_DbStation = value; }
        }

        private static List<DbStation> ListDbStation
        {
            get { return m_ListDbStation; }
            set { m_ListDbStation = value; }
        }

        private static List<DbCoordinate> ListCoordStation
        {
            get { return m_ListCoordStation; }
            set { m_ListCoordStation = value; }
        }

        /// <summary>
        /// Uploaded points sorted by receive time, built per export by CreateUpdateList and dropped
        /// by ListClear.
        /// </summary>
        private static List<DbCoordBase> ListCoordUpload
        {
            get;
            set;
        }

        /// <summary>
        /// Readings of the current station, replaced on every station match.
        /// </summary>
        private static List<DbTSRawData> ListDbTSRawData
        {
            get;
            set;
        }

        /// <summary>
        /// Hours subtracted from log times to get UTC, taken from the latest TUO attribute.
        /// </summary>
        private static double UTCOffset
        {
            get;
            set;
        }

        protected static AngleUnit XMLAngleUnit
        {
            get { return m_AngleUnit; }
            set { m_AngleUnit = value; }
        }

        protected static DistanceUnit XMLDistanceUnit
        {
            get { return m_DistanceUnit; }
            set { m_DistanceUnit = value; }
        }

        protected static TemperatureUnit XMLTemperatureUnit
        {
            get { return m_TemperatureUnit; }
            set { m_TemperatureUnit = value; }
        }

        protected static PressureUnit XMLPressureUnit
        {
            get { return m_PressureUnit; }
            set { m_PressureUnit = value; }
        }

        protected static AngleV0Direction XMLAngleV0Direction
        {
            get { return m_AngleV0Direction; }
            set { m_AngleV0Direction = value; }
        }

        protected static AngleH0Direction XMLAngleH0Direction
        {
            get { return m_AngleH0Direction; }
            set { m_AngleH0Direction = value; }
        }

        protected static Angle XMLAngleBS0
        {
            get { return m_AngleBS0; }
            set { m_AngleBS0 = value; }
        }

        protected static Temperature XMLTemperature
        {
            get { return m_Temperature; }
            set { m_Temperature = value; }
        }

        protected static Pressure XMLPressure
        {
            get { return m_Pressure; }
            set { m_Pressure = value; }
        }

        protected static string XMLPrismConst
        {
            get { return m_PrismConst; }
            set { m_PrismConst = value; }
        }

        /// <summary>
        /// When true after a handler, ExportExecute stops reading further elements.
        /// </summary>
        protected bool IsLoopBreak
        {
            get;
            set;            
        }

        /// <summary>
        /// Set by a station match or by any coordinate or upload record; checked once after the
        /// loop.
        /// </summary>
        protected static bool IsExsitData
        {
            get;
            set;
        }

        private static DbCoordBase CompareStationCoord(DbCoordBase input)
        {
            // Returns the station-derived coordinate with the same CoordID, or the input itself
            // when none matches or no list exists.
            if (ListCoordStation != null)
            {
                foreach (DbCoordinate listCoordStation in ListCoordStation)
                {
                    if (listCoordStation.CoordID == input.CoordID)
                    {
                        return listCoordStation;
                    }
                }
            }
            return input;
        }

        private static void ListInit()
        {
            // Builds ListCoordStation from every station that has both Ni and Ei. Each one uses
            // its stored coordinate record, or a new one when it has no CoordID, renamed after the
            // station point.
            ListDbStation = DbStation.GetStationListFromDB(m_param.DataCenter.DBConnection);
            if (ListDbStation == null)
            {
                return;
            }

            foreach ( DbStation listDbStation in ListDbStation)
            {
                if ((listDbStation.Ni != Distance.DataEmpty) &&
                    (listDbStation.Ei != Distance.DataEmpty))
                {
                    DbCoordinate stationCoord = null;

                    if (listDbStation.CoordID != null)
                    {
                        stationCoord = DbCoordinate.SearchDB(m_param.DataCenter.DBConnection, listDbStation.CoordID.Value);
                        if (stationCoord == null)
                        {
                            // A station whose CoordID does not resolve to a record is skipped.
                            continue;
                        }
                    }
                    else
                    {
                        stationCoord = new DbCoordinate();
                    }

                    if (ListCoordStation == null)
                    {
                        ListCoordStation = new List<DbCoordinate>();
                    }

                    stationCoord.PointCtrl.PointName = GetPointName(listDbStation.StnPointID);
                    // Coordinates come from the station and replace what the record held.
                    stationCoord.CoordValue = new Coordinate((double)listDbStation.Ni, (double)listDbStation.Ei, (double)listDbStation.Zi);

                    ListCoordStation.Add(stationCoord);
                }
            }
        }

        private static void ListClear()
        {
            // Each per-run list is cleared and set to null, so the next export reloads everything
            // from the database.
            if (ListDbStation != null)
            {
                ListDbStation.Clear();
                ListDbStation = null;
            }

            if (ListCoordStation != null)
            {
                ListCoordStation.Clear();
                ListCoordStation = null;
            }

            if(ListDbTSRawData != null)
            {
                ListDbTSRawData.Clear();
                ListDbTSRawData = null;
            }

            if (ListCoordUpload != null)
            {
                ListCoordUpload.Clear();
                ListCoordUpload = null;
            }
        }
    }
}
