/*
 * A boss state whose work is all in setup and teardown, with update and draw empty. On entry it
 * hands the pattern slot to WanderWideState after a delay, starts a 30 gauge timer, parks the move
 * slot on the reserved state and turns off isTolerantBomb. On exit it drops items around the boss
 * and turns the flag back on.
 */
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
using brarozo.thM.state.chr.enemy.move.boss.hinode.Pattern4;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.utils;
using brarozo.thM.state.chr.enemy.move.zako.ex;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
	#region 古城疾風
	/// <summary>
	/// 古城疾風スペル [DEx-34] 終了状態です。
	/// </summary>
	sealed class CAIHinode4 : brarozo.nineball.state.CState<CVariableOwner, object>
	{
		#region フィールド
		/// <summary>
		/// 唯一実体を取得します。
		/// </summary>
		public static readonly brarozo.nineball.state.IState<CVariableOwner, object> instance = new CAIHinode4();
		#endregion

		#region リガード

		/// <summary>
		/// アクセスを受け付けないデフォルト コンストラクタです。
		/// </summary>
		private CAIHinode4()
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
			CEnemy enemy = (CEnemy)entity.owner;

			// patternからこのbossのpatternを決めるための状態に
			//状態を変更。
			CEntity inST = EBossAIExtension.getEntity(EBossAI.pattern, enemy);
			// The reserved state is committed at once so the pattern entity leaves its current
			// pattern now. Only after that is WanderWideState queued, to take over after a
			// delayChangeState of 120.
			inST.nextState = CAIList.reserved;
			inST.commitNextState(false);
			inST.nextState = Pattern4.WanderWideState.instance;
			inST.delayChangeState = 120;
			CGauge.instance.timer = 30;
			CGauge.instance.startTimer();

			// The move slot is parked on the reserved state too, and bomb tolerance stays off
			// until teardown sets it back to true.
			EBossAIExtension.getEntity(EBossAI.move, enemy).nextState = CAIList.reserved;
			enemy.isTolerantBomb = false;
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
			CEnemy enemy = (CEnemy)entity.owner;
			// One item with argument 32 is made at the boss, then a ring of nine with argument 24.
			// The vector (0, 10) is turned by 2π/9 (40 degrees) per step and scaled by 5, so each
			// item lands 50 units from the boss, the first at offset (0, 50).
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
			enemy.isTolerantBomb = true;
		}

		#endregion
	}
	#endregion // 古城疾風
}
