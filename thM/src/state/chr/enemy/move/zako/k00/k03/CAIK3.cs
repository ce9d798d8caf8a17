/*
 * An enemy AI state that gives its enemy 48 maximum life and a hitAreaB of -64. When the enemy
 * leaves the state with life at or below zero, it drops an item and releases a downward spray of
 * delayed coral micro shots. The shot count and angular spread grow with difficulty. The rest of
 * the behavior comes from CStateBase through the base calls.
 */
using System;
using brarozo.nineball.state;
using brarozo.nineball.util;
using brarozo.nineball.util.math;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot;
using Microsoft.Xna.Framework;
using shot = brarozo.thM.state.chr.shot;

namespace brarozo.thM.state.chr.enemy.move.zako.k00.k03
{
    /// <summary>
    /// k-00-k-03 の AI を定義します。
    /// </summary>
    internal sealed class CAIK3 : CStateBase
    {
        #region コンストラクタ

        /// <summary>new できないようにデフォルトコンストラクタを private に。</summary>
        private CAIK3()
        {
        }

        #endregion

        #region 変数および実体・プロパティ

        /// <summary>
        /// 自テクスチャの初期設定を行います。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        public override void setup(CEnemy entity, object privateMembers)
        {
            entity.maxLife = 48;
            entity.resetCounter();
            entity.patternCount = 0;
            // hitAreaB is assigned after base.setup, so this value is the one that stays whatever
            // base.setup did.
            base.setup(entity, privateMembers);
            entity.hitAreaB = -64f;
        }

        /// <summary>
        /// 撃破された時にアイテムと弾を出します。
        /// </summary>
        /// <param name="entity">実体オブジェクト。</param>
        /// <param name="privateMembers">非公開メンバ変数。</param>
        /// <param name="nextState">次の状態変数。</param>
        public override void teardown(CEnemy entity, object privateMembers,
            IState nextState)
        {
            // Only a kill spawns the drop and shots; leaving the state with life above zero skips
            // them.
            if(entity.life <= 0)
            {
                Vector2 pos = entity.position;
                CItemManager.instance.create(pos);
                int level = (int)CVolatileData.difficulty;
                // complete equals the shot count: 3 at level 0, 11 at level 1 and 27 at level 3.
                int complete = 3 + level * 8;
                Random ran = CStaticRandom.random;
                for (int i = 3 + level * 8; --i >= 0; )
                {
                    CShot child = CShotManager.enemy.createDelayShot(
                        shot.CStateShotDefault.enemy,
                        shot.anime.CStateStatic.coralMicro, pos);
                    // The fraction of i against complete spreads the shots from slow to fast
                    // across the loop.
                    float percentage = CInterpolate.amountLinear(i, complete);
                    // Every shot starts from UnitY, rotated by a random blur scaled by (level + 1)
                    // * 0.05 radians. At level 0 that is 0.05 and at level 3 it is 0.2, so higher
                    // difficulty widens the spray.
                    Vector2 vector = CVectorUtil.rotate(Vector2.UnitY,
                        ran.nextBlur((level + 1) * .05f));
                    // Velocity and acceleration move in opposite directions. A shot with
                    // percentage 0 starts at speed 0.5 with acceleration 0.1, and one with
                    // percentage 1 starts at 2.5 with no acceleration.
                    child.velocity = vector * MathHelper.Lerp(.5f, 2.5f, percentage);
                    child.accelerate = vector * MathHelper.Lerp(.1f, .0f, percentage);
                    // The cap of 16 bounds how fast the accelerating shots can get.
                    child.velocityLimit = 16f;
                }
            }
            // base.teardown runs on every exit, kill or not.
            base.teardown(entity, privateMembers, nextState);
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// この状態の唯一の実体を取得します。
        /// </summary>
        public static readonly IState<CEnemy, object> instance = new CAIK3();

        #endregion
    }
}
