/*
 * Fires volleys of three parallel shots aimed at the player at a fixed interval, then moves to a
 * timed switch state. The two instances differ only in bullet graphics and in which timer follows:
 * the red rice one goes to ShortTimer and the chocolate one to LongTimer. Interval, volley count
 * and speed all grow with difficulty.
 */
namespace brarozo.thM.state.chr.enemy.move.zako.Phase10.Phase11.ai
{
	using brarozo.nineball.data.content;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.state.chr.shot;
	using brarozo.thM.state.chr.shot.anime;
	using Microsoft.Xna.Framework;

	/// <summary>自機狙いの三連弾を一定間隔で撃つAI</summary>
    internal sealed class CAIAimedShot : CState<CVariableOwner, object>
    {
        /// <summary>米用AI</summary>
        public static readonly IState<CVariableOwner, object> RedRiceState =
            new CAIAimedShot(CStateStatic.redRice);
        /// <summary>チョコ用AI</summary>
        public static readonly IState<CVariableOwner, object> ChocolateCardState =
            new CAIAimedShot(CStateStatic.chocolateCard);

        private readonly IState stateGraphics;

        private CAIAimedShot(IState stateGraphics) {
            this.stateGraphics = stateGraphics;
        }

        public override void setup(CVariableOwner entity, object privateMembers) {
            entity.resetCounter();
            CGame.se.play(EAudioIndex.tan02.getAsset());
        }

        public override void update(
            CVariableOwner entity, object privateMembers, GameTime gameTime) {

            // The interval is 6 minus difficulty, so it stays positive only for difficulty values
            // below 6.
            int difficulty = (ushort)CVolatileData.difficulty, interval = 6 - difficulty;
            int count = entity.counter;
            if (count % interval == 0) {
                // At difficulty 0, volleys fire at counters 0, 6, 12 and 18, and the switch is set
                // at 18 (18 / 6 = 3), giving four volleys. Difficulty 3 gives seven volleys, one
                // every 3 counters. The volley on the switching tick still fires.
                if(count / interval == 3 + difficulty) {
                    // 一定時間経過で状態遷移
                    entity.nextState = this == RedRiceState ?
                        CStateTimedSwitch.ShortTimer : CStateTimedSwitch.LongTimer;
                }

                CEnemy owner = (CEnemy)entity.owner;
                // Speed is 1.5 plus 0.5 per difficulty step, so 3 at difficulty 3. spread is the
                // aim direction turned a quarter turn and made 8 units long.
                Vector2 position = owner.position, targetVector =
                    (CPlayer.instance.position - position).normalize(Vector2.UnitY),
                velocity = targetVector * (1.5f + difficulty * 0.5f),
				spread = targetVector.rotate(MathHelper.Pi / 2) * 8f;
                // Offsets -1, 0 and 1 put the shots 8 units to either side of the centre line, all
                // with the same velocity, so they fly side by side.
                for(int count2 = -1; 1 >= count2; ++count2) {
                    // 三連
                    CShot shot = CShotManager.enemy.createDelayShot(
                        CStateShotDefault.enemy, stateGraphics, position + spread * count2, 5);
                    shot.velocity = velocity;
                }
            }
        }

        public override void draw(
            CVariableOwner entity, object privateMembers, GameTime gameTime) {
        }

        public override void teardown(
            CVariableOwner entity, object privateMembers, IState nextState) {
        }
    }
}
