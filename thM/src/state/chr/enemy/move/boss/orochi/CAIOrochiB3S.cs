/*
 * Spell card phase for a boss, built on the spell mode base class. The constructor passes 2500000
 * and 7, together with a 450 by 48 region of the spell card text texture taken from y 480. The two
 * overridden properties supply the background state and the first bullet state for the base class
 * to use. Its only behaviour of its own is in teardown, which drops items where the boss stands
 * when the phase ends.
 */
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.graph;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.boss.orochi.Attack;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.move.boss.orochi
{
    /// <summary>
    /// オロチB-3S のAIです。
    /// </summary>
    [CSpellCard]
    internal sealed class CAIOrochiB3S : CStateSpellModeBase
    {

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private CAIOrochiB3S()
            : base(
                2500000, 7,
                // スペルカード
                CONTENT.texTextSpellCard1,
                new Rectangle(0, 480, 450, 48)
            ) { }

        /// <summary>
        /// スペルカードBG背景有り状態を取得します。
        /// </summary>
        protected override IState stateSpellBG { get { return CAISpellBG.instance; } }

        /// <summary>
        /// 初弾ステートを取得します。
        /// </summary>
        protected override IState stateFirstBullet { get { return CAIOrochiVolley.instance; } }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">状態保持エンティティ</param>
        /// <param name="privateMembers">インスタンス占有メンバ</param>
        /// <param name="nextState">次ステート</param>
        /// <remarks>処理はこのフレーム内で即座に行なっても構いません。</remarks>
        public override void teardown(
            CVariableOwner entity, object privateMembers, IState nextState)
        {
            // The base teardown runs before the item drops.
            base.teardown(entity, privateMembers, nextState);
            Vector2 p = ((CEnemy)entity.owner).position;
            // Drops 12 items through the count overload, then one big power item at the same
            // position.
            CItemManager.instance.create(p, 12);
            CItemManager.instance.create(CStateItemPower.big, p);
        }

        /// <summary>
        /// シングルトンインスタンス
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance =
            new CAIOrochiB3S();

    }

}
