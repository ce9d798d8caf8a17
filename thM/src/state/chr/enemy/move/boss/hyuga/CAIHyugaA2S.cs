/*
 * Spell card state for the hyuga boss built on CStateSpellModeBase. It passes a bonus of 2500000,
 * a decay of 7, and the spell name from texTextSpellCard2 at rectangle (0, 288, 324, 46), and it
 * adds an item drop when the spell ends.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.item;
using brarozo.thM.state.chr.enemy.move.boss.hyuga.ai3;

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga
{
    /// <summary>
    /// ひゅーがボスステートクラスのスペル：倒華玲瓏AIステートです。
    /// </summary>
    [CSpellCard]
    sealed class CAIHyugaA2S : CStateSpellModeBase
    {
        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance =
            new CAIHyugaA2S();

        /// <summary>
        /// The normal variant of CAISpellBG is the background the base switches to at counter 80.
        /// </summary>
        protected override IState stateSpellBG { get { return CAISpellBG.normal; } }

        /// <summary>
        /// SpiralShotState is the first bullet pattern, started after the base's 240 delay.
        /// </summary>
        protected override IState stateFirstBullet { get { return SpiralShotState.instance; } }

        /// <summary>
        /// CAIHyugaA2S型の新しいインスタンスを初期化します。
        /// </summary>
        private CAIHyugaA2S() :
            base(2500000, 7f, CONTENT.texTextSpellCard2.src,
            new Rectangle(0, 288, 324, 46))
        { }

        /// <summary>
        /// ステートの後始末を行います。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        /// <param name="nextState">次のステート。nullならば継続を指定。</param>
        public override void teardown(CVariableOwner entity,
            object privateMembers, IState nextState)
        {
            // The base teardown runs first, parking the sub-AIs and converting enemy bullets,
            // before the drops are spawned.
            base.teardown(entity, privateMembers, nextState);
            Vector2 position = ((CEnemy)entity.owner).position;
            // Both drops use the boss position read at teardown: a call with 19, then one big
            // power item.
            CItemManager.instance.create(position, 19);
            ((CChrFlyweightManager<CItem>)CItemManager.instance).create(
                CStateItemPower.big, position);
        }
    }
}
