/*
 * Shows one credits image that fades in, scrolls upward and fades out. The entity holds all the
 * per-image data: the texture in anyData, the source rectangle in values[0..3] and the scale in
 * values[4]. At counter 200 update starts an upward acceleration, and it disposes the entity once
 * it is above Y = -256. Draw derives alpha from the counter alone, so the fades do not depend on
 * position.
 */
namespace brarozo.thM.state.chr.gizmo.ending
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using brarozo.nineball.data;
    using brarozo.nineball.entity.graphics;
    using brarozo.nineball.state;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.entity.game.manager;

    /// <summary>
    /// スタッフロールのステートです。
    /// </summary>
    internal sealed class CStateStaffRoll :
        CState<CCharacter, object>
    {
        /// <summary>
        /// The shared instance; every image carries its own data on the entity.
        /// </summary>
        public static readonly IState<CCharacter, object> instance =
            new CStateStaffRoll();

        #region 変数

        /// <summary>
        /// 表示順制御
        /// </summary>
        private static readonly float layer =
            ELayer.fieldInfomation.getLayer();

        /// <summary>
        /// 描画管理マネージャへの参照
        /// </summary>
        private static readonly CSpriteManager sprite = CGame.sprite;

        #endregion

        CStateStaffRoll() { }

        #region IState 実装

        /// <summary>
        /// 新たにこのステートに遷移する際に呼ばれます。
        /// </summary>
        /// <param name="entity">対象となるエンティティ</param>
        /// <param name="privateMembers">プライベートメンバ（避けるべし）</param>
        public override void setup(CCharacter entity, object privateMembers)
        {
            entity.resetCounter();
            // Starting at rest keeps the image still through the fade-in until counter 200.
            entity.velocity = Vector2.Zero;
            entity.accelerate = Vector2.Zero;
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
            if (entity.counter == 200)
            {
                // ロール開始
                entity.accelerate = new Vector2(0.0f, -1.0f / 1000f);
                entity.velocityLimit = 0.2f;
            }
            if (entity.position.Y < -256)
            {
                // The entity is disposed from inside its own update once it has moved past -256.
                entity.Dispose();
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
            int counter = entity.counter;
            // The fade-in raises alpha by one per counter step and reaches full at 255.
            byte alpha = (byte)Math.Min(255, counter);
            // Alpha stays 255 from 255 to 420. After that it drops one per step: counter 500 gives
            // 255 - 80 = 175, and counter 675 reaches 0. Max keeps the value from going negative
            // before the byte cast.
            if (counter >= 200 + 220)
            {
                alpha = (byte)Math.Max(255 - (counter - 420), 0);
            }
            Rectangle area = new Rectangle(
                (int)entity.values[0],
                (int)entity.values[1],
                (int)entity.values[2],
                (int)entity.values[3]);
            // The same factor scales both axes.
            Vector2 scale = new Vector2(entity.values[4]);
            sprite.add(
                (Texture2D)entity.anyData, entity.position,
                EAlign.Center, EAlign.Center,
                area,
                new Color(Color.White, alpha),
                0.0f, scale, SpriteEffects.None, layer,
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
