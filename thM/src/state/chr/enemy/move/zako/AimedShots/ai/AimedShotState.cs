/*
 * Minor-enemy AI state that steers the enemy by a per-enemy value array and fires while it is
 * inside the playing field. update recomputes velocity on each call as the offset from the current
 * position to a target point built from values 0–3 and 8. It then calls shot only when the
 * position lies in the field rectangle. shot plays a sound every 10 counts and fires on a span
 * taken from values 7, shifted by the phase in values 6, in a burst-and-rest rhythm whose firing
 * share grows with difficulty.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;

namespace brarozo.thM.state.chr.enemy.move.zako.AimedShots.ai
{
    /// <summary>
    /// 咲夜ザコ2ボスステートクラスの指定方向に直線移動するAIステートです。
    /// </summary>
    sealed class AimedShotState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// インスタンスを取得します。
        /// </summary>
        public static readonly IState<CVariableOwner, object> instance = new AimedShotState();

        /// <summary>
        /// 怪弾を射出する領域を取得します。
        /// </summary>
        readonly Rectangle field = CFrame.instance.fieldArea;

        /// <summary>
        /// AimedShotState 型の新しいインスタンスを初期化します。
        /// </summary>
        private AimedShotState() { }

        #region メソッド

        /// <summary>
        /// ステートをセットアップします。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
            CEnemy o = entity.owner as CEnemy;
        }

        /// <summary>
        /// ステートを更新します。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        /// <param name="gameTime">前回の呼出からのゲーム時間。</param>
        public override void update(CVariableOwner entity, object privateMembers,
            GameTime gameTime)
        {
            CEnemy enemy = entity.owner as CEnemy;
            Vector2 position = enemy.position;
            // values[2] and values[3] form the center and values[0] and values[1] the direction;
            // values[8] sets how far along that direction the target lies.
            Vector2 center = new Vector2(
                enemy.values[2], enemy.values[3]);
            Vector2 direction = new Vector2(
                enemy.values[0], enemy.values[1]);
            // Velocity is the full gap to center + direction·values[8], so an enemy already on
            // that point gets zero velocity.
            enemy.velocity = center + direction * enemy.values[8] - position;
            // No shooting or sound happens while the enemy is outside the field rectangle.
            if (field.Contains(position.toPoint())) { shot(entity); }
            // overAndKill is recomputed on each update and is true from counter 2001 on.
            enemy.overAndKill = entity.counter > 2000;
        }

        /// <summary>
        /// バックバッファへの描画を行います。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        /// <param name="gameTime">前回の呼出からのゲーム時間。</param>
        public override void draw(CVariableOwner entity, object privateMembers,
            GameTime gameTime)
        {
        }

        /// <summary>
        /// ステートの後始末を行います。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        /// <param name="nextState">次のステート。nullならば継続を指定。</param>
        public override void teardown(CVariableOwner entity,
            object privateMembers, IState nextState)
        {
        }

        /// <summary>
        /// 怪弾を生成します。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        void shot(CVariableOwner entity)
        {
            int counter = entity.counter;
            CEnemy enemy = entity.owner as CEnemy;
            Vector2 position = enemy.position;
            Vector2 vector =
                new Vector2(enemy.values[0], enemy.values[1]);
            // The sound plays on counter multiples of 10, before the phase shift is applied.
            if (counter % 10 == 0) { CGame.se.play(EAudioIndex.tan02.getAsset()); }
            int span = (int)enemy.values[7];
            EDifficulty difficulty = CVolatileData.difficulty;
            // Adding values[6] offsets the firing phase, so enemies sharing a span need not fire
            // on the same counts; e.g. span 6, phase 2 and counter 10 give 12, which fires with
            // amount 2.
            counter += (int)enemy.values[6];
            if (counter % span == 0)
            {
                int amount = counter / span;
                // Of every 8 firing slots, the first 4 + ordinal fire: ordinal 1 fires amounts 0–4
                // and skips 5–7, and ordinal 4 or more fires all 8.
                if (amount % 8 < 4 + (int)CVolatileData.difficulty)
                {
                    // Speed is 0.8 + 0.3·ordinal, e.g. 1.4 at ordinal 2.
                    float speed = 0.8f + (int)difficulty * 0.3f;
                    // When difficulty.en() holds, a single delayed shot flies along the direction
                    // with its Y flipped; otherwise _roundShot01 fires from the same position
                    // along direction·speed.
                    if (difficulty.en())
                    {
                        CShot shot = CShotManager.enemy.createDelayShot(
                            CStateShotDefault.enemy, CStateStatic.purpleReverseEllipse,
                            position, 5);
                        shot.velocity = vector * new Vector2(1f, -1f) * speed;
                    }
                    else
                    {
                        CPatternShot._roundShot01(position, vector * speed, 3, 5,
                            CStateStatic.purpleReverseRiceRotate);
                    }
                }
            }
        }
        #endregion
    }
}
