/*
 * Controls seed shots that fly until they leave the playfield, then burst into a new shot driven
 * by the trunk state. Each seed is then removed with an explosion effect and a sound. Straight
 * aims the new shot at the player, while Curve points it straight back across the edge the seed
 * crossed. All ordinary shot handling is delegated to CStateShotDefault.enemy.
 */
using System;

using Microsoft.Xna.Framework;

using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using nb = brarozo.nineball.util.Debug.assert;

using brarozo.thM;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.gizmo;

namespace brarozo.thM.state.chr.shot.mei
{
	/// <summary>メイ用自弾ステートです。</summary>
	sealed class CStateSeed : CState<CShot, object>
	{
		/// <summary>自律直進ステートです。</summary>
		public static readonly IState<CShot, object>
			Straight = new CStateSeed(CStateTrunk.straight);

		/// <summary>自律カーブステートです。</summary>
		public static readonly IState<CShot, object>
			Curve = new CStateSeed(CStateTrunk.curve);

		/// <summary>移動処理用ステート。</summary>
		private readonly IState trunk;

		/// <summary>フィールド領域。</summary>
		private readonly Rectangle fieldArea;

		/// <summary>システムステート。</summary>
		private readonly IState<CShot, object> adaptee =
			CStateShotDefault.enemy;

		/// <summary>プライベートコンストラクタ。</summary>
		/// <param name="trunk">移動処理用ステート。</param>
		private CStateSeed(IState trunk)
		{
			this.trunk = trunk;
			// The field rectangle is captured once, when each static instance is built.
			this.fieldArea = CFrame.instance.fieldArea;
		}
		
		/// <summary>セットアップ処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void setup(CShot entity, object privateMembers)
		{
			entity.resetCounter();
			adaptee.setup(entity, privateMembers);
		}
		
		/// <summary>更新処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void update(CShot entity, object privateMembers, GameTime gameTime)
		{
			// The out-of-field check runs only on even counts, and positions are truncated to int
			// before the test.
			if((entity.counter & 1) == 0 &&	!fieldArea.Contains((int)(entity.position.X), (int)(entity.position.Y)))
			{
				Vector2 aim = CPlayer.instance.position - entity.position;
				// No new shot spawns when the player is within 64 units (4096 = 64²), but the seed
				// still explodes.
				if(aim.LengthSquared() > 4096f)
				{
					aim.Normalize();
					CShot shot = CShotManager.enemy.createDelayShot(
						trunk, CAIList.reserved, entity.position);
					shot.forceMainThread = true;
					// 画像適用処理
					shot.vector2Angle = shot.convertToAngleNOOP;
					// Only Curve overrides the player aim, and later checks win; a seed past both
					// Left and Bottom ends with aim -UnitY and velocity (0, -4).
					if(this == Curve)
					{
						Rectangle r = CFrame.instance.fieldArea;
						if(entity.position.X < r.Left)
							aim = Vector2.UnitX;
						if(entity.position.X > r.Right)
							aim = -Vector2.UnitX;
						if(entity.position.Y < r.Top)
							aim = Vector2.UnitY;
						if(entity.position.Y > r.Bottom)
							aim = -Vector2.UnitY;
					}
					// aim is a unit vector in both cases, so the new shot moves at speed 4.
					shot.velocity = aim * 4;
				}
				CGizmoManager.instance.create(gizmo.CStateExplode.enep, entity.position);
				CGame.se.play(EAudioIndex.enep00.getAsset());
				// The seed is removed whether or not a new shot was made, and the adaptee update
				// below still runs in the same call.
				entity.kill();
			}
			adaptee.update(entity, privateMembers, gameTime);
		}
		
		/// <summary>描画処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void draw(CShot entity, object privateMembers, GameTime gameTime)
		{ adaptee.draw(entity, privateMembers, gameTime); }
		
		/// <summary>後始末処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		/// <param name="nextState">次ステート。</param>
		public override void teardown(CShot entity, object privateMembers, IState nextState)
		{ adaptee.teardown(entity, privateMembers, nextState); }
	}
}
