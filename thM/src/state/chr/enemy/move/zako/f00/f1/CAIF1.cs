using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.move.zako.Wave00.Pattern1.ai;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.state.chr.enemy.move.zako.f00.f1
{
    /// <summary>
    /// zako.f00.f1 적의 동작을 제어하는 State Machine입니다.
    /// </summary>
    /// <remarks>
    /// 정적 필드에서 인스턴스를 얻을 수 있습니다.
    /// </remarks>
    internal sealed class CAIF1 : CStateBase
    {
        /// <summary>
        /// 캐릭터 초기 라이프입니다.
        /// </summary>
        private readonly int maxLife;

        /// <summary>
        /// 인스턴스를 생성합니다.
        /// </summary>
        /// <param name="life">캐릭터 초기 라이프</param>
        private CAIF1(int life)
        {
            // One instance exists per starting life value, shared by every enemy that uses it.
            maxLife = life;
        }

        /// <summary>
        /// 실체를 설정합니다.
        /// </summary>
        /// <param name="entity">설정에 사용할 엔티티</param>
        /// <param name="privateMembers">
        /// 이 상태 기계만의 변수를 넣어주세요.
        /// </param>
        public override void setup(
            CEnemy entity, object privateMembers)
        {
            // These are set before base.setup, so the base sees this life, a single AI slot and
            // its first state.
            entity.maxLife = maxLife;
            // Exactly one AI slot, and it starts with DecelerateState.
            entity.aiList.Count = 1;
            entity.aiList[0].nextState = DecelerateState.instance;
            base.setup(entity, privateMembers);
        }

        /// <summary>
        /// 상태 종료시에 실행하는 처리를 등록합니다.
        /// </summary>
        /// <param name="entity">
        /// 이 <see cref="IState"/>를 사용하는 엔티티
        /// </param>
        /// <param name="privateMembers">
        /// 이 State에 한하여 사용되는 데이터
        /// </param>
        /// <param name="nextState">다음 상태</param>
        public override void teardown(
            CEnemy entity, object privateMembers, IState nextState)
        {
            // An item drops only when the enemy was killed, not when it leaves with life
            // remaining. This runs before base.teardown, while position is still current.
            if (entity.life <= 0)
                CItemManager.instance.create(entity.position);
            base.teardown(entity, privateMembers, nextState);
        }
        
        /// <summary>
        /// 캐릭터 초기 라이프가 12일 때의 State 로직을 생성합니다.
        /// </summary>
        public static readonly IState<CEnemy, object>
            soft = new CAIF1(12);

        /// <summary>
        /// 캐릭터 초기 라이프가 127일 때의 State 로직을 생성합니다.
        /// </summary>
        public static readonly IState<CEnemy, object>
            hard = new CAIF1(127);
    }
}
