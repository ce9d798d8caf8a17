/*
 * A singleton enemy AI state that fires aimed volleys on multiples of 8 of the entity's counter.
 * On each volley it plays a sound. If the player is more than 64 pixels from the enemy, it also
 * fires a spread of randomly blurred blue micro shots toward the player. From counter 40 on, it
 * queues FallingScaleState as the next state unless a next state is already set. setup resets the
 * counter; draw and teardown do nothing.
 */
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.f10.f12.ai
{
    /// <summary>
    /// f-10-f-12 の  AI その2です。
    /// </summary>
    /// <remarks>
    /// Singletonパターンで制作されています。参照は instance フィールドから行ってください。
    /// </remarks>
    internal sealed class AimedBurstState : CState<CVariableOwner, object>
    {
        #region コンストラクタ

        /// <summary>new できないようにデフォルトコンストラクタを private に。</summary>
        private AimedBurstState()
        {
        }

        #endregion

        #region 定数

        #endregion

        #region メソッド

        /// <summary>
        /// 自テクスチャの生成時に必要な初期設定を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // Resetting the counter makes the first volley fire immediately, because update keys
            // every action off the counter being a multiple of 8.
            entity.resetCounter();
        }

        /// <summary>
		/// 自機狙い弾を撃つAI。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="gameTime">ゲーム内時刻。</param>
        public override void update(CVariableOwner entity, object privateMembers,
            GameTime gameTime)
        {
            int counter = entity.counter;
            // Volleys happen only on counters 0, 8, 16 and so on; every other frame does nothing.
            if(counter % 8 == 0)
            {
                // counter / 8 first reaches 5 at counter 40, the sixth volley, which still fires.
                // The null check keeps a next state chosen elsewhere from being overwritten.
                if(counter / 8 >= 5 && entity.nextState == null)
                {
                    entity.nextState = FallingScaleState.instance;
                }
                // The sound plays on every volley frame, even when the distance check below
                // suppresses the shots.
                CGame.se.play(EAudioIndexExtension.getAsset(EAudioIndex.tan02));
                CEnemy enemy = (CEnemy)entity.owner;
                Vector2 pos = enemy.position;
                // 4096 is 64 squared, so no shots are fired while the player is within 64 pixels
                // of the enemy.
                if(Vector2.DistanceSquared(pos,
                    CPlayer.instance.position) > 4096f)
                {
                    Random ran = CStaticRandom.random;
                    // The unit direction from the enemy toward the player at this moment is shared
                    // by every shot in the volley.
                    Vector2 vector = (CPlayer.instance.position - pos).normalize(Vector2.UnitY);
                    // The shot count is difficulty * 2 + 2, so difficulty 0 gives 2 shots and
                    // difficulty 3 gives 8. The pre-decrement runs i from count - 1 down to 0.
                    for (int i = (int)CVolatileData.difficulty * 2 + 2;
                        --i >= 0; )
                    {
                        // Each shot draws its own speed from the 1 to 1.5 range, so a volley
                        // spreads out along its path.
                        float speed = ran.Next(1f, 1.5f);
                        CShot shot = CShotManager.enemy.create(
                            CStateShotDefault.enemy, CStateStatic.blueMicro, pos);
                        // Each shot's heading is the aimed direction rotated by a random blur
                        // based on 2π/72 (5 degrees). The result is then scaled by that shot's
                        // speed.
                        shot.velocity = CVectorUtil.rotate(vector,
                            ran.nextBlur(MathHelper.TwoPi / 72f)) * speed;
                    }
                }
            }
        }

        /// <summary>
        /// 描画命令をストアします。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="gameTime">ゲーム内時刻。</param>
        public override void draw(CVariableOwner entity, object privateMembers,
            GameTime gameTime)
        {
        }

        /// <summary>
        /// 自テクスチャの次に遷移するテクスチャの次の初期設定を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="nextState">次の状態変数。</param>
        public override void teardown(CVariableOwner entity, object privateMembers,
            IState nextState)
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// この状態の唯一の実体を取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new AimedBurstState();

        #endregion
    }
}
