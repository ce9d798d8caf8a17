/*
 * Spell-card state for an enemy. The constructor hands the base class 2000000, 1f, a spell-card
 * text texture and its source rectangle, and the two properties name the background state and the
 * first attack state. Teardown scatters items: one create call at the enemy's position, nine more
 * spaced evenly on a ring around it, then one extend item at the centre.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.marisa
{
    using brarozo.nineball.data.content;
    using brarozo.nineball.entity;
    using brarozo.nineball.state;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.enemy.move.boss.marisa.Attack;
    using brarozo.thM.state.chr.item;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// AI: ボス[魔理沙] スペルモード: 地上の迷走 ～ Dr.Who
    /// </summary>
    [CSpellCard]
    internal sealed class CAIMarisaEx2S : CStateSpellModeBase
    {
        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance
            = new CAIMarisaEx2S();

        /// <summary>
        /// スペル背景演出ステートを取得します。
        /// </summary>
        protected override IState stateSpellBG { get { return CAISpellBG.instance; } }

        /// <summary>
        /// 弾幕開始AIを取得します。
        /// </summary>
        protected override IState stateFirstBullet { get { return MarisaLaserGunPortState.instance; } }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        private CAIMarisaEx2S() :
            base(2000000, 1f, CONTENT.texTextSpellCard2, new Rectangle(0, 432, 584, 48))
        {
            // none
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
            CEnemy enemy = (CEnemy)entity.owner;
            CItemManager manager = CItemManager.instance;
            // The central drop comes first, with 32 as the second argument; each ring drop below
            // uses 24.
            manager.create(enemy.position, 32);
            int way = 9;
            Vector2 from = new Vector2(0, 10.0f);
            float length = 5.0f;
            // With nine ways each step is 2π/9, or 40 degrees.
            float clip = MathHelper.TwoPi / way;
            for (int i = 0; i < way; ++i)
            {
                Vector2 delta = Vector2.Transform(from,
                    Quaternion.CreateFromAxisAngle(Vector3.UnitZ, clip * i));
                // from has length 10 and is scaled by 5 after rotation, so every ring drop sits 50
                // units from the enemy; i = 0 gives the offset (0, 50), and i = 1 is turned 40
                // degrees from it.
                Vector2 base2 = delta * length;
                manager.create(enemy.position + base2, 24);
            }
            manager.create(CStateItemExtend.instance, enemy.position);
        }
    }
}
