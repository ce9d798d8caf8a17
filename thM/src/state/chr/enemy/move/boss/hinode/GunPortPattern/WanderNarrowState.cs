/*
 * Boss move state that fires the gun-port bullet set "hinode_06" through GunPortUtils on every
 * update while drifting in a small box around the home position. setup sends the host home, sets
 * decay to 5 × DACAY_RATE and resets both the state counter and the host counter; the wander
 * timing runs on the host counter. teardown names this same state as the next one with no delay
 * and sets the boss move AI's next state to CAIList.reserved.
 */
#region Using Directives



#endregion

#pragma warning disable 1591 // 警告（XML ドキュメント コメント）を無効にする。

namespace brarozo.thM.state.chr.enemy.move.boss.hinode.GunPortPattern
{
	using System.Collections.Generic;

	using Microsoft.Xna.Framework;

	using brarozo.nineball.data;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.utils;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.state.chr.enemy.anime;

	#region IState 実装

	/// <summary>
	/// 風神の休息 6 面 砲台の弾を撃ちつつホーム位置付近を狭くランダムに移動する
	/// </summary>
	/// <remarks>
	/// シングルトンオブジェクトです。
	/// </remarks>
	internal sealed class WanderNarrowState : CState<CVariableOwner, object>
	{
		public static readonly IState<CVariableOwner, object> instance = new WanderNarrowState();
		/// <summary>
		/// Looked up once when the singleton is built, so every host using this state shares the
		/// same list.
		/// </summary>
		readonly List<GunPortBulletEvent> bulletGroup = GunPortDefinition.BULLET["hinode_06"];
		WanderNarrowState() { }
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy host = (CEnemy)entity.owner;
			entity.allowSameState = true;
			entity.resetCounter();
			host.resetCounter();
			host.decay = 5 * CStateHinode.DACAY_RATE;
			host.moveSlowdown(host.homePosition, 30);
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			CEnemy host = (CEnemy)entity.owner;
			GunPortUtils.occurGunPortBulletEvent(host, bulletGroup);
			// The first hop comes at host count 179, then one every 180 counts.
			if (host.counter % 180 == 179)
			{
				const float X = 30, Y = 15;
				// The target lies within home ± 30 in X and ± 15 in Y. A random float of 0.5 gives
				// the home coordinate, and 0 gives the low edge of the box.
				float x = host.homePosition.X - X + X * 2 * CStaticRandom.random.nextFloat();
				float y = host.homePosition.Y - Y + Y * 2 * CStaticRandom.random.nextFloat();
				host.moveSlowdown(new Vector2(x, y), 60);
			}
		}
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
			entity.nextState = this;
			entity.delayChangeState = 0;
			CEnemy host = (CEnemy)entity.owner;
			EBossAI.move.getEntity(host).nextState = CAIList.reserved;
		}
	}

	#endregion	// IState 実装
}

#pragma warning restore 1591 // XML ドキュメント コメントの警告を復元する。
