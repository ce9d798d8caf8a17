/*
 * Boss attack state that fires a laser once on entry and glides the boss to 120 units below home.
 * It then sprays green shots every third frame until 20 volleys have passed, when it hands over to
 * its configured next state. The three instances differ in laser variant and follow-up
 * SideSwapState. Only LeftLaserAimed also writes the field's right edge into the boss's values[0];
 * LeftLaserAimedAlt leaves that slot untouched.
 */
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;
using brarozo.thM.state.chr.enemy.move.boss.genya.common;
using brarozo.thM.state.chr.shot.anime;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.ai3
{
    /// <summary>
    /// レーザーと自弾発射＋移動パターンです。
    /// </summary>
    internal sealed class GenyaLaserShotState : CState<CVariableOwner, object>
    {
        private readonly IState nextState;

        private readonly CAILaser laserState;

        /// <summary>
        /// Aインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> LeftLaserAimed =
            new GenyaLaserShotState(SideSwapState.Primary, CAILaser.left);

        /// <summary>
        /// Bインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> RightLaserAimed =
            new GenyaLaserShotState(SideSwapState.Secondary, CAILaser.right);

        /// <summary>
        /// Cインスタンスです。
        /// </summary>
        public static readonly IState<CVariableOwner, object> LeftLaserAimedAlt =
            new GenyaLaserShotState(SideSwapState.Primary, CAILaser.left);

        private GenyaLaserShotState(IState nextState, CAILaser laserState)
        {
            this.nextState = nextState;
            this.laserState = laserState;
        }

        public override void setup(CVariableOwner entity,
            object privateMembers)
        {
            CEntity basis = entity;
            basis.resetCounter();
            CEnemy chr = (CEnemy)entity.owner;
            laserState.create(chr);
            chr.moveSlowdown(chr.homePosition + new Vector2(0, 120), 40);
            // Sends the boss's EBossAI.move sub-entity to CAIList.reserved; the glide above is
            // started directly through moveSlowdown.
            EBossAI.move.getEntity(chr).nextState = CAIList.reserved;
            if (this == LeftLaserAimed)
            {
                chr.values[0] = CFrame.instance.fieldArea.Right;
            }
            CGame.se.play(EAudioIndex.lazer00.getAsset());
        }

        public override void update(CVariableOwner entity,
            object privateMembers, GameTime gameTime)
        {
            CEntity basis = entity;
            int cnt = basis.counter;
            CEnemy chr = (CEnemy)entity.owner;
            // Volleys fire on counters 0, 3, 6 and so on. Once counter / 3 reaches 20 (counter
            // 60), the next state is requested, and the volley on that same frame still fires.
            if ((cnt % 3) == 0)
            {
                cnt /= 3;
                if (cnt >= 20)
                {
                    basis.nextState = nextState;
                }
                CGame.se.play(EAudioIndex.tan01.getAsset());
                Vector2 vctPosition = chr.position;
                var rnd = CStaticRandom.random;
                // Each volley has one shot when difficulty.en() is true and two otherwise, each at
                // a random speed from 0.9 to 2.1 in a random direction.
                int max = (CVolatileData.difficulty.en() ? 1 : 2);
                while (--max >= 0)
                {
                    CShot shot = CShotManager.enemy
                        .createDelayShot(
                            CAIDefaultShot.instance, CStateStatic.greenBall,
                            vctPosition);
                    shot.velocity = CVectorUtil.createVector2(
                        rnd.Next(0.9f, 2.1f), rnd.nextFloat() * MathHelper.TwoPi);
                }
            }
        }

        public override void draw(CVariableOwner entity,
            object privateMembers, GameTime gameTime)
        {
        }

        public override void teardown(CVariableOwner entity,
            object privateMembers, IState nextState)
        {
        }
    }
}
