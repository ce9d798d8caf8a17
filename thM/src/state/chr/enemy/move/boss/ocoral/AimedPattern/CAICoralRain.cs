/*
 * Drives a boss attack that fires bursts of red card shots along the vertical in a repeating
 * 20-count cycle. Each enemy's values[0] shifts where it sits in that cycle, so several enemies
 * stagger their bursts, and bursts grow longer with difficulty. coral is the only instance and is
 * built with dir = 1.
 */
using Microsoft.Xna.Framework;

using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util;
using nb = brarozo.nineball.util.Debug.assert;

using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.AimedPattern
{
	/// <summary>コーラル用AIパターンです。</summary>
	/// <remarks>
	/// 一定周期で縦方向へ弾を連射します。</remarks>
	sealed class CAICoralRain : CState<CVariableOwner, object>
	{
		/// <summary>プライベートコンストラクタ。</summary>
		/// <param name="dir">縦方向（1:下、-1:上）。</param>
		private CAICoralRain(int dir) : base() { this.dir = dir; }

		/// <summary>発射方向。</summary>
		private readonly int dir;

		/// <summary>セットアップ処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{ entity.resetCounter(); }
		
		/// <summary>更新処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			CEnemy enemy = (CEnemy)entity.owner;
			// values[0] must hold this enemy's index, and each step of index moves its cycle 5
			// counts earlier.
			int index = (int)enemy.values[0];
			// Example: index 1 at counter 15 gives (15 + 5) % 20 = 0, the first count of a burst.
			int count = (counter + 5 * index) % 20;

			// 射撃中にSEを流す
			if(count == 0)
				CGame.se.play(EAudioIndex.tan00.getAsset());

			// 攻撃カウント、射撃開始
			if(count < (4 + (int)CVolatileData.difficulty * 2))
			{
				CShot shot = CShotManager.enemy.createDelayShot(
					CStateShotDefault.enemy, CStateStatic.redCard,
					enemy.position, 5);
				// Initial speed is 4.5 along dir, with an acceleration of 0.015 against dir and a
				// velocityLimit of 9.
				shot.velocity = new Vector2(0f, 4.5f * dir);
				shot.accelerate = new Vector2(0f, -0.015f * dir);
				shot.velocityLimit = 9f;
			}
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

		/// <summary>コーラル用設定インスタンス。</summary>
		public static readonly IState<CVariableOwner, object>
			coral = new CAICoralRain(1);
	}
}
