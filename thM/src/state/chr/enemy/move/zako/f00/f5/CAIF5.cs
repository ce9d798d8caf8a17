/*
 * Configures a type F5.1 small enemy. On entry it sets life, decay and a single AI slot that
 * starts in BirdShadowState. When it leaves with life at or below zero, it drops items at its
 * position. Both methods call the base class last, so anything the base does sees the values
 * already set here.
 */
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.enemy.move.zako.f00.f5.ai;
using brarozo.thM.state.chr.item;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f5
{
    /// <summary>
    /// タイプF5.1ザコによる人工知能クラスです。
    /// </summary>
    internal sealed class CAIF5
        : CStateBase
    {
        /// <summary>
        /// シングルトンインスタンスを取得します。
        /// </summary>
        public static readonly IState<CEnemy, object> instance = new CAIF5();

        /// <summary>
        /// <see cref="brarozo.thM.state.chr.enemy.move.zako.f00.f5.CAIF5" /> クラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        private CAIF5()
        {
        }

        //overridable
        public override void setup(CEnemy entity, object privateMembers)
        {
            entity.maxLife = 222;
            entity.decay = 1.0f;
            entity.aiList.Count = 1;
            entity.aiList[0].nextState = BirdShadowState.instance;

            base.setup(entity, privateMembers);
        }

        //overridable
        public override void teardown(CEnemy entity, object privateMembers, IState nextState)
        {
            // Only an enemy whose life has run out drops anything. Leaving with life remaining
            // skips the drop entirely.
            if (entity.life <= 0)
            {
                // The big power item and the create(p, 3) overload both use this one captured
                // position.
                Vector2 p = entity.position;
                ((CChrFlyweightManager<CItem>)CItemManager.instance).create(CStateItemPower.big, p);
                CItemManager.instance.create(p, 3);
            }
            base.teardown(entity, privateMembers, nextState);
        }
    }
}
