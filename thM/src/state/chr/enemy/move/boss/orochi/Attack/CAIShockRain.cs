/*
 * Sweeps rows of possible shock shots from the top of the field to the bottom, one row per counter
 * value, then switches to OrochiExplodeCycleState. Both public instances run the same code; update
 * compares itself with CircleShockState to choose the circle or random shock behaviour for each
 * shot. setup resets the counter and sets the owner's decay.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.orochi.Attack
{
	using brarozo.nineball.data.content;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.state.chr.item;
	using brarozo.thM.state.chr.shot.anime;
	using brarozo.thM.state.chr.shot.orochi;
	using Microsoft.Xna.Framework;

	/// <summary>オロチ アイ 画面上から下へ走査しながら衝撃弾をランダムに配置</summary>
    internal sealed class CAIShockRain : CState<CVariableOwner, object>
    {
        private const int EXPIRES = 30;

        /// <summary>円形衝撃弾モード</summary>
        public static readonly IState<CVariableOwner, object> CircleShockState =
            new CAIShockRain();
        /// <summary>ランダム衝撃弾モード</summary>
        public static readonly IState<CVariableOwner, object> RandomShockState =
            new CAIShockRain();

		/// <summary>画面</summary>
		private readonly Rectangle field = CFrame.instance.fieldArea;

		private CAIShockRain() { }

        public override void setup(CVariableOwner entity, object privateMembers) {
            entity.resetCounter();
			((CEnemy)entity.owner).decay = 10f;
        }

        public override void update(
            CVariableOwner entity, object privateMembers, GameTime gameTime) {
			CEnemy owner = (CEnemy)entity.owner;
			int count = entity.counter;
			// Row height moves from field.Top at counter 0 towards field.Bottom at counter 30.
			float vy = CInterpolate.lerpLinear(field.Top, field.Bottom, count, EXPIRES);
			Vector2 playerPos = CPlayer.instance.position;
			const int WAY = 20;
			// Twenty candidate cells per row, spread from field.Left towards field.Right by their
			// index over WAY.
			for(int count2 = WAY; --count2 >= 0; ) {
				Vector2 vector = new Vector2(
					CInterpolate.lerpLinear(field.Left, field.Right, count2, WAY), vy);
				// Skips cells within about 48 units of the player, since 2300 is a squared
				// distance. Next(0, 100) yields 0 to 99, so difficulty 0 places a shot 11 times in
				// 100 and difficulty 3 places one 41 times in 100.
				if(Vector2.DistanceSquared(vector, playerPos) > 2300f &&
					CStaticRandom.random.Next(0, 100) <=
						10 + (ushort)CVolatileData.difficulty * 10) {

					// たまに弾を撃つ
					CShot shot = CShotManager.enemy.createDelayShot(
						this == CircleShockState ? CStateShock.circle : CStateShock.random,
						CStateStatic.whiteDuplex, vector, 20);
					shot.velocity = new Vector2(0f, 0.2f);
					// Earlier rows get larger values: counter 0 stores 150 and counter 30 stores
					// 120.
					shot.values[0] = 150 - count;
					shot.parent = owner;
					shot.forceMainThread = true;
				}
			}

            // Plays the shot sound on every fourth counter value: 0, 4, 8 and so on.
            if(count % 4 == 0) {
                CGame.se.play(EAudioIndex.tan00.getAsset());
            }

            // The row for counter 30 is still placed before the switch, because the check comes
            // after spawning.
            if(count >= EXPIRES) {
                entity.nextState = OrochiExplodeCycleState.instance;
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
