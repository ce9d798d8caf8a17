/*
 * Displays a talk character's name image, aligned by its bottom-right corner at a fixed scale of
 * 5/8. It starts transparent, and when the counter reaches the instance's delay it puts
 * CAIFade.fadein into the entity's first AI slot. The texture and source rectangle come from the
 * entity's anyData and values[0..3]. The two instances differ in delay (0 or 20) and in a small
 * offset added to the draw layer.
 */
namespace brarozo.thM.state.chr.gizmo.talk.name
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using brarozo.nineball.data;
    using brarozo.nineball.entity.graphics;
    using brarozo.nineball.state;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.gizmo.talk;

    /// <summary>
    /// 名前表示のステートです。
    /// </summary>
    internal sealed class CStateNameView :
        CState<CCharacter, object>
    {
        public static readonly IState<CCharacter, object> enemyJa =
            new CStateNameView(1, 0, 0.0f);
        /// <summary>
        /// The English version appears 20 steps later than the Japanese one and draws at a slightly
        /// different layer.
        /// </summary>
        public static readonly IState<CCharacter, object> enemyEn =
            new CStateNameView(1, 20, 0.0045454544f);

        #region 変数

        /// <summary>
        /// 表示順制御
        /// </summary>
        private readonly float layer;

        /// <summary>
        /// Copied into values[4] in setup; both instances pass 1.
        /// </summary>
        private readonly int dir;

        /// <summary>
        /// The counter value at which the fade-in is started.
        /// </summary>
        private readonly int delay;

        /// <summary>
        /// 描画管理マネージャへの参照
        /// </summary>
        private readonly CSpriteManager sprite = CGame.sprite;

        #endregion

        CStateNameView(int dir, int delay, float layerGap)
        {
            this.dir = dir;
            this.delay = delay;
            // The offset is added once here; the entity's own layerGap is added again at draw
            // time.
            layer = ELayer.fieldInfomation.getLayer() + layerGap;
        }

        #region IState 実装

        /// <summary>
        /// 新たにこのステートに遷移する際に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        public override void setup(CCharacter entity, object privateMembers)
        {
            entity.resetCounter();
            entity.values[4] = dir;
            // Sets aiList.Count to 1; update later writes to aiList[0].
            entity.aiList.Count = 1;
            // Starting fully transparent keeps the name hidden until the fade-in starts.
            entity.color = Color.TransparentWhite;
        }

        /// <summary>
        /// 論理演算時に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="gameTime">ゲームタイム</param>
        public override void update(
            CCharacter entity,
            object privateMembers,
            GameTime gameTime)
        {
            // Equality means the fade-in is started once per entry, on exactly the delay value.
            if (entity.counter == delay)
            {
                entity.aiList[0].nextState = CAIFade.fadein;
            }
        }

        /// <summary>
        /// 描画演算時に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="gameTime">ゲームタイム</param>
        public override void draw(
            CCharacter entity,
            object privateMembers,
            GameTime gameTime)
        {
            Rectangle area = new Rectangle(
                (int)entity.values[0],
                (int)entity.values[1],
                (int)entity.values[2],
                (int)entity.values[3]);
            // Draw uses entity.color instead of a fixed color, so whatever color the entity
            // currently has, including the transparent start, is what appears on screen.
            sprite.add(
                (Texture2D)entity.anyData, entity.position,
                EAlign.RightBottom, EAlign.RightBottom,
                area, entity.color, 0.0f, new Vector2(5f / 8f),
                SpriteEffects.None,
                layer + entity.layerGap,
                SpriteBlendMode.AlphaBlend);
        }

        /// <summary>
        /// このステートから別のステートに移行する際に呼ばれます。
        /// </summary>
        /// <remarks>
        /// teardown()呼び出し後は、必ずnextStateのsetup()が
        /// 呼ばれるとは限りません。
        /// </remarks>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        /// <param name="nextState">次のステート</param>
        public override void teardown(
            CCharacter entity,
            object privateMembers,
            IState nextState) { }

        #endregion
    }
}
