/*
 * A short-lived graze effect. On setup the character gets a speed of 10 in a random direction.
 * Each update shrinks that velocity by 10%, and once the counter passes 30 the character is
 * disposed. draw adds a small, slowly spinning, additively blended sprite at the character's
 * position. The sprite manager, texture, random generator and layer are fetched once in the
 * private constructor and shared by every character using the singleton.
 */
using System;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CG = brarozo.thM.core.CGame;

namespace brarozo.thM.state.chr.gizmo
{
    /// <summary>
    /// 弾をかすらせた時の演出状態です。
    /// </summary>
    internal sealed class CStateGraze : CState<CCharacter, object>
    {
        /// <summary>更新間隔フレーム数</summary>
        private const int INTERVAL = 30;
        #region コンストラクタ

        /// <summary>new できないようにデフォルトコンストラクタを private に。</summary>
        private CStateGraze()
        {
            // These are read when the static instance field is initialized, so CG.sprite and the
            // texture must already be available when this class is first touched.
            sprite = CG.sprite;
            texture = data.CONTENT.texDotSealTiny;
            // This is a dedicated Random, separate from the CStaticRandom used by other states.
            rnd = new Random();
            layer = ELayer.fieldAdd.getLayer();
        }

        #endregion

        #region 定数

        #endregion

        #region 変数および実体・プロパティ

        /// <summary>スプライトマネージャ。</summary>
        private readonly nineball.entity.graphics.CSpriteManager sprite;
        /// <summary>テクスチャデータの参照。</summary>
        private readonly Microsoft.Xna.Framework.Graphics.Texture2D texture;
        /// <summary>方向を取得するための乱数クラス。</summary>
        private readonly Random rnd;
        /// <summary>
        /// The draw depth of the additive field layer, computed once.
        /// </summary>
        private readonly float layer;

        #endregion

        #region メソッド

        /// <summary>
        /// 自テクスチャの生成時に必要な初期設定を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        public override void setup(CCharacter entity, object privateMembers)
        {
            // NextDouble lies in [0, 1), so the rotation angle lies in [0, 2π).
            Quaternion q = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, (float)rnd.NextDouble() * MathHelper.TwoPi);
            // Rotating UnitY * 10 about Z keeps its length, so each effect starts at speed 10 in a
            // random direction.
            entity.velocity = Vector2.Transform(Vector2.UnitY * 10f, q);
            entity.resetCounter();
        }

        /// <summary>
		/// 自テクスチャの速度を減衰させ、一定時間後に消滅させます。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="gameTime">ゲーム内時刻。</param>
        public override void update(CCharacter entity, object privateMembers,
            GameTime gameTime)
        {
            // The speed decays geometrically; after 10 updates it is 10 * 0.9^10, about 3.5.
            entity.velocity *= .9f;
            // The check is strict, so the effect still lives on the update where counter equals
            // INTERVAL.
            if(entity.counter > INTERVAL)
            {
                entity.Dispose();
            }
        }

        /// <summary>
        /// 描画命令をストアします。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="gameTime">ゲーム内時刻。</param>
        public override void draw(CCharacter entity, object privateMembers,
            GameTime gameTime)
        {
            // Draws the 48 by 48 region at (0, 56), rotated by counter * 0.01 radians and scaled
            // to 0.1, about 4.8 pixels across, with additive blending.
            sprite.add(texture, entity.position, nineball.data.EAlign.horizontalCenter,
                nineball.data.EAlign.verticalCenter, new Rectangle(0, 56, 48, 48),
                Color.White, entity.counter * 0.01f, new Vector2(.1f), SpriteEffects.None,
                layer, SpriteBlendMode.Additive);
        }

        /// <summary>
        /// 自テクスチャの次に遷移するテクスチャの次の初期設定を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="nextState">次の状態変数。</param>
        public override void teardown(CCharacter entity, object privateMembers,
            IState nextState)
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// この状態の唯一の実体を取得します。
        /// </summary>
        public static readonly IState<CCharacter, object> instance = new CStateGraze();

        #endregion
    }
}
