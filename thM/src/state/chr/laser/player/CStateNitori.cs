/*
 * Drives the player's laser bomb beam for EXPIRES = FRAME_RATE * 4 frames. Each update pins the
 * beam to the player and tilts it with the player's horizontal movement. It eases the beam's
 * width, scale.X, up from 1 to 48 at the start and back down to 1 at the end. It disposes the beam
 * at EXPIRES and then still hands over to CStateBombBase.update.
 */
using System;
using brarozo.nineball.data;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.laser.player
{
    /// <summary>
    ///     レーザーボムN.
    /// </summary>
    internal sealed class CStateNitori :
        CStateBombBase
    {
        /// <summary>
        ///     レーザーボムN.
        /// </summary>
        public static readonly IState<CLaser, object> instance =
            new CStateNitori();

        /// <summary>
        ///     有効時間[frame]
        /// </summary>
        public const int EXPIRES = FRAME_RATE * 4;

        /// <summary>
        ///     レーザーボムN.
        /// </summary>
        private CStateNitori()
        {
        }

        /// <summary>
        ///     ステートを更新します。
        /// </summary>
        /// <param name="entity">
        ///     このステートを保有しているエンティティ。
        /// </param>
        /// <param name="privateMembers">
        ///     このステートを保有するエンティティの固有データ。
        ///     (キャスト済み)
        /// </param>
        /// <param name="gameTime">
        ///     ゲーム内時間。
        /// </param>
        public override void update(CLaser entity, object privateMembers,
            GameTime gameTime)
        {
            int count = entity.counter;
            entity.position = CPlayer.instance.position;
            int sign = Math.Sign(CPlayer.instance.velocity.X);
            if (sign == 0)
            {
                // With no horizontal movement the angle steps .03 toward zero, so it settles
                // within .03 of zero rather than exactly on it.
                entity.angle -= Math.Sign(entity.angle) * .03f;
            }
            else
            {
                float angle = entity.angle + sign * .03f;
                // A step that would bring the tilt to 45 degrees or more is dropped, which keeps
                // the beam within PiOver4 on either side.
                if (Math.Abs(angle) < MathHelper.PiOver4)
                {
                    entity.angle = angle;
                }
            }
            if (count <= FRAME_RATE / 3)
            {
                entity.scale.X = CInterpolate.lerpClampOutQuad(1.0f, 48.0f,
                    count, FRAME_RATE / 3);
            }
            // heatUp leaves exactly FRAME_RATE * 5 / 3 frames before EXPIRES, so the shrink from
            // 48 back to 1 finishes on the frame the beam is disposed.
            int heatUp = EXPIRES - FRAME_RATE * 5 / 3;
            if (count >= heatUp)
            {
                entity.scale.X = CInterpolate.lerpClampInQuad(48.0f, 1.0f,
                    count - heatUp, FRAME_RATE * 5 / 3);
            }
            if (count >= EXPIRES)
            {
                entity.Dispose();
            }
            base.update(entity, privateMembers, gameTime);
        }
    }
}
