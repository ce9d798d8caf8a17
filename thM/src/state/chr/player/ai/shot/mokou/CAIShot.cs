/*
 * Fire shot state for this player. It wraps CStateShotDefault.player and passes each call on to
 * it. On top of that it requests a red flame graphic state and runs the shot's own task manager in
 * every update and draw.
 */
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.player.ai.shot.mokou
{
    /// <summary>
    /// 藤原妹紅自機の炎の弾の状態モデルです。
    /// </summary>
    internal sealed class CAIShot : CState<CShot, object>
    {
        /// <summary>シングルトンインスタンスを取得します。</summary>
        public static readonly IState<CShot, object> instance = new CAIShot();

        /// <summary>弾動作を取得します。</summary>
        private readonly IState<CShot, object> adaptee = CStateShotDefault.player;

        /// <summary>コンストラクタ。</summary>
        private CAIShot()
        {
        }

        /// <summary>見た目を赤い炎にします。</summary>
        /// <param name="entity">弾。</param>
        /// <param name="privateMembers">なし。</param>
        public override void setup(CShot entity, object privateMembers)
        {
            // The red flame animation is requested on the graphics AI before the default setup
            // runs.
            entity.aiGraphics.nextState = CStateAnimation.flameRed;
            adaptee.setup(entity, privateMembers);
        }

        /// <summary>毎フレームの更新処理を行い、炎のアニメーションを進めます。</summary>
        /// <param name="entity">弾。</param>
        /// <param name="privateMembers">なし。</param>
        /// <param name="gameTime">1フレームあたりの時間。</param>
        public override void update(CShot entity, object privateMembers, GameTime gameTime)
        {
            // Default movement runs first, then the shot's own tasks advance for this frame.
            adaptee.update(entity, privateMembers, gameTime);
            entity.taskManager.update(gameTime);
        }

        /// <summary>毎フレームの描画処理を行い、炎のアニメーションを描きます。</summary>
        /// <param name="entity">弾。</param>
        /// <param name="privateMembers">なし。</param>
        /// <param name="gameTime">1フレームあたりの時間。</param>
        public override void draw(CShot entity, object privateMembers, GameTime gameTime)
        {
            // The default drawing is issued first, then whatever the task manager draws for this
            // frame.
            adaptee.draw(entity, privateMembers, gameTime);
            entity.taskManager.draw(gameTime);
        }
    }
}
