/*
 * Holds the settings for one XML import into a database: the database, XML and schema paths made
 * absolute, the database type, job and point-prefix info, option flags and scale factors. The
 * constructor resolves the paths and sets defaults: no measured-point import, PackageInfo 0 and
 * IsVer4 true. It then reads the correction settings to set IsCalcScaleFactor and copies the job's
 * MapScale into ScaleFactor. CalcScaleFactor is not set there and stays 0.0 until
 * SetCalcScaleFactor or its setter assigns it.
 */
using System.IO;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// XML_取込パラメータクラス
    /// </summary>
    public class XmlImportParam
    {
        public XmlImportParam(string pathDataBase, DBConnection.DataBaseType type, string pathXML, string pathSchema,JobInfo jobInfo, PointPrefixInfo pointPrefixInfo)
        {
            // A rooted path is kept exactly as passed; a relative one is resolved against the
            // process's current directory by Path.GetFullPath. The XML and schema paths go through
            // Util.GetFullPath instead.
            this.PathDataBase = (Path.IsPathRooted(pathDataBase) ?
                                                   pathDataBase : Path.GetFullPath(pathDataBase));
            this.DataBaseType = type;
            this.PathXML = Util.GetFullPath(pathXML);
            this.PathSchema = Util.GetFullPath(pathSchema);
            this.JobInfo = jobInfo;
            this.PointPrefixInfo = pointPrefixInfo;

            this.ImportMeasurePnt = false;
            this.PackageInfo = 0;
            this.IsVer4 = true;

            //現場計算係数校正係数情報読込
            App.CorrectionPrmIO correctionPrmIO = new App.CorrectionPrmIO();
            // Read runs before IsCalcCorrectionScale is taken, so the flag reflects the loaded
            // correction settings and not the object's initial state.
            correctionPrmIO.Read();
            this.IsCalcScaleFactor = correctionPrmIO.IsCalcCorrectionScale;
            // jobInfo is dereferenced here, so a null job throws in the constructor even though
            // the JobInfo property may later be set to anything.
            this.ScaleFactor = jobInfo.MapScale;
        }

        /// <summary>
        /// Databaseファイルパス
        /// </summary>
        public string PathDataBase
        {
            get;
            private set;
        }

        /// <summary>
        /// Databaseファイルタイプ
        /// </summary>
        public DBConnection.DataBaseType DataBaseType
        {
            get;
            private set;
        }

        /// <summary>
        /// 出力ファイルパス
        /// </summary>
        public string PathXML
        {
            get;
            private set;
        }

        /// <summary>
        /// スキーマファイルパス
        /// </summary>
        public string PathSchema
        {
            get;
            private set;
        }

        /// <summary>
        /// ジョブ情報
        /// </summary>
        public JobInfo JobInfo { get; set; }

        /// <summary>
        /// 取込用座標連番
        /// </summary>
        public PointPrefixInfo PointPrefixInfo { get; set; }

        /// <summary>
        /// 計測観測データの取込可否
        /// </summary>
        public bool ImportMeasurePnt 
        { 
            get{ return importMeasurePnt;} 
            set{ importMeasurePnt = value;}
        }
        private bool importMeasurePnt;

        /// <summary>
        /// ビットオンフラグ情報
        /// </summary>
        public uint PackageInfo
        {
            get { return packageInfo; }
            set { packageInfo = value; }
        }
        /// <summary>
        /// Defaults to 0 from the constructor, meaning no flag bits are set.
        /// </summary>
        private uint packageInfo;

        /// <summary>
        /// ver4.0のファイルの取り込みか
        /// </summary>
        public bool IsVer4
        {
            get { return isVer4; }
            set { isVer4 = value; }
        }
        private bool isVer4;

        /// <summary>
        /// 現場座標から仕様座標への計算に縮尺係数を考慮するか
        /// true:座標計算時に補正する
        /// false:しない
        /// </summary>
        public bool IsCalcScaleFactor
        {
            get
            {
                return isCalcScaleFactor;
            }
            set
            {
                isCalcScaleFactor = value;
            }
        }
        private bool isCalcScaleFactor;

        /// <summary>
        /// プロジェクト側の縮尺係数
        /// 現場の縮尺とシステム側(プロジェクト側)の縮尺の割合
        /// </summary>                      
        public double ScaleFactor
        {
            get
            {
                return scaleFactor;
            }
            set
            {
                scaleFactor = value;
            }
        }
        private double scaleFactor;

        /// <summary>
        /// 座標変換で使用する現場縮尺係数
        /// </summary>
        public double CalcScaleFactor
        {
            get
            {
                return calcScaleFactor;
            }
            set
            {
                calcScaleFactor = value;
            }
        }
        /// <summary>
        /// Separate from ScaleFactor: it is filled only by SetCalcScaleFactor or the setter, so it
        /// reads 0.0 after construction.
        /// </summary>
        private double calcScaleFactor;

        /// <summary>
        /// CalcScaleFactor値を設定
        /// 現場座標系⇔仕様座標系の座標計算で使用する縮尺係数は小数6桁の書式で変換する
        /// </summary>
        public void SetCalcScaleFactor(Distance scaleFactor)
        {
            // Formatting to six decimals and parsing back rounds the factor, e.g. 0.99987654321
            // becomes the text "0.999877" and then the double 0.999877, so later coordinate
            // conversions use that rounded value.
            string fmt = Distance.MakeFormatString(DistanceUnit.Meter, "0.000001");
            string temp = scaleFactor.ToString(fmt);

            this.CalcScaleFactor = double.Parse(temp);
        }
    }
}
