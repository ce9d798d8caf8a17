/*
 * A spell-card state and the shooting state it starts. CAIHinode8S plugs CAISpellBG and
 * SpellEightPattern into CStateSpellModeBase, and when it ends it drops items and parks the boss's
 * move slot. SpellEightPattern spawns linked helper enemies and fires the "hinode_08s" gun-port
 * events each update. It steps the boss's decay at set counts and brings in a genya helper twice
 * per 640-count cycle. Its teardown kills the helpers and queues the state again after 60, so the
 * pattern repeats while patternCount climbs.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.overlay.flyweight;
using brarozo.thM.state.component;
using brarozo.thM.state.manager;
using brarozo.thM.state.menu.spell;
using brarozo.thM.state.chr.enemy.move.boss.hinode.ai8;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
	#region 古城疾風
	/// <summary>
	/// 古城疾風スペル [換界「返還空間」] 終了状態です。
	/// </summary>
	[CSpellCard]
	sealed class CAIHinode8S : CStateSpellModeBase
	{
		#region プロパティ
		/// <summary>
		/// スペル BG を取得します。
		/// </summary>
		protected override brarozo.nineball.state.IState stateSpellBG
		{
			get { return CAISpellBG.instance; }
		}

		/// <summary>
		/// 最初の射撃を行う状態を取得します。
		/// </summary>
		protected override brarozo.nineball.state.IState stateFirstBullet
		{
			get { return hinode.ai8.SpellEightPattern.instance; }
		}
		#endregion

		#region メソッド
		/// <summary>
		/// 状態を終了させます。
		/// </summary>
		/// <param name="entity">このインスタンスに結びつけられたエンティティ。</param>
		/// <param name="privateMembers">状態内でのみ使用する private 変数郡。</param>
		/// <param name="nextState">次に設定する状態。</param>
		public override void teardown(CVariableOwner entity,
			object privateMembers, brarozo.nineball.state.IState nextState)
		{
			// The base teardown runs first, then the same drop as CAIHinode4. That drop is one
			// item with argument 32 at the boss and nine with argument 24 on a ring of radius 50
			// (10 × 5), placed 40 degrees apart.
			base.teardown(entity, privateMembers, nextState);
			CEnemy enemy = (CEnemy)entity.owner;
			CItemManager.instance.create(enemy.position, 32);
			{
				const int DIV = 9;
				Vector2 pos = new Vector2(0, 10);
				float length = 5f;
				float dig = MathHelper.TwoPi / DIV;
				for(int i = 0; i < DIV; ++i)
				{
					Vector2 v = Vector2.Transform(pos, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, dig * i));
					Vector2 d = v * length;
					CItemManager.instance.create(enemy.position + d, 24);
				}
			}
			brarozo.thM.data.EBossAIExtension.getEntity(brarozo.thM.data.EBossAI.move, enemy).nextState = CAIList.reserved;
		}
		#endregion

		#region フィールド
		/// <summary>
		/// 唯一実体を取得します。
		/// </summary>
		public static readonly brarozo.nineball.state.IState<CVariableOwner, object> instance = new CAIHinode8S();
		#endregion

		#region リガード

		/// <summary>
		/// アクセスを受け付けないデフォルト コンストラクタです。
		/// </summary>
		private CAIHinode8S()
			: base(2000000, 1f, CONTENT.texTextSpellCard2, new Rectangle(0, 816, 448, 48))
		{
		}

		#endregion
	}
	#endregion // 古城疾風
}

namespace brarozo.thM.state.chr.enemy.move.boss.hinode.ai8
{
	#region 射撃09
	/// <summary>
	/// 射撃09 状態です。
	/// </summary>
	sealed class SpellEightPattern : brarozo.nineball.state.CState<CVariableOwner, object>
	{
		#region 定数
		/// <summary>
		/// Base interval for the pattern. Decay steps at 2 × LIMIT = 240 and 4 × LIMIT = 480 on the
		/// boss counter, and genya spawns at 120 and 480 within each 640-count cycle.
		/// </summary>
		const int LIMIT = 120;
		#endregion

		#region フィールド
		/// <summary>
		/// These references sit on the one shared singleton, so they hold the helpers from the most
		/// recent setup or update, and teardown kills what they point to.
		/// </summary>
		CEnemy enemy_oral;
		CEnemy enemy_coral;
		CEnemy enemy_genya;
		CEnemy enemy_hyuga;

		/// <summary>
		/// 弾をある程度の数決めて発射する部分です。
		/// </summary>
		readonly List<brarozo.thM.state.utils.GunPortBulletEvent> bulletGroup
			= utils.GunPortDefinition.BULLET["hinode_08s"];
		#endregion

		#region フィールド
		/// <summary>
		/// 唯一実体を取得します。
		/// </summary>
		public static readonly brarozo.nineball.state.IState<CVariableOwner, object> instance = new SpellEightPattern();
		#endregion

		#region リガード

		/// <summary>
		/// アクセスを受け付けないデフォルト コンストラクタです。
		/// </summary>
		private SpellEightPattern()
		{
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 状態が開始します。
		/// </summary>
		/// <param name="entity">このインスタンスに結びつけられたエンティティ。</param>
		/// <param name="privateMembers">状態内でのみ使用する private 変数郡。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// Both the state entity's counter and the boss counter are zeroed, so update's two
			// timelines start together at 0. The boss then glides to homePosition over 30, and its
			// decay is set to three times the rate.
			CEnemy enemy = (CEnemy)entity.owner;
			((CEntity)entity).resetCounter();
			enemy.resetCounter();
			enemy.decay = 3f * CStateHinode.DACAY_RATE;
			enemy.moveSlowdown(enemy.homePosition, 30);
			{
				Vector2 z = enemy.homePosition;
				// oral and coral spawn at the home position with mirrored velocities (5, 4) and
				// (-5, 4), and hyuga spawns at (220, 0) moving (0, 5). All three take the boss as
				// parent, with linkDamageDecay 1, 1 and 3.
				enemy_oral = CEnemyManager.enemy.create(move.zako.ex.CAIEX.EX_ORAL02,
					anime.CStateBoss.oral, z);
				enemy_oral.velocity = new Vector2(5f, 4f);
				enemy_oral.parent = enemy;
				enemy_oral.linkDamageDecay = 1f;
				enemy_coral = CEnemyManager.enemy.create(move.zako.ex.CAIEX.EX_CORAL02,
					anime.CStateBoss.coral, z);
				enemy_coral.velocity = new Vector2(-5f, 4f);
				enemy_coral.parent = enemy;
				enemy_coral.linkDamageDecay = 1f;
				z = new Vector2(220f, 0f);
				enemy_hyuga = CEnemyManager.enemy.create(move.zako.ex.CAIEX.EX_HYUGA02,
					anime.CStateBoss.hyuga, z);
				enemy_hyuga.velocity = new Vector2(0f, 5f);
				enemy_hyuga.parent = enemy;
				enemy_hyuga.linkDamageDecay = 3f;
			}
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">このインスタンスに結びつけられたエンティティ。</param>
		/// <param name="privateMembers">状態内でのみ使用する private 変数郡。</param>
		/// <param name="gameTime">
		/// このタイマー更新に関するスナップショットのようなもの。
		/// </param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int cnt = ((CEntity)entity).counter;
			CEnemy enemy = (CEnemy)entity.owner;
			utils.GunPortUtils.occurGunPortBulletEvent(enemy, bulletGroup);
			// These are equality checks, so each step fires on one exact count: decay becomes 4 ×
			// rate at 240 and 6 × rate at 480.
			if(enemy.counter == 2 * LIMIT)
				enemy.decay = 4f * CStateHinode.DACAY_RATE;
			else if(enemy.counter == 4 * LIMIT)
				enemy.decay = 6f * CStateHinode.DACAY_RATE;
			// The state entity's counter drives genya. At counts 120, 760 and so on, a helper
			// enters at (0, 100) moving (10, 1). At counts 480, 1120 and so on, one enters at
			// (420, 100) moving (-10, -1). Each spawn overwrites enemy_genya, so the field holds
			// only the latest.
			if(cnt % 640 == LIMIT)
			{
				Vector2 z = new Vector2(0f, 100f);
				enemy_genya = CEnemyManager.enemy.create(move.zako.ex.CAIEX.EX_GENYA02,
					anime.CStateBoss.genya, z);
				enemy_genya.velocity = new Vector2(10f, 1f);
			}
			else if(cnt % 640 == 4 * LIMIT)
			{
				Vector2 z = new Vector2(420f, 100f);
				enemy_genya = CEnemyManager.enemy.create(move.zako.ex.CAIEX.EX_GENYA02,
					anime.CStateBoss.genya, z);
				enemy_genya.velocity = new Vector2(-10f, -1f);
			}
		}

		/// <summary>
		/// 状態の描画を開始します。
		/// </summary>
		/// <param name="entity">このインスタンスに結びつけられたエンティティ。</param>
		/// <param name="privateMembers">状態内でのみ使用する private 変数郡。</param>
		/// <param name="gameTime">
		/// このタイマー更新に関するスナップショットのようなもの。
		/// </param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>
		/// 状態を終了させます。
		/// </summary>
		/// <param name="entity">このインスタンスに結びつけられたエンティティ。</param>
		/// <param name="privateMembers">状態内でのみ使用する private 変数郡。</param>
		/// <param name="nextState">次に設定する状態。</param>
		public override void teardown(CVariableOwner entity, object privateMembers,
			brarozo.nineball.state.IState nextState)
		{
			// enemy_genya needs the null check because no genya exists yet if the first run ends
			// before count 120, while the other three helpers are always set in setup.
			enemy_oral.kill();
			enemy_coral.kill();
			if(enemy_genya != null)
				enemy_genya.kill();
			enemy_hyuga.kill();
			CEnemy enemy = (CEnemy)entity.owner;
			(entity as CEntity).nextState = this;
			(entity as CEntity).delayChangeState = 60;
			// Queuing this same state with a delay of 60 restarts the pattern after the helpers
			// are gone, and patternCount counts each pass.
			++enemy.patternCount;
			brarozo.thM.data.EBossAIExtension.getEntity(brarozo.thM.data.EBossAI.move, enemy).nextState = CAIList.reserved;
		}

		#endregion
	}
	#endregion
}
