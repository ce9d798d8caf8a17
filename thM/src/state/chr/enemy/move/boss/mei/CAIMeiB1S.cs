/*
 * Spell card state for the mei boss built on CStateSpellModeBase. It passes a bonus of 2500000, a
 * decay of 7, and the spell name from texTextSpellCard1 at rectangle (0, 192, 464, 48), and when
 * the spell ends it drops items at the boss.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.item;
using brarozo.thM.state.chr.enemy.move.boss.mei.ai;

namespace brarozo.thM.state.chr.enemy.move.boss.mei
{
    /// <summary>
    /// めぇボスステートクラスのスペル：スーパー戦車AIステートです。
    /// </summary>
    [CSpellCard]
    sealed class CAIMeiB1S : CStateSpellModeBase
    {
        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIMeiB1S();

        /// <summary>
        /// The default CAISpellBG instance is the background used from counter 80.
        /// </summary>
        protected override IState stateSpellBG { get { return CAISpellBG.instance; } }

        /// <summary>
        /// The Dense gun-port pattern is queued as the first attack after the base's 240 delay.
        /// </summary>
        protected override IState stateFirstBullet { get { return CAIMeiGunportPattern.Dense; } }

        /// <summary>
        /// CAIMeiB1S型の新しいインスタンスを初期化します。
        /// </summary>
        private CAIMeiB1S() :
            base(2500000, 7f, CONTENT.texTextSpellCard1.src,
            new Rectangle(0, 192, 464, 48))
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
            // Base cleanup runs before the drops, so the new items are spawned after enemy bullets
            // have been converted.
            base.teardown(entity, privateMembers, nextState);
            Vector2 position = ((CEnemy)entity.owner).position;
            // Both drops use the boss position at teardown: a call with 10, then one big power
            // item.
            CItemManager.instance.create(position, 10);
            ((CChrFlyweightManager<CItem>)CItemManager.instance).create(
                CStateItemPower.big, position);
        }
    }
}
