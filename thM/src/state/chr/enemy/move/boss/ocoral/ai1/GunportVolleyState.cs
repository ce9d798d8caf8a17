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

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.ai1
{
    /// <summary>
    /// boss.ocoral의 동작 제어에 사용하는 State입니다.
    /// </summary>
    /// <remarks>
    /// <see cref="instance"/> 필드에서 인스턴스를 얻을 수 있습니다.
    /// </remarks>
    internal sealed class GunportVolleyState : CState<CVariableOwner, object>
    {
        /// <summary>
        /// 발사 수(난이도별)
        /// </summary>
        private readonly int[] gunports =
            {400, 550, 700, 1000};

        /// <summary>
        /// 단위 벡터 테이블
        /// </summary>
        private readonly Vector2[] units = new Vector2[1000];

        /// <summary>
        /// 탄 그래픽
        /// </summary>
        private readonly IState[] stateGraphics =
            {CStateStatic.yellowBall, CStateStatic.yellowDuplex};

        /// <summary>
        /// 방향 전환시의 움직임
        /// </summary>
        private readonly SDirection[] direction = {
            // 1
            // 40프레임 후
            new SDirection(40, s => {
                // 회전 정지
                s.angular = 0;
            })
        };

        /// <summary>
        /// Private constructor, so the shared instance field is the only object of this state.
        /// </summary>
        private GunportVolleyState() { }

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
            // The 150-frame cycle counts from entry: the charge sound plays at 0 and the volley
            // fires at 100.
            entity.resetCounter();
            Random random = CStaticRandom.random;
            int count = units.Length;
            // Refills the table with 1000 random unit directions on every entry, so shot only has
            // to pick an index. The table belongs to the shared instance, so each entry rerolls it
            // for every user.
            while (--count >= 0)
                units[count] =
                    CVectorUtil.createVector2(
                        1, random.nextFloat() * MathHelper.TwoPi);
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
            // Spin direction flips every 150 frames: +1 while counter % 300 is below 150, -1 from
            // 150 to 299.
            int dir = counter % 300 >= 150 ? -1 : 1;
            // On lunatic, 0 tells shot to pick a random sign for each bullet.
            if (CVolatileData.difficulty == EDifficulty.lunatic)
                dir = 0;
            switch (counter % 150)
            {
                case 0:
                    CGame.se.play(EAudioIndex.power0.getAsset());
                    break;
                case 100:
                    shot((CEnemy)entity.owner, dir);
                    CGame.se.play(EAudioIndex.tan00.getAsset());
                    break;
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

        private void shot(CEnemy enemy, int dir)
        {
            Vector2 position = enemy.position;
            Random random = CStaticRandom.random;
            int length = units.Length;
            // Used as an index into gunports, so difficulty must be 0 to 3. For example,
            // difficulty 2 gives maxSpeed 3.1, minSpeed 1.55 and 700 bullets.
            int difficulty = (ushort)CVolatileData.difficulty;
            float maxSpeed = difficulty * 0.3f + 2.5f;
            float minSpeed = maxSpeed * 0.5f;
            int sign = dir;
            int count = gunports[difficulty];
            while (--count >= 0)
            {
                if (dir == 0)
                    sign = random.Next(3) - 1;
                CShot shot =
                    CShotManager.enemy.createDelayShot(
                        CStateShotDirection.instance,
                        stateGraphics[count & 1], position, 20);
                shot.velocity = units[random.Next(length)] *
                    random.Next(minSpeed, maxSpeed);
                // Turn rate of 0.05 to 0.2 with the chosen sign; the shared direction entry zeroes
                // it 40 frames later.
                shot.angular = 
                    random.Next(0.05f, 0.2f) * sign;
                shot.direction = direction;
            }
        }

        /// <summary>
        /// <see cref="IState"/>의 실체를 얻습니다.
        /// </summary>
        public static readonly IState<CVariableOwner, object>
            instance = new GunportVolleyState();
    }
}
