using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.shot;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.zako.Wave00.Pattern8.ai
{
    /// <summary>
    /// 자코 적의 동작 제어에 사용하는 State입니다.
    /// </summary>
    /// <remarks>
    /// <see cref="instance"/> 필드에서 인스턴스를 얻을 수 있습니다.
    /// </remarks>
    internal sealed class DirectionalRandomShotState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// 현재의 방향에서의 움직임
        /// </summary>
        private readonly SDirection[] direction = {
            // 1
            // 10프레임 후
            new SDirection(10, s => {
                // 가속 정지, 속도 유지
                s.accelerate = Vector2.Zero;
            }),
            // 2
            // 100프레임 후
            new SDirection(100, s => {
                // 가속 개시
                s.accelerate = CVectorUtil.normalize(
                    CPlayer.instance.position - s.position,
                    Vector2.UnitY, 0.03f);
                // The speed cap rises with difficulty: 8 at difficulty 0, 17 at difficulty 3.
                s.velocityLimit = 8 + ((ushort)CVolatileData.difficulty) * 3;
            })
        };

        /// <summary>
        /// Private constructor, so the shared instance field is the only object of this state.
        /// </summary>
        private DirectionalRandomShotState() { }

        /// <summary>
        /// 상태 시작시에 실행하는 처리를 등록합니다.
        /// </summary>
        /// <param name="entity">
        /// 이 <see cref="IState"/>를 사용하는 엔티티
        /// </param>
        /// <param name="privateMembers">
        /// 이 State에 한하여 사용되는 데이터
        /// </param>
        public override void setup(
            CVariableOwner entity, object privateMembers)
        {
            entity.resetCounter();
        }

        /// <summary>
        /// 상태 갱신시에 실행하는 처리를 등록합니다.
        /// </summary>
        /// <param name="entity">
        /// 이 <see cref="IState"/>를 사용하는 엔티티
        /// </param>
        /// <param name="privateMembers">
        /// 이 State에 한하여 사용되는 데이터
        /// </param>
        public override void update(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        {
            int counter = entity.counter;
            CEnemy attachTarget = (CEnemy)entity.owner;
            // Frame 60 requests the switch, but a bullet is still emitted below on the same frame.
            if (counter == 60)
                entity.nextState = CAIList.reserved;
            // The sound plays every 3 frames while a bullet is emitted every frame.
            if (counter % 3 == 0)
                CGame.se.play(EAudioIndex.tan00.getAsset());
            Random random = CStaticRandom.random;
            CShot shot =
                CShotManager.enemy.createDelayShot(
                    CStateShotDirection.instance,
                    CStateStatic.redDuplex,
                    attachTarget.position, 3);
            // Start speed is at least 0.1, so the division below never sees zero.
            float velocity = random.Next(0.1f, 0.5f);
            Vector2 baseVelocity =
                CVectorUtil.rotate(
                    new Vector2(velocity, 0),
                    random.nextFloat() * MathHelper.TwoPi);
            shot.velocity = baseVelocity;
            // The magnitude is always 0.1 against the start direction, whatever the start speed,
            // because dividing by velocity cancels baseVelocity's length.
            shot.accelerate = baseVelocity * (-0.1f / velocity);
            // The shared table stops braking after 10 frames, then at frame 100 accelerates toward
            // where the player is at that moment.
            shot.direction = direction;
        }

        /// <summary>
        /// 상태 표시시에 실행하는 처리를 등록합니다.
        /// </summary>
        /// <param name="entity">
        /// 이 <see cref="IState"/>를 사용하는 엔티티
        /// </param>
        /// <param name="privateMembers">
        /// 이 State에 한하여 사용되는 데이터
        /// </param>
        public override void draw(
            CVariableOwner entity, object privateMembers, GameTime gameTime)
        { }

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
            CVariableOwner entity, object privateMembers, IState nextState)
        { }

        /// <summary>
        /// <see cref="IState"/>의 실체를 얻습니다.
        /// </summary>
        public static readonly IState<CVariableOwner, object>
            instance = new DirectionalRandomShotState();
    }
}
