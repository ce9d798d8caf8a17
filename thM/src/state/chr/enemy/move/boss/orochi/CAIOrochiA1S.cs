/*
 * Defines one Orochi spell card as a CStateSpellModeBase subclass. It gives the base 2500000, 7.0
 * and a source rectangle in the spell-card text texture. It supplies CAISpellBG as the background
 * and OrochiAxisSpinState as the first barrage. Its only behaviour of its own is in teardown:
 * after the base teardown, it drops a batch of items and an extend item at the boss's position.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.bullet;
using brarozo.thM.state.chr.gauge;
using brarozo.thM.state.chr.gizmo.cutin;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.move.boss.orochi {
	/// <summary>
	/// ステートクラス：オロチスペル１。
	/// </summary>
	[CSpellCard] 
	internal sealed class CAIOrochiA1S : CStateSpellModeBase {
		#region "fields and properties"

		/// <summary>
		/// スペルステートのインスタンス。
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIOrochiA1S();

		/// <summary>撃破時に出すアイテムの数。</summary>
		private const int GET_ITEM = 10;

		/// <summary>
		/// スペルボーナス背景ステート。
		/// </summary>
		protected override IState stateSpellBG { get { return CAISpellBG.instance; } }
		/// <summary>
		/// 最初の弾幕ステート。
		/// </summary>
		protected override IState stateFirstBullet { get { return Attack.OrochiAxisSpinState.instance; } }

		#endregion // "fields and properties"

		#region "methods"

		/// <summary>
		/// <see cref="CAIOrochiA1S"/>クラスの初期化を行います。
		/// </summary>
		private CAIOrochiA1S() : base(2500000, 7.0f,
										CONTENT.texTextSpellCard1.src, new Rectangle(0, 336, 516, 48)) { }
		/// <summary>
		/// ステートの解放を行います。
		/// </summary>
		/// <param name="entity">エンティティ</param>
		/// <param name="privateMembers">状態オブジェクト</param>
		/// <param name="nextState">次に実行されるステート</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) {
			// The base teardown runs first, so the rewards are created after it has finished.
			base.teardown(entity, privateMembers, nextState);
			// The owner is cast to CEnemy to read its position. No condition is checked, so
			// rewards appear on every teardown, whatever nextState is.
			var position = ((CEnemy)entity.owner).position;
			// GET_ITEM passes a count of 10 to this overload.
			CItemManager.instance.create(position, GET_ITEM);
			// This is separate from the batch above: one item driven by CStateItemExtend is
			// created at the same position.
			CItemManager.instance.create(CStateItemExtend.instance, position);
		}

		#endregion // "methods"
	}
}
