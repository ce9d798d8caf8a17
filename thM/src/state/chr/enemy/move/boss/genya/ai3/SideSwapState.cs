/*
 * Boss move state used as two shared instances. At count 80, Secondary moves the host to the
 * opposite upper corner of the field while Primary stays put. At count 120, each instance hands
 * over to its own GenyaLaserShotState entry.
 */
#region Using Directives



#endregion

#pragma warning disable 1591 // 警告（XML ドキュメント コメント）を無効にする。

namespace brarozo.thM.state.chr.enemy.move.boss.genya.ai3
{
	using Microsoft.Xna.Framework;

	using brarozo.nineball.data;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.data;
	using brarozo.thM.core;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.entity.game.manager;
	using brarozo.thM.state.chr.enemy.anime;

	#region IState 実装

	/// <summary>
	/// 風神の休息 画面上部の左右を入れ替えて移動する
	/// </summary>
	/// <remarks>
	/// シングルトンオブジェクトです。
	/// </remarks>
	internal sealed class SideSwapState : CState<CVariableOwner, object>
	{
		public static readonly IState<CVariableOwner, object> Primary = new SideSwapState();

		public static readonly IState<CVariableOwner, object> Secondary = new SideSwapState();

		SideSwapState() { }

		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
		}
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			switch (entity.counter)
			{
			case 80:
				// Primary skips the move and only waits for count 120.
				if (this != Secondary) { break; }
				Rectangle area = CFrame.instance.fieldArea;
				CEnemy ene = (CEnemy)entity.owner;
				// values[0] holds the X last chosen here, not the live position. If it is right of
				// the field's centre X, the host goes 16 px inside the left edge; otherwise it
				// goes 16 px inside the right edge, in both cases 32 px below the top.
				bool flag = ene.values[0] > CFrame.instance.centerV2.X;
				Vector2 v = new Vector2(flag ? (area.Left + 16) : (area.Right - 16), area.Top + 32);
				// Storing the new X makes the next Secondary run pick the other side.
				ene.values[0] = v.X;
				ene.moveSlowdown(v, 60);
				CGame.se.play(EAudioIndex.power0.getAsset());
				break;
			case 120:
				entity.nextState = this == Primary ? GenyaLaserShotState.RightLaserAimed : GenyaLaserShotState.LeftLaserAimedAlt;
				break;
			}
		}
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime) { }
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState) { }

	}

	#endregion	// IState 実装
}

#pragma warning restore 1591 // XML ドキュメント コメントの警告を復元する。
