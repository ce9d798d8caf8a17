/*
 * Boss move state that keeps firing the "hinode_10s" gun-port bullets while releasing three rings
 * of shadow-ball options around the host and raising its decay in steps. setup pulls the host
 * home, empties the boss move AI's state, and sets the gauge timer to 99 and starts it. Options
 * spawned in update are linked to the host as parent and recorded in a list. teardown kills all
 * recorded options, re-queues this state after a delay of 60, and increments the host's
 * patternCount.
 */
#region Using Directives



#endregion

#pragma warning disable 1591 // 警告（XML ドキュメント コメント）を無効にする。

namespace brarozo.thM.state.chr.enemy.move.boss.hinode.Pattern10
{
	using System.Collections.Generic;

	using Microsoft.Xna.Framework;

	using brarozo.nineball.data;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.state.chr.enemy.move.zako.ex;
	using brarozo.thM.state.utils;
	using brarozo.thM.state.chr.enemy.anime;

	#region IState 実装

	/// <summary>
	/// 風神の休息 10 面 オプションを三重の円形に展開する
	/// </summary>
	/// <remarks>
	/// シングルトンオブジェクトです。
	/// </remarks>
	internal sealed class OptionOrbitState : CState<CVariableOwner, object>
	{
		public static readonly IState<CVariableOwner, object> instance = new OptionOrbitState();
		/// <summary>
		/// Receives every option spawned in update. It is rebuilt in setup and is killed and
		/// cleared in teardown.
		/// </summary>
		List<CCharacter> enemyOptionAList;
		List<CCharacter> enemyOptionBList;
		List<CCharacter> enemyOptionCList;
		readonly List<GunPortBulletEvent> bulletGroup = GunPortDefinition.BULLET["hinode_10s"];
		const int LIMIT = 120;
		OptionOrbitState() { }
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy host = (CEnemy)entity.owner;
			entity.resetCounter();
			host.resetCounter();
			// Decay starts at 1 × DACAY_RATE. update raises it to 2 through 6 times the rate at
			// host counts 240, 480, 800, 1200 and 1500.
			host.decay = 1 * CStateHinode.DACAY_RATE;
			enemyOptionAList = new List<CCharacter>();
			enemyOptionBList = new List<CCharacter>();
			enemyOptionCList = new List<CCharacter>();
			host.moveSlowdown(host.homePosition, 8);
			EBossAI.move.getEntity(host).setEmptyState();
			CGauge.instance.timer = 99;
			CGauge.instance.startTimer();
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			CEnemy host = (CEnemy)entity.owner;
			GunPortUtils.occurGunPortBulletEvent(host, bulletGroup);
			// Each step matches one exact host count, so it is applied once and holds until the
			// next step. For example, at count 800 decay becomes 4 × DACAY_RATE and stays there
			// until 1200.
			if (host.counter == 240)
			{
				host.decay = 2 * CStateHinode.DACAY_RATE;
			}
			else if (host.counter == 480)
			{
				host.decay = 3 * CStateHinode.DACAY_RATE;
			}
			else if (host.counter == 800)
			{
				host.decay = 4 * CStateHinode.DACAY_RATE;
			}
			else if (host.counter == 1200)
			{
				host.decay = 5 * CStateHinode.DACAY_RATE;
			}
			else if (host.counter == 1500)
			{
				host.decay = 6 * CStateHinode.DACAY_RATE;
			}
			// Counts 8, 24 and 48 each spawn one ring, so the three rings leave the host at
			// different times.
			if (counter == 8)
			{
				const int WAY = 32;
				// Thirty-two ways give 11.25° between options; the 16 and 8 option rings below use
				// 22.5° and 45°.
				float unit = MathHelper.TwoPi / WAY;
				for (int i = 0; i < WAY; ++i)
				{
					CEnemy option = CEnemyManager.enemy.create(CAIEX.EX_HINODE_OPTION03A, CStateStatic.shadowBall, host.position);
					// UnitY scaled to speed 2.5 and turned by i × unit about Z spreads the ring
					// evenly around the full circle.
					option.velocity = Vector2.Transform(Vector2.UnitY * 2.5f, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, unit * i));
					option.parent = host;
					option.overAndKill = false;
					// linkDamageDecay is 0.5, 1 and 1.5 × DACAY_RATE for the 32, 16 and 8 option
					// rings respectively.
					option.linkDamageDecay = 0.5f * CStateHinode.DACAY_RATE;
					enemyOptionAList.Add(option);
				}
			}
			if (counter == 24)
			{
				const int WAY = 16;
				float unit = MathHelper.TwoPi / WAY;
				for (int i = 0; i < WAY; ++i)
				{
					CEnemy option = CEnemyManager.enemy.create(CAIEX.EX_HINODE_OPTION03B, CStateStatic.shadowBall, host.position);
					option.velocity = Vector2.Transform(Vector2.UnitY * 3.0f, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, unit * i));
					option.parent = host;
					option.overAndKill = false;
					option.linkDamageDecay = 1 * CStateHinode.DACAY_RATE;
					enemyOptionAList.Add(option);
				}
			}
			if (counter == 48)
			{
				const int WAY = 8;
				float unit = MathHelper.TwoPi / WAY;
				for (int i = 0; i < WAY; ++i)
				{
					CEnemy option = CEnemyManager.enemy.create(CAIEX.EX_HINODE_OPTION03C, CStateStatic.shadowBall, host.position);
					option.velocity = Vector2.Transform(Vector2.UnitY * 2.5f, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, unit * i));
					option.parent = host;
					option.overAndKill = false;
					option.linkDamageDecay = 1.5f * CStateHinode.DACAY_RATE;
					enemyOptionAList.Add(option);
				}
			}
		}
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
			// All three rings were recorded in enemyOptionAList, so this loop kills every spawned
			// option. Clearing the lists afterwards leaves nothing for a later teardown to kill
			// again.
			foreach (CCharacter item in enemyOptionAList) { item.kill(); }
			foreach (CCharacter item in enemyOptionBList) { item.kill(); }
			foreach (CCharacter item in enemyOptionCList) { item.kill(); }
			enemyOptionAList.Clear();
			enemyOptionBList.Clear();
			enemyOptionCList.Clear();
			CEnemy host = (CEnemy)entity.owner;
			entity.nextState = this;
			entity.delayChangeState = 60;
			++host.patternCount;
		}
	}

	#endregion	// IState 実装
}

#pragma warning restore 1591 // XML ドキュメント コメントの警告を復元する。
