/*
 * Base AI state for a boss spell card. Its setup clears the field and rewires the boss's move,
 * pattern and background sub-AIs, and its update follows a fixed timeline on the state's counter.
 * Subclasses supply only the bonus, the decay value, the spell-name texture and rectangle, and the
 * two abstract states, which the base reads at fixed points. setup sends the boss home, parks the
 * pattern sub-AI and queues stateFirstBullet after a 240 delay. update switches the background at
 * counter 80 and plays the show animation at 150, draw shows the spell name from 80 on, and
 * teardown parks all three sub-AIs again and turns enemy shots and lasers into items.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.data;
using brarozo.nineball.entity;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.state;
using brarozo.thM.CPD.animationsprite;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using Color = Microsoft.Xna.Framework.Color;

namespace brarozo.thM.state.chr.enemy.move.boss
{
    /// <summary>
    /// スペルモードベースとなるAIステートクラスです。
    /// </summary>
    [CSpellCard]
    abstract class CStateSpellModeBase : CState<CVariableOwner, object>
    {
        /// <summary>
        /// スプライト管理クラスのインスタンスを取得します。
        /// </summary>
        protected readonly CSpriteManager sprite = CGame.sprite;

        /// <summary>
        /// スペル名の表示位置を取得します。
        /// </summary>
        readonly Vector2 spellPos = new Vector2(
            CFrame.instance.fieldArea.Right,
            CFrame.instance.fieldArea.Top + 32);

        /// <summary>
        /// スペルボーナスを取得します。
        /// </summary>
        protected readonly int bonus;

        /// <summary>
        /// 自機狙いショットの切替時の減算フレーム。
        /// </summary>
        protected readonly float decay;

        /// <summary>
        /// スペル名の矩形を取得します。
        /// </summary>
        protected readonly Rectangle spellNameRect;

        /// <summary>
        /// ポーズ画面で表示するスペル名のテクスチャを取得します。
        /// </summary>
        protected readonly Texture2D texSpellName;

        /// <summary>
        /// Background AI state that update hands to the boss's background sub-AI at counter 80.
        /// </summary>
        protected abstract IState stateSpellBG { get; }

        /// <summary>
        /// Pattern AI state that setup queues on the pattern sub-AI; it starts only after that
        /// sub-AI's 240 delay.
        /// </summary>
        protected abstract IState stateFirstBullet { get; }

        /// <summary>
        /// CStateSpellModeBase型の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="bonus">スペルボーナス。</param>
        /// <param name="decay">自機狙いショットの切替時の減算フレーム。</param>
        /// <param name="texSpellName">ポーズ画面で表示するスペル名のテクスチャ。</param>
        /// <param name="spellNameRect">スペル名の矩形。</param>
        public CStateSpellModeBase(int bonus, float decay,
            Texture2D texSpellName, Rectangle spellNameRect)
        {
            this.bonus = bonus;
            this.decay = decay;
            this.texSpellName = texSpellName;
            this.spellNameRect = spellNameRect;
        }

        /// <summary>
        /// ステートをセットアップします。
        /// </summary>
        /// <param name="entity">ステートを適用するエンティティ。</param>
        /// <param name="privateMembers">privateメンバインスタンス。</param>
        public override void setup(CVariableOwner entity,
            object privateMembers)
        {
            // Restarting the counter keeps the 80 and 150 cues in update, and the draw threshold,
            // relative to the start of this spell.
            entity.resetCounter();
            CEnemy parent = entity.owner as CEnemy;
            // The move sub-AI gets CAIMoveHome as its next state, so the boss heads back to its
            // home position as the spell begins.
            CEntity next = EBossAI.move.getEntity(parent);
            next.nextState = CAIMoveHome.instance;
            // Setting reserved and committing it at once cuts off whatever pattern was running;
            // only after that are the 240 delay and stateFirstBullet queued, so the first bullet
            // pattern follows reserved after the delay rather than following the old pattern.
            CEntity entity2 = EBossAI.pattern.getEntity(parent);
            entity2.nextState = CAIList.reserved;
            entity2.commitNextState(true);
            entity2.delayChangeState = 240;
            entity2.nextState = stateFirstBullet;
            // The gauge timer restarts from 99 for this spell.
            CGauge.instance.timer = 99;
            CGauge.instance.startTimer();
            // Every live enemy shot and laser is passed to its manager's changeItem, so leftovers
            // of the previous phase are converted rather than carried into the spell.
            CShotManager.enemy.ForEach(CShotManager.changeItem);
            CLaserManager.enemy.ForEach(CLaserManager.changeItem);
            // patternCount starts from 0, and decay stays at 1 until update applies the spell's
            // own decay at counter 150.
            parent.patternCount = 0;
            parent.decay = 1f;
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
            CEnemy parent = entity.owner as CEnemy;
            // The switch matches exact counter values, so each cue runs once, on the single update
            // where the counter equals it.
            switch (entity.counter)
            {
                // The background switch and maxBonus are set together, so CAISpellBGBase gets this
                // spell's bonus, e.g. 2500000 for the subclasses that pass it.
                case 80:
                    CEntity next = EBossAI.background.getEntity(parent);
                    next.nextState = stateSpellBG;
                    CAISpellBGBase.maxBonus = bonus;
                    break;
                // From 150 the boss plays its show animation and its decay becomes the subclass
                // value, e.g. 1 from setup becomes 7.
                case 150:
                    parent.animationSprite.gotoAndPlay(EAction.show);
                    parent.decay = decay;
                    break;
            }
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
            // The test uses > rather than >=, so the name appears from the first draw after the
            // counter passes 80, in step with the background switch.
            if (entity.counter > 80)
            {
                // The name is scaled by 1000/2400 ≈ 0.417 on both axes, so a 324×46 rectangle
                // draws at about 135×19, anchored at the field's right edge 32 below its top.
                sprite.add(texSpellName, spellPos, EAlign.RightBottom, EAlign.LeftTop,
                    spellNameRect, Color.White, 0f,
                    new Vector2(1000f / 2400f), SpriteEffects.None,
                    ELayer.fieldInfomation.getLayer(),
                    SpriteBlendMode.AlphaBlend);
            }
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
            // Teardown mirrors setup: each sub-AI is forced into reserved with an immediate commit
            // before a follow-up state is queued.
            CEnemy parent = entity.owner as CEnemy;
            // After the forced reserved state, the move sub-AI queues CAIMoveHome with no delay,
            // so the boss heads home right after the spell ends.
            CEntity next = EBossAI.move.getEntity(parent);
            next.nextState = CAIList.reserved;
            next.commitNextState(true);
            next.delayChangeState = 0;
            next.nextState = CAIMoveHome.instance;
            // The pattern sub-AI is cut off at once and left queued on reserved, so no bullet
            // pattern of this spell continues.
            CEntity next2 = EBossAI.pattern.getEntity(parent);
            next2.nextState = CAIList.reserved;
            next2.commitNextState(true);
            next.delayChangeState = 0;
            next2.nextState = CAIList.reserved;
            ((CEntity)EBossAI.background.getEntity(parent)).nextState
                = CAIList.reserved;
            // Enemy shots and lasers are turned into items again at the end, after the background
            // sub-AI is also queued back to reserved.
            CShotManager.enemy.ForEach(CShotManager.changeItem);
            CLaserManager.enemy.ForEach(CLaserManager.changeItem);
        }
    }
}
