/*
 * Fires two overlapping bullet patterns for a boss. The first is an eight-shot burst whose
 * directions come from rotation about a tilted 3D axis that slowly precesses. The second is a flat
 * ring of gray shots that steps its start angle every 50 counts. setup picks the tilt from the
 * difficulty and stores the normalized axis in this singleton's axis field, so every entity in
 * this state shares the axis from the latest setup. update never sets nextState.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.orochi.Attack
{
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

    /// <summary>
    /// 大蛇戦のステートです。
    /// </summary>
    internal sealed class OrochiAxisSpinState : CState<CVariableOwner, Object>
    {
        /// <summary>
        /// 集合体の現時刻でのワールド回転値
        /// </summary>
        private Vector3 axis;

        /// <summary>
        /// 集合体の難易度に依る回転状況
        /// </summary>
        private readonly Vector2[] axisRotate =
            new Vector2[] {
                new Vector2(0.2f, 0.3f),
                new Vector2(0.4f, 0.6f),
                new Vector2(0.7f, 0.5f),
                new Vector2(1.2f, 0.3f)
            };

        /// <summary>
        /// 他のオブジェクトから初期化できないように保護します。
        /// </summary>
        private OrochiAxisSpinState()
        {
            // なにもしない。
        }

        /// <summary>
        /// 初期化処理を行います。
        /// </summary>
        /// <param name="entity">ステートを実行したエンティティ</param>
        /// <param name="privateMembers">エンティティに関連付けられたデータ</param>
        public override void setup(CVariableOwner entity, Object privateMembers)
        {
            entity.resetCounter();
            // The difficulty value indexes a four-entry table, so it must be in 0..3.
            Vector2 axis = axisRotate[(ushort)CVolatileData.difficulty];
            Vector3 axisSum =
                Vector3.UnitZ
                + (Vector3.UnitY * axis.Y)
                + (Vector3.UnitX * axis.X);
            // Tilting UnitZ by the table pair and normalizing gives the base axis. Difficulty 0
            // gives (0.2, 0.3, 1), of length about 1.063, which normalizes to about (0.19, 0.28,
            // 0.94). Larger pairs tilt the axis further from Z.
            axisSum.Normalize();
            this.axis = axisSum;
            CEnemy enemy = (CEnemy)entity.owner;
            // The enemy's decay is set to 15 on entry, before any volley fires.
            enemy.decay = 15.0f;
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
            int count = entity.counter;
            ushort difficultyValue = (ushort)CVolatileData.difficulty;
            CEnemy enemy = (CEnemy)entity.owner;
            // Bursts come on every third count, and only while count modulo 100 is at most 80,
            // which leaves a short gap in each hundred.
            if (count % 3 == 0 && count % 100 <= 80)
            {
                // Spinning the stored axis around Z by -0.04 radians per count makes the tilt
                // precess over time.
                Vector3 axis = Vector3.Transform(
                    this.axis,
                    Quaternion.CreateFromAxisAngle(Vector3.UnitZ, count * -0.04f));
                // Vector2.Transform with a quaternion rotates (x, y, 0) and drops z. The
                // directions are therefore flat projections of a 3D rotation, and both their
                // spacing and their length vary with the tilt.
                Vector2 dir = Vector2.Transform(
                    -Vector2.UnitY,
                    Quaternion.CreateFromAxisAngle(axis, count * -0.01f));
                Quaternion q =
                    Quaternion.CreateFromAxisAngle(axis, MathHelper.PiOver4);
                for (int i = 8; --i >= 0; )
                {
                    var shot = CShotManager.enemy
                        .createDelayShot(CStateShotDefault.enemy, CStateStatic.redEllipse, enemy.position, 15);
                    // Base speed is 3.5 + 0.5 × difficulty, which runs from 3.5 to 5.0. It is
                    // scaled by the projected length of dir, so shots whose direction tips out of
                    // the plane move slower.
                    shot.velocity = dir * (3.5f + (difficultyValue * 0.5f));
                    dir = Vector2.Transform(dir, q);
                }
                CGame.se.play(EAudioIndex.tan02.getAsset());
            }
            // Rings fire on every third count while count modulo 50 is at most 20 + 2 ×
            // difficulty, so the window widens by 2 per difficulty step.
            if (count % 3 == 0 && (count % 50) <= (20 + difficultyValue * 2))
            {
                // The ring holds 6 + 8 × difficulty shots (6, 14, 22 or 30), spaced 2π/num apart
                // about Z.
                int num = 6 + difficultyValue * 8;
                int count50 = count / 50;
                // Each 50-count block turns the ring start by one more radian. The block's parity
                // sets the sign of angular: even blocks get -0.005 and odd blocks +0.005.
                Vector2 dir = -CVectorUtil.rotate(Vector2.UnitY, count50);
                Quaternion q =
                    Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / num);
                for (int i = num; --i >= 0; )
                {
                    var shot = CShotManager.enemy
                        .createDelayShot(CStateShotDefault.enemy, CStateStatic.grayEllipse, enemy.position, 10);
                    shot.velocity = dir * 2.5f;
                    dir = Vector2.Transform(dir, q);
                    shot.angular = 0.005f * ((count50 & 1) == 0 ? -1 : 1);
                }
                // The sound plays once per block, at its first count.
                if (count % 50 == 0)
                {
                    CGame.se.play(EAudioIndex.tan00.getAsset());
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
        /// ステートインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, Object> instance =
            new OrochiAxisSpinState();
    }
}
