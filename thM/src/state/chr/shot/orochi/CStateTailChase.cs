/*
 * Wraps the default enemy shot state, passing setup, update, draw and teardown through to it, and
 * adds two behaviours. Every 6 frames it drops a burst of child shots. Once it leaves the play
 * field, it turns toward the player and hands over to CStateTail2.orange. Each child barely moves
 * at first; through the shared direction table, at keyframe 40 it gets an acceleration along its
 * stored heading.
 */
using System;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.shot.orochi
{
	/// <summary>
	/// 尾の追跡状態を表すステートです。
	/// </summary>
	internal sealed class CStateTailChase : CState<CShot, object>
	{
		/// <summary>
		/// シングルトン インスタンスを設定・取得します。
		/// </summary>
		public static readonly IState<CShot, object> instance = new CStateTailChase();

		private const int KEYFRAME = 40;

		/// <summary>
		/// Rectangle is a value type, so the field area is copied once, when the class is
		/// initialized.
		/// </summary>
		private static readonly Rectangle field = CFrame.instance.fieldArea;

		private static readonly IState<CShot, object> adaptee = CStateShotDefault.enemy;

		private static readonly SDirection[] direction = new SDirection[]
		{
			new SDirection(KEYFRAME, s =>
				{
					// homePosition holds the child's unit heading, so this gives an acceleration
					// of 0.02 per frame along it, capped at speed 10.
					s.accelerate = s.homePosition * 0.02f;
					s.velocityLimit = 10f;
				})
		};

		private CStateTailChase() { }

		/// <summary>
		/// 現在のステートを初期化します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		public override void setup(CShot entity, object privateMembers)
		{
			// The counter is reset before the adaptee's setup, so the 6-frame firing rhythm starts
			// from the moment this state is entered.
			entity.resetCounter();
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>
		/// ロジックを更新します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(CShot entity, object privateMembers, GameTime gameTime)
		{
			adaptee.update(entity, privateMembers, gameTime);
			int c = entity.counter;
			if (c % 6 == 0) shot(entity);
			if (!field.Contains(entity.position.toPoint()))
			{
				// Velocity is re-aimed at the player's current position with length 5 before the
				// state change.
				entity.velocity = (CPlayer.instance.position - entity.position)
					.normalize(Vector2.UnitY, 5f);
				entity.nextState = CStateTail2.orange;
			}
		}

		/// <summary>
		/// グラフィックを描画します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void draw(CShot entity, object privateMembers, GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// ステート終了時の処理を行います。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">プライベート メンバ。</param>
		/// <param name="nextState">次フレームでのステート。</param>
		public override void teardown(CShot entity, object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}

		private void shot(CShot entity)
		{
			// Fires one child on the difficulty where en() is true; otherwise three children
			// spaced 120 degrees apart, the first along the parent's current heading.
			int shotCount = CVolatileData.difficulty.en() ? 1 : 3;
			Vector2 vctCur = entity.velocity.normalize(Vector2.UnitY);
			Quaternion quat = Quaternion.CreateFromAxisAngle(Vector3.UnitZ,
				MathHelper.TwoPi / shotCount);
			int i = shotCount;
			while (--i >= 0)
			{
				CShot s = CShotManager.enemy.create(CStateShotDirection.instance,
					CStateStatic.redDuplex, entity.position);
				s.velocity = vctCur * 0.001f;
				s.homePosition = vctCur;
				s.direction = direction;
				vctCur = Vector2.Transform(vctCur, quat);
			}
			CGame.se.play(EAudioIndex.kira00.getAsset());
		}
	}
}
