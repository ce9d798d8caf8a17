/*
 * Opens a boss's fight by making the enemy invincible and starting a slowing move to its home
 * position over 40. It also hands the pattern entity Pattern0.HomeMoveState.coral and the move
 * entity CAIMoveHome.noMoreMove. The other three methods do nothing, so all the work happens once
 * on entry.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util;
using nb = brarozo.nineball.util.Debug.assert;

using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral
{
	/// <summary>コーラル用AIパターンその1です。</summary>
	/// <remarks>
	/// 無敵状態でホーム位置へ移動し、攻撃パターンを開始します。</remarks>
	sealed class CAICoralB1 : CState<CVariableOwner, object>
	{
		/// <summary>プライベートコンストラクタ。</summary>
		private CAICoralB1() { }

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			enemy.invincible = true;
			enemy.moveSlowdown(enemy.homePosition, 40);
			// The pattern and move entities each get their own next state, so attack and movement
			// proceed as separate machines.
			EBossAI.pattern.getEntity(enemy).nextState = Pattern0.HomeMoveState.coral;
			EBossAI.move.getEntity(enemy).nextState = CAIMoveHome.noMoreMove;
		}

		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{ /* NOOP */ }
		
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{ /* NOOP */ }
		
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{ /* NOOP */ }

		/// <summary>CAI用設定インスタンス。</summary>
		public static readonly IState<CVariableOwner, object>
			instance = new CAICoralB1();
	}
}
