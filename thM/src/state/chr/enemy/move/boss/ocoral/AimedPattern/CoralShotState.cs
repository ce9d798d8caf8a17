using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.AimedPattern
{
	/// <summary>
	/// ボス(ろくち8の1)の攻撃ＡＩです。
	/// </summary>
	internal sealed class CoralShotState : CState<CVariableOwner, object>
	{
		public static readonly IState<CVariableOwner, object> instance = new CoralShotState();
		/// <summary>
		/// Length, in frames, of the ramp from sparse to dense fire. After it ends, the state hands
		/// over to CAICoralRain.
		/// </summary>
		private const int EXPIRES = 390;

		/// <summary>
		/// <see cref="CoralShotState"/>クラスの<see langword="private"/>コンストラクタです。
		/// </summary>
		private CoralShotState()
		{
		}

		/// <summary>【CState】セットアップを行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
		}

		/// <summary>【CState】思考を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			int counter = entity.counter;
			// The null check keeps a transition already queued elsewhere from being overwritten.
			if(counter >= EXPIRES && entity.nextState == null)
				entity.nextState = CAICoralRain.coral;
			// Runs from 0 to 1 over 390 frames and stays at 1 after that.
			float amount = CInterpolate.amountLinearClamp(counter, EXPIRES);
			// The fire interval shrinks from 60 to 5 frames and never reaches 0. Because span
			// changes as the counter rises, gaps between shots are uneven. Counter 0 always fires.
			int span = (int)MathHelper.Lerp(60, 5, amount);
			if(counter % span == 0)
			{
				CGame.se.play(EAudioIndex.tan00.getAsset());
				CShot shot = CShotManager.enemy.createDelayShot(
					CStateShotDefault.enemy,
					chr.shot.anime.CStateStatic.redCard,
					enemy.position,
					5);
				// Start speed ramps from 1 to 4.
				float speed = MathHelper.Lerp(1.0f, 4.0f, amount);
				shot.velocity = new Vector2(0.0f, speed);
				shot.accelerate = new Vector2(0.0f, -0.01f);
				speed *= 0.6f;
				// The limit is the square of 0.6·speed. Speed 4 gives 2.4² = 5.76; speed 1 gives
				// 0.36.
				shot.velocityLimit = speed * speed;
			}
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
