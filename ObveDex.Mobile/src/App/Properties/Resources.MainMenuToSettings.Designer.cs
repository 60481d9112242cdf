namespace ObveDex.Mobile.App.Properties {
    /// <summary>
    ///   形態指定の文字列などを探すための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder が、ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    public partial class Resources {

        /// <summary>
        ///   ルート選択操作を続けるかを問い合わせます。
        /// </summary>
        internal static string MainMenuMessage_SelectRoad {
            get {
                return ResourceManager.GetString("MainMenuMessage_SelectRoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ステーション設定操作を続けるかを問い合わせます。
        /// </summary>
        internal static string MainMenuMessage_SelectStationSetup {
            get {
                return ResourceManager.GetString("MainMenuMessage_SelectStationSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   イレギュラー操作を続けるかを問い合わせます。%0: イレギュラー名
        /// </summary>
        internal static string MainMenuMessage_SetCoordTrans {
            get {
                return ResourceManager.GetString("MainMenuMessage_SetCoordTrans", resourceCulture);
            }
        }
        
        /// <summary>
        ///   シャットダウン操作を続けるかを問い合わせます。
        /// </summary>
        internal static string MainMenuMessage_Shutdown {
            get {
                return ResourceManager.GetString("MainMenuMessage_Shutdown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   メニュー 表示 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MeasureMenuItem_DisplayItem {
            get {
                return ResourceManager.GetString("MeasureMenuItem_DisplayItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   傾斜補正 を開始 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MeasureMenuItem_StartAngleUpdate {
            get {
                return ResourceManager.GetString("MeasureMenuItem_StartAngleUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   事前測定 開始 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MeasureMenuItem_StartPreMeasure {
            get {
                return ResourceManager.GetString("MeasureMenuItem_StartPreMeasure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   傾斜補正 を 停止 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MeasureMenuItem_StopAngleUpdate {
            get {
                return ResourceManager.GetString("MeasureMenuItem_StopAngleUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GNSS衛星設定 ガリレオを使う の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MeasureSettingGNSS_UseGalileo {
            get {
                return ResourceManager.GetString("MeasureSettingGNSS_UseGalileo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GNSS衛星設定 グロナスを使う の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MeasureSettingGNSS_UseGlonass {
            get {
                return ResourceManager.GetString("MeasureSettingGNSS_UseGlonass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GNSS衛星設定 グロナス・ガリレオを使う の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MeasureSettingGNSS_UseGlonassAndGalileo {
            get {
                return ResourceManager.GetString("MeasureSettingGNSS_UseGlonassAndGalileo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   斜距離 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string Menu_Survey_RemoteRDM {
            get {
                return ResourceManager.GetString("Menu_Survey_RemoteRDM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   â—Ž 連続で斜距離測定を実行してください の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string Menu_Survey_RemoteRDM_Continu {
            get {
                return ResourceManager.GetString("Menu_Survey_RemoteRDM_Continu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   高さ差 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string Menu_Survey_RemoteREM {
            get {
                return ResourceManager.GetString("Menu_Survey_RemoteREM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   選択された道路のXS座標計算 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string Menu_Survey_XSection_Coord {
            get {
                return ResourceManager.GetString("Menu_Survey_XSection_Coord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   選択された道路の幅員値 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string Menu_Survey_XSection_Road {
            get {
                return ResourceManager.GetString("Menu_Survey_XSection_Road", resourceCulture);
            }
        }
        
        /// <summary>
        ///   選択された道路の水路計算 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string Menu_Survey_XSection_WL {
            get {
                return ResourceManager.GetString("Menu_Survey_XSection_WL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   曲線が重なっています の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MessageIPCalcCurveOverlapError {
            get {
                return ResourceManager.GetString("MessageIPCalcCurveOverlapError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   曲線が重なっています。
        /// IP座標計算を終了します。 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MessageIPCalcCurveOverlapErrorExit {
            get {
                return ResourceManager.GetString("MessageIPCalcCurveOverlapErrorExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   クロソイド長が短すぎます の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MessageIPCalcHairpinConvexClothoidError {
            get {
                return ResourceManager.GetString("MessageIPCalcHairpinConvexClothoidError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   曲線が重なっています。
        /// IP座標計算を中止しますか？ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MessageIPCalcOverlapError {
            get {
                return ResourceManager.GetString("MessageIPCalcOverlapError", resourceCulture);
            }
        }

        /// <summary>
        ///   曲線が重なっています。
        /// IP座標計算を終了します。 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MessageIPCalcOverlapErrorExit {
            get {
                return ResourceManager.GetString("MessageIPCalcOverlapErrorExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ２点角度 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_2PtAngle {
            get {
                return ResourceManager.GetString("MsrPageTitle_2PtAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ２点距離 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_2PtDistance {
            get {
                return ResourceManager.GetString("MsrPageTitle_2PtDistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   座標 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_Coord {
            get {
                return ResourceManager.GetString("MsrPageTitle_Coord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   差分座標 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_DiffCoord {
            get {
                return ResourceManager.GetString("MsrPageTitle_DiffCoord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   距離 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_Distance {
            get {
                return ResourceManager.GetString("MsrPageTitle_Distance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   座標フォーム差分 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_FormCtrlDiff {
            get {
                return ResourceManager.GetString("MsrPageTitle_FormCtrlDiff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GNSS詳細情報 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_GNSSDetail {
            get {
                return ResourceManager.GetString("MsrPageTitle_GNSSDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GNSSワイド画面 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_GNSSWide {
            get {
                return ResourceManager.GetString("MsrPageTitle_GNSSWide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   緯度経度 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_LatLon {
            get {
                return ResourceManager.GetString("MsrPageTitle_LatLon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オフセット の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_Offset {
            get {
                return ResourceManager.GetString("MsrPageTitle_Offset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   内部精度詳細 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_Precision {
            get {
                return ResourceManager.GetString("MsrPageTitle_Precision", resourceCulture);
            }
        }
        
        /// <summary>
        ///   専用画面 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_Raw {
            get {
                return ResourceManager.GetString("MsrPageTitle_Raw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   道路 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_Road {
            get {
                return ResourceManager.GetString("MsrPageTitle_Road", resourceCulture);
            }
        }
        
        /// <summary>
        ///   法面 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_Slope {
            get {
                return ResourceManager.GetString("MsrPageTitle_Slope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   杭打ち差分 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_StakeoutDiff {
            get {
                return ResourceManager.GetString("MsrPageTitle_StakeoutDiff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   杭打ち方位差 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string MsrPageTitle_StakeoutHA {
            get {
                return ResourceManager.GetString("MsrPageTitle_StakeoutHA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   確定点はありません の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string ObservationMessage {
            get {
                return ResourceManager.GetString("ObservationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   確定点 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string ObservationPoint {
            get {
                return ResourceManager.GetString("ObservationPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   計算値：t の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string Offset_HeightCalc {
            get {
                return ResourceManager.GetString("Offset_HeightCalc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   固定値：c の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string Offset_HeightConst {
            get {
                return ResourceManager.GetString("Offset_HeightConst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オーバー の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string OverrangeString {
            get {
                return ResourceManager.GetString("OverrangeString", resourceCulture);
            }
        }

        /// <summary>
        ///   ＋ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerBrake_After {
            get {
                return ResourceManager.GetString("RoadManagerBrake_After", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ー の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerBrake_Before {
            get {
                return ResourceManager.GetString("RoadManagerBrake_Before", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Odo の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerBrake_Offset {
            get {
                return ResourceManager.GetString("RoadManagerBrake_Offset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BP の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerBrake_Point {
            get {
                return ResourceManager.GetString("RoadManagerBrake_Point", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ブレーキポイント作成に失敗しました </br>先頭IP及び始点から設定範囲内でないか確認して下さい の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerBrakeMessage_CannotCreateBrakePoint {
            get {
                return ResourceManager.GetString("RoadManagerBrakeMessage_CannotCreateBrakePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   始点からのブレーキ点の距離を入力してください の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerBrakeMessage_InputBrakeAfterPoint {
            get {
                return ResourceManager.GetString("RoadManagerBrakeMessage_InputBrakeAfterPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   中線要素 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerCenterLine_Element {
            get {
                return ResourceManager.GetString("RoadManagerCenterLine_Element", resourceCulture);
            }
        }
        
        /// <summary>
        ///   要素を直接入力する </br>または新規中線を初めから作成しますか？ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerCenterLine_Input {
            get {
                return ResourceManager.GetString("RoadManagerCenterLine_Input", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＋ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerCenterLine_Plus {
            get {
                return ResourceManager.GetString("RoadManagerCenterLine_Plus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   単測点 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerCenterLine_Prime {
            get {
                return ResourceManager.GetString("RoadManagerCenterLine_Prime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   新規中線作成 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerCenterLine_Title {
            get {
                return ResourceManager.GetString("RoadManagerCenterLine_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   道路新規作成 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerCreate_Title {
            get {
                return ResourceManager.GetString("RoadManagerCreate_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   累加距離 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_CumulativeDist {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_CumulativeDist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   終点Ａｄｄ.ｄｉｓｔ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_EndAddDist {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_EndAddDist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   終点測点 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_EndStationNO {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_EndStationNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   方向角－距離 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_InputMethodAngleDistance {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_InputMethodAngleDistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   要素 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_InputMethodElement {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_InputMethodElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＩＰ座標－接線角 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_InputMethodIPAD {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_InputMethodIPAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＩＰ座標－曲線長 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_InputMethodIPCD {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_InputMethodIPCD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   曲線長 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_Length {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   作成法 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_Method {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_Method", resourceCulture);
            }
        }
        
        /// <summary>
        ///   名称 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_Name {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ピッチ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_Pitch {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_Pitch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ピッチ間隔 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_PitchIntervalSub {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_PitchIntervalSub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   始点Ａｄｄ.ｄｉｓｔ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_StartAddDist {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_StartAddDist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   始点測点 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerHorizontal_StartStationNO {
            get {
                return ResourceManager.GetString("RoadManagerHorizontal_StartStationNO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerMap_All {
            get {
                return ResourceManager.GetString("RoadManagerMap_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   上下線計画 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerMap_Item {
            get {
                return ResourceManager.GetString("RoadManagerMap_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縦断 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerMap_Vertical {
            get {
                return ResourceManager.GetString("RoadManagerMap_Vertical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横断 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerMap_XSection {
            get {
                return ResourceManager.GetString("RoadManagerMap_XSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   道路名称を入力してください の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerMessage_InputRoadName {
            get {
                return ResourceManager.GetString("RoadManagerMessage_InputRoadName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   チェック可能な道路長を超えました の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerMessage_OverRoadLength {
            get {
                return ResourceManager.GetString("RoadManagerMessage_OverRoadLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理中...しばらくお待ちください の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerMessage_Progress {
            get {
                return ResourceManager.GetString("RoadManagerMessage_Progress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   上下線は作成できません </br>同じ名称の道路が登録されています。 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerMessage_SameRoadName {
            get {
                return ResourceManager.GetString("RoadManagerMessage_SameRoadName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ａ１ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_A1 {
            get {
                return ResourceManager.GetString("RoadManagerRoad_A1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ａ２ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_A2 {
            get {
                return ResourceManager.GetString("RoadManagerRoad_A2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BPからIPへの角度 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_BPtoIPAngle {
            get {
                return ResourceManager.GetString("RoadManagerRoad_BPtoIPAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BPからIPへの長さ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_BPtoIPLength {
            get {
                return ResourceManager.GetString("RoadManagerRoad_BPtoIPLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   時計 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_Clockwise {
            get {
                return ResourceManager.GetString("RoadManagerRoad_Clockwise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   クロソイド の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_Clothoid {
            get {
                return ResourceManager.GetString("RoadManagerRoad_Clothoid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   クロソイド長 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_ClothoidLength {
            get {
                return ResourceManager.GetString("RoadManagerRoad_ClothoidLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   R パラメータ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_ClothoidParameter {
            get {
                return ResourceManager.GetString("RoadManagerRoad_ClothoidParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   R パラメータ： の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_ClothoidParameterColon {
            get {
                return ResourceManager.GetString("RoadManagerRoad_ClothoidParameterColon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   反時計 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_Counterclockwise {
            get {
                return ResourceManager.GetString("RoadManagerRoad_Counterclockwise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   曲線 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_Curve {
            get {
                return ResourceManager.GetString("RoadManagerRoad_Curve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   曲線長 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_CurveLength {
            get {
                return ResourceManager.GetString("RoadManagerRoad_CurveLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   曲線種類 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_CurveType {
            get {
                return ResourceManager.GetString("RoadManagerRoad_CurveType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   直線 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_Direct {
            get {
                return ResourceManager.GetString("RoadManagerRoad_Direct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   要素 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_Element {
            get {
                return ResourceManager.GetString("RoadManagerRoad_Element", resourceCulture);
            }
        }
        
        /// <summary>
        ///   要素名 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_ElementName {
            get {
                return ResourceManager.GetString("RoadManagerRoad_ElementName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   要素図 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_ElemMap {
            get {
                return ResourceManager.GetString("RoadManagerRoad_ElemMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   終点 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_EndPoint {
            get {
                return ResourceManager.GetString("RoadManagerRoad_EndPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   終点名 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_EndPointName {
            get {
                return ResourceManager.GetString("RoadManagerRoad_EndPointName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   終点単測点 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_EndPrimePoint {
            get {
                return ResourceManager.GetString("RoadManagerRoad_EndPrimePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   終点半径 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_EndRadius {
            get {
                return ResourceManager.GetString("RoadManagerRoad_EndRadius", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ヘアピン の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_Hairpin {
            get {
                return ResourceManager.GetString("RoadManagerRoad_Hairpin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ｉ-Ａ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_IA {
            get {
                return ResourceManager.GetString("RoadManagerRoad_IA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   IP長 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_IPLength {
            get {
                return ResourceManager.GetString("RoadManagerRoad_IPLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＩＰ名 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_IPName {
            get {
                return ResourceManager.GetString("RoadManagerRoad_IPName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   直線 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_Line {
            get {
                return ResourceManager.GetString("RoadManagerRoad_Line", resourceCulture);
            }
        }
        
        /// <summary>
        ///   直線長 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_LineLength {
            get {
                return ResourceManager.GetString("RoadManagerRoad_LineLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   名前 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_Name {
            get {
                return ResourceManager.GetString("RoadManagerRoad_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   始点単測点 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_PrePrimePoint {
            get {
                return ResourceManager.GetString("RoadManagerRoad_PrePrimePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   該当IP座標 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_RefIP {
            get {
                return ResourceManager.GetString("RoadManagerRoad_RefIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   部分長 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_SegmentLength {
            get {
                return ResourceManager.GetString("RoadManagerRoad_SegmentLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   始点名 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_StartPointName {
            get {
                return ResourceManager.GetString("RoadManagerRoad_StartPointName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   始点単測点 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_StartPrimePoint {
            get {
                return ResourceManager.GetString("RoadManagerRoad_StartPrimePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   始点半径 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_StartRadius {
            get {
                return ResourceManager.GetString("RoadManagerRoad_StartRadius", resourceCulture);
            }
        }
        
        /// <summary>
        ///   半径 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_StartRadiusR1 {
            get {
                return ResourceManager.GetString("RoadManagerRoad_StartRadiusR1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   接線角 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_TangentAngle {
            get {
                return ResourceManager.GetString("RoadManagerRoad_TangentAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   要素種 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerRoad_Type {
            get {
                return ResourceManager.GetString("RoadManagerRoad_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   種類 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerVertical_Type {
            get {
                return ResourceManager.GetString("RoadManagerVertical_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縦断勾配 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerVertical_VRate {
            get {
                return ResourceManager.GetString("RoadManagerVertical_VRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   編成図 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_BuildForm {
            get {
                return ResourceManager.GetString("RoadManagerXSection_BuildForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   基準 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_CL {
            get {
                return ResourceManager.GetString("RoadManagerXSection_CL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   方向角 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_DirectionAngle {
            get {
                return ResourceManager.GetString("RoadManagerXSection_DirectionAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   方位角求距基準点 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_DirectionAngleRefPtTitle {
            get {
                return ResourceManager.GetString("RoadManagerXSection_DirectionAngleRefPtTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   法高 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_FH {
            get {
                return ResourceManager.GetString("RoadManagerXSection_FH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   測点 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_Length {
            get {
                return ResourceManager.GetString("RoadManagerXSection_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ライン断ち の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_Line {
            get {
                return ResourceManager.GetString("RoadManagerXSection_Line", resourceCulture);
            }
        }
        
        /// <summary>
        ///   名称 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_Name {
            get {
                return ResourceManager.GetString("RoadManagerXSection_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   選択 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_Select {
            get {
                return ResourceManager.GetString("RoadManagerXSection_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横断追加 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_XEditGroupBoxAdd {
            get {
                return ResourceManager.GetString("RoadManagerXSection_XEditGroupBoxAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横断編集 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_XEditGroupBoxEdit {
            get {
                return ResourceManager.GetString("RoadManagerXSection_XEditGroupBoxEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横断挿入 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_XEditGroupBoxInsert {
            get {
                return ResourceManager.GetString("RoadManagerXSection_XEditGroupBoxInsert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横断種別 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadManagerXSection_XSectTypeName {
            get {
                return ResourceManager.GetString("RoadManagerXSection_XSectTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   中心線に同じ累加距離が既に存在します </br>ＩＰ座標を修正して下さい の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_AlreadyExistPlusSameCumulative {
            get {
                return ResourceManager.GetString("RoadPlanMessage_AlreadyExistPlusSameCumulative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＋杭は既に存在しています </br>途中杭を修正して下さい の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_AlreadyExistPlusStake {
            get {
                return ResourceManager.GetString("RoadPlanMessage_AlreadyExistPlusStake", resourceCulture);
            }
        }
        
        /// <summary>
        ///   卵型クロソイドが計算できません </br>IPの半径，クロソイドパラメータを入力して再操作して下さい の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_CannotCalcEggClothoid {
            get {
                return ResourceManager.GetString("RoadPlanMessage_CannotCalcEggClothoid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定された加距離内では＋杭を作成できません の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_CannotCreatePlus {
            get {
                return ResourceManager.GetString("RoadPlanMessage_CannotCreatePlus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＋杭が作れません </br>中心線を作成してください の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_CannotCreatePlusNoCreateCenterLine {
            get {
                return ResourceManager.GetString("RoadPlanMessage_CannotCreatePlusNoCreateCenterLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   起点は削除できません の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_CannotDeleteBeginning {
            get {
                return ResourceManager.GetString("RoadPlanMessage_CannotDeleteBeginning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   起点の前に挿入できません の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_CannotInsertBeginning {
            get {
                return ResourceManager.GetString("RoadPlanMessage_CannotInsertBeginning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＋杭は終点位置を参照位置基準には設定できません。 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_CannotSetPlusEnd {
            get {
                return ResourceManager.GetString("RoadPlanMessage_CannotSetPlusEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＋杭の終点が逆始点終点と同じになってしまいます </br>要素計算条件を確認して下さい の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_CannotSetPlusReverseStartEnd {
            get {
                return ResourceManager.GetString("RoadPlanMessage_CannotSetPlusReverseStartEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＋杭は始点位置を参照位置基準には設定できません </br>中心線は始点より＋測点が小さくできません。 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_CannotSetPlusStart {
            get {
                return ResourceManager.GetString("RoadPlanMessage_CannotSetPlusStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＋杭始点終点を参照累加距離基準には設定できません </br>途中杭は前後の中心線と接続しなくなってしまいます。 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_CannotSetSameStartEnd {
            get {
                return ResourceManager.GetString("RoadPlanMessage_CannotSetSameStartEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   累加距離は必ず入力されていなければなりません の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_InputCumulative {
            get {
                return ResourceManager.GetString("RoadPlanMessage_InputCumulative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ヘアピン選択時はIAに曲線長を入力して下さい の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_InputCurveWhenHairpin {
            get {
                return ResourceManager.GetString("RoadPlanMessage_InputCurveWhenHairpin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   クロソイドパラメータ不正のため再計算して下さい つなげる要素：%0 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_InvalidClothoidPrm {
            get {
                return ResourceManager.GetString("RoadPlanMessage_InvalidClothoidPrm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ２つの要素が交差しています. の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_InvalidRadius {
            get {
                return ResourceManager.GetString("RoadPlanMessage_InvalidRadius", resourceCulture);
            }
        }
        
        /// <summary>
        ///   終点を選択して下さい の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_SelectEndPoint {
            get {
                return ResourceManager.GetString("RoadPlanMessage_SelectEndPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＩＰを選択して下さい の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_SelectIPPoint {
            get {
                return ResourceManager.GetString("RoadPlanMessage_SelectIPPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   始点を選択して下さい の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanMessage_SelectStartPoint {
            get {
                return ResourceManager.GetString("RoadPlanMessage_SelectStartPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   中心線データ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanSubMenu_CenterLineData {
            get {
                return ResourceManager.GetString("RoadPlanSubMenu_CenterLineData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縦断データ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanSubMenu_VerticalData {
            get {
                return ResourceManager.GetString("RoadPlanSubMenu_VerticalData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横断データ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanSubMenu_XSectionData {
            get {
                return ResourceManager.GetString("RoadPlanSubMenu_XSectionData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   曲線 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVeirtical_Curve {
            get {
                return ResourceManager.GetString("RoadPlanVeirtical_Curve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   加距離 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVertical_AddDist {
            get {
                return ResourceManager.GetString("RoadPlanVertical_AddDist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   曲線長 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVertical_CurveLength {
            get {
                return ResourceManager.GetString("RoadPlanVertical_CurveLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   計画高 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVertical_Elevation {
            get {
                return ResourceManager.GetString("RoadPlanVertical_Elevation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   進行方向勾配 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVertical_FrontSlope {
            get {
                return ResourceManager.GetString("RoadPlanVertical_FrontSlope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   名称 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVertical_PointName {
            get {
                return ResourceManager.GetString("RoadPlanVertical_PointName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   半径 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVertical_Radius {
            get {
                return ResourceManager.GetString("RoadPlanVertical_Radius", resourceCulture);
            }
        }
        
        /// <summary>
        ///   進行逆方向勾配 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVertical_RearSlope {
            get {
                return ResourceManager.GetString("RoadPlanVertical_RearSlope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   測点 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVertical_StationNo {
            get {
                return ResourceManager.GetString("RoadPlanVertical_StationNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縦断作成 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVertical_Title {
            get {
                return ResourceManager.GetString("RoadPlanVertical_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縦断情報が中心線情報の終点を越えています </br>中心線情報を終点まで作成してから再度操作してください の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVerticalMessage_CrossNext {
            get {
                return ResourceManager.GetString("RoadPlanVerticalMessage_CrossNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縦断情報が中心線情報の始点を越えています </br>中心線情報から始点まで作成してから再度操作してください の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVerticalMessage_CrossPrev {
            get {
                return ResourceManager.GetString("RoadPlanVerticalMessage_CrossPrev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縦断作成の途中で縦曲線の始点又は終点に当たるました </br>縦断作成を中止します。 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVerticalMessage_CrossPrevCurve {
            get {
                return ResourceManager.GetString("RoadPlanVerticalMessage_CrossPrevCurve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縦断情報が終点部以外に既に存在します の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVerticalMessage_ExistCrossNext {
            get {
                return ResourceManager.GetString("RoadPlanVerticalMessage_ExistCrossNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縦断情報が始点部以外に既に存在します の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVerticalMessage_ExistCrossPrev {
            get {
                return ResourceManager.GetString("RoadPlanVerticalMessage_ExistCrossPrev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   縦曲線の始点又は終点を含む縦断作成はできません。 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanVerticalMessage_NotPermitVerticalStartEndCurve {
            get {
                return ResourceManager.GetString("RoadPlanVerticalMessage_NotPermitVerticalStartEndCurve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   測点横断データ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSection_ConnectXSection {
            get {
                return ResourceManager.GetString("RoadPlanXSection_ConnectXSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横断複製 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSection_CopyXSection {
            get {
                return ResourceManager.GetString("RoadPlanXSection_CopyXSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横断名の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSection_CopyXSectionName {
            get {
                return ResourceManager.GetString("RoadPlanXSection_CopyXSectionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横断入力 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSection_InputPosition {
            get {
                return ResourceManager.GetString("RoadPlanXSection_InputPosition", resourceCulture);
            }
        }

        /// <summary>
        ///   左側 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSection_InputPositionLeft {
            get {
                return ResourceManager.GetString("RoadPlanXSection_InputPositionLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   右側 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSection_InputPositionRight {
            get {
                return ResourceManager.GetString("RoadPlanXSection_InputPositionRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横断オフセット算出 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSection_MenuItemOffset {
            get {
                return ResourceManager.GetString("RoadPlanXSection_MenuItemOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横断作成 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSection_Title {
            get {
                return ResourceManager.GetString("RoadPlanXSection_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   横断入力 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSection_TitleInput {
            get {
                return ResourceManager.GetString("RoadPlanXSection_TitleInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オフセット算出 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSection_TitleOffset {
            get {
                return ResourceManager.GetString("RoadPlanXSection_TitleOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   他の道路の半・逆路線を指定し比較横断名を参照して下さい の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSectionMessage_InputRefXSection {
            get {
                return ResourceManager.GetString("RoadPlanXSectionMessage_InputRefXSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ＩＰ座標を修正して下さい の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSectionMessage_SameCumulativeDistExistsHere {
            get {
                return ResourceManager.GetString("RoadPlanXSectionMessage_SameCumulativeDistExistsHere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   詳細情報 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSectionTab_DetailInfo {
            get {
                return ResourceManager.GetString("RoadPlanXSectionTab_DetailInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   要素 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadPlanXSectionTab_Element {
            get {
                return ResourceManager.GetString("RoadPlanXSectionTab_Element", resourceCulture);
            }
        }
        
        /// <summary>
        ///   高さ の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadRef_Height {
            get {
                return ResourceManager.GetString("RoadRef_Height", resourceCulture);
            }
        }
        
        /// <summary>
        ///   幅 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string RoadRef_Width {
            get {
                return ResourceManager.GetString("RoadRef_Width", resourceCulture);
            }
        }
        
        /// <summary>
        ///   気象補正 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string SettingsCorrection_Meteorological {
            get {
                return ResourceManager.GetString("SettingsCorrection_Meteorological", resourceCulture);
            }
        }
        
        /// <summary>
        ///   気圧補正 の検索に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string SettingsCorrection_Pressure {
            get {
                return ResourceManager.GetString("SettingsCorrection_Pressure", resourceCulture);
            }
        }
    }
}
