/*
 * Throws an item upward at speed 10, at an angle set partly by the player's horizontal position
 * and partly at random. Once the item is above Y = 144, it takes 0.4 off the speed each frame.
 * When the speed reaches 0.25 or less, it switches to CStateItemFallDown.directFall. The entity
 * carries the state transition, while privateMembers is the item whose position and velocity are
 * used.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.item.move
{
    /// <summary>
    /// アイテムの発射状態クラスです。
    /// </summary>
    internal sealed class CStateItemLaunch
        : CState<CEntity, CItem>
    {
        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static readonly IState<CEntity, CItem> instance = new CStateItemLaunch();

        /// <summary>
        /// <see cref="brarozo.thM.state.chr.item.move.CStateItemLaunch" /> クラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        private CStateItemLaunch()
        {
        }

        //overridable
        public override void setup(CEntity entity, CItem privateMembers)
        {
            // Lerp(0, -1, posRate.X) shifts the angle range. With posRate.X at 0 the angle is the
            // random value times π/4, and with 1 it is that value minus π/4.
            float angle = (MathHelper.Lerp(0.0f, -1.0f, CPlayer.instance.posRate.X) + CStaticRandom.random.nextFloat()) * MathHelper.PiOver4;
            privateMembers.velocity = Vector2.Transform(Vector2.UnitY * -10.0f, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, angle));
        }

        //overridable
        public override void update(CEntity entity, CItem privateMembers, GameTime gameTime)
        {
            // Below the 144 line, the launch velocity is kept unchanged.
            if (privateMembers.position.Y < 144.0f)
            {
                Vector2 velocity = privateMembers.velocity;
                float length = velocity.Length();
                if (length > 0.25f)
                {
                    velocity.Normalize();
                    // From 10, the speed goes to 9.6, then 9.2, and so on, reaching about 0.4
                    // after 24 frames above the line. One more step brings it to about 0, and the
                    // following update switches to falling.
                    privateMembers.velocity = velocity * (length - 0.4f);
                }
                else
                {
                    entity.nextState = CStateItemFallDown.directFall;
                }
            }
        }

        //overridable
        public override void draw(CEntity entity, CItem privateMembers, GameTime gameTime)
        {
            // do nothing.
        }

        //overridable
        public override void teardown(CEntity entity, CItem privateMembers, IState nextState)
        {
            // do nothing.
        }
    }
}
