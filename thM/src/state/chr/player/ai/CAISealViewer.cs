/*
 * Shows the player's seal as two rotating sprites and fades them out. Each update lowers sealAlpha
 * by DECAY and switches to the empty state once it reaches zero. Each draw adds the seal and the
 * marker at the player position with that alpha, one on a layer above the player and one on the
 * enemy layer. setup leaves sealAlpha unchanged, so the fade starts from whatever value the player
 * held on entry.
 */
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.player.ai
{
    sealed class CAISealViewer : CState<CEntity, CPlayer>
    {
        /// <summary>
        /// Alpha lost per update. Starting from 1, the fade takes about 50 updates.
        /// </summary>
        public const float DECAY = 0.02f;
        public static readonly IState<CEntity, CPlayer>
            instance = new CAISealViewer();
        private readonly CSpriteManager sprite;
        private readonly Texture2D texture;
        /// <summary>
        /// The seal goes on the player-overlap layer and the marker on the enemy layer. Each layer
        /// value is fetched once in the constructor.
        /// </summary>
        private readonly float layerSeal, layerMarker;

        CAISealViewer()
        {
            sprite = CGame.sprite;
            texture = CONTENT.texDotSealTiny;
            layerSeal = ELayer.playerOverlap.getLayer();
            layerMarker = ELayer.enemy.getLayer();
        }

        /// <summary>
        /// 開始処理を行います。前回終了時に強制送還できなかったエンティティは
        /// この状態に入る前に強制送還します。<para>
        /// 警告： 引数及び戻り値の有無は決定していません。</para>
        /// </summary>
        /// <param name="entity">管理対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        public override void setup(CEntity entity, CPlayer privateMembers)
        {
        }

        /// <summary>
        /// 更新処理を行います。
        /// </summary>
        /// <param name="entity">更新するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void update(CEntity entity, CPlayer privateMembers,
            GameTime gameTime)
        {
            // The alpha can go below zero on the final tick; the state change follows on that same
            // update.
            privateMembers.sealAlpha -= DECAY;
                if (privateMembers.sealAlpha <= 0f)
                    entity.nextState = CState.empty;
        }

        /// <summary>
        /// 描画処理を行います。
        /// </summary>
        /// <param name="entity">描画対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void draw(CEntity entity, CPlayer privateMembers,
            GameTime gameTime)
        {
            // Rotates 0.05 radians per counter tick, so 20 ticks turn it by one radian. Both
            // sprites use the same angle.
            float rotate = entity.counter * 0.05f;
            // Both sprites share this color, so they fade together.
            Color color = new Color(Color.White, privateMembers.sealAlpha);
            // The seal comes from the 64x64 cell at x 64 of row 104 and is centered on the player.
            sprite.add(
                texture, privateMembers.position, EAlign.crossCenter, EAlign.crossCenter,
                new Rectangle(64, 104, 64, 64),
                color, rotate, Vector2.One, SpriteEffects.None, layerSeal, SpriteBlendMode.AlphaBlend);
            // The marker comes from the neighbouring cell at x 0 and uses the same center,
            // rotation and alpha.
            sprite.add(
                texture, privateMembers.position, EAlign.crossCenter, EAlign.crossCenter,
                new Rectangle(0, 104, 64, 64),
                color, rotate, Vector2.One, SpriteEffects.None, layerMarker, SpriteBlendMode.AlphaBlend);
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">管理対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="nextState">
        /// 引き継ぐ事になる次状態。もし特定の状態にだけ処理を行いたい場合はnextStateを比較。
        /// </param>
        public override void teardown(CEntity entity, CPlayer privateMembers,
            IState nextState)
        {
        }
    }
}
