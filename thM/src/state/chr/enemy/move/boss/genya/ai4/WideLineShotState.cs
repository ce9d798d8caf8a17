/*
 * Boss AI state that fires fans of pink ring shots aimed at the player from the boss's position.
 * Volleys start every 60 counter ticks and quicken to every 40 once the counter passes 600. While
 * it is active, it points the user01 AI slot of the same boss at the right rotating laser state.
 * On teardown it puts that slot back to reserved, so the laser runs only alongside this state. The
 * entity is an AI slot whose owner must be a CEnemy.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.enemy.move.boss.genya.common;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.ai4
{
	/// <summary>
	/// [State]これは、ボスの思考AIです。
	/// 自機狙いのリング弾を扇状に放ち、時間の経過で発射間隔が短くなります。
	/// </summary>
	internal sealed class WideLineShotState : CState<CVariableOwner, object>
	{
		/// <summary>実装を表現します。</summary>
		public static readonly IState<CVariableOwner, object> instance = new WideLineShotState();

		/// <summary>コンストラクタです。</summary>
		private WideLineShotState()
		{
		}

		/// <summary>初期化を実行します。</summary>
		/// <param name="entity">このステートを持っているエンティティ</param>
		/// <param name="privateMembers">このステートを持っているエンティティのプライベートメンバ</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
			// getEntity grows the AI list if needed, so the user01 slot always exists before
			// nextState is written.
			EBossAI.user01.getEntity((CEnemy)entity.owner).nextState = GenyaRotatingLaserState.right;
		}

		/// <summary>行動を実行します。</summary>
		/// <param name="entity">このステートを持っているエンティティ</param>
		/// <param name="privateMembers">このステートを持っているエンティティのプライベートメンバ</param>
		/// <param name="gameTime">時間情報</param>
		public override void update(
			CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			// Counter values 0, 60, …, 600 fire, since 600 is not above 600. After that, 640, 680
			// and so on fire.
			int divide = counter > 600 ? 40 : 60;
			if (counter % divide == 0)
			{
				Vector2 pos = ((CEnemy)entity.owner).position;

				CGame.se.play(EAudioIndex.tan00.getAsset());

				// The aim direction is the normalized vector from the boss to the player. Each
				// ring is driven by CAIRingShot.
				CPatternShot._wideLineShot(pos, (CPlayer.instance.position - pos).normalize(Vector2.UnitY),
					1.50F, 3.00F, MathHelper.Pi, 8, 2, 10,
					CAIRingShot.instance, CStateStatic.pinkRing);
			}
		}

		/// <summary>見た目上の描画を実行します。</summary>
		/// <param name="entity">このステートを持っているエンティティ</param>
		/// <param name="privateMembers">このステートを持っているエンティティのプライベートメンバ</param>
		/// <param name="gameTime">時間情報</param>
		public override void draw(
			CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			// 描画処理は必要ありません
		}

		/// <summary>後処理を実行します。</summary>
		/// <param name="entity">このステートを持っているエンティティ</param>
		/// <param name="privateMembers">このステートを持っているエンティティのプライベートメンバ</param>
		/// <param name="nextState">次に実行されるステート</param>
		public override void teardown(
			CVariableOwner entity, object privateMembers, IState nextState)
		{
			// Resetting the companion slot to reserved makes the rotating laser stop when this
			// state ends.
			EBossAI.user01.getEntity((CEnemy)entity.owner).nextState = CAIList.reserved;
		}
	}
}
