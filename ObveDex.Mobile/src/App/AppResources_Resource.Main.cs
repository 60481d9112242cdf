/*
 * Exposes localized captions and messages from Properties.Resources as static read-only properties
 * on AppResources, so screens reach these texts through one class. Each getter returns the current
 * resource value directly, with no caching or formatting. Several properties read an entry whose
 * name differs from their own, so renaming a resource entry means checking the getter as well as
 * the property name.
 */
using Android.Content;
using Android.Graphics.Drawables;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// アプリケーション共通リソース。
    /// （Resource）
    /// </summary>
    public partial class AppResources
    {
        /// <summary>
        /// 取得：ボタン：「OK」
        /// </summary>
        public static string CommonCaption_OK
        {
            get
            {
                // AppResources derives from Properties.Resources, so this property hides the
                // inherited one of the same name. The explicit Properties.Resources qualification
                // makes the getter read the resource instead of calling itself, which would
                // recurse without end.
                return Properties.Resources.CommonCaption_OK;
            }
        }

        /// <summary>
        /// 取得：ボタン：「キャンセル」
        /// </summary>
        public static string CommonCaption_Cancel
        {
            get
            {
                // Same pattern as above; the qualification must stay on every getter whose
                // property name matches its resource entry.
                return Properties.Resources.CommonCaption_Cancel;
            }
        }

        /// <summary>
        /// 取得：ボタン：「中止」
        /// </summary>
        public static string CommonCaption_Abort
        {
            get
            {
                return Properties.Resources.CommonCaption_Abort;
            }
        }

        /// <summary>
        /// 取得：ボタン：「新規」
        /// </summary>
        public static string CommonCaption_New
        {
            get
            {
                return Properties.Resources.CommonCaption_New;
            }
        }

        /// <summary>
        /// 取得：ボタン：「追加」
        /// </summary>
        public static string CommonCaption_Add
        {
            get
            {
                return Properties.Resources.CommonCaption_Add;
            }
        }

        /// <summary>
        /// 取得：ボタン：「次」
        /// </summary>
        public static string CommonCaption_ButtonNext
        {
            get
            {
                // ButtonNext and ButtonPrev are separate entries, so each direction can be
                // translated on its own.
                return Properties.Resources.CommonCaption_ButtonNext;
            }
        }

        /// <summary>
        /// 取得：ボタン：「前」
        /// </summary>
        public static string CommonCaption_ButtonPrev
        {
            get
            {
                return Properties.Resources.CommonCaption_ButtonPrev;
            }
        }

        /// <summary>
        /// 取得：ボタン：「ＴＳ測定」
        /// </summary>
        public static string CommonCaption_Measure
        {
            get
            {
                return Properties.Resources.CommonCaption_Measure;
            }
        }

        /// <summary>
        /// 取得：ボタン：「設定」
        /// </summary>
        public static string CommonCaption_Settings
        {
            get
            {
                return Properties.Resources.CommonCaption_Settings;
            }
        }

        /// <summary>
        /// 取得：ボタン：「ＧＮＳＳ測定」
        /// </summary>
        public static string CommonCaption_MeasureGNSS
        {
            get
            {
                return Properties.Resources.CommonCaption_MeasureGNSS;
            }
        }

        /// <summary>
        /// 取得：ボタン：「停止」
        /// </summary>
        public static string CommonCaption_Stop
        {
            get
            {
                return Properties.Resources.CommonCaption_Stop;
            }
        }

        /// <summary>
        /// 取得：ボタン：「記録」
        /// </summary>
        public static string CommonCaption_Record
        {
            get
            {
                return Properties.Resources.CommonCaption_Record;
            }
        }

        /// <summary>
        /// 取得：ボタン：「計算・記録」
        /// </summary>
        public static string CommonCaption_Record2
        {
            get
            {
                return Properties.Resources.CommonCaption_Record2;
            }
        }

        /// <summary>
        /// 取得：ボタン：「探す」
        /// </summary>
        public static string CommonCaption_Search
        {
            get
            {
                // Reads Communications_Search, not a CommonCaption_ entry, so this button caption
                // changes together with that communications text.
                return Properties.Resources.Communications_Search;
            }
        }

        /// <summary>
        /// 取得：ボタン：「スッテキング」
        /// </summary>
        public static string CommonCaption_Stakeout
        {
            get
            {
                return Properties.Resources.CommonCaption_Stakeout;
            }
        }

        /// <summary>
        /// 取得：ボタン：「サーベイ」
        /// </summary>
        public static string CommonCaption_Survey
        {
            get
            {
                return Properties.Resources.CommonCaption_Survey;
            }
        }

        /// <summary>
        /// 取得：ボタン：「リセット」
        /// </summary>
        public static string CommonCaption_Reset
        {
            get
            {
                return Properties.Resources.CommonCaption_Reset;
            }
        }

        /// <summary>
        /// 取得：ボタン：「開始」
        /// </summary>
        public static string CommonCaption_Start
        {
            get
            {
                return Properties.Resources.CommonCaption_Start;
            }
        }

        /// <summary>
        /// 取得：ボタン：「0」
        /// </summary>
        public static string CommonCaption_0Set
        {
            get
            {
                // Reads the HASetupTitle_HA0 entry instead of an entry named after the property.
                return Properties.Resources.HASetupTitle_HA0;
            }
        }

        /// <summary>
        /// 取得：メニュー：「メニュー」
        /// </summary>
        public static string CommonMenu_Application
        {
            get
            {
                // The property drops the Item part of the name: CommonMenu_Application reads
                // CommonMenuItem_Application.
                return Properties.Resources.CommonMenuItem_Application;
            }
        }

        /// <summary>
        /// 取得：メニュー：「ヘルプ」
        /// </summary>
        public static string CommonMenu_Help
        {
            get
            {
                // Same mapping as above: CommonMenu_ properties read CommonMenuItem_ entries.
                return Properties.Resources.CommonMenuItem_Help;
            }
        }

        /// <summary>
        /// 取得：メニュー：「終了」
        /// </summary>
        public static string CommonMenu_Exit
        {
            get
            {
                return Properties.Resources.CommonMenuItem_Exit;
            }
        }

        /// <summary>
        /// 取得：メニュー：「終了しますか？」
        /// </summary>
        public static string CommonMenu_ExitAsk
        {
            get
            {
                // Reads CommonMenuItem_ExitAsk; the text is only returned here, and the
                // confirmation itself is handled by the caller.
                return Properties.Resources.CommonMenuItem_ExitAsk;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「入力結果を確認してください。」
        /// </summary>
        public static string CommonCaption_ConfirmationMap
        {
            get
            {
                return Properties.Resources.CommonCaption_ConfirmationMap;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「ブルートゥース」
        /// </summary>
        public static string CommunicationsMsg_BTNone
        {
            get
            {
                // Properties named CommunicationsMsg_ read entries named CommunicationsMessage_;
                // this mapping repeats for each such property below.
                return Properties.Resources.CommunicationsMessage_BTNone;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「精測開始の確認」
        /// </summary>
        public static string Communications_MsrConfirm
        {
            get
            {
                // Communications_ properties without Msg read entries with exactly the same name.
                return Properties.Resources.Communications_MsrConfirm;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「接続中」
        /// </summary>
        public static string Communications_Connecting
        {
            get
            {
                return Properties.Resources.Communications_Connecting;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「リトライ中」
        /// </summary>
        public static string Communications_ReConnecting
        {
            get
            {
                return Properties.Resources.Communications_ReConnecting;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「接続を再試行します」
        /// </summary>
        public static string CommunicationsMsg_ReConnecting
        {
            get
            {
                return Properties.Resources.CommunicationsMessage_ReConnecting;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「接続に成功しました。」
        /// </summary>
        public static string CommunicationsMsg_ReConnectSuccess
        {
            get
            {
                return Properties.Resources.CommunicationsMessage_ReConnectSuccess;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「接続に失敗しました。」
        /// </summary>
        public static string CommunicationsMsg_ReConnectFail
        {
            get
            {
                return Properties.Resources.CommunicationsMessage_ReConnectFail;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「機器に接続できました。」
        /// </summary>
        public static string CommunicationsMsg_ConnectSuccess
        {
            get
            {
                return Properties.Resources.CommunicationsMessage_ConnectSuccess;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「機器に接続できませんでした。」
        /// </summary>
        public static string CommunicationsMsg_ConnectFail
        {
            get
            {
                return Properties.Resources.CommunicationsMessage_ConnectFail;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「接続できません。  チャンネルＩＤを確認してください。」
        /// </summary>
        public static string CommunicationsMsg_ConnectFailCheckChannelID
        {
            get
            {
                // Reads the channel-ID variant of the connection failure text; the caller picks
                // which failure entry to show.
                return Properties.Resources.CommunicationsMessage_ConnectFailCheckChannelID;
            }
        }
        /// <summary>
        /// 取得：メッセージ：「接続できません。バッテリーがが切れていないか確認してください。」
        /// </summary>
        public static string CommunicationsMsg_ConnectFailCheckBattery
        {
            get
            {
                return Properties.Resources.CommunicationsMessage_ConnectFailCheckBattery;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「精測に成功しました。」
        /// </summary>
        public static string CommunicationsMsg_MeasureSuccess
        {
            get
            {
                // Success and failure of a measurement are separate entries, read by
                // MeasureSuccess and MeasureFail.
                return Properties.Resources.CommunicationsMessage_MeasureSuccess;
            }
        }

        /// <summary>
        /// メッセージ：「精測中」
        /// </summary>
        public static string Communications_Measuring
        {
            get
            {
                return Properties.Resources.Communications_Measuring;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「精測に失敗しました。」
        /// </summary>
        public static string CommunicationsMsg_MeasureFail
        {
            get
            {
                return Properties.Resources.CommunicationsMessage_MeasureFail;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「機器に接続してください。」
        /// </summary>
        public static string CommunicationsMsg_ConnectDevice
        {
            get
            {
                return Properties.Resources.CommunicationsMessage_ConnectDevice;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「接続が切断されました」
        /// </summary>
        public static string CommunicationsMsg_IsDisconnect
        {
            get
            {
                return Properties.Resources.CommunicationsMessage_IsDisconnect;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「操作できません。」
        /// </summary>
        public static string CommunicationsMsg_CannnotControl
        {
            get
            {
                return Properties.Resources.CommunicationsMessage_CannnotControl;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「精測に失敗しました。」
        /// </summary>
        public static string CommuicationsMsg_CheckMeasure
        {
            get
            {
                // The property is spelled CommuicationsMsg_CheckMeasure and reads
                // CommunicationsMessage_CheckMeasure, so any search by name has to use this
                // spelling.
                return Properties.Resources.CommunicationsMessage_CheckMeasure;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「XSECワークフローの完了には、\n 追加で2点の打点要求が\n必要です。」
        /// </summary>
        public static string XSectionMessage_StationSetup
        {
            get
            {
                // Reads SurveyXSectionWidthMessage_EndSurveyStation; the property name and the
                // entry name share nothing but the cross-section prefix.
                return Properties.Resources.SurveyXSectionWidthMessage_EndSurveyStation;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「バッテリー残量 ゼロ \nバッテリー交換してください」
        /// </summary>
        public static string CommonMessage_BatteryEmpty
        {
            get
            {
                // BatteryEmpty and BatteryLow are separate entries; choosing between them is left
                // to the caller.
                return Properties.Resources.CommonMessage_BatteryEmpty;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「バッテリー残量 少量　\n充電してください」
        /// </summary>
        public static string CommonMessage_BatteryLow
        {
            get
            {
                return Properties.Resources.CommonMessage_BatteryLow;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「実行中です。」
        /// </summary>
        public static string CommonMessage_ProgressDoing
        {
            get
            {
                // The Progress entries below each return one fixed text, with no placeholder
                // filled in here.
                return Properties.Resources.CommonMessage_ProgressDoing;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「作成中です。」
        /// </summary>
        public static string CommonMessage_ProgressCreating
        {
            get
            {
                return Properties.Resources.CommonMessage_ProgressCreating;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「削除中です。」
        /// </summary>
        public static string CommonMessage_ProgressDeleting
        {
            get
            {
                return Properties.Resources.CommonMessage_ProgressDeleting;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「接続中です。」
        /// </summary>
        public static string CommonMessage_ProgressConnecting
        {
            get
            {
                return Properties.Resources.CommonMessage_ProgressConnecting;
            }
        }

        /// <summary>
        /// 取得：メッセージ：「検索中です。」
        /// </summary>
        public static string CommonMessage_ProgressSearching
        {
            get
            {
                return Properties.Resources.CommonMessage_ProgressSearching;
            }
        }

        /// <summary>
        /// 取得：画面タイトル表題：「リスト」
        /// </summary>
        public static string CommonItem_List
        {
            get
            {
                return Properties.Resources.CommonItem_List;
            }
        }

        /// <summary>
        /// 取得：画面タイトル表題：「マップ」
        /// </summary>
        public static string CommonItem_Map
        {
            get
            {
                return Properties.Resources.CommonItem_Map;
            }
        }

        /// <summary>
        /// 取得：画面タイトル表題：「断面」
        /// </summary>
        public static string CommonItem_XSection
        {
            get
            {
                return Properties.Resources.CommonItem_XSection;
            }
        }

        /// <summary>
        /// 取得：画面タイトル表題：「断面(搾り2点計算)」
        /// </summary>
        public static string CommonItem_XSectionUser
        {
            get
            {
                return Properties.Resources.CommonItem_XSectionUser;
            }
        }

        /// <summary>
        /// 取得：画面タイトル表題：「測定」
        /// </summary>
        public static string CommonItem_XSectionMeasure
        {
            get
            {
                // Reads FormCtrlView_Measure, not a CommonItem_ entry, so this title shares its
                // text with that view caption.
                return Properties.Resources.FormCtrlView_Measure;
            }
        }

        /// <summary>
        /// 取得：画面タイトル表題：「結果」
        /// </summary>
        public static string CommonItem_XSectionResult
        {
            get
            {
                // Returns a CommonItem_ entry that is separate from CommonCaption_Results, even
                // though both are result headings.
                return Properties.Resources.CommonItem_XSectionResult;
            }
        }

        /// <summary>
        /// 取得：画面タイトル表題：「スケッチ」
        /// </summary>
        public static string CommonItem_XSectionMsrMap
        {
            get
            {
                return Properties.Resources.CommonItem_XSectionMsrMap;
            }
        }

        /// <summary>
        /// 取得：見出し：「詳細」
        /// </summary>
        public static string CommonItem_Detail
        {
            get
            {
                return Properties.Resources.CommonItem_Detail;
            }
        }

        /// <summary>
        /// 取得：見出し：「入力」
        /// </summary>
        public static string CommonItem_Input
        {
            get
            {
                return Properties.Resources.CommonItem_Input;
            }
        }

        /// <summary>
        /// 取得：見出し：「結果」
        /// </summary>
        public static string CommonCaption_Results
        {
            get
            {
                return Properties.Resources.CommonCaption_Results;
            }
        }

        /// <summary>
        /// 取得：見出し：「路線名」
        /// </summary>
        public static string CommonItem_RoadName
        {
            get
            {
                // Reads RoadManagerRoad_Name from the road manager group of entries.
                return Properties.Resources.RoadManagerRoad_Name;
            }
        }

        /// <summary>
        /// 取得：見出し：「点名」
        /// </summary>
        public static string CommonItem_PointName
        {
            get
            {
                // Reads CommonDetail_PointName, although the property uses the CommonItem_ prefix.
                return Properties.Resources.CommonDetail_PointName;
            }
        }

        /// <summary>
        /// 取得：見出し：「座標選択」
        /// </summary>
        public static string CommonItem_KnownPointSelect
        {
            get
            {
                return Properties.Resources.CommonItem_KnownPointSelect;
            }
        }

        /// <summary>
        /// 取得：メニュー：「削除」
        /// </summary>
        public static string CommonMenuItem_Delete
        {
            get
            {
                // Menu properties here keep the full CommonMenuItem_ prefix, unlike CommonMenu_
                // above.
                return Properties.Resources.CommonMenuItem_Delete;
            }
        }

        /// <summary>
        /// 取得：メニュー：「座標を選ぶ」
        /// </summary>
        public static string CommonMenuItem_CoordSelect
        {
            get
            {
                return Properties.Resources.CommonMenuItem_CoordSelect;
            }
        }

        /// <summary>
        /// 取得：見出し：「測定結果」
        /// </summary>
        public static string CommonTitle_MeasureResult
        {
            get
            {
                return Properties.Resources.CommonTitle_MeasureResult;
            }
        }

        /// <summary>
        /// 取得：見出し：「ステーキング結果」
        /// </summary>
        public static string StakeoutResult_Title
        {
            get
            {
                // Same-name pass-through; the property name matches its entry.
                return Properties.Resources.StakeoutResult_Title;
            }
        }
    }
}
