/*
 * Spell-card state for an enemy. It gives the base class 2500000, 7f, a spell-card text texture
 * and its source rectangle, and it names CAISpellBG as the background state and CStateOrochiAttack
 * as the first attack. Teardown runs the base teardown first and then drops items at the enemy's
 * position.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.orochi
{
    using brarozo.nineball.data.content;
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.nineball.util.math;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.enemy.move.boss.orochi.Attack;
    using brarozo.thM.state.chr.item;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// AI: ボス[縺オ] スペルモード: 呼吸をするように嘘をつく
    /// </summary>
    [CSpellCard]
    internal sealed class CAIOrochiB1S : CStateSpellModeBase
    {
        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance
            = new CAIOrochiB1S();

        /// <summary>
        /// スペル背景演出ステートを取得します。
        /// </summary>
        protected override IState stateSpellBG { get { return CAISpellBG.instance; } }

        /// <summary>
        /// 弾幕開始AIを取得します。
        /// </summary>
        protected override IState stateFirstBullet { get { return CStateOrochiAttack.instance; } }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        private CAIOrochiB1S() :
            base(2500000, 7f, CONTENT.texTextSpellCard1, new Rectangle(0, 384, 594, 48))
        {
            // ｎｏｔｈｉｎｇ ｔｏ ｄｏ．
        }

        /// <summary>
        /// 状態実行内容の終了処理を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="nextState">次に引き継ぐ状態。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            base.teardown(entity, privateMembers, nextState);
            // The position is read once and reused, so both drops land on the same point after the
            // shared spell-mode teardown has run.
            Vector2 position = ((CEnemy)entity.owner).position;
            CItemManager manager = CItemManager.instance;
            // One create call with 12 as the second argument, followed by one big power item at
            // the same point.
            manager.create(position, 12);
            manager.create(CStateItemPower.big, position);
        }
    }
}
