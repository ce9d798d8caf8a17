/*
 * Boss movement phase that sends the boss home and runs a group of gun-port bullet events on every
 * update. It raises the boss's decay in steps and spawns rings of twelve option enemies in a
 * repeating 460-update cycle. The single static instance keeps the option list, which is created
 * again in each setup. Teardown kills any live options, queues this same state again after 60
 * updates, and increments the boss's pattern count.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.hinode.Pattern5
{
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.state.chr.enemy.anime;
	using brarozo.thM.state.chr.enemy.move.zako.ex;
	using brarozo.thM.state.utils;
	using Microsoft.Xna.Framework;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// 呉ステージ [ステージ1:ボス] [パターン5b] [移動系] [１回目] オプション飛ばし
	/// </summary>
	internal sealed class HinodeOptionSpawnState : CState<CVariableOwner, object>
	{
		/// <summary>
		/// Looked up by key once, when the instance is created, so every run of this state uses the
		/// same bullet list.
		/// </summary>
		private readonly List<GunPortBulletEvent> bulletGroup = GunPortDefinition.BULLET["hinode_05s"];
		/// <summary>オプションの行動時間を示す定数</summary>
		private const int LIMIT = 120;
		/// <summary>敵エントリのリスト</summary>
		private List<CCharacter> enemyOptionAList;
		/// <summary>敵エントリのリスト</summary>
		private List<CCharacter> enemyOptionBList;
		/// <summary>
		/// コンストラクタの可視性はprivateに制限されています。一つのインスタンスへのアクセスには
		/// インスタンスフィールドをお使いください。
		/// </summary>
		private HinodeOptionSpawnState()
		{
		}
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			entity.resetCounter();
			// Both counters restart: the spawn cycle follows the phase counter, and the decay
			// steps follow the boss counter.
			enemy.resetCounter();
			// Decay starts at 3 times the base rate and rises to 4 times at boss counter 240 and 6
			// times at 480.
			enemy.decay = 3f * CStateHinode.DACAY_RATE;
			enemyOptionAList = new List<CCharacter>();
			enemyOptionBList = new List<CCharacter>();
			// Starts a slowing move toward the boss's home position, with 30 as the argument.
			enemy.moveSlowdown(enemy.homePosition, 30);
		}
		public override void update(CVariableOwner entity, object privateMembers ,
			GameTime gameTime)
		{
			int count = entity.counter;
			CEnemy enemy = (CEnemy)entity.owner;

			GunPortUtils.occurGunPortBulletEvent(enemy, bulletGroup); 

			// Exact equality means each step happens once, at counter 240 and at counter 480.
			if (enemy.counter == 240)
			{
				enemy.decay = 4f * CStateHinode.DACAY_RATE;
			}
			else if (enemy.counter == 480)
			{
				enemy.decay = 6f * CStateHinode.DACAY_RATE;
			}
			// オプション生成
			if (count % 460 == 20)
			{
				// Options spawn at counts 20, 480, 940 and so on and are removed at 440, 900 and
				// so on, so each ring lives 420 updates.
				const int GUN = 12;
				const float RANGE = MathHelper.TwoPi / GUN;
				for (int i = 0; i < GUN; i++)
				{
					CEnemy opt = CEnemyManager.enemy.create(CAIEX.EX_HINODE_OPTION02A,
							CStateStatic.shadowBall, enemy.position);
					// Each option's velocity is UnitY rotated by i × 30 degrees, which gives an
					// evenly spaced ring of unit-length velocities.
					opt.velocity = Vector2.Transform(Vector2.UnitY,
							Quaternion.CreateFromAxisAngle(Vector3.UnitZ, i * RANGE));
					opt.parent = enemy;
					opt.linkDamageDecay = 1.5f;
					enemyOptionAList.Add(opt);
				}
			}
			else if (count % 460 == 440)
			{
				// お片付け
				foreach (CCharacter opt in enemyOptionAList)
				{
					opt.kill();
				}
				// Clearing the list after the kills leaves it empty for the next cycle's twelve
				// options.
				enemyOptionAList.Clear();
			}
		}
		public override void draw(CVariableOwner entity, object privateMembers,
				GameTime gameTime)
		{
		}
		public override void teardown(CVariableOwner entity, object privateMembers,
				IState nextState)
		{
			// Options still alive when the phase ends are killed here, so none of them outlive it.
			foreach (CCharacter opt in enemyOptionAList)
			{
				// お片付け
				opt.kill();
			}
			enemyOptionAList.Clear();
			CEnemy enemy = (CEnemy)entity.owner;
			// Queues this same state again with a 60-update delay before it takes effect.
			entity.nextState = this;
			entity.delayChangeState = 60;
			enemy.patternCount++;
		}
		/// <summary>
		/// このステートのインスタンスを取得します。
		/// </summary>
		[SuppressMessage("Microsoft.Performance",
				"CA1802: UseLiteralsWhereAppropriate", Justification = "冗長")]
		public static readonly IState<CVariableOwner, object> instance = new HinodeOptionSpawnState();
	}
}
