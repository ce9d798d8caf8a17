/*
 * Fires one volley per 10 counter ticks from the player's position. The number of guns comes from
 * the player's power level, each volley having 2 × gunport + 1 shots. Each volley is centered 0.5
 * radians to one side, alternating between sides, with shots spaced 0.04 radians apart. The state
 * disposes itself after the first volley at or after tick 30.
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

namespace brarozo.thM.state.chr.player.ai.shot.cirno
{
    /// <summary>
    /// 氷の妖精。通常ショット状態。
    /// </summary>
    sealed class CShotAIFire : CShotAIBasic
    {
        /// <summary>
        /// Used when gunport is 0, which also keeps the variable function from being called with a
        /// zero range.
        /// </summary>
        private static readonly Func<int, int, float> speedFixed =
            (i, g) => 25f;
        /// <summary>
        /// Speed moves from 25 for the centre shot toward 18 for the outermost, as |i| goes from 0
        /// to g.
        /// </summary>
        private static readonly Func<int, int, float> speedVariable = 
            (i, g) => CInterpolate.lerpClampLinear(25f, 18f, Math.Abs(i), g);
        /// <summary>
        /// 管理するショット状態のインスタンス。
        /// </summary>
        public static readonly IState<CEntity, object>
            instance = new CShotAIFire();
        /// <summary>
        /// Indexed by the power level cast to int, so only levels 0–5 are valid. For example, level
        /// 3 gives gunport 1 and three shots.
        /// </summary>
        private readonly int[] gunportList = { 0 ,0 ,1, 1, 2, 3 };
        private readonly int[] dir = { -1, 1 };
        private readonly string seAssetName = EAudioIndex.shot01.getAsset();

        CShotAIFire() { }

        /// <summary>
        /// 更新処理を行います。
        /// </summary>
        /// <param name="entity">更新するエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void update(CEntity entity, object privateMembers,
            GameTime gameTime)
        {
            base.update(entity, privateMembers, gameTime);
            int counter = entity.counter;
            if (counter % 10 == 0)
            {
                // pattern flips between 0 and 1 on each volley, choosing -1 or +1 from dir.
                int pattern = (counter / 10) & 1,
                    gunport = gunportList[(int)CPlayer.instance.powerLevel];
                Func<int, int, float> f = gunport == 0 ? speedFixed : speedVariable;
                // The first shot starts 0.04 × gunport before the ±0.5 centre. With gunport 2 and
                // pattern 1, the five shots step 0.42, 0.46, 0.50, 0.54 and 0.58, centered on 0.5.
                Vector2 unitV = CVectorUtil.rotate(-Vector2.UnitY, 0.04f * -gunport + 0.5f * dir[pattern]);
                Quaternion qt = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, 0.04f);
                for (int i = -gunport; i <= gunport; ++i)
                {
                    CShot shot = CShotManager.player
                        .create(CStateShotDefault.player, CStateStatic.playerTest,
                                CPlayer.instance.position);
                    shot.velocity = unitV * f(i, gunport);
                    // Advances the direction by 0.04 radians about Z for the next shot in the fan.
                    unitV = Vector2.Transform(unitV, qt);
                }
                CGame.se.play(seAssetName);
                // Disposal happens after the volley, so the volley at the dispose tick is still
                // fired.
                if (counter >= 30) entity.Dispose();
            }
        }
    }
}
