/*
 * Fires a volley of aimed bullets every third frame while the enemy is in this state, and after
 * the fifth volley hands control to one of two follow-up states depending on how low on the field
 * the enemy is. The state is a shared singleton, so the only per-enemy data it uses are the
 * entity's counter and the owner's position. Setup restarts that counter and plays the firing
 * sound once.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.Stage10.Aim
{
    /// <summary>
    /// 自機狙いの扇状弾を連射する人工知能クラスです。
    /// </summary>
    internal sealed class WideShotPatternAI
        : CState<CVariableOwner, object>
    {
        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new WideShotPatternAI();

        /// <summary>
        /// 次の状態を決めるY座標のしきい値を取得します。
        /// </summary>
        private readonly float threshold = (CFrame.instance.fieldArea.Bottom - 192.0f);

        /// <summary>
        /// <see cref="brarozo.thM.state.chr.enemy.move.zako.Stage10.Aim.WideShotPatternAI" /> クラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        private WideShotPatternAI()
        {
        }

        //overridable
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
            CGame.se.play(EAudioIndex.tan02.getAsset());
        }

        //overridable
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            int frame = entity.counter;
            // Only every third frame fires. Frame 9 gives volley index 3, and frames 10 and 11
            // fire nothing.
            if ((frame % 3) == 0)
            {
                CEnemy enemy = (CEnemy)entity.owner;
                Vector2 pos = enemy.position;
                int waveFrame = unchecked(frame / 3);
                // From volley index 5 (frame 15) on, a next state is chosen on every volley, and
                // the volley on that frame still fires below. An enemy whose Y exceeds the
                // threshold, which means within 192 pixels above the field bottom, goes to
                // CAIList.reserved. Any other enemy goes to LongExpiry.
                if (waveFrame >= 5)
                {
                    entity.nextState = (pos.Y > threshold) ? CAIList.reserved : ExpiringSwitchState.LongExpiry;
                }
                int difficulty = (int)CVolatileData.difficulty;
                // Speed grows with each volley and with difficulty. Volley 2 at difficulty 1 gives
                // 1 + 1.0 + 0.3 = 2.3.
                Vector2 shoot = CVectorUtil.normalize(
                    CPlayer.instance.position - pos, Vector2.UnitY,
                    1.0f + (waveFrame * 0.5f) + (difficulty * 0.3f));
                // The bullet count is 8 + 2 × difficulty, so difficulty 3 gives 14.
                CPatternShot._wideShot01(pos, shoot, MathHelper.Pi,
                    8 + (difficulty * 2), 5, CStateStatic.aquaRice);
            }
        }

        //overridable
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            // do nothing.
        }

        //overridable
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            // do nothing.
        }
    }
}
