/*
 * Player state after being hit. setup scatters power items, resets the counter, turns off the shot
 * AI and forces input to a fixed preset. update plays a 60-tick squash animation. It pulls items
 * down and clears enemy shots every 6 ticks. At tick 61 it applies the damage, refills bombs and
 * returns the player home, and at tick 90 it switches to CAIFast. teardown resets the counter
 * again and starts 120 of invincibility.
 */
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.item;
using brarozo.thM.state.chr.item.move;
using brarozo.thM.state.chr.shot;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.player.ai.move
{
    /// <summary>
    /// 被弾状態。
    /// </summary>
    sealed class CAIDead : CState<CEntity, CPlayer>
    {
        public static readonly IState<CEntity, CPlayer>
            instance = new CAIDead();

        CAIDead() { }

        /// <summary>
        /// 開始処理を行います。前回終了時に強制送還できなかったエンティティは
        /// この状態に入る前に強制送還します。<para>
        /// 警告： 引数及び戻り値の有無は決定していません。</para>
        /// </summary>
        /// <param name="entity">管理対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        public override void setup(CEntity entity, CPlayer privateMembers)
        {
            Vector2 position = privateMembers.position;
            int life = privateMembers.life;
            // On the last life, all power is dropped and five full power items are spawned instead
            // of the partial refund below.
            if (life <= 1)
            {
                privateMembers.power = 0;
                for (int i = 5; --i >= 0; )
                {
                    CItem item = CItemManager.instance.create(CStateItemPower.full, position);
                    // Each item is flagged for the main thread and sent into its launch state.
                    item.forceMainThread = true;
                    item.aiMove.nextState = CStateItemLaunch.instance;
                }
            }
            else
            {
                // Takes at most 16 power and refunds 70% of it as items. For power 20: 16 is
                // removed, 16 × 0.7 = 11.2 truncates to 11, one big item takes 8, and the loop
                // spawns smalls for 3, 2, 1 and 0, which is four smalls.
                short power = Math.Min((short)16, privateMembers.power);
                privateMembers.power -= power;
                power = (short)(power * 0.7f);
                // With exactly two lives the refund is fixed at 15: one big item and then eight
                // smalls.
                if (privateMembers.life == 2) power = 15;
                if (power >= 8)
                {
                    CItem big = CItemManager.instance.create(CStateItemPower.big, position);
                    big.forceMainThread = true;
                    big.aiMove.nextState = CStateItemLaunch.instance;
                    power -= 8;
                }
                // The loop runs down to zero inclusive, so it spawns power + 1 small items; even
                // zero power yields one.
                for (; power >= 0; --power)
                {
                    CItem small = CItemManager.instance.create(CStateItemPower.small, position);
                    small.forceMainThread = true;
                    small.aiMove.nextState = CStateItemLaunch.instance;
                }
            }
            // タイマー初期化
            entity.resetCounter();
            // AI・ショットを切る
            privateMembers.aiShot.nextState = CState.empty;
            // 入力切断
            CInput.instance.startForce(
                brarozo.nineball.data.input.EForcePreset.centerFixed.getPresetData());
        }

        /// <summary>
        /// 更新処理を行います。
        /// </summary>
        /// <param name="entity">更新対象のエンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void update(CEntity entity, CPlayer privateMembers,
            GameTime gameTime)
        {
            const int LIMIT = 30 * 2,
                ITEMCYCLE = 6,
                TIMEOUT = LIMIT + 30;
            int counter = entity.counter;
            // Damage lands at tick 61, right after the 60-tick animation. This branch, like the
            // TIMEOUT branch at tick 90, skips the animation and item step on its frame.
            if (counter == 61)
            {
                privateMembers.damage(1f);
                // Bombs are reset to the amount set in the preferences, not increased by a fixed
                // count.
                privateMembers.bomb = CGame.preferenceData.data.amountBomb;
                privateMembers.gotoHomePosition();
            }
            else if (counter == TIMEOUT)
                entity.nextState = CAIFast.instance;
            else
            {
                if (counter <= LIMIT)
                {
                    // Over ticks 0–60 the sprite's width eases from 0.625 to 0 and its height from
                    // 0.625 to 1.25, so the player narrows into a vertical streak.
                    float amountCounter = CInterpolate.amountOutQuadClamp(counter, LIMIT);
                    privateMembers.animationSprite.scale.X =
                        CInterpolate.lerpClamp(0.625f, 0.0f, amountCounter);
                    privateMembers.animationSprite.scale.Y =
                        CInterpolate.lerpClamp(0.625f, 1.25f, amountCounter);
                }
                if (counter % ITEMCYCLE == 0)
                {
                    // Runs on ticks 0, 6 … 84. Tick 90 is a multiple of 6 but is taken by the
                    // TIMEOUT branch instead.
                    CItemManager.instance.ForEach(CItemManager.fallDown);
                    CShotManager.enemy.ForEach(CShotManager.allKill);
                }
            }
        }

        /// <summary>
        /// 描画処理を行います。
        /// </summary>
        /// <param name="entity">描画対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="gameTime">ゲーム経過時間。</param>
        public override void draw(CEntity entity, CPlayer privateMembers,
            GameTime gameTime)
        {
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">管理対象エンティティ。</param>
        /// <param name="privateMembers">状態固有メンバ。必要ならキャスト。</param>
        /// <param name="nextState">
        /// 引き継ぐ事になる次状態。もし特定の状態にだけ処理を行いたい場合はnextStateを比較。
        /// </param>
        public override void teardown(CEntity entity, CPlayer privateMembers,
            IState nextState)
        {
            // Clears the counter so the next state starts from zero, then passes 120 to
            // startInvincible.
            entity.resetCounter();
            privateMembers.startInvincible(120);
        }
    }
}
