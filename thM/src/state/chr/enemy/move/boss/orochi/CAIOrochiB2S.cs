/*
 * Defines a second Orochi spell card as a CStateSpellModeBase subclass. It gives the base 2500000,
 * 7.0 and a different rectangle of the spell-card text texture. It uses CAISpellBG as the
 * background and CAIShockRain.CircleShockState as the first barrage. teardown runs the base
 * teardown, then drops STAR_ITEM_REWARD items plus one power item at the boss's position.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.gauge;
using brarozo.thM.state.chr.gizmo.cutin;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.orochi {
	/// <summary>
	/// ステートクラス：オロチスペル２。
	/// </summary>
	[CSpellCard]
	internal sealed class CAIOrochiB2S : CStateSpellModeBase {
		#region "fields and properties"

		/// <summary>
		/// スペルステートのインスタンス。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIOrochiB2S();

		/// <summary>撃破時に出すアイテムの数。</summary>
		private const int STAR_ITEM_REWARD = 12;

		/// <summary>
		/// スペルボーナス背景ステート。
		/// </summary>
		protected override IState stateSpellBG { get { return CAISpellBG.instance; } }
		/// <summary>
		/// 最初の弾幕ステート。
		/// </summary>
		protected override IState stateFirstBullet { get { return Attack.CAIShockRain.CircleShockState; } }

		#endregion // "fields and properties"

		#region "methods"

		/// <summary>
		/// <see cref="CAIOrochiB2S"/>クラスの初期化を行います。
		/// </summary>
		private CAIOrochiB2S()
			: base(2500000, 7.0f, CONTENT.texTextSpellCard1.src, new Rectangle(0, 432, 636, 48)) { }

		/// <summary>
		/// ステートの解放を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="nextState">次に実行されるステート</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) {
			// The base teardown is called before any item is created.
			base.teardown(entity, privateMembers, nextState);
			// The owner must be a CEnemy for this cast. The items are created on every teardown,
			// with no check of the next state.
			var position = ((CEnemy)entity.owner).position;
			// This passes a count of 12 to the item manager.
			CItemManager.instance.create(position, STAR_ITEM_REWARD);
			// One CStateItemPower item is added at the same position, in place of A1S's extend
			// item.
			CItemManager.instance.create(CStateItemPower.instance, position);
		}

		#endregion // "methods"
	}
}
