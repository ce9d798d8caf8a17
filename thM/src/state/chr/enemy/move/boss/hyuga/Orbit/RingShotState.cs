/*
 * A boss attack state. On entry it spawns twelve shadows fanned evenly around the boss, plays a
 * sound, and then fires rotating rings of delayed enemy shots in bursts. The boss's values[1] and
 * values[2] hold the current firing direction; setup seeds it and update turns it by a fixed step
 * at the start of each 30-frame cycle. Ring size grows with difficulty and is tripled while input
 * button 3 reports pressZ. teardown kills the shadows.
 */
namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.Orbit {
	using System;
	using System.Collections.Generic;
	using brarozo.nineball.data.input;
	using brarozo.nineball.entity;
	using brarozo.nineball.entity.input;
	using brarozo.nineball.state;
	using brarozo.thM.core;
	using brarozo.thM.data;
	using brarozo.thM.entity.game.flyweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.entity.game.flyweight.chr.ai;
	using brarozo.thM.state.chr.enemy.anime;
	using brarozo.thM.state.chr.shot;
	using brarozo.thM.state.chr.shot.anime;
	using CStateStatic = brarozo.thM.state.chr.shot.anime.CStateStatic;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// 影を12体展開し、回転する全方位弾を撃つ状態定義
	/// </summary>
	internal sealed class RingShotState : CState<CVariableOwner, object> {
		/// <summary>
		/// インスタンス
		/// </summary>
		public static readonly IState<CVariableOwner, object> instance = new RingShotState();

		/// <summary>
		/// A turn of 0.2 radians, applied once per 30-frame cycle to the stored firing direction.
		/// </summary>
		private readonly Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, .2f);

		/// <summary>
		/// The cast requires CInput's collection to be a CInputEmptyAdapter when this singleton is
		/// built; update reads entry 3 of this button list.
		/// </summary>
		private readonly IList<SInputInfo> inputData = ((CInputEmptyAdapter)CInput.instance.collection).buttonList;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private RingShotState() {
			// 処理なし
		}

		#region CState<CVariableOwner,object> メンバ
		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="entity">状態を保持する entity</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <remarks>
		/// 現在の状態が別の状態に変更されるときに実行されます。
		/// この処理が完了すると、指定された状態が現在の状態となります。
		/// </remarks>
		public override void setup(CVariableOwner entity, Object privateMembers) {
			// Resetting the counter makes the first update land on cycle index 0, so firing begins
			// at once with a rotation.
			entity.resetCounter();
			var own = (CEnemy)entity.owner;
			Vector2 pos = own.position;
			Vector2 vel = Vector2.UnitY;
			// 2π/12 is a 30-degree step between neighbouring shadows.
			Quaternion rotate2 = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / 12);
			for (int i = 12; (i -= 1) >= 0;) {
				var shadow = (CShadow)CEnemyManager.shadow.create(CAIShadow.instance, CStateBirdShadow.instance, pos);
				shadow.maxLife = 0xFFFFFF;
				shadow.parent = own;
				// Each shadow stores its slot number 11 down to 0, followed by its starting
				// direction.
				shadow.values[0] = i;
				shadow.values[1] = vel.X;
				shadow.values[2] = vel.Y;
				vel = Vector2.Transform(vel, rotate2);
			}
			// After twelve 30-degree turns, vel is back at UnitY apart from float rounding, so the
			// boss starts firing along +Y.
			own.values[1] = vel.X;
			own.values[2] = vel.Y;
			CGame.se.play(EAudioIndex.shadow.getAsset());
		}

		/// <summary>
		/// 状態更新登録
		/// </summary>
		/// <param name="entity">状態を保持する entity</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <param name="gameTime">ゲーム内時間のスナップショット クラス</param>
		/// <remarks>毎フレーム呼ばれるべき処理を記述します。</remarks>
		public override void update(CVariableOwner entity, Object privateMembers, GameTime gameTime) {
			// Each 30-frame cycle fires on indices 0 to 19 and rests on 20 to 29. The index % 3
			// check inside gives bursts at 0, 3, …, 18, which is seven per cycle.
			int index = entity.counter % 30;
			if (index < 20) {
				var own = (CEnemy)entity.owner;
				var vel = new Vector2(own.values[1], own.values[2]);
				if (index == 0) {
					vel = Vector2.Transform(vel, rotate);
					own.values[1] = vel.X;
					own.values[2] = vel.Y;
				}
				if (index % 3 == 0) {
					CGame.se.play(EAudioIndex.tan00.getAsset());
					int difficulty = (ushort)CVolatileData.difficulty;
					// Example: at difficulty 2 a ring has 2*2+6 = 10 shots, or 30 while pressZ is
					// set, and each shot's speed is 3+2*.5 = 4.
					int waySum = (difficulty * 2 + 6) * (inputData[3].pressZ ? 3 : 1);
					Vector2 pos = own.position;
					var p = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.TwoPi / waySum);
					// Only the local copy of vel turns between shots, by 2π/waySum each time, so a
					// full ring returns it to the stored direction. own.values changes only at
					// index 0.
					for (int i = waySum; (i -= 1) >= 0;) {
						CShot shot = CShotManager.enemy.createDelayShot(CStateShotDefault.enemy, CStateStatic.purpleReverseCard, pos, 5);
						shot.velocity = vel * (3 + difficulty * .5f);
						vel = Vector2.Transform(vel, p);
					}
				}
			}
		}

		/// <summary>
		/// 描画登録
		/// </summary>
		/// <param name="entity">状態を保持する entity</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <param name="gameTime">ゲーム内時間のスナップショット クラス</param>
		/// <remarks>毎フレーム呼ばれるべき描画処理を記述します。</remarks>
		public override void draw(CVariableOwner entity, Object privateMembers, GameTime gameTime) {
			// 処理なし
		}

		/// <summary>
		/// 終期化処理
		/// </summary>
		/// <param name="entity">状態を保持する entity</param>
		/// <param name="privateMembers">メソッドの実行に必要な private メンバのインスタンス</param>
		/// <param name="nextState">次の状態</param>
		/// <remarks>
		/// 現在の状態が別の状態に変更されるときに実行されます。
		/// この処理が完了すると、指定された状態が現在の状態となります。
		/// </remarks>
		public override void teardown(CVariableOwner entity, Object privateMembers, IState nextState) {
			// Kills every entity in the shadow manager, not only the twelve that setup spawned.
			CEnemyManager.shadow.ForEach(CEnemyManager.allKill);
		}
		#endregion
	}
}
