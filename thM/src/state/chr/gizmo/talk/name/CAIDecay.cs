using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
namespace brarozo.thM.state.chr.gizmo.talk.name
{
	/// <summary>
	/// 減退中を表わすAIです。
	/// </summary>
	/// <remarks>このクラスのStateの所有者は、<see cref="CCharacter"/>である事が前提です。</remarks>
	internal sealed class CAIDecay : CState<CVariableOwner, object>
	{
		public static readonly IState<CVariableOwner, object> instance
			= new CAIDecay();
		/// <summary>
		/// <see cref="CAIDecay"/>クラスの<see langword="private"/>コンストラクタです。
		/// </summary>
		private CAIDecay()
		{
		}

		/// <summary>【CState】セットアップを行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// The cast throws InvalidCastException if the owner is not a CCharacter.
			CCharacter chr = (CCharacter)entity.owner;
			chr.velocity = Vector2.Zero;
			entity.resetCounter();
		}

		/// <summary>【CState】思考を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			// Uses >= rather than ==, so fadeout keeps being requested every update from 220
			// frames after setup until the switch takes effect.
			if(entity.counter >= 220)
				entity.nextState = CAIFade.fadeout;
		}

		/// <summary>【CState】描画を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>【CState】次のStateへの移行処理を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="nextState">Next State.</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}
	}
}
