/*
 * Player laser states that wrap CStateLaser.instance and add hit checks against enemies and enemy
 * shots. setup builds one hit-check delegate per laser and stores it in the laser's judgeStock
 * slots; update then applies each delegate to a manager's entity list at a fixed frame interval
 * before the wrapped laser updates. The basic variant damages enemies every second frame. The bomb
 * variant also checks every fourth frame for enemy shots touching the laser and turns them into
 * items through CShotManager.changeItem. Drawing and teardown are passed straight to the wrapped
 * laser.
 */
namespace brarozo.thM.state.chr.laser.player
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.nineball.entity.graphics;
	using brarozo.thM.core;
	using brarozo.thM.entity.game.manager;

	/// <summary>
	/// プレイヤー用レーザーの基底クラスです。
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812", Justification
		= "このクラスはライブラリによってインスタンスが生成されます。")]
	internal class CStatePlayerLaserBase : CState<CLaser, Object>
	{
		/// <summary>このクラスの唯一のインスタンスを返します。</summary>
		public static readonly IState<CLaser, Object> basic
			= new CStatePlayerLaserBase();

		/// <summary>
		/// 本当の動作を返します。
		/// </summary>
		private readonly IState<CLaser, Object> adaptee = CStateLaser.instance;

		/// <summary>
		/// <see cref="CStatePlayerLaserBase"/>を初期化します。
		/// </summary>
		protected CStatePlayerLaserBase()
		{
		}

		/// <summary>
		/// 開始状態に切り替える前に呼ばれます。
		/// </summary>
		public override void setup(CLaser entity, Object privateMembers)
		{
			// The wrapped laser is set up first, then the enemy check is stored in slot 0, which
			// CStateBombBase relies on when it fills slot 1.
			adaptee.setup(entity, privateMembers);
			// The lambda captures this laser, so it is rebuilt on each setup and hit-tests against
			// the laser that owns it.
			entity.judgeStock[0] = (e) =>
			{
				CCharacter cha = (CCharacter)e;
				// Enemies whose state is CState.empty are skipped.
				if (cha.currentState != CState.empty)
				{
					// The element is cast to CEnemy, so every entry of the list passed to this
					// delegate must be one. The laser hits unless the enemy is bomb-tolerant while
					// the player is invincible.
					if (!((CEnemy)e).isTolerantBomb
						|| !CPlayer.instance.invincible)
					{
						if (entity.hitTest(cha) != 0)
						{
							// A hit deals the laser's teeth value as damage.
							cha.damage(entity.teeth);
						}
					}
				}
			};
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		public override void update(CLaser entity, Object privateMembers, GameTime gameTime)
		{
			// The enemy check runs on even counter values only, so at most every second frame.
			if (entity.counter % 2 == 0)
			{
				CEnemyManager.enemy.ForEach(entity.judgeStock[0]);
			}
			adaptee.update(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 描画を行います。
		/// </summary>
		public override void draw(CLaser entity, Object privateMembers, GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 終了状態の再に切り替える前に呼ばれます。
		/// </summary>
		public override void teardown(CLaser entity, Object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}
	}

	/// <summary>
	/// プレイヤー用レーザーの基底クラスです。
	/// ボム時に消えない敵相手の当たり判定を行います。
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812", Justification
		= "このクラスはライブラリによってインスタンスが生成されます。")]
	internal class CStateBombBase : CStatePlayerLaserBase
	{
		/// <summary>このクラスの唯一のインスタンスを返します。</summary>
		public static readonly IState<CLaser, Object> bombBasic
			= new CStateBombBase();

		/// <summary>
		/// <see cref="CStateBombBase"/>を初期化します。
		/// </summary>
		protected CStateBombBase()
		{
		}

		/// <summary>
		/// 開始状態に切り替える前に呼ばれます。
		/// </summary>
		public override void setup(CLaser entity, Object privateMembers)
		{
			// The base setup fills slot 0 with the enemy check before slot 1 is filled here.
			base.setup(entity, privateMembers);
			entity.judgeStock[1] = (e) =>
			{
				CCharacter cha = (CCharacter)e;
				// Shots in an empty state or flagged invincible are left alone; only shots the
				// laser hits are converted.
				if (!cha.emptyState
					&& !cha.invincible
					&& entity.hitTest(cha) != 0)
				{
					CShotManager.changeItem(cha);
				}
			};
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		public override void update(CLaser entity, Object privateMembers, GameTime gameTime)
		{
			base.update(entity, privateMembers, gameTime);
			// The enemy-shot pass runs on every fourth counter value, after the base update has
			// already done the enemy pass.
			if (entity.counter % 4 == 0)
			{
				CShotManager.enemy.ForEach(entity.judgeStock[1]);
			}
		}
	}
}
