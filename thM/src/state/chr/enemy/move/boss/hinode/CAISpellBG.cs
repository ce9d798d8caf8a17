/*
 * Background controller for Hinode spell cards. It builds on CAISpellBGBase with an expiry passed
 * to the base constructor, and two shared instances exist, with expiries 40 and 120. setup creates
 * the Hinode cut-in gizmo before the base setup runs. draw queues the Hinode background texture,
 * centred on the frame, before the base draw runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.gizmo.cutin;

namespace brarozo.thM.state.chr.enemy.move.boss.hinode
{
    /// <summary>スペルカードの背景を制御する AI 。</summary>
    internal sealed class CAISpellBG : CAISpellBGBase
    {
        /// <summary>描画レイヤ。</summary>
        private readonly float layer;
        /// <summary>スペルカードの背景テクスチャ。</summary>
        private readonly Texture2D texture;
        /// <summary>スペルカードの背景を制御する AI 。</summary>
        /// <param name="expires">スペルカードの有効時間。</param>
        public CAISpellBG(int expires)
            : base(expires)
        {
            // The layer and texture are read once per instance here, so draw does not look them up
            // again on each frame.
            layer = ELayer.background.getLayer();
            texture = CONTENT.texSpellBGHinode;
        }
        /// <summary>状態が変わるときの初期化処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // The CStateCutIn.hinode gizmo is created at Vector2.Zero before base.setup runs.
            CGizmoManager.instance.create(CStateCutIn.hinode, Vector2.Zero);
            base.setup(entity, privateMembers);
        }
        /// <summary>状態の描画処理。</summary>
        /// <param name="entity">実行する対象。</param>
        /// <param name="privateMembers">パラメータ（は渡されませんので参照しないでください）。</param>
        /// <param name="gameTime">時間情報。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            // The full 1024×1024 source is drawn at scale 0.625, so it covers 640×640, centred on
            // CFrame.instance.centerV2 with alpha blending.
            sprite.add(
                texture,
                CFrame.instance.centerV2,
                EAlign.Center,
                EAlign.Center,
                new Rectangle(0, 0, 1024, 1024),
                Color.White,
                0.0f,
                new Vector2(0.625f),
                SpriteEffects.None,
                layer,
                SpriteBlendMode.AlphaBlend);
            // The background is queued before the base draw runs.
            base.draw(entity, privateMembers, gameTime);
        }
        /// <summary>スペルカードの有効時間（約 0.7 秒）のスペルカードの背景を制御する AI 。</summary>
        public static readonly CAISpellBGBase instance = new CAISpellBG(40);
        /// <summary>スペルカードの有効時間（約 2.0 秒）のスペルカードの背景を制御する AI 。</summary>
        public static readonly CAISpellBGBase instance_long = new CAISpellBG(120);
    }
}
