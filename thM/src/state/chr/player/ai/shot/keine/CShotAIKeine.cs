/*
 * Shot AI for one character that supplies CShotAIFire as the shot state and CBombAIMain as the
 * bomb to CAIShotBase.
 */
namespace brarozo.thM.state.chr.player.ai.shot.keine
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;

	/// <summary>
	/// ケーネ用のショットです。
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812", Justification = "このクラスはライブラリによってインスタンスが生成されます。")]
	internal sealed class CShotAIKeine : CAIShotBase
	{
		/// <summary>
		/// ショットの動作を返します。
		/// </summary>
		protected override IState shotState
		{
			// The base class queues this state on the shared shot entity whenever the shot button
			// is held and that entity is idle.
			get { return CShotAIFire.instance; }
		}
		/// <summary>
		/// このクラスのインスタンスを返します。
		/// </summary>
		public static readonly IState<CEntity, Object> instance = new CShotAIKeine();

		/// <summary>
		/// <see cref="CShotAIKeine"/>を初期化します。
		/// </summary>
		private CShotAIKeine()
			: base()
		{
		}

		/// <summary>
		/// ボムを出します。
		/// </summary>
		/// <param name="entity">実行するエンティティ。</param>
		/// <param name="gameTime">時間情報。</param>
		protected override void bomb(CEntity entity, GameTime gameTime)
		{
			// The base has already checked that aiBomb is idle and taken one bomb from stock
			// before calling this.
			player.aiBomb.nextState = CBombAIMain.instance;
		}
	}
}
