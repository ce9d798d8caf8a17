/*
 * Holds the common part of three spell cards. Each subclass names its first bullet state, how many
 * items to drop and which strip of a spell-card title texture to show, while the base passes the
 * same two fixed values to CStateSpellModeBase for every card. When a card ends, teardown first
 * runs the base teardown, then drops the item count plus one big power item where the boss stands.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya {
	/// <summary>
	///     源爺のスペルカードの共通部です。
	/// </summary>
	[CSpellCard]
	internal abstract class CAIGenyaSpellBase : CStateSpellModeBase {
		/// <summary>
		/// The bullet state the card begins with, returned through stateFirstBullet.
		/// </summary>
		private readonly IState first;
		/// <summary>
		/// Number of items dropped in teardown: 12 for A1S and 16 for both B cards.
		/// </summary>
		private readonly int items;
		protected CAIGenyaSpellBase(IState first, int items, Microsoft.Xna.Framework.Graphics.Texture2D tex, Rectangle rect)
			: base(2500000, 7f, tex, rect) {
			this.first = first;
			this.items = items;
		}
		protected override IState stateSpellBG { get { return CAISpellBG.instance; } }
		protected override IState stateFirstBullet { get { return first; } }
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) {
			base.teardown(entity, privateMembers, nextState);
			// The owner is cast to CEnemy, so these cards work only for AIs owned by an enemy; any
			// other owner type throws InvalidCastException here.
			Vector2 position = ((CEnemy)entity.owner).position;
			CItemManager.instance.create(position, items);
			CItemManager.instance.create(CStateItemPower.big, position);
		}
	}

	/// <summary>源爺 A 戦のスペルカードです。</summary>
	internal sealed class CAIGenyaA1S : CAIGenyaSpellBase {
		/// <summary>
		/// Each card is a singleton built once by its private constructor; A1S starts from the
		/// spiral shot, B1S from the left aimed laser and B2S from the wide line shot.
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new CAIGenyaA1S();
		private CAIGenyaA1S() : base(Pattern10.GenyaSpiralShotState.instance, 12,
			CONTENT.texTextSpellCard1, new Rectangle(0, 816, 448, 48)) {}
	}

	/// <summary>源爺 B 戦のスペルカード 1 です。</summary>
	internal sealed class CAIGenyaB1S : CAIGenyaSpellBase {
		public static readonly IState<CVariableOwner, object> instance = new CAIGenyaB1S();
		private CAIGenyaB1S() : base(ai3.GenyaLaserShotState.LeftLaserAimed, 16,
			CONTENT.texTextSpellCard1, new Rectangle(0, 864, 448, 48)) {}
	}

	/// <summary>源爺 B 戦のスペルカード 2 です。</summary>
	internal sealed class CAIGenyaB2S : CAIGenyaSpellBase {
		public static readonly IState<CVariableOwner, object> instance = new CAIGenyaB2S();
		private CAIGenyaB2S() : base(ai4.WideLineShotState.instance, 16,
			CONTENT.texTextSpellCard2, new Rectangle(0, 96, 448, 48)) {}
	}
}
