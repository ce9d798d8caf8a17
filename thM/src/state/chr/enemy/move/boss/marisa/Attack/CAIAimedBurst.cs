/*
 * Fires a burst of tail shots aimed straight away from the player, then pauses and repeats. update
 * fires once and hands the entity to CAIList.reserved. teardown then queues this state again with
 * a delay of 120 on difficulty 0 and 60 otherwise.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.marisa.Attack
{
	using brarozo.nineball.data.content;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.state.chr.shot.marisa;
	using brarozo.thM.state.chr.shot.anime;
	using Microsoft.Xna.Framework;

	/// <summary>霧雨魔理沙 アイ 全方位に尾を引く弾を一定間隔で撃つ</summary>
	internal sealed class CAIAimedBurst : CState<CVariableOwner, object>
	{
        private const int INTERVAL = 60;
        /// <summary>インスタンス</summary>
        public static readonly IState<CVariableOwner, object> instance = new CAIAimedBurst();

		/// <summary>弾の種類</summary>
		private readonly IState[] shotType = new IState[] {
			CStateStatic.redDuplex, CStateStatic.yellowBall
		};
		/// <summary>
		/// Shot counts for difficulty index 0 to 3: three, three, five and four.
		/// </summary>
		private readonly int[] gunports = new int[] { 3, 3, 5, 4 };

		private CAIAimedBurst() { }

		public override void setup(CVariableOwner entity, object privateMembers) { }

		public override void update(
			CVariableOwner entity, object privateMembers, GameTime gameTime) {

			CEnemy owner = (CEnemy)entity.owner;
			Vector2 difference = CPlayer.instance.position - owner.position;
			// With the player exactly on the enemy no shots are made, but the sound and the state
			// change still happen.
			if(difference.LengthSquared() > 0f) {
				difference.Normalize();
				// Reverses the unit vector so every shot travels away from the player at speed 4.
				difference *= -4f;
				int shotCount = gunports[(ushort)CVolatileData.difficulty];
				for(int count = shotCount; count-- > 0; ) {
					CShot shot = CShotManager.enemy.createDelayShot(
						CStateTailShot.instance, shotType[owner.patternCount & 1],
						owner.position);
					shot.vector2Angle = shot.convertToAngleNOOP;
					shot.velocity = difference;
					// Counting down from shotCount - 1 to 0 spreads the shots' angle values
					// between 0 and 2π by their index over shotCount.
					shot.angle = CInterpolate.lerpClampLinear(0f, MathHelper.TwoPi, count, shotCount);
				}
			}
			CGame.se.play(EAudioIndex.tan00.getAsset());
			entity.nextState = CAIList.reserved;
		}

		public override void draw(
			CVariableOwner entity, object privateMembers, GameTime gameTime) { }

		public override void teardown(
			CVariableOwner entity, object privateMembers, IState nextState)
        {
            entity.nextState = this;
            // Takes effect as the entity leaves for the reserved state, so this burst state comes
            // back after the wait.
            entity.delayChangeState =
                INTERVAL *
                ((ushort)CVolatileData.difficulty == 0 ? 2 : 1);
        }
	}
}
