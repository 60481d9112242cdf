/*
 * Records a form-control measurement and manages its point names. DoWork runs the chain:
 * FormCtrlView.CalcFormCtrl computes differences from the raw data, CheckDiffernce tests them
 * against FormCtrlPrmIO tolerances and may ask the user, the measure point is calculated into the
 * shared FormCtrlData, RecordMeasurePoint writes it through FormCtrlControl with overwrite
 * handling, WriteToLog logs it, and WXSection may offer a same-coordinate point on a paired cross
 * section. The name helpers add or strip worker-specific prefix or suffix strings and search for
 * unused names. FormCtrlPrmIO is read once in the constructor, while FormCtrlData is shared and
 * mutated.
 */
namespace ObveDex.Mobile.App
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ObveDex.Mobile.App.Properties;
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.DBManager;
    using FormCtrlPrmPosition = ObveDex.Mobile.App.FormCtrlPrmIO.Position;

    // ********************************************************************
    //                               その他の出来形計測
    // ********************************************************************
    /// <summary>
    /// 出来形計測の記録
    /// </summary>
    public class FormCtrlRecord
    {
        /// <summary>
        /// Toggled by DoWork after each successful record. When false, DoWork looks for a matching
        /// point on a same-chainage section and sets it true if the user accepts one. When true,
        /// the next successful record only resets it to false, so the follow-up point is not
        /// offered again in turn.
        /// </summary>
        private bool m_Flag;

        /// <summary>
        /// Read once in the constructor. Supplies the per-worker prefix or suffix strings and their
        /// position (AddPosition), the difference tolerances and SaveCoordinate to every static
        /// helper.
        /// </summary>
        private FormCtrlPrmIO FormCtrlPrmIO
        {
            get;
            set;
        }

        /// <summary>
        /// Shared measurement context passed to the constructor. DoWork replaces its
        /// FormControlMeasurePoint, and the record, overwrite and log helpers read WorkInfo,
        /// ComposedPoint, RawData and WorkerType from it.
        /// </summary>
        private FormCtrlData FormCtrlData
        {
            get;
            set;
        }


        /// <summary>
        /// 全モード用
        /// 点名を取得する
        /// </summary>
        /// <returns>点名</returns>
        public bool GetReMeasuredPointName(ref string pointName)
        {
            // Returns false only when FormCtrlData or FormCtrlPrmIO is null. On true, pointName is
            // changed only if a matching measured point was found, so the caller's value can come
            // back untouched.
            return FormCtrlRecord.GetReMeasuredPointNameMain(
                this.FormCtrlData,
                this.FormCtrlPrmIO,
                ref pointName);
        }

        /// <summary>
        /// 全モード用
        /// 点名を取得する メインルーチン
        /// </summary>
        /// <param name="formCtrlData"></param>
        /// <returns></returns>
        private static bool GetReMeasuredPointNameMain(FormCtrlData formCtrlData, FormCtrlPrmIO prm, ref string pointName)
        {
            // Both inputs present gives true regardless of whether a point was found. Finding
            // nothing leaves pointName as the caller passed it.
            if ((formCtrlData != null) &&
                (prm != null))
            {
                // The design point under measurement. It is matched against recorded measurements
                // by FormCtrlView.FindMeasurePoint, together with the worker type.
                var composedPoint = formCtrlData.ComposedPoint.GetComposedPoint();
                var workerType = formCtrlData.WorkerType;
                var formCtrlControl = formCtrlData.FormCtrlControl;

                // 計測点リストから該当点を検索する
                string findPointName = string.Empty;
                switch (workerType)
                {
                    // The contractor type only reuses a name it measured itself. There is no
                    // fallback.
                    case FormControlMeasurePoint.MeasureSectionType.Controled:
                        {
                            // 指定の作業者で計測した点を返す
                            if (FormCtrlRecord.FindMeasurePoint(composedPoint, workerType, formCtrlControl, ref findPointName))
                            {
                                pointName = findPointName;
                            }
                        }
                        break;
                    // Checker types first reuse their own point's name. Otherwise they take the
                    // contractor's point name rewritten for their own worker type. Example with
                    // Head position, contractor string "A" and inspector string "K": contractor
                    // point "A12" becomes "12", then "K12".
                    case FormControlMeasurePoint.MeasureSectionType.QualityInspection:
                    case FormControlMeasurePoint.MeasureSectionType.BySupervisor:
                    case FormControlMeasurePoint.MeasureSectionType.ByInspector:
                        {
                            // 指定した作業者の計測点を検索する
                            if (FormCtrlRecord.FindMeasurePoint(composedPoint, workerType, formCtrlControl, ref findPointName))
                            {
                                // 見つかった場合は、検索した点名を返す
                                pointName = findPointName;
                            }
                            else
                            {
                                // 見つからなかった場合は、施工者の計測点を検索する
                                if (FormCtrlRecord.FindMeasurePoint(composedPoint, FormControlMeasurePoint.MeasureSectionType.Controled, formCtrlControl, ref findPointName))
                                {
                                    // 見つかった場合は、GetDefaultPointNameの戻り値を返す
                                    pointName = FormCtrlRecord.GetDefaultPointName(findPointName, prm, workerType);
                                }
                            }
                        }
                        break;
                    // These types leave pointName unchanged but still make the method return true.
                    case FormControlMeasurePoint.MeasureSectionType.ExtraFormControl:
                        break;
                    default:
                        break;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 計測点リストから該当点を検索する
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private static bool FindMeasurePoint(ComposedPoint point, FormControlMeasurePoint.MeasureSectionType workerType, FormCtrlControl formCtrlControl, ref string pointName)
        {
            // The new instance is replaced by the lookup result, which may be null.
            SurveyCoordinate coordinate = new SurveyCoordinate();
            coordinate = FormCtrlView.FindMeasurePoint(
                point,
                workerType,
                formCtrlControl);
            if (coordinate != null)
            {
                // The name is copied before the 3D check, so a false return can still carry a name
                // out through the ref. Callers here only use it after a true return.
                pointName = coordinate.PointName;
                return coordinate.IsExist3D();
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// デフォルトの点名を取得する
        /// </summary>
        /// <returns>点名</returns>
        /// <remarks>
        /// 検査以上の作業者が施工者の点と同じ点名で計測しようとした場合、接頭・接尾の指定に従った点名を生成して返す
        /// </remarks>
        private static string GetDefaultPointName(string input, FormCtrlPrmIO prm, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            string findPointName = string.Empty;
            // Removes the contractor string from both ends, then applies the target worker's
            // string at the configured position. With Tail position, contractor "A" and supervisor
            // "S", "12A" becomes "12", then "12S".
            return PointNameAddString(PointNameRemove(input, prm), prm, workerType);
        }

        /// <summary>
        /// 「---」モード用
        /// 点名を取得する
        /// </summary>
        /// <returns>点名</returns>
        public bool GetNextPointName(ref string pointName)
        {
            // pointName is the starting name going in and the first recordable candidate coming
            // out. It is unchanged when every candidate is taken.
            return FormCtrlRecord.GetNextPointNameMain(
                this.FormCtrlData.DataCenter,
                this.FormCtrlPrmIO,
                this.FormCtrlData.WorkerType,
                ref pointName);
        }


        /// <summary>
        /// 「---」モード用
        /// 点名を取得する メインルーチン
        /// </summary>
        private static bool GetNextPointNameMain(DataCenter dataCenter, FormCtrlPrmIO prm, FormControlMeasurePoint.MeasureSectionType workerType, ref string pointName)
        {
            // A null or empty start is replaced by "0", so the first candidate is the increment of
            // "0". The caller's null value is not written back unless a name is found.
            string inputPointName = string.IsNullOrEmpty(pointName) ? "0" : pointName;  // 元の点名
            string pnt = inputPointName;
            // Caps how many successive names are tried before giving up. Each pass increments the
            // base name once and tests it with the worker's prefix or suffix applied.
            int totalCount = FormCtrlRecord.GetTotalCount(dataCenter);

            // The increment step comes from the saved point-name parameters and is read fresh on
            // every call.
            NamePrmIO prmPoint = new NamePrmIO();
            prmPoint.Read();

            // 計測点に使える点名があるか検索する
            for (int i = 0; i < totalCount; i++)
            {
                // 点名をインクリメント（ｎ回インクリメント）
                pnt = PointNameUtility.IncrementPointName(pnt, prmPoint.Increment);

                // 作業者によって得る接頭語・接尾数字を付加した点名を返す
                string retName = PointNameAddString(pnt, prm, workerType);

                // 任意測量の点が上書きにあたらないかどうかを調べる
                if (PointNameIsRecordable(dataCenter, retName))
                {
                    // The first candidate absent from both survey lists wins. Later candidates are
                    // never built.
                    pointName = retName;
                    return true;
                }
            }
            // Every candidate up to the cap was already used. pointName keeps the value the caller
            // passed in.
            return false;
        }
        /// <summary>
        /// 点名の検索回数を取得する
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        private static int GetTotalCount(DataCenter dataCenter)
        {
            // The count is 10 plus the sizes of ListSS and ListUVSS. For example, 4 and 2 existing
            // points give 16 attempts.
            if (dataCenter != null &&
                dataCenter.CoordinateControlList != null)
            {
                // 点数合計
                int totalCount = 10;    // 件数がゼロでは無意味なので最低１０

                // 一旦、単点観測・単点で検証した座標リストを取得する(要求18)
                CoordinateControlList dbCoorctlList = dataCenter.CoordinateControlList;

                // 上のリストの件数
                if (dbCoorctlList == null)
                {
                    return totalCount;
                }
                else
                {
                    // A null sub-list adds nothing to the count.
                    if (dbCoorctlList.ListSS != null)
                    {
                        totalCount = totalCount + dbCoorctlList.ListSS.Count;
                    }
                    if (dbCoorctlList.ListUVSS != null)
                    {
                        totalCount = totalCount + dbCoorctlList.ListUVSS.Count;
                    }

                    // ※万が一にも0を返さないように
                    if (totalCount == 0)
                    {
                        totalCount = 1;
                    }
                    // Example: ListSS with 7 entries and ListUVSS null returns 17.
                    return totalCount;
                }
            }
            else
            {
                // With no data center or coordinate list, only a single candidate is tried by
                // GetNextPointNameMain.
                return 1;
            }
        }

        /// <summary>
        /// 点名が記録可能かどうかを調べる
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="pointName"></param>
        /// <returns></returns>
        private static bool PointNameIsRecordable(DataCenter dataCenter, string pointName)
        {
            // A name can be recorded only if it matches no PointCtrl.PointName in ListSS and none
            // in ListUVSS. A missing data center or list, or an empty name, counts as not
            // recordable.
            if (dataCenter != null &&
                dataCenter.CoordinateControlList != null &&
                string.IsNullOrEmpty(pointName) != true)
            {
                // 任意測量の点検索
                CoordinateControlList dbCoorctlList = dataCenter.CoordinateControlList;

                // ListSS is searched first, and a hit there returns false without searching
                // ListUVSS.
                if (dbCoorctlList.ListSS.Find(
                    (DbCoordinate cp) =>
                    {
                        // Plain string equality is used, so the match is ordinal and
                        // case-sensitive. "a1" does not block "A1".
                        return cp.PointCtrl.PointName == pointName;
                    }) == null)
                {
                    if (dbCoorctlList.ListUVSS.Find(
                        (DbCoordinate cp) =>
                        {
                            return cp.PointCtrl.PointName == pointName;
                        }) == null)
                    {
                        // Reached only when neither list holds the name.
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Macro：出来形管理_点名転記.PointNameRemove_Pure(string input)
        /// 点名から接頭語・接尾数字を削除した点名を返す
        /// （左右の削除は施工者のみ）
        /// </summary>
        /// <param name="pointName"></param>
        /// <returns></returns>
        public string GetPurePointName(string pointName)
        {
            // Strips the string that belongs to the current worker type. Falls back to any
            // worker's string, as the static overload describes.
            return FormCtrlRecord.GetPurePointName(pointName, this.FormCtrlPrmIO, this.FormCtrlData.WorkerType);
        }

        /// <summary>
        /// 点名から接頭語・接尾数字を削除した点名を返す
        /// （左右の削除は施工者のみ）
        /// </summary>
        /// <param name="pointName"></param>
        /// <returns></returns>
        private static string GetPurePointName(string pointName, FormCtrlPrmIO prm, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            // Tries, in order: the current worker's string at the configured position, then every
            // worker's string as a prefix, then every worker's string as a suffix. The first
            // successful strip wins. If none matches, the name comes back unchanged. With
            // AddPosition None the first attempt succeeds at once and returns the name as is.
            string addString = GetAddPointName(prm, workerType);    // 接頭語・接尾数字
            string strNumber = string.Empty;                        // 戻り値

            // 接頭語・接尾数字で削除してみる
            if (GetPurePointName(pointName, addString, prm.AddPosition, ref strNumber))
            {
                return strNumber;
            }
            else if (GetPurePointNameLoop(pointName, prm, FormCtrlPrmPosition.Head, ref strNumber))
            {
                return strNumber;
            }
            else if (GetPurePointNameLoop(pointName, prm, FormCtrlPrmPosition.Tail, ref strNumber))
            {
                return strNumber;
            }
            else
            {
                return pointName;
            }
        }
        /// <summary>
        /// Removes one occurrence of addString at the given end and reports success. Position None
        /// always succeeds and returns the whole name. Any other position value fails and leaves
        /// strNumber untouched.
        /// </summary>
        private static bool GetPurePointName(string pointName, string addString, FormCtrlPrmIO.Position addPosition, ref string strNumber)
        {
            switch (addPosition)
            {
                case FormCtrlPrmIO.Position.Head:
                    {
                        // 先頭から検索して、最初に見つかった値を返す
                        if (pointName.StartsWith(addString))
                        {
                            // Head: "K12" with "K" gives "12". Only the leading copy is removed,
                            // so "KK12" gives "K12".
                            strNumber = pointName.Substring(addString.Length);
                            return true;
                        }
                    }
                    break;
                case FormCtrlPrmIO.Position.Tail:
                    {
                        // 終端から検索して、最後に見つかった値を返す
                        if (pointName.EndsWith(addString))
                        {
                            // Tail: "12K" with "K" keeps the first Length minus addString.Length
                            // characters, giving "12".
                            strNumber = pointName.Substring(0, (pointName.Length - addString.Length));
                            return true;
                        }
                    }
                    break;
                case FormCtrlPrmIO.Position.None:
                    {
                        // Nothing to strip for position None, so the name itself is the result.
                        strNumber = pointName;
                        return true;
                    }
                default:
                    break;
            }
            return false;
        }
        /// <summary>
        /// Tries the five worker strings in a fixed order: inspector, supervisor, contractor,
        /// extra, quality inspection. When one string is the start or end of another, this order
        /// decides which one gets stripped. On failure strNumber ends up empty.
        /// </summary>
        private static bool GetPurePointNameLoop(string pointName, FormCtrlPrmIO prm, FormCtrlPrmIO.Position addPosition, ref string strNumber)
        {
            List<FormControlMeasurePoint.MeasureSectionType> arrayList = new List<FormControlMeasurePoint.MeasureSectionType>();
            arrayList.Add(FormControlMeasurePoint.MeasureSectionType.ByInspector);
            arrayList.Add(FormControlMeasurePoint.MeasureSectionType.BySupervisor);
            arrayList.Add(FormControlMeasurePoint.MeasureSectionType.Controled);
            arrayList.Add(FormControlMeasurePoint.MeasureSectionType.ExtraFormControl);
            arrayList.Add(FormControlMeasurePoint.MeasureSectionType.QualityInspection);
            foreach (FormControlMeasurePoint.MeasureSectionType tmpWorkerType in arrayList)
            {
                string tmpAddString = FormCtrlRecord.GetAddPointName(prm, tmpWorkerType);    // 接頭語・接尾数字
                // Cleared before each try, so a failed attempt never leaves a partial result
                // behind.
                strNumber = string.Empty;
                if (FormCtrlRecord.GetPurePointName(pointName, tmpAddString, addPosition, ref strNumber))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 接頭語・接尾数字を取得する
        /// </summary>
        /// <returns></returns>
        public string GetAddPointName()
        {
            // Returns the string for the worker type held in FormCtrlData.
            return GetAddPointName(this.FormCtrlPrmIO, this.FormCtrlData.WorkerType);
        }
        /// <summary>
        /// Maps a worker type to its configured string. Any gives an empty string. Values not
        /// listed fall back to the contractor string.
        /// </summary>
        private static string GetAddPointName(FormCtrlPrmIO prm, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            switch (workerType)
            {
                case FormControlMeasurePoint.MeasureSectionType.Controled:
                    return prm.StringControled;
                case FormControlMeasurePoint.MeasureSectionType.QualityInspection:
                    return prm.StringQualityInspection;
                case FormControlMeasurePoint.MeasureSectionType.BySupervisor:
                    return prm.StringBySupervisor;
                case FormControlMeasurePoint.MeasureSectionType.ByInspector:
                    return prm.StringByInspector;
                case FormControlMeasurePoint.MeasureSectionType.ExtraFormControl:
                    return prm.StringExtraFormControl;
                case FormControlMeasurePoint.MeasureSectionType.Any:
                    return string.Empty;
                default:
                    return prm.StringControled;
            }
        }

        /// <summary>
        /// Macro：出来形管理_点名転記.PointNameAddString(string input)
        /// 点名に接頭語・接尾数字を追加した点名を返す
        /// </summary>
        /// <param name="pointName"></param>
        /// <returns></returns>
        public string PointNameAddString(string pointName)
        {
            // Applies the current worker type's string to the given name.
            return PointNameAddString(pointName, this.FormCtrlPrmIO, this.FormCtrlData.WorkerType);
        }
        /// <summary>
        /// Macro：出来形管理_点名転記.PointNameAddString(string input)
        /// 点名に接頭語・接尾数字を追加した点名を返す
        /// </summary>
        /// <param name="pointName"></param>
        /// <param name="prm"></param>
        /// <param name="workerType"></param>
        /// <returns></returns>
        private static string PointNameAddString(string pointName, FormCtrlPrmIO prm, FormControlMeasurePoint.MeasureSectionType workerType)
        {
            // Head prepends and Tail appends the worker's string, but only when it is not already
            // there. That makes a second call a no-op: with Head "K", "12" becomes "K12", and
            // "K12" stays "K12". With None or any other position, a leading copy of the string is
            // removed instead of added.
            string addString = GetAddPointName(prm, workerType);
            switch (prm.AddPosition)
            {
                case FormCtrlPrmIO.Position.Head:
                    // The check keeps an already prefixed name from getting a second prefix.
                    if (pointName.StartsWith(addString) != true)
                    {
                        pointName = addString + pointName;
                    }
                    break;
                case FormCtrlPrmIO.Position.Tail:
                    // The check keeps an already suffixed name from getting a second suffix.
                    if (pointName.EndsWith(addString) != true)
                    {
                        pointName += addString;
                    }
                    break;
                case FormCtrlPrmIO.Position.None:
                default:
                    // The None branch strips the string from the front, so names carry no
                    // decoration when no position is configured.
                    if (pointName.StartsWith(addString))
                    {
                        pointName = pointName.Substring(addString.Length);
                    }
                    break;
            }
            return pointName;
        }


        /// <summary>
        /// Macro：出来形管理_点名転記.PointNameRemove(string input)
        /// 封入文字列を削除した点名を返す
        /// </summary>
        /// <param name="pointName"></param>
        /// <returns></returns>
        public string PointNameRemove(string pointName)
        {
            // Removes the contractor string from the given name. The current worker type plays no
            // part.
            return PointNameRemove(pointName, this.FormCtrlPrmIO);
        }

        /// <summary>
        /// Macro：出来形管理_点名転記.PointNameRemove(string input)
        /// 封入文字列を削除した点名を返す
        /// </summary>
        /// <param name="pointName"></param>
        /// <returns></returns>
        private static string PointNameRemove(string pointName, FormCtrlPrmIO prm)
        {
            // Only the contractor string is used, whatever the worker type or position setting.
            // One leading copy is removed first, then one trailing copy from what remains. With
            // "A", "A12A" becomes "12", and "A" alone becomes an empty string.
            string addString = prm.StringControled;

            // StartsWith : 接頭語と指定した文字列が一致しているかを調べる
            // EndsWith   : 接尾語と指定した文字列が一致しているかを調べる
            // 左右ある点名は左を優先して削除する（StartsWith優先） ※要求25
            if (pointName.StartsWith(addString))
            {
                pointName = pointName.Substring(addString.Length);
            }
            // Runs on the already head-stripped value. That is why a name decorated on both sides
            // loses both copies.
            if (pointName.EndsWith(addString))
            {
                pointName = pointName.Substring(0, pointName.Length - addString.Length);
            }
            return pointName;
        }


        /// <summary>
        /// AsyncData
        /// </summary>
        public class AsyncData
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            public AsyncData()
            {
                // DoWork returns this object. Result turns true only after a successful database
                // record. ComposedPoint is set only when a same-coordinate point on a paired
                // section was accepted for recording next.
                this.ComposedPoint = null;
                Result = false;
            }

            /// <summary>
            /// ComposedPoint
            /// </summary>
            public ComposedPoint ComposedPoint { get; set; }

            /// <summary>
            /// Result
            /// </summary>
            public bool Result { get; set; }
        }



        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="formCtrlData"></param>
        public FormCtrlRecord(FormCtrlData formCtrlData)
        {
            // The FormCtrlData reference is kept and later mutated by DoWork, so the caller sees
            // the updated measure point.
            this.FormCtrlData = formCtrlData;
            this.FormCtrlPrmIO = new FormCtrlPrmIO();
            // Parameters are loaded once here. Settings saved later are not picked up by this
            // instance.
            this.FormCtrlPrmIO.Read();
        }

        /// <summary>
        /// メイン処理
        /// </summary>
        /// <param name="pointName"></param>
        /// <param name="rawData"></param>
        /// <param name="targetDataList"></param>
        public async Task<AsyncData> DoWork(string pointName, BaseRawData rawData, List<FormCtrlSetup.TargetData> targetDataList)
        {
            // Result stays false unless the difference check passes and the record succeeds. A
            // rejection at either step returns this default object.
            AsyncData asyncData = new AsyncData();

            // 計算処理
            var data = new FormCtrlView(this.FormCtrlData);
            // Fills the difference values on the view. CheckDiffernce and WriteToLog both read
            // them, so this call has to come first.
            data.CalcFormCtrl(rawData);

            // 差分チェック
            if (await CheckDiffernce(data, this.FormCtrlData.XSectionType, this.FormCtrlPrmIO, targetDataList) == true)
            {
                // The measure point is taken out, filled by reference from the raw data and point
                // name, then stored back.
                FormControlMeasurePoint measurePoint = this.FormCtrlData.FormControlMeasurePoint;
                FormCtrlView.CalcFormControlMeasurePoint(
                    this.FormCtrlData,
                    pointName,
                    rawData,
                    ref measurePoint);
                // Storing it back is required because RecordMeasurePoint and WriteToLog read the
                // measure point from FormCtrlData, not from this local.
                this.FormCtrlData.FormControlMeasurePoint = measurePoint;

                // DB に記録する
                if (await FormCtrlRecord.RecordMeasurePoint(this.FormCtrlData, this.FormCtrlPrmIO, true) == FormCtrlRecordStatus.OK)
                {
                    // ログ記録（要求59：ログを記録して下さい）
                    FormCtrlRecord.WriteToLog(this.FormCtrlData.DataCenter, this.FormCtrlData, data);

                    // Recording has already succeeded here, so Result is true even when no
                    // follow-up point is found below.
                    asyncData.Result = true;

                    // 結果確認（回数で管理する）
                    if (m_Flag == false)
                    {
                        // 追加記録する横断
                        ComposedPoint pnt = await FormCtrlRecord.WXSection(data);
                        // The flag is set only when the user accepted a matching point. Otherwise
                        // the next record searches again.
                        if (pnt != null)
                        {
                            m_Flag = true;
                            asyncData.ComposedPoint = pnt;
                        }
                    }
                    else
                    {
                        // This record followed an offered point, so the flag is cleared instead of
                        // offering a point back.
                        m_Flag = false;
                    }
                    return asyncData;
                }
                else
                {
                    // The record failed or the user declined the overwrite. Result stays false.
                    return asyncData;
                }
            }
            // The difference check stopped the record, either through a hard failure or because
            // the user declined.
            return asyncData;
        }


        /// <summary>
        /// 記録する
        /// </summary>
        /// <param name="formCtrlData"></param>
        /// <param name="prm"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        private static async Task<FormCtrlRecordStatus> RecordMeasurePoint(FormCtrlData formCtrlData, FormCtrlPrmIO prm, bool message)
        {
            // 出来形登録可能か？
            FormCtrlRecordStatus ret = CheckOverWrite(formCtrlData, prm);
            // CheckOverWrite decides the path. OK writes new data. ERROR_CANOVERWRITE triggers an
            // update or a rename. Any other status skips writing and goes straight to the error
            // message below.
            switch (ret)
            {
                case FormCtrlRecordStatus.OK:
                    {
                        // 新しいデータを記録する
                        ret = RecordNewData(formCtrlData, prm);
                        break;
                    }
                case FormCtrlRecordStatus.ERROR_CANOVERWRITE:
                    {
                        // Non-contractor workers may overwrite the existing measurement in place,
                        // after the user confirms.
                        if (formCtrlData.WorkerType != FormControlMeasurePoint.MeasureSectionType.Controled)
                        {
                            // Declining returns ERROR_CANOVERWRITE at once, with no message shown.
                            if (await MesBox.ShowQuestionAsync(Resources.SurveyFormCtrlMessage_OverWrite))
                            {
                                // 新しいデータで更新する
                                ret = RecordUpdateData(formCtrlData, prm);
                            }
                            else
                            {
                                // Returned without any message, which lets DoWork treat it as a
                                // plain not-recorded outcome.
                                return ret;
                            }
                        }
                        else
                        {
                            // For the contractor, the existing point is first moved to a free
                            // "*-n" name, then the new data is recorded.
                            ret = EditMeasurePointToAny(formCtrlData, prm, string.Empty);
                        }
                        break;
                    }
                default:
                    break;
            }

            // A message is shown only when message is true. OK shows the recorded dialog.
            if (ret == FormCtrlRecordStatus.OK)
            {
                if (message)
                {
                    FormCtrlRecord.ShowRecordedMessage();
                }
            }
            else if (ret != FormCtrlRecordStatus.ERROR_CANOVERWRITE)
            {
                // Failures other than ERROR_CANOVERWRITE show a warning. The update path can still
                // end in ERROR_CANOVERWRITE, and that case stays silent.
                if (message)
                {
                    FormCtrlRecord.ShowErrorMessage(ret);
                }
            }
            return ret;
        }

        /// <summary>
        /// 記録完了メッセージ
        /// 記録しましたダイアログ
        /// </summary>
        private static void ShowRecordedMessage()
        {
            // Shows the recorded confirmation through MesBox.
            MesBox.ShowRecordMessage();
        }

        /// <summary>
        /// OK returns true and shows nothing. Every other status shows a warning and returns false.
        /// ERROR_INVALIDPARAM shares the default branch, so any status not listed gets the
        /// invalid-parameter text.
        /// </summary>
        private static bool ShowErrorMessage(FormCtrlRecordStatus ret)
        {
            string errorMessage = string.Empty;
            switch (ret)
            {
                case FormCtrlRecordStatus.OK:
                    return true;
                case FormCtrlRecordStatus.ERROR_INVALIDPARAM:
                default:
                    errorMessage = Resources.SurveyFormCtrlMessage_InvalidParam;
                    break;
                case FormCtrlRecordStatus.ERROR_USEDIN_OTHERFUNCTION:
                case FormCtrlRecordStatus.ERROR_USEDIN_OTHERFORMCTLR:
                    errorMessage = Resources.SurveyFormCtrlMessage_UseInOtherFunc;
                    break;
                case FormCtrlRecordStatus.ERROR_DATABASE_UNEXPECTED:
                    errorMessage = Resources.SurveyFormCtrlMessage_Error_DBUnexpected;
                    break;
                case FormCtrlRecordStatus.ERROR_INVALID_TEXTCODE:
                    errorMessage = Resources.SurveyFormCtrlMessage_InvalidTextCode;
                    break;
            }
            MesBox.ShowWarning(errorMessage);
            return false;
        }

        /// <summary>
        /// 出来形管理_測点管理.CheckOverWrite()
        /// 出来形の記録が可能かどうかをチェックする
        /// </summary>
        /// <returns></returns>
        private static FormCtrlRecordStatus CheckOverWrite(FormCtrlData formCtrlData, FormCtrlPrmIO prm)
        {
            // A null FormCtrlData, measure point or FormCtrlControl yields
            // ERROR_USEDIN_OTHERFUNCTION.
            if (formCtrlData != null)
            {
                FormCtrlControl.WorkInfo workInfo = formCtrlData.WorkInfo;
                FormControlMeasurePoint measurePoint = formCtrlData.FormControlMeasurePoint;
                ComposedPoint cmpPoint = formCtrlData.ComposedPoint.GetComposedPoint();
                FormCtrlControl items = formCtrlData.FormCtrlControl;

                if ((measurePoint != null) &&
                    (items != null))
                {
                    // Extra measurements are checked without a design point, so the composed point
                    // is passed as null for that worker type.
                    cmpPoint = (formCtrlData.WorkerType == FormControlMeasurePoint.MeasureSectionType.ExtraFormControl) ? null : cmpPoint;
                    // The status returned here selects the path in RecordMeasurePoint.
                    return items.CheckOverWrite(workInfo, cmpPoint, measurePoint, prm.SaveCoordinate);
                }
            }
            return FormCtrlRecordStatus.ERROR_USEDIN_OTHERFUNCTION;
        }



        /// <summary>
        /// 出来形管理_測点管理.RecordNewData()
        /// 新しいデータを作成する
        /// </summary>
        /// <returns></returns>
        private static FormCtrlRecordStatus RecordNewData(FormCtrlData formCtrlData, FormCtrlPrmIO prm)
        {
            // A false result from FormCtrlControl.RecordNewData becomes ERROR_INVALIDPARAM. A null
            // FormCtrlData becomes ERROR_USEDIN_OTHERFUNCTION.
            if (formCtrlData != null)
            {
                FormCtrlControl.WorkInfo workInfo = formCtrlData.WorkInfo;
                FormControlMeasurePoint measurePoint = formCtrlData.FormControlMeasurePoint;
                ComposedPoint cmpPoint = formCtrlData.ComposedPoint.GetComposedPoint();
                BaseRawData rawData = formCtrlData.RawData;
                if (formCtrlData.FormCtrlControl.RecordNewData(workInfo, cmpPoint, measurePoint, rawData, prm.SaveCoordinate) == false)
                {
                    return FormCtrlRecordStatus.ERROR_INVALIDPARAM;
                }
                else
                {
                    return FormCtrlRecordStatus.OK;
                }
            }
            return FormCtrlRecordStatus.ERROR_USEDIN_OTHERFUNCTION;
        }

        /// <summary>
        /// 出来形管理_測点管理.RecordUpdateData()
        /// データベースの出来形計測データＩＤのデータを更新する
        /// 出来形計測クラスＩＤが更新される
        /// 
        /// 今回は施工者の再計測を想定して書いているので、
        ///  lp_Item に紐づくデータ、lp_Vertical に紐づくデータは更新していない
        /// </summary>
        /// <param name="formCtrlData"></param>
        private static FormCtrlRecordStatus RecordUpdateData(FormCtrlData formCtrlData, FormCtrlPrmIO prm)
        {
            // Only total-station raw data can update an existing record. Null or any other raw
            // data type falls through to ERROR_USEDIN_OTHERFUNCTION.
            if (formCtrlData != null)
            {
                FormCtrlControl.WorkInfo workInfo = formCtrlData.WorkInfo;
                FormControlMeasurePoint measurePoint = formCtrlData.FormControlMeasurePoint;
                ComposedPoint cmpPoint = formCtrlData.ComposedPoint.GetComposedPoint();
                BaseRawData rawData = formCtrlData.RawData;
                FormCtrlControl items = formCtrlData.FormCtrlControl;
                if (rawData is TSRawData)
                {
                    return items.RecordUpdateData(workInfo, cmpPoint, measurePoint, (TSRawData)rawData);
                }
            }
            return FormCtrlRecordStatus.ERROR_USEDIN_OTHERFUNCTION;
        }

        /// <summary>
        /// 出来形管理_測点管理.EditMeasurePointToAny()
        /// 任意管理点に対して、どのCorctItemIDで使用されているかを編集する
        /// ※入力された点名は現在使われていないので保証されている
        /// newしたMeasurePointは pointCorctAnyという別変数に渡して、更新する処理
        /// </summary>
        /// <returns></returns>
        private static FormCtrlRecordStatus EditMeasurePointToAny(FormCtrlData formCtrlData, FormCtrlPrmIO prm, string input)
        {
            // すでに使われている点名を検索する
            string targetPointName = PointName_Any(input, formCtrlData.FormCtrlControl);
            // The existing point is renamed to the first free "*" name, then the new measurement
            // is written. RecordMeasurePoint passes an empty input, so the candidates are "*-1",
            // "*-2", and so on.
            FormCtrlRecordStatus ret = EditMeasurePointToAny(formCtrlData, targetPointName);
            // New data is written only if moving the old point succeeded. Otherwise that failure
            // status is returned.
            if (ret == FormCtrlRecordStatus.OK)
            {
                // 追加で記録する
                ret = RecordNewData(formCtrlData, prm);
            }
            return ret;
        }

        /// <summary>
        /// 該当する任意管理点を検索する
        /// </summary>
        /// <returns></returns>
        private static string PointName_Any(string input, FormCtrlControl formCtrlControl)
        {
            // 重複しない点名を探して返す
            string retAnyPoint = input;
            // Candidates run from suffix 1 to 10000. With input "12" they are "*12-1", "*12-2",
            // and so on. The first name with no measure point is returned.
            for (int i = 0; i < 10000; i++)
            {
                string tmpPointName = "*" + retAnyPoint + "-" + (i + 1) + "";

                // 同じ点名が無いか調べる
                FormControlMeasurePoint sameCorct = Util.Find(formCtrlControl.FindMeasurePointByName(tmpPointName), 0);
                // A null lookup result means no measure point has this name.
                if (sameCorct == null)
                {
                    // 未使用だったら返す
                    return tmpPointName;
                }
            }
            // All 10000 names are taken. The empty result makes the renaming overload return
            // ERROR_USEDIN_OTHERFUNCTION.
            return string.Empty;
        }


        /// <summary>
        /// 任意管理点へ編集する
        /// </summary>
        /// <param name="pointName"></param>
        /// <returns></returns>
        private static FormCtrlRecordStatus EditMeasurePointToAny(FormCtrlData formCtrlData, string pointName)
        {
            // An empty target name, as happens when no free name was found, skips the rename and
            // returns ERROR_USEDIN_OTHERFUNCTION.
            if ((formCtrlData != null) &&
                (string.IsNullOrEmpty(pointName) == false))
            {
                FormCtrlControl.WorkInfo workInfo = formCtrlData.WorkInfo;
                FormControlMeasurePoint measurePoint = formCtrlData.FormControlMeasurePoint;
                ComposedPoint cmpPoint = formCtrlData.ComposedPoint.GetComposedPoint();
                return formCtrlData.FormCtrlControl.EditMeasurePointToAny(workInfo, cmpPoint, measurePoint, pointName);
            }
            return FormCtrlRecordStatus.ERROR_USEDIN_OTHERFUNCTION;
        }


        /// <summary>
        /// 出来形管理_測点管理.OverWriteMeasurePoint()
        /// 最終段の出来形計測データの上書きを行う
        /// </summary>
        /// <param name="pointNameOld"></param>
        public async Task<bool> OverWriteMeasurePoint(string pointNameOld)
        {
            // Returns true only when the stored measurement was updated with status OK.
            return await FormCtrlRecord.OverWriteMeasurePointMain(this.FormCtrlData, pointNameOld);
        }

        /// <summary>
        /// 出来形管理_測点管理.OverWriteMeasurePoint()
        /// 出来形管理_測点管理.CheckEditSameName()
        /// 最終段の出来形計測データの上書きを行う
        /// </summary>
        /// <param name="pointNameOld"></param>
        private static async Task<bool> OverWriteMeasurePointMain(FormCtrlData formCtrlData, string pointNameOld)
        {
            // 上書き可能かどうか
            FormCtrlControl.SameNameType sameName = CheckEditSameName(formCtrlData, pointNameOld);

            // 結果より実行する処理を決める
            switch (sameName)
            {
                // The old name belongs to another measurement. The user is warned and nothing is
                // written.
                case FormCtrlControl.SameNameType.Other:
                    {
                        // 指定した点名は重複しています。
                        MesBox.ShowWarning(Resources.SurveyFormCtrlMessage_UseInOtherMeasure);
                        return false;
                    }
                // Error, including null data or an empty old name, and any unlisted value both
                // show the other-function warning.
                case FormCtrlControl.SameNameType.Error:
                default:
                    {
                        MesBox.ShowWarning(Resources.SurveyFormCtrlMessage_UseInOtherFunc);
                        return false;
                    }
                // Same name: the user must confirm the warning before EditOverWrite runs.
                case FormCtrlControl.SameNameType.Same:
                    {
                        if (await MesBox.ShowWarningAsync(Resources.SurveyFormCtrlMessage_OverWriteEdit))
                        {
                            return EditOverWrite(formCtrlData) == FormCtrlRecordStatus.OK;
                        }
                        return false;
                    }
                // No conflict, so the update runs without asking.
                case FormCtrlControl.SameNameType.None:
                    {
                        return EditOverWrite(formCtrlData) == FormCtrlRecordStatus.OK;
                    }
            } //switch (sameName)
        }

        /// <summary>
        /// 出来形管理_測点管理.CheckEditSameName(string pointNameOld, BaseRawData rawData)
        /// 出来形の上書き編集のためのチェックを行う
        /// </summary>
        /// <param name="pointNameOld"></param>
        /// <returns></returns>
        private static FormCtrlControl.SameNameType CheckEditSameName(FormCtrlData formCtrlData, string pointNameOld)
        {
            // Null data or an empty old name gives Error. Otherwise FormCtrlControl fills in the
            // result through the out parameter.
            if (formCtrlData != null &&
                string.IsNullOrEmpty(pointNameOld) == false)
            {
                FormCtrlControl.SameNameType sameNameType = FormCtrlControl.SameNameType.None;
                FormCtrlControl.WorkInfo workInfo = formCtrlData.WorkInfo;
                FormControlMeasurePoint measurePoint = formCtrlData.FormControlMeasurePoint;
                formCtrlData.FormCtrlControl.CheckEditSameName(pointNameOld, workInfo, measurePoint, out sameNameType);
                return sameNameType;
            }
            return FormCtrlControl.SameNameType.Error;
        }

        /// <summary>
        /// 出来形管理_測点管理.EditOverWrite(string pointNameOld, BaseRawData rawData)
        /// 出来形の測点編集のための上書き更新を行う
        /// データベースに記録されているデータを更新する。
        /// </summary>
        /// <param name="formCtrlData"></param>
        private static FormCtrlRecordStatus EditOverWrite(FormCtrlData formCtrlData)
        {
            // Updates the stored measurement from the current WorkInfo and measure point. A null
            // FormCtrlData gives ERROR_USEDIN_OTHERFUNCTION.
            if (formCtrlData != null)
            {
                FormCtrlControl.WorkInfo workInfo = formCtrlData.WorkInfo;
                FormControlMeasurePoint measurePoint = formCtrlData.FormControlMeasurePoint;
                return formCtrlData.FormCtrlControl.EditUpdateData(workInfo, measurePoint);
            }
            return FormCtrlRecordStatus.ERROR_USEDIN_OTHERFUNCTION;
        }




        /// <summary>
        /// 出来形管理_測点管理.CheckDiffernce()
        /// 計測した値と設計値の差分をチェックする
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static async Task<bool> CheckDiffernce(FormCtrlView data, FormCtrlSetup.FormCtrlXSectionType xSectionType, FormCtrlPrmIO prm, List<FormCtrlSetup.TargetData> targetDataList)
        {
            // Has two tiers of checks. Chainage and longitudinal thickness (HD) failures return
            // false at once. Other out-of-range items are collected as bullet entries, and the
            // user decides through ShowMessage. ShowMessage returns true when the collection is
            // empty and otherwise asks a yes/no question listing the items.
            string overrange = string.Empty;

            // 測点の差分
            if (CheckXSectionDiff(data, xSectionType, prm) == false)
            {
                // For section types other than Control, Plan and Work, CheckXSectionDiff returns
                // false. CheckDiffernce therefore returns false here before any other check runs.
                return false;
            }

            // 厚さ縦断差分
            if (data.IsIncludeThickness)
            {
                if (data.ThicknessDiffHDPlan.HasValue)
                {
                    if (CheckThicknessDiffHD(data, xSectionType, prm, targetDataList) == false)
                    {
                        return false;
                    }
                }
            }

            // Item-specific checks run only when the planned and difference values exist. A
            // missing value skips the check instead of failing it.
            switch (data.FormCtrlData.ItemType)
            {
                case FormCtrlItemType.Width:
                    if (data.WidthDiffPlan.HasValue)
                    {
                        // 幅差分
                        if (CheckWidthDiff(data, xSectionType, prm) == false)
                        {
                            overrange += AddString(Resources.CommonRoad_DiffWidth);
                        }
                    }
                    break;
                // Slope length uses the precomputed LengthDiffPlan (type true) and the fill or cut
                // tolerances.
                case FormCtrlItemType.SlopeLength:
                    if (data.LengthPlan.HasValue)
                    {
                        if (data.LengthDiffPlan.HasValue)
                        {
                            // 長さ差分
                            if (CheckLengthDiff(data, prm, true) == false)
                            {
                                overrange += AddString(Resources.CommonRoad_DiffSlopeLength);
                            }
                        }
                    }
                    break;
                case FormCtrlItemType.Depth:
                    if (data.DepthPlan.HasValue)
                    {
                        if (data.DepthDiffPlan.HasValue)
                        {
                            // 深さ差分
                            if (CheckDepthDiff(data, xSectionType, prm) == false)
                            {
                                overrange += AddString(Resources.DataEditFormCtrlList_DiffDepth);
                            }
                        }
                    }
                    break;
                // For thickness items the HD check is a hard stop, while the vertical (VD)
                // thickness check only adds an entry to the list.
                case FormCtrlItemType.Thickness:
                    // 厚さ差分(HD)
                    if (data.ThicknessDiffHDPlan.HasValue)
                    {
                        if (CheckThicknessDiffHD(data, xSectionType, prm, targetDataList) == false)
                        {
                            return false;
                        }
                    }
                    // 厚さ差分(VD)
                    if (data.ThicknessDiffPlan.HasValue)
                    {
                        if (CheckThicknessDiff(data, xSectionType, prm) == false)
                        {
                            overrange += AddString(Resources.DataEditFormCtrlList_DiffThickness);
                        }
                    }
                    break;
                // Height items need nothing extra, because the height check below runs for every
                // item type.
                case FormCtrlItemType.Height:
                    break;
                default:

                    break;
            } //switch (data.FormCtrlData.ItemType)

            // 高さ差分
            if (CheckHeightDiff(data, xSectionType, prm) == false)
            {
                // Height is checked for every item. CheckHeightDiff also returns false for
                // unlisted section types.
                overrange += AddString(Resources.DataEditFormCtrlList_DiffHeight);
            }

            // CL間隔差分
            if (CheckCLLengthDiff(data, xSectionType, prm) == false)
            {
                // CL spacing is compared as an absolute difference against a single limit.
                overrange += AddString(Resources.CommonRoad_DiffCLLength);
            }

            // True continues the record. False stops it without writing anything.
            return await ShowMessage(overrange);
        }

        /// <summary>
        /// 高さの差分を調べる
        /// </summary>
        /// <param name="data"></param>
        /// <param name="xSectionType"></param>
        /// <param name="prm"></param>
        /// <returns></returns>
        private static bool CheckHeightDiff(FormCtrlView data, FormCtrlSetup.FormCtrlXSectionType xSectionType, FormCtrlPrmIO prm)
        {
            if ((data != null) &&
                (xSectionType == FormCtrlSetup.FormCtrlXSectionType.Control ||
                xSectionType == FormCtrlSetup.FormCtrlXSectionType.Plan ||
                xSectionType == FormCtrlSetup.FormCtrlXSectionType.Work))
            {
                // Passes the lower and upper height tolerances and the planned difference to
                // FormCtrlView.Compare. Unlisted section types return false.
                return FormCtrlView.Compare(prm.DiffHeightLo, prm.DiffHeightHi, data.HeightDiffPlan);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 測点の差分を調べる
        /// </summary>
        /// <param name="data"></param>
        /// <param name="xSectionType"></param>
        /// <param name="prm"></param>
        /// <returns></returns>
        private static bool CheckXSectionDiff(FormCtrlView data, FormCtrlSetup.FormCtrlXSectionType xSectionType, FormCtrlPrmIO prm)
        {
            // Passes when the absolute chainage difference is at most DiffXSection. With a limit
            // of 0.05, a difference of -0.03 passes and 0.08 does not. An out-of-range value
            // always shows a warning; the debug setting then decides whether recording stops.
            if ((data != null) &&
                (xSectionType == FormCtrlSetup.FormCtrlXSectionType.Control ||
                xSectionType == FormCtrlSetup.FormCtrlXSectionType.Plan ||
                xSectionType == FormCtrlSetup.FormCtrlXSectionType.Work))
            {
                if (FormCtrlView.Abs(data.CumulativeDistDiffPlan) <= prm.DiffXSection)
                {
                    return true;
                }
                else
                {
                    // Debug parameters are read fresh on each call, so a changed setting applies
                    // to the next check.
                    DebugPrmIO prmSub = new DebugPrmIO();
                    prmSub.Read();
                    DebugWay mode = prmSub.OverRangeXSection;
                    // Continue makes the warning blocking (false). Any other mode lets recording
                    // go on after the warning (true).
                    if (mode == DebugWay.Continue)
                    {
                        MesBox.ShowWarning(Resources.SurveyFormCtrlMessage_DiffXSection);
                        return false;
                    }
                    else
                    {
                        MesBox.ShowWarning(Resources.SurveyFormCtrlMessage_DiffXSection);
                        return true;
                    }
                }
            }
            // Null data or an unlisted section type fails the check.
            return false;
        }

        /// <summary>
        /// CL間隔の差分を調べる
        /// </summary>
        /// <param name="data"></param>
        /// <param name="xSectionType"></param>
        /// <param name="prm"></param>
        /// <returns></returns>
        private static bool CheckCLLengthDiff(FormCtrlView data, FormCtrlSetup.FormCtrlXSectionType xSectionType, FormCtrlPrmIO prm)
        {
            if ((data != null) &&
                (xSectionType == FormCtrlSetup.FormCtrlXSectionType.Control ||
                xSectionType == FormCtrlSetup.FormCtrlXSectionType.Plan ||
                xSectionType == FormCtrlSetup.FormCtrlXSectionType.Work))
            {
                // Uses the two-argument Compare with a single limit against the absolute CL
                // spacing difference.
                return FormCtrlView.Compare(prm.DiffCLLength, FormCtrlView.Abs(data.CLLengthDiffPlan));
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 幅の差分を調べる
        /// </summary>
        /// <param name="data"></param>
        /// <param name="xSectionType"></param>
        /// <param name="prm"></param>
        /// <returns></returns>
        private static bool CheckWidthDiff(FormCtrlView data, FormCtrlSetup.FormCtrlXSectionType xSectionType, FormCtrlPrmIO prm)
        {
            if ((data != null) &&
                ((xSectionType == FormCtrlSetup.FormCtrlXSectionType.Control) ||
                (xSectionType == FormCtrlSetup.FormCtrlXSectionType.Plan) ||
                (xSectionType == FormCtrlSetup.FormCtrlXSectionType.Work)))
            {
                // Width uses its own lower and upper tolerances. Unlisted section types return
                // false.
                return FormCtrlView.Compare(prm.DiffWidthLo, prm.DiffWidthHi, data.WidthDiffPlan);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 長さの差分を調べる
        /// 長さの差分から判断する
        /// </summary>
        /// <param name="data"></param>
        /// <param name="prm"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static bool CheckLengthDiff(FormCtrlView data, FormCtrlPrmIO prm, bool type)
        {
            // Fill components (roadbed, slope, berm) take the fill tolerances. Everything else,
            // including a null ComponentType, takes the cut tolerances.
            bool isFill = false;

            ComposedPoint pnt = data.FormCtrlData.ComposedPoint.GetComposedPoint();
            // A missing design point fails the length check.
            if (pnt == null)
            {
                return false;
            }

            // 厚み有？
            var targetCmpID = pnt.ComponentType;
            if (targetCmpID != null)
            {
                switch (targetCmpID)
                {
                    case ComponentType.RoadbedFill:
                    case ComponentType.SlopeFill:
                    case ComponentType.BermFill:
                        isFill = true;
                        break;
                    default:
                        isFill = false;
                        break;
                }
            }

            // 厚さ有無の別に従い超過不足の許容値を得る
            // 初期値は厚さ無しの値
            var limitLess = Distance.DataEmpty;
            // Starts empty, but both branches below overwrite both limits.
            var limitOver = Distance.DataEmpty;

            if (isFill)
            {
                // 厚さ有（盛土系）
                limitLess = prm.DiffLengthLessFill;
                limitOver = prm.DiffLengthOverFill;
            }
            else
            {
                // 厚さ無（切土系）
                limitLess = prm.DiffLengthLessCut;
                // Cut tolerances are used for any component type other than the three fill types.
                limitOver = prm.DiffLengthOverCut;
            }

            // 長さ差   : 実測 - 設計  ex.)実側22.5m - 復旧22m = 0.5(六捨五入)
            var lengthDiff = (type) ? data.LengthDiffPlan : RoundCalc.Subtract(data.LengthRecord, data.LengthPlan);
            // 勾配用長さ閾値
            Distance slopeThreshold = prm.SlopeLengthThreshold;

            // 比較
            return CheckLengthDiff(data.LengthPlan, lengthDiff, limitLess, limitOver, slopeThreshold);
        }
        /// <summary>
        /// A measured length at or above plan always passes. A shortfall is judged by the planned
        /// length. If |plan| is at least the threshold, limitOver is a percentage of plan: with
        /// plan 20 and limitOver -2, the bound is -0.4, so -0.3 passes and -0.5 fails. Below the
        /// threshold, limitLess is an absolute bound. An empty limit accepts any shortfall.
        /// </summary>
        private static bool CheckLengthDiff(Distance lengthPlan, Distance lengthDiff, Distance limitLess, Distance limitOver, Distance slopeThreshold)
        {
            // 超過判定
            if (lengthDiff >= 0)
            {
                // Zero or positive means the measurement is not shorter than planned.
                return true;
            }

            // 不足判定
            if (CheckLength(lengthPlan, slopeThreshold))
            {
                // 勾配用長さより大きい場合（比率を計算）
                if (limitOver == Distance.DataEmpty)
                {
                    // 超過 OKパターン（超過無し）
                    return true;
                }
                else if ((lengthPlan * limitOver / 100 <= lengthDiff) && (lengthDiff <= 0))
                {
                    // 超過 OKパターン（設計勾配のアウトレンジ% 以内）
                    return true;
                }
                else
                {
                    // 超過 NGパターン（設計勾配のアウトレンジ% 外）
                    return false;
                }
            }
            else
            {
                // 勾配用長さより小さい場合（mm計算）
                if (limitLess == Distance.DataEmpty)
                {
                    // mm計算 OKパターン（超過無し）
                    return true;
                }
                else if (limitLess <= lengthDiff && lengthDiff <= 0)
                {
                    // mm計算 OKパターン（設計勾配のアウトレンジ% 以内）
                    return true;
                }

                // mm計算 NGパターン（設計勾配のアウトレンジ% 外）
                return false;
            }
        }
        /// <summary>
        /// 長さが閾値以上の場合、true
        /// </summary>
        /// <param name="length"></param>
        /// <param name="slopeThreshold"></param>
        /// <returns></returns>
        private static bool CheckLength(Distance length, Distance slopeThreshold)
        {
            // Equality counts as meeting the threshold. Example: threshold 5 with planned length
            // -5 gives true, because the absolute value is used.
            if (slopeThreshold <= FormCtrlView.Abs(length))
            {
                return true;
            }
            else
            {
                return false;
            }
        }




        /// <summary>
        /// 厚さ縦断
        /// </summary>
        /// <param name="data"></param>
        /// <param name="xSectionType"></param>
        /// <returns></returns>
        private static bool CheckThicknessDiffHD(FormCtrlView data, FormCtrlSetup.FormCtrlXSectionType xSectionType, FormCtrlPrmIO prm, List<FormCtrlSetup.TargetData> targetDataList)
        {
            // Two conditions must hold: the rounded HD difference must not exceed DiffThicknessHD,
            // and the matching pairs must pass CheckThicknessDiffHDOther. Either failure goes to
            // MessageThicknessDiffHDOver, which may still let the record go on. Unlisted section
            // types return false without a message.
            if ((data != null) &&
                ((xSectionType == FormCtrlSetup.FormCtrlXSectionType.Control) ||
                (xSectionType == FormCtrlSetup.FormCtrlXSectionType.Plan) ||
                (xSectionType == FormCtrlSetup.FormCtrlXSectionType.Work)))
            {
                if (RoundCalc.Round(data.ThicknessDiffHDPlan) <= prm.DiffThicknessHD)
                {
                    // DiffThicknessHD〔mm〕以下
                    if (CheckThicknessDiffHDOther(data, xSectionType, prm, targetDataList))
                    {
                        // 入力された計測点に対して横断測量によって作成された直前か、直後の計測点間の幅を一つの間隔とする。
                        // （例：入力された計測点がCL-1であった場合、CL-1とCL-1LX150.000で、切土書入式3か所の平均全幅ｙで見たときにＨＤが10mm以内であったらＯＫとする）
                        return true;
                    }
                    // The pair check failed, so the same warning and debug-mode decision apply as
                    // for an over-limit HD.
                    return MessageThicknessDiffHDOver();
                }
                else
                {
                    // DiffThicknessHD〔mm〕より大きい
                    return MessageThicknessDiffHDOver();
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Always warns. DebugWay.Continue returns false and stops the record. Any other mode
        /// returns true and lets the record go on after the warning.
        /// </summary>
        private static bool MessageThicknessDiffHDOver()
        {
            DebugPrmIO prmSub = new DebugPrmIO();
            prmSub.Read();
            DebugWay mode = prmSub.OverRangeThickness;

            if (mode == DebugWay.Continue)
            {
                MesBox.ShowWarning(Resources.SurveyFormCtrlMessage_DiffThicknessHD);
                return false;
            }
            else
            {
                MesBox.ShowWarning(Resources.SurveyFormCtrlMessage_DiffThicknessHD);
                return true;
            }
        }


        /// <summary>
        /// 厚さ縦断CL以外の計算をする
        /// </summary>
        /// <param name="data"></param>
        /// <param name="xSectionType"></param>
        /// <param name="targetDataList"></param>
        /// <returns></returns>
        private static bool CheckThicknessDiffHDOther(FormCtrlView data, FormCtrlSetup.FormCtrlXSectionType xSectionType, FormCtrlPrmIO prm, List<FormCtrlSetup.TargetData> targetDataList)
        {
            // 含有する？
            ComposedPoint entity = data.FormCtrlData.ComposedPoint.GetComposedPoint();    // ここには計画高さ検証済みのレコードが入ってきているはず

            // 単独CLを含む２点組のみ
            FormCtrlSetup.TargetData itemData = FormCtrlRecord.FindTargetData(entity, targetDataList);

            // The current point's pair is found first. Every other target entry whose point at the
            // same position has the same coordinate is then checked. The other point of that entry
            // supplies the reference for the HD check. An empty list, or no matches, passes.
            foreach (FormCtrlSetup.TargetData item in targetDataList)
            {
                // Skips the entry that holds the point being measured, compared by reference.
                if (ReferenceEquals(itemData, item))
                {
                    continue;
                }

                // 相手の頂点座標を得る
                int dataIndex = FormCtrlRecord.GetPntListCmpIndex(entity, targetDataList);
                // An index of -1, or one past the end of this entry's list, skips the entry.
                if (0 <= dataIndex && dataIndex < item.ComposedPointList.Count)
                {
                    ComposedPoint cmpPnt = item.ComposedPointList[dataIndex];
                    Coordinate pnt1 = entity.Coordinate;

                    // Only entries sharing the current design coordinate, as judged by
                    // RoundCalc.Equals, count as neighbours.
                    if (RoundCalc.Equals(cmpPnt.Coordinate, pnt1))
                    {
                        // Picks the other point of a two-point pair. Index 0 gives 1, and any
                        // other index gives 0.
                        int targetDataIndex = (dataIndex == 0) ? 1 : 0;
                        // Looks up the contractor's measurement of the partner point. For unlisted
                        // section types the coordinate comes back emptied.
                        SurveyCoordinate surveyCoordRef = FormCtrlRecord.FindMeasurePointControl(item.ComposedPointList[targetDataIndex], xSectionType, data.FormCtrlData.FormCtrlControl);

                        // 相手CL計測データ
                        SurveyCoordinate surveyCoord = data.FormCtrlData.FormControlMeasurePoint.SurveyCoordinate;

                        // 厚さ縦断
                        var HD = RoundCalc.Round(FormCtrlView.CalcHD(surveyCoord.Coordinate, surveyCoordRef.Coordinate));
                        // HD is rounded before comparing. Any neighbour over DiffThicknessHD fails
                        // the whole check.
                        if (HD > prm.DiffThicknessHD)
                        {
                            return false;
                        }
                    }
                }

            }
            return true;
        }


        /// <summary>
        /// 指定した点を含む対象データを検索する
        /// </summary>
        /// <param name="cmp"></param>
        /// <param name="targetDataList"></param>
        /// <returns></returns>
        private static FormCtrlSetup.TargetData FindTargetData(ComposedPoint cmp, List<FormCtrlSetup.TargetData> targetDataList)
        {
            // Returns the first entry whose list holds a point with the same ComposedPntID. Null
            // arguments or no match return null.
            if ((cmp != null) &&
                (targetDataList != null))
            {
                foreach (FormCtrlSetup.TargetData item in targetDataList)
                {
                    int index = item.ComposedPointList.FindIndex((ComposedPoint input) => { return input.ComposedPntID == cmp.ComposedPntID; });
                    if (0 <= index)
                    {
                        return item;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// 指定した点の対象データ内の位置を取得する
        /// </summary>
        /// <param name="cmp"></param>
        /// <param name="targetDataList"></param>
        /// <returns></returns>
        private static int GetPntListCmpIndex(ComposedPoint cmp, List<FormCtrlSetup.TargetData> targetDataList)
        {
            // Uses the same search order as FindTargetData, so the index points into the entry
            // that FindTargetData returns. Returns -1 when nothing is found.
            if ((cmp != null) &&
                (targetDataList != null))
            {
                foreach (FormCtrlSetup.TargetData item in targetDataList)
                {
                    int index = item.ComposedPointList.FindIndex((ComposedPoint input) => { return input.ComposedPntID == cmp.ComposedPntID; });
                    if (0 <= index)
                    {
                        return index;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 施工者の計測点の座標を取得する
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private static SurveyCoordinate FindMeasurePointControl(ComposedPoint point, FormCtrlSetup.FormCtrlXSectionType xSectionType, FormCtrlControl formCtrlControl)
        {
            // Never returns null. For Control and Inspect sections, the contractor's measurement
            // supplies the name and coordinate, with the height rounded. If no measurement is
            // found, the coordinate is emptied. A measurement without a SurveyCoordinate returns
            // the fresh default instance.
            FormControlMeasurePoint findItem = null;
            SurveyCoordinate coordinate = new SurveyCoordinate();

            switch (xSectionType)
            {
                case FormCtrlSetup.FormCtrlXSectionType.Control:
                case FormCtrlSetup.FormCtrlXSectionType.Inspect:
                    findItem = formCtrlControl.FindMeasurePointByComposedPoint(point, FormControlMeasurePoint.MeasureSectionType.Controled);
                    break;
                default:
                    break;
            }
            if (findItem != null)
            {
                if (findItem.SurveyCoordinate != null)
                {
                    coordinate.Coordinate = findItem.SurveyCoordinate.Coordinate;
                    coordinate.PointName = findItem.SurveyCoordinate.PointName;
                    coordinate = FormControlMeasurePoint.RoundSurveyCoordinateHeight(coordinate);
                }
            }
            else
            {
                coordinate.Empty();
            }
            return coordinate;
        }


        /// <summary>
        /// 厚さ横断(VD)
        /// </summary>
        private static bool CheckThicknessDiff(FormCtrlView data, FormCtrlSetup.FormCtrlXSectionType xSectionType, FormCtrlPrmIO prm)
        {
            if ((data != null) &&
                (xSectionType == FormCtrlSetup.FormCtrlXSectionType.Control ||
                xSectionType == FormCtrlSetup.FormCtrlXSectionType.Plan ||
                xSectionType == FormCtrlSetup.FormCtrlXSectionType.Work))
            {
                // Vertical thickness uses its own lower and upper tolerances. Unlisted section
                // types return false.
                return FormCtrlView.Compare(prm.DiffThicknessLo, prm.DiffThicknessHi, data.ThicknessDiffPlan);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 深さの差分を調べる
        /// </summary>
        /// <param name="data"></param>
        /// <param name="xSectionType"></param>
        /// <param name="prm"></param>
        /// <returns></returns>
        private static bool CheckDepthDiff(FormCtrlView data, FormCtrlSetup.FormCtrlXSectionType xSectionType, FormCtrlPrmIO prm)
        {
            if ((data != null) &&
                ((xSectionType == FormCtrlSetup.FormCtrlXSectionType.Control) ||
                (xSectionType == FormCtrlSetup.FormCtrlXSectionType.Plan) ||
                (xSectionType == FormCtrlSetup.FormCtrlXSectionType.Work)))
            {
                // Depth uses its own lower and upper tolerances. Unlisted section types return
                // false.
                return FormCtrlView.Compare(prm.DiffDepthLo, prm.DiffDepthHi, data.DepthDiffPlan);
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// 項目名の先頭に「・」を付ける
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static string AddString(string input)
        {
            // Entries are appended with no separator, so two failures read as "・A・B" on one line
            // of the dialog.
            return "・" + input;
        }

        /// <summary>
        /// 確認メッセージ
        /// 出来形管理規格値外ダイアログ
        /// </summary>
        /// <param name="overrange"></param>
        private static async Task<bool> ShowMessage(string overrange)
        {
            // 結果
            return (string.IsNullOrEmpty(overrange)) ? true :
                 await MesBox.ShowQuestionAsync(
                    Resources.SurveyFormCtrlMessage_OverRange1 + "\r\n" + overrange + "\r\n" +
                    "\r\n" +
                    Resources.SurveyFormCtrlMessage_OverRange2);
        }

        /// <summary>
        /// 同じ累積距離の断面に同じ座標の点があれば、記録確認の上その点を返す
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static async Task<ComposedPoint> WXSection(FormCtrlView data)
        {
            // 横断種別
            FormCtrlSetup.FormCtrlXSectionType xSectionType = data.FormCtrlData.XSectionType;
            // Acts only when the current section has a list neighbour at the same chainage. It
            // then finds the other section at that chainage, takes the point there with the same
            // design coordinate, and returns it if the user agrees to record it. Otherwise it
            // returns null.
            ComposedPoint entity = data.FormCtrlData.ComposedPoint.GetComposedPoint();

            // 断面
            XSection xSection = data.FormCtrlData.XSection;

            // XSectionListを得る
            List<XSection> xSectionList = FormCtrlRecord.GetXSectionList(data.FormCtrlData.DataCenter);

            // Wの横断測量か
            if (FormCtrlRecord.GetIsExistWXSection(xSection, xSectionList))
            {
                // Wの横断測量の場合、同測点検索
                XSection xSectionS = FormCtrlRecord.FineSameCumXSection(xSection, xSectionList);
                // 同じ座標の点を見つける
                ComposedPoint cmp = FormCtrlRecord.FindSameCoord(xSectionS, entity.Coordinate);

                // データが含まれるか
                if (cmp != null)
                {
                    // 記録確認
                    if (await FormCtrlRecord.IsRecord(cmp, xSectionType))
                    {
                        // The accepted point goes to DoWork, which passes it to the caller through
                        // AsyncData.
                        return cmp;
                    }                    
                }
            }
            // No paired section, no matching coordinate, or a declined dialog.
            return null;
        }

        /// <summary>
        /// XSectionListを得る
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        private static List<XSection> GetXSectionList(DataCenter dataCenter)
        {
            // Returns null, not an empty list, when there is no cross-section data. Downstream
            // helpers treat null as having no paired section.
            List<XSection> ret = null;
            if (dataCenter != null &&
                dataCenter.RoadCadControl != null)
            {
                List<XSectionData> data = dataCenter.RoadCadControl.XSectionDataCtrl;
                if (data != null)
                {
                    foreach (var xSectionData in data)
                    {
                        // The list is created lazily, so an empty XSectionDataCtrl still yields
                        // null.
                        if (ret == null)
                        {
                            ret = new List<XSection>();
                        }
                        ret.Add(xSectionData.XSection);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// SS/UVSS存在か
        /// </summary>
        /// <param name="xSection"></param>
        /// <param name="xSectionList"></param>
        /// <returns></returns>
        private static bool GetIsExistWXSection(XSection xSection, List<XSection> xSectionList)
        {
            // 前後の断面に同じ累積距離の断面があるか判定する
            if (xSection != null &&
                xSectionList != null)
            {
                // 処理中の断面の累積距離を取得
                Distance cumulativDist = xSection.CumulativDist;
                // A missing neighbour leaves DataEmpty for the chainage comparison below.
                Distance nextCumulDist = Distance.DataEmpty;    // 次の断面の累積距離
                Distance prevCumulDist = Distance.DataEmpty;    // 前の断面の累積距離

                // With mode false the helper steps to index minus 1, and the later call with true
                // steps to index plus 1. Both neighbours are tested, so the result does not depend
                // on which variable holds which.
                XSection nextXSection = FormCtrlRecord.FindXSectionNexPrev(xSection, xSectionList, false);
                if (nextXSection != null)
                {
                    // 次の断面あり
                    nextCumulDist = nextXSection.CumulativDist;
                }
                XSection prevXSection = FormCtrlRecord.FindXSectionNexPrev(xSection, xSectionList, true);
                if (prevXSection != null)
                {
                    // 前の断面あり
                    prevCumulDist = prevXSection.CumulativDist;
                }

                // 次の断面もしくは前の断面に
                // 同じ累積距離がある時はtrue（ＳＳまたはＵＶＳＳ）
                if (RoundCalc.Compare(cumulativDist, nextCumulDist) == 0)
                {
                    // An adjacent entry sharing the chainage marks this as a paired (SS or UVSS)
                    // section.
                    return true;
                }
                if (RoundCalc.Compare(cumulativDist, prevCumulDist) == 0)
                {
                    return true;
                }

                // 同じ累積距離は無いので
                // false（どちらでもない）を返す
                return false;
            }
            return false;
        }

        /// <summary>
        /// mode = true  リスト上の次の断面を返す
        /// mode = false リスト上の前の断面を返す
        /// </summary>
        /// <param name="xSection"></param>
        /// <param name="xSectionList"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        private static XSection FindXSectionNexPrev(XSection xSection, List<XSection> xSectionList, bool mode)
        {
            // Locates the section by XSectionID, then steps one entry in the chosen direction. If
            // the ID is absent, FindIndex gives -1, so mode true asks for index 0 and mode false
            // for -2.
            if (xSection != null &&
                xSectionList != null)
            {

                // 対象内を検索する
                int index = xSectionList.FindIndex((XSection input) => { return input.XSectionID == xSection.XSectionID; });

                // mode = true のときに+1し、
                // mode = false のときに-1する
                index = (mode) ? index + 1 : index - 1;

                // indexが配列の範囲内なら、その対象を返す
                return Util.Find(xSectionList, index);
            }
            return null;
        }

        /// <summary>
        /// 累積距離が同じ別の断面を探す
        /// </summary>
        /// <param name="xSection"></param>
        /// <param name="xSectionList"></param>
        /// <returns></returns>
        private static XSection FineSameCumXSection(XSection xSection, List<XSection> xSectionList)
        {
            if (xSection != null &&
                xSectionList != null)
            {
                // Returns the first section in list order with the same rounded chainage and a
                // different center point ID. The current section itself is excluded by the center
                // point check.
                return xSectionList.Find((XSection input) =>
                {
                    // 中心点のIDが異なる かつ
                    return input.CenterComposedPoint.ComposedPntID != xSection.CenterComposedPoint.ComposedPntID &&
                        // xSection.累積距離が一致
                        RoundCalc.Compare(input.CumulativDist, xSection.CumulativDist) == 0;
                });
            }
            return null;
        }

        /// <summary>
        /// FindSameCumXSection()で見つけた断面の座標リストから
        /// 同じ座標を探す
        /// </summary>
        /// <param name="xSectionW"></param>
        /// <param name="coord"></param>
        /// <returns></returns>
        private static ComposedPoint FindSameCoord(XSection xSectionW, Coordinate coord)
        {
            // Returns the first point of that section whose coordinate matches under
            // RoundCalc.Equals. A null section gives null.
            if (xSectionW != null)
            {
                return xSectionW.ComposedPoints.Find((ComposedPoint input) => { return RoundCalc.Equals(input.Coordinate, coord); });
            }
            return null;
        }

        /// <summary>
        /// 指定された計測点が存在するとき上書き記録確認を表示する
        /// </summary>
        /// <param name="pnt"></param>
        /// <param name="xSectionType"></param>
        /// <returns></returns>
        private static async Task<bool> IsRecord(ComposedPoint pnt, FormCtrlSetup.FormCtrlXSectionType xSectionType)
        {
            if (pnt != null)
            {
                // On Inspect sections, a point without a recorded measurement is skipped without
                // asking.
                if (xSectionType == FormCtrlSetup.FormCtrlXSectionType.Inspect)
                {
                    // 出来形管理_計測.MeasCorctPmeasureYNでエラーだった場合
                    if (pnt.MeasuredFormCtrl == false)
                    {
                        return false;
                    }
                }
                // 記録を確認する
                return await MesBox.ShowQuestionAsync(Resources.SurveyFormCtrlMessage_OverWriteCoord);
            }
            return false;
        }

        /// <summary>
        /// ログ記録する
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="formCtrlData"></param>
        /// <param name="viewData"></param>
        private static void WriteToLog(DataCenter dataCenter, FormCtrlData formCtrlData, FormCtrlView viewData)
        {
            // Writes three entries: the calculation summary, the measured data, and, when hasList
            // is true, the paired values. Missing data center or FormCtrlData skips all logging.
            if (dataCenter != null &&
                formCtrlData != null)
            {
                // ログ記録（要求59）
                LogRecord logSurvey = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                logSurvey.LogSvyFormCalc(formCtrlData.FormControlMeasurePoint, formCtrlData.XSection, formCtrlData.WorkInfo.WorkName, formCtrlData.WorkInfo.Worker, formCtrlData.WorkInfo.WorkNote);

                // 複数値
                // 計測値のうち複数値を持つ項目を記録する
                var hdPlan = Distance.DataEmpty;
                Distance olengthPlan, odiffLength, owidthPlan, odiffWidth, othicknessPlan, odiffThickness, odepthPlan, odiffDepth;
                List<string> strList = null;
                var hasList = false;
                bool? bResult = null;
                // Values not set by a branch are logged as DataEmpty.
                odiffWidth = odiffDepth = odiffThickness = odepthPlan = othicknessPlan = owidthPlan = odiffLength = olengthPlan = Distance.DataEmpty;

                switch (formCtrlData.XSectionType)
                {
                    case FormCtrlSetup.FormCtrlXSectionType.Control:
                    case FormCtrlSetup.FormCtrlXSectionType.Plan:
                        // Control and Plan sections log the height difference against plan.
                        hdPlan = viewData.HeightDiffPlan;
                        if ((formCtrlData.ItemType == FormCtrlItemType.SlopeLength) ||
                            (formCtrlData.ItemType == FormCtrlItemType.TwoPoint))
                        {
                            olengthPlan = viewData.LengthMeasure;
                            odiffLength = viewData.LengthDiffPlan;
                            // For TwoPoint items the later width and depth blocks overwrite
                            // hasList. The depth value therefore decides whether paired data is
                            // logged, even when the length has a value.
                            hasList = olengthPlan.HasValue;
                        }
                        if ((formCtrlData.ItemType == FormCtrlItemType.Width) ||
                            (formCtrlData.ItemType == FormCtrlItemType.TwoPoint))
                        {
                            owidthPlan = viewData.WidthMeasure;
                            odiffWidth = viewData.WidthDiffPlan;
                            hasList = owidthPlan.HasValue;
                        }
                        if ((formCtrlData.ItemType == FormCtrlItemType.Depth) ||
                            (formCtrlData.ItemType == FormCtrlItemType.TwoPoint))
                        {
                            odepthPlan = viewData.DepthMeasure;
                            odiffDepth = viewData.DepthDiffPlan;
                            hasList = odepthPlan.HasValue;
                        }
                        if (formCtrlData.ItemType == FormCtrlItemType.Thickness)
                        {
                            othicknessPlan = viewData.ThicknessMeasure;
                            odiffThickness = viewData.ThicknessDiffPlan;
                            FormCtrlSetup.TargetData item = null;
                            // Only the layer name list is used here. The target entry is
                            // discarded.
                            FormCtrlRecord.GetThicknessInfo(dataCenter, formCtrlData, ref strList, ref item);
                            hasList = othicknessPlan.HasValue;
                        }
                        break;
                    case FormCtrlSetup.FormCtrlXSectionType.Inspect:
                        // Inspect sections log the height difference against the record, not the
                        // plan.
                        hdPlan = viewData.HeightDiffRecord; //記録ﾍﾞｰｽ
                        if ((formCtrlData.ItemType == FormCtrlItemType.SlopeLength) ||
                            (formCtrlData.ItemType == FormCtrlItemType.TwoPoint))
                        {
                            olengthPlan = viewData.LengthMeasure;
                            odiffLength = viewData.LengthDiffPlan;    
                            hasList = olengthPlan.HasValue;
                        }
                        if ((formCtrlData.ItemType == FormCtrlItemType.Width) ||
                            (formCtrlData.ItemType == FormCtrlItemType.TwoPoint))
                        {
                            owidthPlan = viewData.WidthMeasure;
                            odiffWidth = viewData.WidthDiffPlan;
                            hasList = owidthPlan.HasValue;
                        }
                        if ((formCtrlData.ItemType == FormCtrlItemType.Depth) ||
                            (formCtrlData.ItemType == FormCtrlItemType.TwoPoint))
                        {
                            odepthPlan = viewData.DepthMeasure;
                            odiffDepth = viewData.DepthDiffPlan;
                            hasList = odepthPlan.HasValue;
                        }
                        if (formCtrlData.ItemType == FormCtrlItemType.Thickness)
                        {
                            othicknessPlan = viewData.ThicknessMeasure;
                            odiffThickness = viewData.ThicknessDiffPlan;

                            // 厚さの対象データとレイヤ名を取得する
                            FormCtrlSetup.TargetData item = null;
                            FormCtrlRecord.GetThicknessInfo(dataCenter, formCtrlData, ref strList, ref item);
                            hasList = othicknessPlan.HasValue;

                            FormControlMeasurePoint.MeasureSectionType type = formCtrlData.FormControlMeasurePoint.Type;
                            // The supervisor comparison is made only for quality-inspection and
                            // inspector measurements. Otherwise bResult stays null in the log.
                            if (type == FormControlMeasurePoint.MeasureSectionType.QualityInspection ||
                                type == FormControlMeasurePoint.MeasureSectionType.ByInspector)
                            {
                                // 監督の計測点が規格値内かどうか
                                FormCtrlRecord.IsMeasuredCoordWorkerRefBySupervisor(item, formCtrlData.FormCtrlControl, ref bResult);
                            }
                        }
                        break;
                    default:
                        break;
                }
                // The measured data line is written for every section type, including those the
                // switch leaves unhandled.
                logSurvey.LogSvyFormData(
                    formCtrlData.FormControlMeasurePoint, 
                    formCtrlData.RawData, 
                    hdPlan, 
                    viewData.CLLengthDiffPlan,
                    viewData.CumulativeDistDiffPlan);

                // Paired values are logged only when the deciding planned value exists.
                if (hasList)
                {
                    // 複数あるデータを記録する
                    logSurvey.LogSvyFormPairData(
                        formCtrlData.FormControlMeasurePoint,
                        formCtrlData.ComposedPointRef.Code,
                        (int)formCtrlData.ItemType,
                        olengthPlan,
                        odiffLength,
                        owidthPlan,
                        odiffWidth,
                        othicknessPlan,
                        odiffThickness,
                        odepthPlan,
                        odiffDepth,
                        strList,
                        bResult);
                }
            }
        }

        /// <summary>
        /// 厚さの対象データとレイヤ名のリストを取得する
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="formCtrlData"></param>
        /// <param name="listThkcknessLayers"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        private static bool GetThicknessInfo(DataCenter dataCenter, FormCtrlData formCtrlData, ref List<string> listThkcknessLayers, ref FormCtrlSetup.TargetData item)
        {
            // Builds a setup for the current section and worker, gets the thickness target list,
            // and locates the entry that holds the point being measured. It returns that entry and
            // the layer names of its points. False is returned only for null arguments.
            if ((dataCenter != null) &&
                (formCtrlData != null))
            {
                var itemsPntList = new List<FormCtrlSetup.TargetData>();

                int itemIndex = -1;

                XSection xSection = formCtrlData.XSection;
                FormCtrlSetup setup = new FormCtrlSetup(dataCenter, formCtrlData.FormCtrlControl, formCtrlData.XSectionType, formCtrlData.WorkerType);
                setup.SetSelectedXSection(ref xSection);

                // 断面における出来形計測対象の依頼状況リストを得る
                var formCtrlItemTypeList = new List<FormCtrlSetup.ItemTypeData>();
                setup.GetFormCtrlItemTypeList(ref formCtrlItemTypeList);

                // 出来形計測対象の依頼状況に従った、設計値・出来高
                setup.GetTargetDataList(FormCtrlItemType.Thickness, ref itemsPntList);


                // 計測中の点から、設計値・出来高のリストの位置を探す
                itemIndex = FormCtrlRecord.FindIndex(itemsPntList, formCtrlData.ComposedPoint.GetComposedPoint());

                // 出来形計測対象の依頼状況に従った、設計値・出来高
                setup.GetTargetDataList(FormCtrlItemType.Thickness, ref itemsPntList);

                // itemIndex is -1 when the point is not in any entry. item then comes from
                // Util.Find with that index.
                item = Util.Find(itemsPntList, itemIndex);

                // itemsPntListとitemIndexを見て、厚さレイヤのリストを返す
                listThkcknessLayers = FormCtrlRecord.GetLayerNameList(dataCenter.DBConnection, itemsPntList, itemIndex);

                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 対象データの各点の構築形状名のリストを取得する
        /// </summary>
        private static List<string> GetLayerNameList(DBConnection dbConnection, List<FormCtrlSetup.TargetData> itemsPntList, int itemsIndex)
        {
            // Collects the DbBuildForm names of the entry's points, in list order. Points with
            // BuildFormID 0, or without a database match, are skipped. An invalid index, or no
            // names found, returns null.
            List<string> ret = null;
            if (itemsPntList != null &&
                0 <= itemsIndex && itemsIndex < itemsPntList.Count)
            {
                foreach (ComposedPoint compose in itemsPntList[itemsIndex].ComposedPointList)
                {
                    if (compose != null &&
                        dbConnection != null &&
                        compose.BuildFormID != 0)
                    {
                        DbBuildForm findbuildFrm = DbBuildForm.SearchDB(dbConnection, compose.BuildFormID);
                        if (findbuildFrm != null)
                        {
                            if (ret == null)
                            {
                                ret = new List<string>();
                            }
                            ret.Add(findbuildFrm.Name);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 監督の計測点を判定する
        /// </summary>
        /// <param name="data"></param>
        /// <param name="recordControl"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        private static bool IsMeasuredCoordWorkerRefBySupervisor(FormCtrlSetup.TargetData data, FormCtrlControl recordControl, ref bool? ret)
        {
            // Checks the second point (index 1) of the pair. A pair with fewer than two points, or
            // no supervisor measurement of that point, leaves ret false and returns false.
            ret = false;
            int index = 1;
            if (0 <= index && index < data.ComposedPointList.Count)
            {
                ComposedPoint cmp = data.ComposedPointList[index];

                FormControlMeasurePoint bySupervisor = recordControl.FindMeasurePointByComposedPoint(cmp, FormControlMeasurePoint.MeasureSectionType.BySupervisor);
                if (bySupervisor != null)
                {
                    // ret carries the FormCtrlSetup verdict on the supervisor's coordinate for an
                    // Inspect thickness check.
                    ret = FormCtrlSetup.IsMeasuredCoordWorkerRefBySupervisor(FormCtrlSetup.FormCtrlXSectionType.Inspect, FormCtrlItemType.Thickness, bySupervisor.SurveyCoordinate);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 指定した点を含む対象データの位置を検索する
        /// </summary>
        /// <param name="itemsPntList"></param>
        /// <param name="pnt"></param>
        /// <returns></returns>
        private static int FindIndex(List<FormCtrlSetup.TargetData> itemsPntList, ComposedPoint pnt)
        {
            // Returns the position of the first entry whose list holds a point with the same
            // ComposedPntID. Entries with a null list are skipped. Null arguments or no match give
            // -1.
            if (itemsPntList != null &&
                pnt != null)
            {
                for (int i = 0; i < itemsPntList.Count; i++)
                {
                    // i is always in range here, so the entry at that position is returned.
                    FormCtrlSetup.TargetData data = Util.Find(itemsPntList, i);
                    if (data.ComposedPointList != null)
                    {
                        ComposedPoint findPnt = data.ComposedPointList.Find((ComposedPoint input) => { return input.ComposedPntID == pnt.ComposedPntID; });
                        if (findPnt != null)
                        {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }
    }
}
