/*
 * Laser behaviour that wraps CStateLaser.instance, with two instances whose visibility depends on
 * an input button. Each frame, after the wrapped update, the fourth entry of the button list is
 * read: while its pressZ is set the slow action runs, otherwise the fast one. forFast shows its
 * lasers while the button is up and hides them while it is down, and forSlow does the reverse, so
 * of the two sets one is shown and the other hidden. The angular value also grows each frame until
 * counter 1200, and create spawns an evenly spaced ring of lasers run by the instance it is called
 * on.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.ai7
{
    using brarozo.nineball.data.input;
    using brarozo.nineball.state;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.entity.game.flyweight;
    using brarozo.thM.entity.game.flyweight.chr;
    using brarozo.thM.state.chr.laser;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// AI: レーザー攻撃矛盾
    /// </summary>
    internal sealed class CAILaser : CState<CLaser, object>
    {
        /// <summary>
        /// forFast のインスタンスを取得します。
        /// </summary>
        public static readonly CAILaser forFast
            = new CAILaser(appear, hidden, 0.000013f);

        /// <summary>
        /// forSlow のインスタンスを取得します。
        /// </summary>
        public static readonly CAILaser forSlow
            = new CAILaser(hidden, appear, 0.000009f);

        /// <summary>基本処理</summary>
        private static readonly IState<CLaser, object> adaptee = CStateLaser.instance;
        /// <summary>入力情報</summary>
        private static readonly IList<SInputInfo> inputData
            = CInput.instance.collection.buttonList;

        /// <summary>俊足モード</summary>
        private System.Action<CLaser> fast;
        /// <summary>鈍足モード</summary>
        private System.Action<CLaser> slow;
        /// <summary>角速度（単位：回転角/フレーム）</summary>
        private float angularDelta;

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        /// <param name="fast">俊足モード時の処理。</param>
        /// <param name="slow">鈍足モード時の処理。</param>
        /// <param name="angularDelta">角速度。</param>
        private CAILaser(
            System.Action<CLaser> fast, System.Action<CLaser> slow, float angularDelta)
        {
            // fast and slow each hold either hidden or appear, and angularDelta is the amount
            // added to the laser's angular value per frame.
            this.fast = fast;
            this.slow = slow;
            this.angularDelta = angularDelta;
        }

        /// <summary>
        /// レーザーを不可視化し攻撃力を持たなくする。
        /// </summary>
        /// <param name="entity">不可視化するレーザー。</param>
        private static void hidden(CLaser entity)
        {
            entity.invincible = true;
            entity.color = new Color((byte)32, (byte)32, (byte)32);
        }

        /// <summary>
        /// レーザーを可視化し攻撃力を持たせる。
        /// </summary>
        /// <param name="entity">可視化するレーザー。</param>
        private static void appear(CLaser entity)
        {
            entity.invincible = false;
            entity.color = Color.White;
        }

        /// <summary>
        /// 状態実行内容の初期化を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        public override void setup(CLaser entity, object privateMembers)
        {
            adaptee.setup(entity, privateMembers);
        }

        /// <summary>
        /// 状態実行内容の更新を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="gameTime">ゲーム時刻。</param>
        public override void update(CLaser entity, object privateMembers, GameTime gameTime)
        {
            // Until counter 1200 the angular value rises by angularDelta each frame. Over 1200
            // frames that adds 0.0156 for forFast and 0.0108 for forSlow, and after that this
            // state adds nothing more.
            if (entity.counter < 1200)
            {
                entity.angular += angularDelta;
            }
            // Visibility is applied after the wrapped update, so the current button state sets the
            // colour and the invincible flag at the end of each update.
            adaptee.update(entity, privateMembers, gameTime);
            (inputData[3].pressZ ? slow : fast)(entity);
        }

        /// <summary>
        /// 状態実行内容の描画を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="gameTime">ゲーム時刻。</param>
        public override void draw(CLaser entity, object privateMembers, GameTime gameTime)
        {
            adaptee.draw(entity, privateMembers, gameTime);
        }

        /// <summary>
        /// 状態実行内容の終了処理を行います。
        /// </summary>
        /// <param name="entity">エンティティ。</param>
        /// <param name="privateMembers">状態独自の変数を格納したオブジェクト。
        /// 状態独自の変数を定義しない場合は null。</param>
        /// <param name="nextState">次に引き継ぐ状態。</param>
        public override void teardown(CLaser entity, object privateMembers, IState nextState)
        {
            adaptee.teardown(entity, privateMembers, nextState);
        }

        /// <summary>
        /// レーザー攻撃矛盾を放射状に生成します。
        /// </summary>
        /// <param name="owner">持ち主。</param>
        /// <param name="stateGraphics">グラフィックス。</param>
        public void create(CCharacter owner, IState stateGraphics)
        {
            CGame.se.play(EAudioIndex.lazer00.getAsset());
            // The difficulty is cast through ushort, and radiateSum is 5 + 3 × difficulty, so a
            // value of 0 gives 5 lasers and a value of 2 gives 11.
            int power = (ushort)CVolatileData.difficulty;
            int radiateSum = 5 + (power * 3);
            Vector2 position = owner.position;
            Vector2 axis = Vector2.UnitY;
            // Each step is a full turn divided by the laser count, for example 72 degrees for 5
            // lasers.
            Quaternion axisRotation = Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, MathHelper.TwoPi / radiateSum);
            for (int i = radiateSum; (--i) >= 0; )
            {
                // Passing this makes every laser in the ring run under the instance create was
                // called on, with that instance's fast and slow actions.
                CLaser target = CLaserManager.enemy.create(
                    this, stateGraphics, position, new Vector2(20.0f, 560.0f));
                target.parent = owner;
                target.overAndKill = false;
                target.vector2Angle = target.convertToAngleNOOP;
                target.angle2Vector = target.convertToVelocityNOOP;
                target.setAngleFromVector(axis);
                // The axis is rotated after each laser is made, so the first laser is set from
                // UnitY.
                axis = Vector2.Transform(axis, axisRotation);
            }
        }
    }
}
