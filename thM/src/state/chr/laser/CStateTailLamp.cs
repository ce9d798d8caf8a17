using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.laser
{
    /// <summary>
    ///     テールランプステート。
    /// </summary>
    internal sealed class CStateTailLamp :
        CState<CEntity, CLaser>
    {
        /// <summary>
        ///     テールランプ。
        /// </summary>
        public static readonly IState<CEntity, CLaser> instance =
            new CStateTailLamp();

        /// <summary>
        ///     CSpriteManager。
        /// </summary>
        private readonly CSpriteManager sprite;

        /// <summary>
        ///     テクスチャ。
        /// </summary>
        private readonly Texture2D texture;

        /// <summary>
        /// Draw layer is read once and shared by every tail lamp through this single instance.
        /// </summary>
        private readonly float layer;

        /// <summary>
        ///     テールランプ。
        /// </summary>
        private CStateTailLamp()
        {
            // Runs during static initialisation of instance, so CGame.sprite and the texture must
            // already exist when this class is first used.
            sprite = CGame.sprite;
            texture = CONTENT.texDotSealTiny;
            layer = ELayer.fieldAdd.getLayer();
        }

        /// <summary>
        ///     ステートの処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。
        ///     (キャスト済み)
        /// </param>
        public override void setup(CEntity entity, CLaser privateMembers)
        {
        }

        /// <summary>
        ///     ステートを更新します。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。
        ///     (キャスト済み)
        /// </param>
        /// <param name="gameTime">
        ///     ゲーム内時間。
        /// </param>
        public override void update(CEntity entity, CLaser privateMembers, GameTime gameTime)
        {
        }

        /// <summary>
        ///     ステートを描画します。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。
        ///     (キャスト済み)
        /// </param>
        /// <param name="gameTime">
        ///     ゲーム内時間。
        /// </param>
        public override void draw(CEntity entity, CLaser privateMembers, GameTime gameTime)
        {
            // The lamp is placed at the laser's position from privateMembers, not the entity's
            // own. It rotates 0.01 rad per count. setup never resets counter, so rotation
            // continues from whatever count the entity already has. The 48 by 48 source region is
            // the same one CStateVanish uses.
            sprite.add(texture, privateMembers.position, EAlign.center,
                EAlign.center, new Rectangle(0, 56, 48, 48),
                Color.White, entity.counter * 0.01f, Vector2.One,
                SpriteEffects.None, layer, SpriteBlendMode.Additive);
        }

        /// <summary>
        ///     ステートの終了処理を行います。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。
        ///     (キャスト済み)
        /// </param>
        /// <param name="nextState">
        ///     遷移先ステート。
        /// </param>
        public override void teardown(CEntity entity, CLaser privateMembers, IState nextState)
        {
        }
    }
}
