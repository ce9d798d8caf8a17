using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.AimedPattern
{
    /// <summary>
    /// boss.ocoral의 동작 제어에 사용하는 State입니다.
    /// </summary>
    /// <remarks>
    /// <see cref="instance"/> 필드에서 인스턴스를 얻을 수 있습니다.
    /// </remarks>
    internal sealed class AimedBurstState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// Private constructor, so the shared instance field is the only object of this state.
        /// </summary>
        private AimedBurstState() { }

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
            // Restarts the 180-frame cycle on entry, so the first burst comes 150 frames after the
            // state begins.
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
            // Fires once per 180-frame cycle, at counter 150, 330, 510 and so on.
            if (entity.counter % 180 == 150)
            {
                Vector2 position = enemy.position;
                // The ring and the wide shot share this origin and this aim from the boss toward
                // the player's current position.
                Vector2 angle = CVectorUtil.normalize(
                    CPlayer.instance.position - position, Vector2.UnitY);
                CPatternShot._roundShot01(
                    position, angle, 16, 10,
                    CStateStatic.whiteBig);
                // Neighbouring wide-shot lines are PI/16 apart, about 11.25 degrees.
                CPatternShot._roundWideShot01(
                    position, angle, (float)(Math.PI / 16),
                    5, 3, 15,
                    CStateStatic.whiteBig);
                // One sound per burst, not one per bullet.
                CGame.se.play(EAudioIndex.tan01.getAsset());
            }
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
            instance = new AimedBurstState();
    }
}
