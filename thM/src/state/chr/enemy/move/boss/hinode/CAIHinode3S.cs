/*
 * Defines a spell card mode that uses CAISpellBG as its background and SummonHyuga as its first
 * bullet state, passing fixed values to CStateSpellModeBase. When the mode ends, teardown first
 * runs the base teardown. It then scatters items around the owning enemy: one at its position,
 * nine on a ring and a bomb item at the centre.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
	using brarozo.nineball.data.content;
	using brarozo.nineball.entity;
	using brarozo.nineball.exception;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.entity.other;
	using brarozo.thM.state.chr.item;
	using brarozo.thM.state.manager.gauge;
	using brarozo.thM.state.scene.stage;
	using Microsoft.Xna.Framework;

	/// <summary>日ノ本一心 スペルカードAI その２… 「シャッター」</summary>
	[CSpellCard]
	internal sealed class CAIHinode3S : CStateSpellModeBase
    {
        /// <summary>インスタンス</summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIHinode3S();

        // ３面ボスE2「日雷の符「ライジンシャッター」」
        private CAIHinode3S() : base(2000000, 1f, CONTENT.texTextSpellCard2.src, new Rectangle(0, 576, 454, 48))
        {
        }

		protected override IState stateSpellBG {
			get {
				return CAISpellBG.instance;
			}
		}

        protected override IState stateFirstBullet {
            get {
                return Summon.SummonHyuga.instance;
            }
        }

		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            base.teardown(entity, privateMembers, nextState);
            CEnemy owner = (CEnemy)entity.owner;
            // アイテムを放出
            CItemManager.instance.create(owner.position, 32);
            int wayAlloc = 9;
            Vector2 vItemSlope = new Vector2(0f, 10f);
            // Nine items spaced 2π/9 (40 degrees) apart. The (0, 10) step scaled by rItem 5 puts
            // each item on a circle of radius 50 around the enemy.
            float rItem = 5f, angle = MathHelper.TwoPi / wayAlloc;
            for(int count = 0; count < wayAlloc; ++count) {
                // Rotation about the Z axis: count 0 keeps (0, 50), and count 1 turns it 40
                // degrees to about (-32.1, 38.3).
                Vector2 vSlope = Vector2.Transform(
                    vItemSlope, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle * count));
                Vector2 vSlatter = vSlope * rItem;
                CItemManager.instance.create(owner.position + vSlatter, 24);
            }
            // ボム アイテムも出現
			CItemManager.instance.create(CStateItemBomb.instance, owner.position);
        }
	}
}
