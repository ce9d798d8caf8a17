/*
 * Gives the CPU-controlled Cirno its shot behavior. It names CShotAIFire as the firing state, and
 * a bomb request sets the player's bomb AI to CBombAIMain.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using nb = brarozo.nineball.util.Debug.assert;

using brarozo.thM.entity.menu;
using brarozo.thM.state.font.menu;
using brarozo.thM.state.chr.player;
using brarozo.thM.state.chr.player.ai.bomb.cirno;

namespace brarozo.thM.state.chr.player.ai.shot.cirno
{
	/// <summary>CPUに操作されるチルノの自弾発射用AIです。</summary>
	sealed class CShotAICirno : CAIShotBase
	{
		/// <summary>シングルトンインスタンス。</summary>
		public static readonly IState<CEntity, object>
			instance = new CShotAICirno();

		/// <summary>プライベートコンストラクタ。</summary>
		private CShotAICirno() { }
		
		protected override IState shotState
		{ get { return CShotAIFire.instance; } }

		protected override void bomb(CEntity entity, GameTime gameTime)
		{
			// The bomb AI's state is only scheduled here through nextState.
			player.aiBomb.nextState = CBombAIMain.instance;
		}
	}
}
