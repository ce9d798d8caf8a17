using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using System;

namespace brarozo.thM.state.chr.enemy.move.zako.Wave00.Pattern1.ai
{
    /// <summary>
    /// zako.f00.f1 적의 동작 제어에 사용하는 State입니다.
    /// </summary>
    /// <remarks>
    /// <see cref="instance"/> 필드에서 인스턴스를 얻을 수 있습니다.
    /// </remarks>
    internal sealed class DecelerateState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// Private constructor, so the shared instance field is the only object of this state.
        /// </summary>
        private DecelerateState() { }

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
            CEnemy enemy = (CEnemy)entity.owner;
            // -1 left of centre, +1 right, and 0 exactly on the centre line, which sends the enemy
            // straight down.
            int direction =
                Math.Sign(enemy.firstPosition.X -
                CFrame.instance.centerV2.X);
            Quaternion quaternion =
                Quaternion.CreateFromAxisAngle(
                Vector3.UnitZ, direction * 0.7f);
            // Rotating (0, 10) by +0.7 rad about Z gives about (-6.4, 7.6). An enemy starting
            // right of centre therefore dives down and inward at speed 10, and one on the left
            // mirrors it.
            enemy.velocity =
                Vector2.Transform(Vector2.UnitY * 10, quaternion);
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
            CEnemy enemy = (CEnemy)entity.owner;
            // While counter is 0 the decay is skipped, so the entry speed of 10 is kept for that
            // update.
            if (entity.counter > 0)
                enemy.velocity *= 0.97f;
            // The squared-speed test of 0.01 means a speed below 0.1. At 0.97 per frame, 10 falls
            // below that after about 152 frames.
            if (enemy.velocity.LengthSquared() < 0.01f)
                entity.nextState = CAIList.reserved;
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
        {
            CEnemy enemy = (CEnemy)entity.owner;
            // Only a surviving enemy chains on, waiting 80 frames before DecelerateAimShotAI.
            if (enemy.life > 0)
            {
                entity.delayChangeState = 80;
                entity.nextState = DecelerateAimShotAI.instance;
            }
        }

        /// <summary>
        /// <see cref="IState"/>의 실체를 얻습니다.
        /// </summary>
        public static readonly IState<CVariableOwner, object>
            instance = new DecelerateState();
    }
}
