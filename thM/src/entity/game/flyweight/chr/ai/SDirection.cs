/*
 * Pairs a counter value with the action to run on a shot when that counter is reached; a plain
 * value holder with no logic of its own.
 */
namespace brarozo.thM.entity.game.flyweight.chr.ai
{
	using System;

	/// <summary>指定カウンタで実行する弾の演出</summary>
	internal struct SDirection
	{
		/// <summary>実行するカウンタ</summary>
		public int counter;

		/// <summary>実行する処理</summary>
		public Action<CShotBase> action;

		/// <summary>構造体を初期化</summary>
		/// <param name="counter">実行するカウンタ</param>
		/// <param name="action">実行する処理</param>
		public SDirection(int counter, Action<CShotBase> action)
		{
			this.counter = counter;
			this.action = action;
		}
	}
}
