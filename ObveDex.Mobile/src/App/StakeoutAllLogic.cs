/*
 * Bundles the five per-method stakeout logic objects (angle-distance, corner, division, offset and
 * road point) so they can be passed around as one value, and the static
 * StakeoutMsrRecordCoordTool.LogWrite reads whichever one matches the stakeout type when it writes
 * a log. Only the public constructor assigns the properties, and their private setters keep
 * outside code from replacing them; the private parameterless constructor leaves all of them null.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 杭打ち計算全ロジックのメインクラス
	/// </summary>
	public class StakeoutAllLogic
	{
		// メインFormの初期パラメータが無くてもいいように
		private StakeoutAllLogic()
		{
			;
		}

		public StakeoutAllLogic(
			// 各鎖状線ロジック
			StakeoutAngleDistanceLogic stakeoutAngleDistanceLogic,
			StakeoutCornerLogic stakeoutCornerLogic,
			BaseStakeoutDivisionLogic stakeoutDivisionLogic,
			BaseStakeoutOffsetLogic stakeoutOffsetLogic,
			StakeoutRoadPointLogic stakeoutRoadPointLogic
		)
		{
			this.StakeoutAngleDistanceLogic = stakeoutAngleDistanceLogic;
			this.StakeoutCornerLogic = stakeoutCornerLogic;
			this.StakeoutDivisionLogic = stakeoutDivisionLogic;
			this.StakeoutOffsetLogic = stakeoutOffsetLogic;
			this.StakeoutRoadPointLogic = stakeoutRoadPointLogic;
		}

		#region プロパティ

		public StakeoutAngleDistanceLogic StakeoutAngleDistanceLogic { get; private set; }

		public StakeoutCornerLogic StakeoutCornerLogic { get; private set; }

		public BaseStakeoutDivisionLogic StakeoutDivisionLogic { get; private set; }

		public BaseStakeoutOffsetLogic StakeoutOffsetLogic { get; private set; }

		public StakeoutRoadPointLogic StakeoutRoadPointLogic { get; private set; }

		#endregion
	}
}
