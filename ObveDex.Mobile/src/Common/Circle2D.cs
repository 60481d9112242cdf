using System;

namespace ObveDex.Mobile.Common
{
	/// <summary>
	/// 円
	/// </summary>
	public class Circle2D
	{
		public enum Status
		{
			General,			// ステータス OK
			Error,				// ステータス Error
		}

		#region メンバー変数

		private Coordinate m_cdCenter;		// 中心座標
		private double m_dblRadius;			// 半径

		#endregion

		#region 方法:コンストラクタ

		/// <summary>
		///	コンストラクタ
		/// </summary>
		public Circle2D()
		{
			// Coordinate is assigned field by field here, so it must be a value type.
			m_cdCenter.N = m_cdCenter.Z = m_cdCenter.E = 0;
			m_dblRadius = 0;
		}
		public Circle2D(Coordinate cdCenter, double dbRadius)
		{
			Setup(cdCenter, dbRadius);
		}

		#endregion

		#region 方法:設定

		/// <summary>
		/// セットアップ
		/// </summary>
		/// <param name="cdCenter">中心座標</param>
		/// <param name="dblRadius">半径</param>
		/// <returns>状態</returns>
		Status Setup(Coordinate cdCenter, double dblRadius)
		{
			// 未設定の場合
			if (!cdCenter.N.HasValue || !cdCenter.E.HasValue)
				return Status.Error;

			// 半径小さすぎるの場合
			if (Math.Abs(dblRadius) <= 0.00001)
				return Status.Error;

			m_cdCenter = cdCenter;	// 中心座標
			m_dblRadius = dblRadius;// 半径

			return Status.General;	// 通常
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// プロパティ：中心座標を得ます
		/// </summary>
		public Coordinate cdCenter
		{
			get { return m_cdCenter; }
		}

		/// <summary>
		/// プロパティ：半径を得ます
		/// </summary>
		public double radious
		{
			get { return m_dblRadius; }
		}

		#endregion
	}
}
