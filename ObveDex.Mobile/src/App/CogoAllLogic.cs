/*
 * Bundles the five per-screen calculation objects of the coordinate calculations (intersection,
 * angle-distance, offset, road width stake and area division) into one holder, so they can be
 * passed around together. CogoSaveCoordTool, for example, picks the member that matches the
 * current calculation type. Every member is set through the five-argument constructor, and any of
 * them may be null. StakeoutDivisionLogic alone also has a public setter.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App {
    ///<summary>
    /// 各座標計算のデータを組み合わせたクラスです。
    ///</summary>
    public class CogoAllLogic {

        /// <summary>
        /// Kept private so an instance can only be made with all five calculation objects supplied.
        /// </summary>
        private CogoAllLogic() {
        }

        ///<summary>
        /// CogoAllLogicのインスタンスを構築するための引数付きのコンストラクタです。
        ///</summary>
        ///<param name="cogoIntersectionLogic">カゴ計算（交点計算）のパラメータ</param>
        ///<param name="angleDistanceData">カゴ計算（角度距離法計算）のパラメータ</param>
        ///<param name="stakeoutOffsetLogic">カゴ計算（オフセット検測計算）のパラメータ</param>
        ///<param name="stakeoutRoadPointLogic">カゴ計算（道路幅杭計算）のパラメータ</param>
        ///<param name="stakeoutDivisionLogic">カゴ計算（面積等分割計算）のパラメータ</param>
        public CogoAllLogic(
            CogoIntersectionLogic cogoIntersectionLogic,
            CogoAngleDistanceLogic angleDistanceData,
            BaseStakeoutOffsetLogic stakeoutOffsetLogic,
            StakeoutRoadPointLogic stakeoutRoadPointLogic,
            BaseStakeoutDivisionLogic stakeoutDivisionLogic
            ) {
            // Arguments are stored as given. The angle-distance argument is named
            // angleDistanceData but fills CogoAngleDistanceLogic.
            this.CogoIntersectionLogic = cogoIntersectionLogic;
            this.CogoAngleDistanceLogic = angleDistanceData;
            this.StakeoutOffsetLogic = stakeoutOffsetLogic;
            this.StakeoutRoadPointLogic = stakeoutRoadPointLogic;
            this.StakeoutDivisionLogic = stakeoutDivisionLogic;
        }

        ///<summary>
        /// カゴ計算（交点計算）のパラメータです。
        ///</summary>
        public CogoIntersectionLogic CogoIntersectionLogic { get; private set; }

        ///<summary>
        /// カゴ計算（角度距離法計算）のパラメータです。
        ///</summary>
        public CogoAngleDistanceLogic CogoAngleDistanceLogic { get; private set; }

        /// <summary>
        /// カゴ計算（オフセット検測計算）のパラメータです。
        /// </summary>
        public BaseStakeoutOffsetLogic StakeoutOffsetLogic { get; private set; }

        /// <summary>
        /// カゴ計算（道路幅杭計算）のパラメータです。
        /// </summary>
        public StakeoutRoadPointLogic StakeoutRoadPointLogic { get; private set; }

        /// <summary>
        /// カゴ計算（面積等分割計算）のパラメータです。
        /// </summary>
        public BaseStakeoutDivisionLogic StakeoutDivisionLogic { get; set; }
    }
}
