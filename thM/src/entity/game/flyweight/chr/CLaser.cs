/*
 * Shot type that draws a beam from position to a head point scale.Y away along its angle, tests
 * characters against that segment, and can grow or shrink its scale each frame until a threshold
 * is crossed. Setting position or angle recomputes head. move applies scaleDelta, keeps hitArea at
 * 0.4 of scale.X, and then turns by angular before the base move. The graphics, tail lamp and move
 * entities are held in tasks and disposed together. resetParameters restores scale, delay, the
 * threshold and the judge slots, and sends the tail lamp to CStateTailLamp.
 */
using System;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.laser;
using brarozo.nineball.entity;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;

namespace brarozo.thM.entity.game.flyweight.chr
{
    internal sealed class CLaser : CShotBase
    {
        /// <summary>
        /// 拡大率に対する当たり判定の倍率です。
        /// </summary>
        public const float SCALE_HITAREA = 0.4f;

        /// <summary>
        /// テールランプ用のエンティティです。
        /// </summary>
        public readonly CEntity aiTailLamp;

        /// <summary>
        /// 破棄時にまとめて破棄するタスク一覧です。
        /// </summary>
        public readonly IEntity[] tasks;

        /// <summary>
        /// 拡大率の変化量です。
        /// </summary>
        public Vector2 scaleDelta;

        /// <summary>
        /// 拡大率の変化を止める閾値です。
        /// </summary>
        public float scaleThreshold;

        /// <summary>
        /// 当たり判定が有効になるまでのフレーム数です。
        /// </summary>
        public int delay;

        /// <summary>
        /// Two-slot array that is cleared to null on every reset.
        /// </summary>
        public readonly Action<IEntity>[] judgeStock = new Action<IEntity>[2];

        /// <summary>
        /// 拡大率です。
        /// </summary>
        public Vector2 scale = new Vector2(16f);

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public CLaser()
        {
            aiTailLamp = new CEntity(null, this);
            tasks = new IEntity[] { aiGraphics, aiTailLamp, aiMove };
        }

        /// <summary>
        /// 先端の座標を格納するフィールドです。
        /// </summary>
        public Vector2 head { get; private set; }

        /// <summary>
        /// 現在の座標をセットします。
        /// </summary>
        public override Vector2 position
        {
            get
            {
                return base.position;
            }
            set
            {
                base.position = value;
                renewHead();
            }
        }

        /// <summary>
        /// 現在の角度をセットします。
        /// </summary>
        public override float angle
        {
            get
            {
                return base.angle;
            }
            set
            {
                base.angle = value;
                renewHead();
            }
        }

        /// <summary>
        /// 破棄します。
        /// </summary>
        public override void Dispose()
        {
            // Disposes the entries in reverse order: aiMove, then aiTailLamp, then aiGraphics, and
            // only then the base.
            int max = tasks.Length;
            while (--max >= 0)
            {
                ((IDisposable)tasks[max]).Dispose();
            }
            base.Dispose();
        }

        /// <summary>
        /// パラメータをリセットします。
        /// </summary>
        public override void resetParameters()
        {
            delay = 0;
            scale = new Vector2(16f);
            scaleDelta = Vector2.Zero;
            // float.MaxValue means the squared scale length can never cross the threshold, so
            // scaleDelta keeps applying until a caller sets a threshold.
            scaleThreshold = float.MaxValue;
            Array.Clear(judgeStock, 0, judgeStock.Length);
            resetCounter();
            // aiTailLamp is assigned in the constructor body, so it is still null if this reset
            // runs before that point, for example from a base constructor.
            if (aiTailLamp != null)
            {
                aiTailLamp.nextState = CStateTailLamp.instance;
            }
            base.resetParameters();
        }

        /// <summary>
        /// 対象となるキャラクターに対する当たり判定を行います。
        /// </summary>
        /// <param name="chr">判定対象となる CCharacter オブジェクト。</param>
        /// <returns>直撃なら 1、接触なら -1。どちらでもなければ 0</returns>
        public int hitTest(CCharacter chr)
        {
            int ret = 0;
            // No test runs while the state is empty, reserved or invincible, or during the first
            // delay frames: with delay 20, the laser can first hit at counter 21.
            if (emptyState == false
                && currentState != CAIList.reserved && !invincible
                && counter > delay)
            {
                // vctLay runs from the base to the head. dot becomes the enemy's projection onto
                // it as a fraction of the beam length, clamped to 0.1–0.9 so the test point stays
                // on the inner part of the beam and never sits at either end.
                Vector2 vctLay = head - position;
                Vector2 vctEnemy = chr.position - position;

                Vector2 vctNrm = vctLay;
                vctNrm.Normalize();
                float dot = Vector2.Dot(vctNrm, vctEnemy) / vctLay.Length();
                dot = MathHelper.Clamp(dot, 0.1f, 0.9f);
                // Example: radii 6.4 and 3.6 sum to 10, so hitAreaSq is 100. At a distance of 8
                // (64) the result is 1; at 15 (225, under 400) it is -1; at 20 or more it is 0.
                float lengthSq = Vector2
                    .DistanceSquared(vctLay * dot, vctEnemy);
                float hitAreaSq = hitArea + chr.hitArea;
                hitAreaSq *= hitAreaSq;
                if (lengthSq < hitAreaSq * 4f)
                {
                    ret = lengthSq < hitAreaSq ? 1 : -1;
                }
            }
            return ret;
        }

        /// <summary>
        /// 角度をベクトルに従って設定します。
        /// </summary>
        /// <param name="vector"></param>
        public void setAngleFromVector(Vector2 vector)
        {
            // Swaps vector2Angle to convertToAngleFromVelocity while the vector is assigned as
            // velocity, then restores both the old converter and the old velocity.
            // GenyaRotatingLaserState performs the same sequence inline.
            var oldvalue = vector2Angle;
            var oldvel = velocity;
            vector2Angle = convertToAngleFromVelocity;
            velocity = vector;
            vector2Angle = oldvalue;
            velocity = oldvel;
        }

        /// <summary>
        /// 移動処理を行います。
        /// </summary>
        protected override void move()
        {
            if (scaleDelta != Vector2.Zero)
            {
                // The threshold is compared with squared lengths, and growth stops in either
                // direction once it is crossed. Example: scale (16,16) is 512; with delta (1,1) it
                // becomes (17,17) at 578, so a threshold of 550 sets scaleDelta to zero.
                float beforeLength = scale.LengthSquared();
                scale += scaleDelta;
                hitArea = scale.X * SCALE_HITAREA;
                float afterLength = scale.LengthSquared();
                if ((afterLength <= scaleThreshold
                    && beforeLength > scaleThreshold)
                    || (afterLength > scaleThreshold
                    && beforeLength <= scaleThreshold))
                {
                    scaleDelta = Vector2.Zero;
                }
            }
            if (angular != 0f)
            {
                angle += angular;
            }
            base.move();
        }

        private void renewHead()
        {
            // The head lies scale.Y from position at the angle minus a quarter turn. Only the
            // position and angle setters call this, so a change of scale alone leaves head
            // unchanged until one of them is set.
            head = position + CVectorUtil
                .createVector2(
                    scale.Y,
                    angle - MathHelper.PiOver2);
        }
    }
}
