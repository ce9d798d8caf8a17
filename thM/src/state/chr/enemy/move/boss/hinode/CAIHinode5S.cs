/*
 * Spell card for the Hinode form. It is built from CStateSpellModeBase with fixed arguments and a
 * 502×48 text rectangle. Its background is CAISpellBG.instance and its first bullet state is
 * HinodeOptionSpawnState.instance. On teardown it runs the base teardown first, then drops items
 * at the boss's position. One item with argument 32 goes at the centre, nine with argument 24 go
 * in a ring around it, and a CStateItemExtend item follows last.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.gizmo.cutin;
using brarozo.thM.state.chr.item;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.enemy.move.boss.hinode.Pattern5;
using brarozo.thM.state.chr.enemy.move.boss.hinode.Phase7;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.flyweight.chr.ai;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
    /// <summary>三出光形態のスペルカード1。</summary>
    [CSpellCard]
    internal sealed class CAIHinode5S : CStateSpellModeBase
    {
        /// <summary>このクラスのシングルトン インスタンスを取得します。</summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIHinode5S();
        /// <summary>このクラスのコンストラクタ。</summary>
        private CAIHinode5S()
            : base(2000000, 1.0f, CONTENT.texTextSpellCard2,
                new Rectangle(0, 0x2a0, 502, 48))
        { }
        /// <summary>背景で使用する状態。</summary>
        protected override IState stateSpellBG { get { return CAISpellBG.instance; } }
        /// <summary>最初の弾で使用する状態。</summary>
        protected override IState stateFirstBullet { get { return HinodeOptionSpawnState.instance; } }
        /// <summary>状態が終わるときの終了処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="nextState">遷移する次の状態（遷移しない場合は null）。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            // The base teardown runs before any item is created, so the spell mode's own cleanup
            // finishes first.
            base.teardown(entity, privateMembers, nextState);
            CEnemy chr = (CEnemy)entity.owner;
            // A single item goes at the boss's exact position, separate from the ring placed
            // below.
            CItemManager.instance.create(chr.position, 32);
            // The ring spacing is 2π/9 radians, which is 40°. The radius is the length of V (10)
            // times LENGTH (5), so 50 units.
            const int ANGLE = 9;
            Vector2 V = new Vector2(0.0f, 10.0f);
            const float LENGTH = 5.0f;
            const float RADIAN = (float)Math.PI * 2.0f / ANGLE;
            for (int i = 0; i < ANGLE; ++i)
            {
                // For i = 0 the offset is (0, 50). For i = 1 the vector (0, 10) is turned 40°
                // about Z to about (−6.43, 7.66), then scaled to about (−32.1, 38.3).
                Vector2 vec = Vector2.Transform(V, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, RADIAN * i)) * LENGTH;
                CItemManager.instance.create(chr.position + vec, 24);
            }
            // This overload takes the CStateItemExtend state instead of a number. It is the one
            // drop this card adds beyond the ring that CAIHinode7 also drops.
            CItemManager.instance.create(CStateItemExtend.instance, chr.position);
        }
    }
}
