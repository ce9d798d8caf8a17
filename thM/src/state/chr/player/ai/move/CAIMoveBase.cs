/*
 * Base movement state for the player. Each update turns the first input's direction into an
 * eight-way unit vector scaled by the subclass speed, and zeroes it if the step would leave the
 * field area. It switches the left, right or normal animation when the horizontal component
 * changes, then stores the velocity and records the key log. Subclasses only decide the speed
 * through getSpeed.
 */
using System.Collections.Generic;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.nineball.data.input;
using brarozo.nineball.entity.input;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.nineball.state;
using brarozo.thM.CPD.animationsprite;
using brarozo.nineball.entity;
using Microsoft.Xna.Framework;
using System;
namespace brarozo.thM.state.chr.player.ai.move
{
	/// <summary>モーションコントローラの動きを定義する状態の基底クラスです。</summary>
	abstract class CAIMoveBase : CState<CEntity, CPlayer>
	{
		/// <summary>入力受付情報。</summary>
		protected readonly IList<SInputInfo> inputData =
			((CInputEmptyAdapter)CInput.instance.collection).buttonList;

		/// <summary>この状態の開始処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		public override void setup(CEntity entity, CPlayer privateMembers)
		{
			privateMembers.animationSprite.scale = new Vector2(0.625f);
			privateMembers.animationSprite.gotoAndPlay(EAction.normal);
		}

		/// <summary>この状態の更新処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void update(CEntity entity, CPlayer privateMembers, GameTime gameTime)
		{
			Vector2 position = privateMembers.position;
			Vector3 v3 = inputData[0].velocity;
			// Only the sign of each axis is kept, so analog magnitude is dropped. (1, 1) is then
			// normalized to about (0.707, 0.707), so diagonal moves go no faster than straight
			// ones.
			Vector2 v = new Vector2(Math.Sign(v3.X), Math.Sign(v3.Y));
			if (v.LengthSquared() > 0)
			{
				v.Normalize();
				v *= getSpeed(privateMembers);
			}
			// The predicted position factors in dir and globalSpeedRate. The stored velocity does
			// not.
			Vector2 nextPosition = position + v * privateMembers.dir
				* CCharacter.globalSpeedRate;
			var rect = privateMembers.fieldArea;
			// Movement is cancelled only when the player is inside the field now and would be
			// outside after the step. A player already outside can still move. A blocked step
			// stops both axes, not just the one that crosses the edge.
			if (rect.Contains((int)position.X, (int)position.Y)
				&& !rect.Contains((int)nextPosition.X, (int)nextPosition.Y))
			{
				v = Vector2.Zero;
			}
			float now = privateMembers.velocity.X;
			float next = v.X;
			// The animation changes only on a transition: starting left, starting right (including
			// a direct reversal), or stopping from either side. A change of speed in the same
			// direction keeps the current clip.
			if (next != now)
			{
				if (next < 0.0f && now >= 0.0f)
				{
					privateMembers.animationSprite.gotoAndPlay(EAction.left);
				}
				else if (next > 0.0f && now <= 0.0f)
				{
					privateMembers.animationSprite.gotoAndPlay(EAction.right);
				}
				else if (next == 0.0f && Math.Abs(now) > 0.0f)
				{
					privateMembers.animationSprite.gotoAndPlay(EAction.normal);
				}
			}
			// This value is what the next update compares against as now.
			privateMembers.velocity = v;
			CVolatileData.keyLogging();
		}

		/// <summary>この状態の描画時処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void draw(CEntity entity, CPlayer privateMembers, GameTime gameTime)
		{
		}

		/// <summary>この状態の終了処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="nextState">次状態。</param>
		public override void teardown(CEntity entity, CPlayer privateMembers, IState nextState)
		{
		}

		/// <summary>現在の移動速度を取得します。</summary>
		/// <param name="player">自機エンティティ。</param>
		/// <returns>キャラクターの移動速度。</returns>
		protected abstract float getSpeed(CPlayer player);
	}
}
