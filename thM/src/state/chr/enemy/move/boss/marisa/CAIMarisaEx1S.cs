/*
 * Defines a boss spell-card state that hands fixed settings to CStateSpellModeBase and uses
 * CAISpellBG as its background state. Attack.GunPortWanderState is its opening bullet state, and
 * the boss drops a ring of items when the card ends. Items appear only in teardown, and only after
 * the base class has done its own cleanup.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using nb = brarozo.nineball.util.Debug.assert;

using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.chr.shot.mei;

namespace brarozo.thM.state.chr.enemy.move.boss.marisa
{
	/// <summary>マリサ用スペルカードEx1です。</summary>
	[CSpellCard]
	sealed class CAIMarisaEx1S : CStateSpellModeBase
	{
		/// <summary>プライベートコンストラクタ。</summary>
		private CAIMarisaEx1S() :
			base(2000000, 1f, CONTENT.texTextSpellCard2,
				new Rectangle(0, 384, 512, 48)) { }

		/// <summary>スペルカード背景用ステートを返します。</summary>
		protected override IState stateSpellBG
		{ get { return CAISpellBG.instance; } }

		/// <summary>開始第１弾用ステートを返します。</summary>
		protected override IState stateFirstBullet
		{ get { return Attack.GunPortWanderState.instance; } }

		/// <summary>後始末処理。</summary>
		/// <param name="entity">操作対象エンティティ。</param>
		/// <param name="privateMembers">Entity側設定データ。</param>
		/// <param name="nextState">次ステート。</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
			base.teardown(entity, privateMembers, nextState);
			CEnemy enemy = (CEnemy)entity.owner;
			// One item with argument 32 goes at the boss position itself, and the loop then rings
			// it with nine more using argument 24.
			CItemManager.instance.create(enemy.position, 32);
			int num = 9;
			Vector2 vec = new Vector2(0, 10);
			float len = 5;
			// Angular step between the ring items is 2π / 9, about 0.698 rad or 40°.
			float mean = (float)Math.PI * 2 / num;
			for(int i = 0; i < num; i++)
			{
				// Rotating (0, 10) about the Z axis by the step times i keeps it 10 units long;
				// for i = 1 it is roughly (-6.43, 7.66).
				Vector2 offset = Vector2.Transform(
					vec, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, mean * i));
				// Scaling by len makes the ring radius 50, so the i = 0 item lands at position +
				// (0, 50).
				Vector2 poffset = offset * len;
				CItemManager.instance.create(enemy.position + poffset, 24);
			}
		}
		
		/// <summary>シングルトンインスタンス。</summary>
		public static readonly IState<CVariableOwner, object>
			instance = new CAIMarisaEx1S();
	}
}
