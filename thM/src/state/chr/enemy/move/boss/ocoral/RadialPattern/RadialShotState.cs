/*
 * Every 100 frames fires a burst of delayed shots from the enemy in random directions, switching
 * the animation to AttackBegin and back to Default 30 frames later. On entry it tells the first
 * child's first AI slot to go to LaserRingState and fills a 1000-entry table of random unit
 * vectors. On exit it eases the enemy and that child home over 50 frames and sets the child's AI
 * to CAIList.reserved. The table belongs to the single static instance and is refilled on each
 * entry.
 */
#region -using-

using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.CPD.animationsprite;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

#endregion

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.RadialPattern
{
	/// <summary>
	/// 周囲放射弾を繰り返す。終了時に持ち場へ戻る。
	/// </summary>
	internal sealed class RadialShotState : CState<CVariableOwner, object>
	{
		#region フィールド

		/// <summary>
		/// Shots pick directions from this table by random index, so one burst can repeat a
		/// direction.
		/// </summary>
		private readonly Vector2[] unitList = new Vector2[1000];

		#endregion

		#region コンストラクタ

		/// <summary>
		/// 周囲放射弾を繰り返すstateのインスタンスを構築します。
		/// </summary>
		private RadialShotState()
		{
		}

		#endregion

		#region メソッド
		#region ■制御

		/// <summary>状態に入る時、一度だけ呼ばれます。初期化処理を担当します。
		/// </summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
			CEnemy enemy = (CEnemy)entity.owner;
			// Slot 0 may be empty; the child is redirected only when present, and teardown checks
			// again.
			if(null != enemy.childs[0])
			{
				enemy.childs[0].aiList[0].nextState = LaserRingState.instance;
			}

			Random random = CStaticRandom.random;
			int i = unitList.Length;
			// Fills every slot, last to first, with a random angle in the range 0 to 2π.
			while(0 <= --i)
			{
				unitList[i] = CVectorUtil.createVector2(
					1, MathHelper.TwoPi * random.nextFloat());
			}
		}

		/// <summary>1フレームに一回呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void update(
			CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			CEnemy enemy = (CEnemy)entity.owner;

			#region 発射タイミング

			// Counter is reset in setup, so the first burst and attack animation come on entry,
			// and Default returns 30 frames later.
			switch(entity.counter % 100)
			{
				case 0:
					shot(enemy);
					enemy.animationSprite.gotoAndPlay(EAction.AttackBegin);
					break;

				case 30:
					enemy.animationSprite.gotoAndPlay(EAction.Default);
					break;
			}

			#endregion
		}

		/// <summary>毎フレームの描画時に呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void draw(
			CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>毎フレームの処理の最初に呼ばれます。後片付け担当です。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		/// <param name="nextState">
		/// 次の状態 (引数を持たないコンストラクタによるインスタンス)。
		/// </param>
		public override void teardown(CVariableOwner entity,
			object privateMembers, IState nextState)
		{
			CEnemy	enemy	= (CEnemy)entity.owner;
			// The boss eases home over 50 frames, whatever state comes next.
			enemy.moveSlowdown(enemy.homePosition, 50);
			if(null != enemy.childs[0])
			{
				CEnemy child = (CEnemy)enemy.childs[0];
				// The child's AI is set to reserved, and it eases to its own home over the same 50
				// frames.
				child.aiList[0].nextState = CAIList.reserved;
				child.moveSlowdown(child.homePosition, 50);
			}
		}

		#endregion
		#region ■支援

		/// <summary>敵機発射メソッド。</summary>
		/// <param name="enemy">対象敵機。</param>
		private void shot(CEnemy enemy)
		{
			int length = unitList.Length;
			Random random = CStaticRandom.random;
			Vector2 position = enemy.position;
			// The shot count is (difficulty + 1) × 100. Example: difficulty 0 gives 100 shots and
			// difficulty 3 gives 400.
			int i = (((ushort)CVolatileData.difficulty) + 1 ) * 100;
			while(0 <= --i)
			{
				CShot shot = CShotManager.enemy.createDelayShot(
					CStateShotDefault.enemy, CStateStatic.aquaDuplex, position);
				// Random.Next(length) returns 0 to 999, always a valid index.
				Vector2 unit = unitList[random.Next(length)];
				// Direction and speed are drawn separately for each shot.
				shot.velocity = unit * random.Next(1.5f, 4f);
			}
			// One sound per burst, not per shot.
			CGame.se.play(EAudioIndex.tan00.getAsset());
		}

		#endregion
		#endregion

		#region static readonly メンバ変数

		/// <summary>
		/// 周囲放射弾を繰り返すstateのインスタンス。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance =
			new RadialShotState();

		#endregion
	}
}
