/*
 * Moves a small enemy in at the start of its movement AI. A parentless enemy gets a diagonal speed
 * toward the frame's horizontal center, slowed by an opposing acceleration. It hands over to
 * CAIList.reserved once nearly stopped or past the vertical center, while an enemy with a parent
 * copies that parent's velocity each update. Both kinds set overAndKill at counter 60.
 */
using Microsoft.Xna.Framework;

using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using nb = brarozo.nineball.util.Debug.assert;

using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;

namespace brarozo.thM.state.chr.enemy.move.zako.Stage10.Aim
{
	/// <summary>
	/// 移動AIの最初の状態です。初期化時に速度を決定し、CAIListに
	/// 制御を渡します。
	/// </summary>
	sealed class EntryMoveState : CState<CVariableOwner, object>
	{
		/// <summary>フレーム中央位置を示すベクトル。
		/// </summary>
		private readonly Vector2 center = CFrame.instance.centerV2;

		/// <summary>プライベートコンストラクタ。</summary>
		private EntryMoveState() { }

		/// <summary>セットアップ処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			entity.resetCounter();

			// Only parentless enemies get a velocity here; children keep theirs until update
			// copies the parent's.
			if(enemy.parent == null)
			{
				// values[0] must hold the speed basis; for example, 4 at an X left of center gives
				// velocity (4, 4).
				float basis = enemy.values[0];
				Vector2 velocity = new Vector2(
					basis * (enemy.position.X >= center.X ? -1 : 1), basis);
				enemy.velocity = velocity;
				// The acceleration points against the velocity at basis/200 of it; for basis 4
				// that is (-0.08, -0.08).
				enemy.accelerate = velocity * (-basis / 200f);
			}
		}
		
		/// <summary>更新処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			CCharacter parent = enemy.parent;
			if(parent == null)
			{
				// The entry move ends at a speed below 1 (squared length under 1) or at a Y beyond
				// the frame center.
				if(enemy.velocity.LengthSquared() < 1f || enemy.position.Y > center.Y)
				{
					enemy.accelerate = Vector2.Zero;
					// Leaves a slow positive-Y drift of 0.6 in place while the next state takes
					// over.
					enemy.velocity = new Vector2(0f, 0.6f);
					entity.nextState = CAIList.reserved;
				}
			} else
			{
				enemy.velocity = parent.velocity;
			}

			if(entity.counter == 60)
				enemy.overAndKill = true;
		}
		
		/// <summary>描画処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{ /* NOOP */ }
		
		/// <summary>後始末処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		/// <param name="nextState">次ステート。</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{ /* NOOP */ }

		/// <summary>CVariableOwner用ステート設定インスタンス。</summary>
		public static readonly IState<CVariableOwner, object>
			instance = new EntryMoveState();
	}
}
