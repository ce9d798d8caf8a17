/*
 * Moves a boss back and forth between two top corners while it fires spreads of aimed shots. Time
 * runs in cycles of 350 counter values. At the start of each cycle a slowed move to the next
 * corner begins. From 200 to 349, every update fires difficulty+1 shots toward the player with
 * random speed and angle. The corners are read from the field area once, when the singleton is
 * built, and update never sets nextState.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.Pattern2
{
    using System;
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
    using Microsoft.Xna.Framework;
    using Rectangle = Microsoft.Xna.Framework.Rectangle;

    /// <summary>
    /// 左右に移動しつつ自機狙い弾を射出するステートです。
    /// </summary>
    internal sealed class CoralAimedShotState : CState<CVariableOwner, Object>
    {
        /// <summary>
        /// 移動目標地点
        /// </summary>
        private readonly Vector2[] target;

        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        public override void setup(CVariableOwner entity, Object privateMembers)
        {
            entity.resetCounter();
            return;
        }

        /// <summary>
        /// 指定された経過時間に基いて更新処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        /// <param name="gameTime">前回の実行からの経過時間</param>
        public override void update(CVariableOwner entity, Object privateMembers, GameTime gameTime)
        {
            var enemy = (CEnemy)entity.owner;
            int counter = entity.counter;
            int counter350 = entity.counter % 350;
            if (counter350 == 0)
            {
                // (counter / 350) & 1 alternates the target. Cycle 0 goes to target[0] near the
                // right corner, cycle 1 to target[1] near the left, and then back again.
                enemy.moveSlowdown(target[(counter / 350) & 1], 180);
            }
            // Shots fire on every update in this range; only the sound is limited to every fifth
            // value.
            if (counter350 >= 200)
            {
                if (counter350 % 5 == 0)
                {
                    CGame.se.play(EAudioIndex.kira01.getAsset());
                }
                int difValue = (ushort)CVolatileData.difficulty;
                Random rand = CStaticRandom.random;
                Vector2 position = enemy.position;
                Vector2 dir = CVectorUtil.normalize(
                    CPlayer.instance.position - position,
                    Vector2.UnitY);
                // The loop runs difficulty value + 1 times, so difficulty 0 fires one shot per
                // update and difficulty 3 fires four.
                for (int i = difValue + 1; --i >= 0; )
                {
                    // Speed is 2.5 plus a random share of difValue × 0.9. At difficulty value 2, a
                    // shot gets 2.5 for nextFloat 0 up to 4.3 for nextFloat 1. At difficulty 0 the
                    // speed is always 2.5.
                    Vector2 vec2 = dir * (2.5f + (rand.nextFloat() * difValue * 0.9f));
                    var shot = CShotManager.enemy.createDelayShot(
                        CStateShotDefault.enemy,
                        CStateStatic.greenPetalRotate,
                        enemy.position,
                        5);
                    // Each aimed velocity is turned by a random amount drawn by nextBlur from
                    // PiOver4, which spreads the volley around the player direction.
                    shot.velocity = CVectorUtil.rotate(vec2, rand.nextBlur(MathHelper.PiOver4));
                }
            }
            return;
        }

        /// <summary>
        /// 指定された経過時間に基いて描画処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        /// <param name="gameTime">前回の実行からの経過時間</param>
        public override void draw(CVariableOwner entity, Object privateMembers, GameTime gameTime)
        {
            // なにもしない。
        }

        /// <summary>
        /// 終了処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        /// <param name="nextState">次の状態</param>
        public override void teardown(CVariableOwner entity, Object privateMembers, IState nextState)
        {
            return;
        }

        /// <summary>
        /// 他のオブジェクトから初期化できないように保護します。
        /// </summary>
        private CoralAimedShotState()
        {
            CFrame frame = CFrame.instance;
            Rectangle fieldArea = frame.fieldArea;
            // The points sit 24 units in from the right and left top corners of fieldArea.
            // fieldArea is read only here, so later changes to the frame are not seen by this
            // state.
            target = new Vector2[] {
                new Vector2(fieldArea.Right - 24, fieldArea.Top + 24),
                new Vector2(fieldArea.Left + 24, fieldArea.Top + 24)
            };
            return;
        }

        /// <summary>
        /// ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> instance =
            new CoralAimedShotState();
    }
}
