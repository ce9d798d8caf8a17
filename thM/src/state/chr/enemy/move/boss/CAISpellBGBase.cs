/*
 * Runs the shared timed phase behind every spell-card background: setup starts the gauge timer,
 * plays the start sound, refills the bonus and stamps the spell result. Each update shrinks the
 * bonus from the counter, zeroes it once the player is not fine, and queues the reserved state
 * after expires*60 counts. draw adds a spinning, shrinking seal at the boss and the bonus text.
 * teardown pays the bonus only on a clear and appends the spell result to the history. Because
 * bonus and maxBonus are static, every background shares one bonus value.
 */
using System;
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.entity.graphics;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.move.boss
{
    /// <summary>
    /// スペルカード背景演出 AI 基底クラス。
    /// </summary>
    internal abstract class CAISpellBGBase : CState<CVariableOwner, object>
    {
        /// <summary>
        /// スペルカードの制限時間。
        /// </summary>
        public readonly int expires;

        /// <summary>
        /// ボーナス得点。
        /// </summary>
        public static int maxBonus = 0;

        /// <summary>
        /// ボーナス得点。
        /// </summary>
        public static int bonus = 0;

        /// <summary>
        /// スプライト管理。
        /// </summary>
        protected readonly CSpriteManager sprite;

        /// <summary>
        /// Seal texture drawn additively at the boss, cut from the 150×150 region at (300, 230).
        /// </summary>
        private readonly Texture2D texSeal;

        /// <summary>
        /// Bonus readout; update refreshes its text every fifth count and draw renders it after the
        /// seal.
        /// </summary>
        private readonly CFont bonusView;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="expires">スペルカードの制限時間。</param>
        public CAISpellBGBase(int expires)
        {
            sprite = CGame.sprite;
            this.expires = expires;
            texSeal = CONTENT.texDotSealTHM;
            bonusView = new CFont(CONTENT.texFontMenu);
            // A scale of 1/2.4 draws the menu font at about 0.42 of its size.
            bonusView.scale = new Vector2(1 / 2.4f);
            bonusView.sprite = sprite;
            bonusView.alignHorizontal = EAlign.left;
            bonusView.layer = ELayer.fieldInfomation.getLayer();
            bonusView.pos = new Vector2(56f, 40f);
        }

        /// <summary>
        /// 有効になった瞬間に呼ばれます。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        public override void setup(CVariableOwner entity, object privateMembers)
        {
            // The owner must be a CEnemy or this cast throws.
            CEnemy enemy = (CEnemy)entity.owner;
            enemy.animationSprite.gotoAndPlay(CPD.animationsprite.EAction.doSpellcard);
            // The gauge gets the raw expires value, while this state's own limit is expires*60
            // counts; for example, 50 gives 3000 counts.
            CGauge.instance.timer = expires;
            CGauge.instance.startTimer();
            CGame.se.play(brarozo.thM.data.EAudioIndex.power3.getAsset());
            // Refilling the shared bonus here is what lets the guard in update start decaying it;
            // a maxBonus of 0 leaves no bonus for the whole spell.
            bonus = maxBonus;
            // Both the bonus decay and the time limit measure the counter from this reset.
            entity.resetCounter();
            CVolatileData.currentSpellResult.timestamp = DateTime.Now;
        }

        /// <summary>
        /// 機能更新処理を実行します。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="gameTime">フレーム間調整用の時間情報。</param>
        public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            int intCounter = entity.counter;
            // Once bonus reaches 0 it stays 0 until the next setup.
            if (bonus > 0)
            {
                // After the ×10, the first argument maxBonus*0.1 scales back to maxBonus, and each
                // point adds 10000. For example, maxBonus 2500000 with 0 points gives a first
                // argument of 250000, which becomes 2500000.
                bonus = (int)CInterpolate.lerpClampLinear(
                    maxBonus * .1f + CVolatileData.point * 1000, 1000,
                    entity.counter, expires * 60) * 10;
            }
            // Zeroing here also stops any further decay, because of the guard above.
            if (!CPlayer.instance.fine)
                bonus = 0;
            if (intCounter % 5 == 0)
                bonusView.text = String.Format("BONUS: {0:00000000}", bonus);
            // A time-out ends the phase through the reserved state.
            if (entity.counter >= expires * 60)
                entity.nextState = CAIList.reserved;
            bonusView.update(gameTime);
        }

        /// <summary>
        /// 画面描画処理を実行します。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="gameTime">フレーム間調整用の時間情報。</param>
        public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            // The seal rotates 0.02 rad per count, reaching 60 rad at 3000 counts, and its scale
            // runs from 4.5 toward 0 over expires*60 counts.
            sprite.add(
                texSeal,
                ((CEnemy)entity.owner).position,
                EAlign.center, EAlign.center,
                new Rectangle(300, 230, 150, 150),
                Color.White,
                entity.counter * .02f,
                new Vector2(CInterpolate.lerpClampInQuad(4.5f, 0, entity.counter, expires * 60)),
                SpriteEffects.None, ELayer.fieldAdd.getLayer(), SpriteBlendMode.Additive);
            bonusView.draw(gameTime);
        }

        /// <summary>
        /// 無効になった瞬間に呼ばれます。
        /// </summary>
        /// <param name="entity">使用するオブジェクト。</param>
        /// <param name="privateMembers">個体エンティティ依存変数。</param>
        /// <param name="nextState">次に有効になるデリゲート。</param>
        public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
        {
            // A clear needs a bonus above zero and an exit before the time limit, so running out
            // the timer counts as a failure even with bonus left.
            bool okay = bonus > 0 && entity.counter < expires * 60;
            if (okay)
            {
                CVolatileData.score += bonus;
                CGame.se.play(EAudioIndex.kira03.getAsset());
            }
            // The record is stored with id -1 and single set to false, together with the score
            // taken after any bonus was added.
            CVolatileData.currentSpellResult.id = -1;
            CVolatileData.currentSpellResult.difficulty = CVolatileData.difficulty;
            CVolatileData.currentSpellResult.clear = okay;
            CVolatileData.currentSpellResult.counter = entity.counter;
            CVolatileData.currentSpellResult.score = CVolatileData.score;
            CVolatileData.currentSpellResult.playerType = CPlayer.instance.type;
            CVolatileData.currentSpellResult.single = false;
            CGame.resultData.data.spellCardHistory.Add(CVolatileData.currentSpellResult);
        }
    }
}
