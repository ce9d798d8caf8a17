/*
 * Drives a shadow enemy that stays 28 pixels to one side of its parent, perpendicular to the
 * parent's line toward the player. Two shared instances, left and right, differ only in the ±90°
 * quaternion fixed at construction. On each update, the velocity toward the target point is set
 * before the base update runs.
 */
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.zako.Wave00.Pattern8.ai;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f8
{
    /// <summary>
    /// 私の影による人工知能クラスです。
    /// </summary>
    internal sealed class CAIShadow
        : CStateShadowBase
    {
        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static readonly IState<CEnemy, object> left = new CAIShadow(-1);

        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static readonly IState<CEnemy, object> right = new CAIShadow(+1);

        /// <summary>
        /// 回転ベクトルを取得します。
        /// </summary>
        private readonly Quaternion rotate;

        /// <summary>
        /// <see cref="brarozo.thM.state.chr.enemy.move.zako.f00.f8.CAIShadow" /> クラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        private CAIShadow(int dir)
        {
            // dir is -1 or +1, which gives a quarter-turn one way or the other about the screen
            // normal.
            rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver2 * dir);
        }

        //overridable
        public override void setup(CEnemy entity, object privateMembers)
        {
            base.setup(entity, privateMembers);
            entity.aiList.Count = 1;
            // This is assigned after base.setup, so this single slot running
            // DirectionalRandomShotState is what stands after setup.
            entity.aiList[0].nextState = DirectionalRandomShotState.instance;
        }

        //overridable
        public override void update(CEnemy entity, object privateMembers, GameTime gameTime)
        {
            const float RADIUS = 28.0f;

            CEnemy parent = (CEnemy)entity.parent;
            // Without a parent, the velocity is left as it was on the previous frame.
            if (parent != null)
            {
                Vector2 parentPos = parent.position;
                Vector2 v = CVectorUtil.normalize(CPlayer.instance.position - parentPos, Vector2.UnitY);
                // The velocity equals the whole gap to the target point. If movement adds the
                // velocity once per frame, the shadow lands exactly on the target and snaps
                // alongside the parent rather than easing toward it.
                entity.velocity = (parentPos + Vector2.Transform(v * RADIUS, rotate)) - entity.position;
            }
            base.update(entity, privateMembers, gameTime);
        }
    }
}
