/*
 * Wraps the base laser state CStateLaser.instance and passes setup, update, draw and teardown
 * through to it. The only added work is in update: while the laser has a direction, it restarts
 * the current direction on every call. Once the direction is null, it sets the base state as next,
 * so the laser drops back to plain laser handling.
 */
using Microsoft.Xna.Framework;

using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using nb = brarozo.nineball.util.Debug.assert;

using Laser = brarozo.thM.entity.game.flyweight.chr.CLaser;

// __/012345678901234567890123456789012345678901234567890123456789012345678901234567890
namespace brarozo.thM.state.chr.laser
{
	/// <summary>
	/// レーザー更新用ステートです。</summary>
	sealed class CStateLaserDirection : CState<Laser, object>
	{
		/// <summary>基盤ステート。</summary>
		private readonly IState<Laser, object>
			adaptee = CStateLaser.instance;

		/// <summary>プライベートコンストラクタ。</summary>
		private CStateLaserDirection() { }

		/// <summary>セットアップ処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void setup(Laser entity, object privateMembers)
		{ adaptee.setup(entity, privateMembers); }
		
		/// <summary>更新処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void update(Laser entity, object privateMembers, GameTime gameTime)
		{
			// A null direction only schedules the switch to the adaptee; the change itself is left
			// to the state machine.
			if(entity.direction == null)
				entity.nextState = adaptee;
			else
				entity.startCurrentDirection();
			// The base update runs in both branches, so the rest of the laser handling continues
			// in the same call.
			adaptee.update(entity, privateMembers, gameTime);
		}
		
		/// <summary>描画処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		public override void draw(Laser entity, object privateMembers, GameTime gameTime)
		{ adaptee.draw(entity, privateMembers, gameTime); }
		
		/// <summary>後始末処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		/// <param name="nextState">次ステート。</param>
		public override void teardown(Laser entity, object privateMembers, IState nextState)
		{ adaptee.teardown(entity, privateMembers, nextState); }

		/// <summary>レーザー設定データ用インスタンス。</summary>
		public static readonly IState<Laser, object>
			instance = new CStateLaserDirection();
	}
}
