using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.manager;
namespace brarozo.thM.state.manager.gauge
{
	/// <summary>ゲージが盛り上がるAIです。</summary>
	internal sealed class CAIBar : CState<CEntity, CStateGauge>
	{
		/// <summary><see cref="CAIBar"/>の唯一のインスタンスです。</summary>
		public static readonly IState<CEntity, CStateGauge> instance
			= new CAIBar();

		/// <summary>
		/// <see cref="CAIBar"/>クラスの<see langword="private"/>コンストラクタです。
		/// </summary>
		private CAIBar() { }

		/// <summary>【CState】セットアップを行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		public override void setup(CEntity entity, CStateGauge privateMembers)
		{
		}

		/// <summary>【CState】思考を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void update(CEntity entity, CStateGauge privateMembers, Microsoft.Xna.Framework.GameTime gameTime)
		{
			// Fraction of the current life unit. With unitMaxLife 100, life 100 gives 0.99 and
			// life 101 gives 0, so a full unit never reads 1. Life 0 gives −0.01, because C#
			// remainder keeps the sign. unitMaxLife must not be zero.
			privateMembers.bar = (float)((CGauge.instance.character.life-1) % CGauge.instance.unitMaxLife) / CGauge.instance.unitMaxLife;
		}

		/// <summary>【CState】描画を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void draw(CEntity entity, CStateGauge privateMembers, Microsoft.Xna.Framework.GameTime gameTime)
		{
		}

		/// <summary>【CState】次のStateへの移行処理を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="nextState">Next State.</param>
		public override void teardown(CEntity entity, CStateGauge privateMembers, IState nextState)
		{
		}
	}
}
