/*
 * Boss move state that sprays blue-ball shots (created with createDelayShot and CAIFallShot) from
 * the host on every update while hopping to a random nearby point every 60 counts, then hands over
 * to _2.instance. setup lowers the host's decay to 2.5 and teardown sets it to 10, so the lower
 * value holds only while this state runs. The shot count grows with the difficulty, and a sound
 * plays every 9 counts.
 */
#region Using Directives



#endregion

#pragma warning disable 1591 // 警告（XML ドキュメント コメント）を無効にする。

namespace brarozo.thM.state.chr.enemy.move.boss.genya.Pattern1
{
	using Microsoft.Xna.Framework;

	using brarozo.nineball.data;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;
	using brarozo.thM.core;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.shot.anime;
	using brarozo.thM.state.chr.enemy.move.boss.genya.common;

	#region IState 実装

	/// <summary>
	/// 風神の休息 ランダムに移動しつつ弾を降らせる
	/// </summary>
	/// <remarks>
	/// シングルトンオブジェクトです。
	/// </remarks>
	internal sealed class RandomFallShotState : CState<CVariableOwner, object>
	{
		public static readonly IState<CVariableOwner, object> instance = new RandomFallShotState();
		RandomFallShotState() { }
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
			CEnemy host = (CEnemy)entity.owner;
			host.decay = 2.5f;
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			CEnemy host = (CEnemy)entity.owner;
			int rank = (int)CVolatileData.difficulty; // 難しいと数が多い
			// Hops happen at counts 0, 60, 120, 180 and 240. Only at 240 does counter / 60 equal
			// 4, so the switch to _2.instance is requested on the same update as the fifth hop.
			if (counter % 60 == 0)
			{
				host.moveRandom(new Vector2(20, 0), new Vector2(50, 20), 50);
				if (counter / 60 == 4) { entity.nextState = _2.instance; } // 四回移動したら次の状態
			}
			// Runs rank + 1 times as rank counts down to 0. A difficulty value of 2 gives three
			// shots per update, and a negative value gives none.
			for (; 0 <= rank; --rank)
			{
				CShot sh = CShotManager.enemy.createDelayShot(CAIFallShot.instance, CStateStatic.blueBall, host.position);
				var rand = CStaticRandom.random;
				// Launch speed is 5 plus twice a random float along negative Y. That vector is
				// then turned by a random angle from nextBlur, which is given π/4.
				sh.velocity = CVectorUtil.rotate(new Vector2(0, -5 - 2 * rand.nextFloat()), rand.nextBlur(MathHelper.PiOver4));
			}
			if (counter % 9 == 0) { CGame.se.play(EAudioIndex.tan02.getAsset()); }
		}
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
			CEnemy host = (CEnemy)entity.owner;
			host.decay = 10;
		}
	}

	#endregion	// IState 実装
}

#pragma warning restore 1591 // XML ドキュメント コメントの警告を復元する。
