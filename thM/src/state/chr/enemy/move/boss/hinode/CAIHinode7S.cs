/*
 * Defines a spell-mode boss phase on top of CStateSpellModeBase, supplying the background state
 * and first bullet state that the base class reads through the overridden properties. Teardown
 * runs the base teardown first and then scatters items. It drops one item at the boss, nine on a
 * 50-unit ring, and a bomb item at the centre.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.zako.ex;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
	/// <summary>
	/// 1 週目 7 面ステージ ボス "射命丸 文" ラストパターン。
	/// </summary>
	[CSpellCard]
	internal sealed class CAIHinode7S : CStateSpellModeBase
	{
		/// <summary>
		/// 状態。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIHinode7S();

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CAIHinode7S()
			: base(2000000, 1.0f,
			CONTENT.texTextSpellCard2.src, new Rectangle(0, 720, 448, 48))
		{
		}

		/// <summary>
		/// 弾幕背景色の状態。
		/// </summary>
		protected override IState stateSpellBG
		{
			// The same singleton is returned on every read.
			get { return CAISpellBG.instance; }
		}

		///<summary>
		///はじめに撃つ弾の状態。
		///</summary>
		protected override IState stateFirstBullet
		{
			// The base class reads this to choose the bullet state the spell opens with. It is the
			// same singleton on every read.
			get { return Phase7.HinodeBulletPatternState.instance; }
		}

		/// <summary>
		/// 状態終了直前に 1 度だけ実行されます。
		/// </summary>
		/// <param name="entity">状態を保有しているオブジェクト。</param>
		/// <param name="privateMembers">制御対象としているオブジェクト。</param>
		/// <param name="nextState">状態終了後に遷移する状態。</param>
		public override void teardown(
			CVariableOwner entity,
			object privateMembers,
			IState nextState)
		{
			// The base teardown runs before any items are created, so its effects come first.
			base.teardown(entity, privateMembers, nextState);
			CEnemy me = (CEnemy)entity.owner;
			CItemManager.instance.create(me.position, 32);
			int way = 9;
			Vector2 vector = new Vector2(0.0f, 10.0f);
			float speed = 5.0f;
			// This uses the same ring as CAIHinode5: a 2π / 9 step (40°) at radius (0, 10) × 5 =
			// 50 around the boss.
			float angle = MathHelper.TwoPi / way;
			for (int i = 0; i < way; i++)
			{
				Vector2 normal = Vector2.Transform(vector, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle * i));
				Vector2 v = normal * speed * 1.0f;
				CItemManager.instance.create(me.position + v, 24);
			}
			// Unlike CAIHinode5, this phase also drops a bomb item, using the create overload that
			// takes a state.
			CItemManager.instance.create(CStateItemBomb.instance, me.position);
		}
	}
}
