/*
 * Every 8 frames fires three fan volleys from the enemy's position. Each fan keeps its own
 * direction, which turns after every volley: +0.1, +0.05 and −0.2 rad about Z. The directions are
 * held in ShotData structs in the data array of the single static instance. They therefore persist
 * between entries to this state and are shared by every enemy using it, because setup resets only
 * the counter. Nothing here ends the state.
 */
#region -using-

using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

#endregion

namespace brarozo.thM.state.chr.enemy.move.boss.hyuga.WideLinePattern
{
	/// <summary>3種類の扇状弾を、それぞれ異なる速さで向きを回転させながら
	/// 発射するstate。</summary>
	internal sealed class WideLineShotState : CState<CVariableOwner, object>
	{
		#region フィールド

		/// <summary>発射パターンの一覧。</summary>
		private readonly ShotData[] data;

		#endregion

		#region コンストラクタ

		/// <summary>3種類の扇状弾を発射するstateのインスタンスを構築します。
		/// </summary>
		private WideLineShotState()
		{
			// Each entry pairs a fire method with its per-volley turn, and every direction starts
			// at Vector2.UnitY.
			data = new ShotData[]
			{
				new ShotData(shotA,
					Quaternion.CreateFromAxisAngle(Vector3.UnitZ, 0.1f)),
				new ShotData(shotB,
					Quaternion.CreateFromAxisAngle(Vector3.UnitZ, 0.05f)),
				new ShotData(shotC,
					Quaternion.CreateFromAxisAngle(Vector3.UnitZ, -0.2f)),
			};
		}

		#endregion

		#region メソッド
		#region ■発射

		/// <summary>扇状弾A発射。</summary>
		/// <param name="position">発射位置。</param>
		/// <param name="unit">発射方向。</param>
		private static void shotA(Vector2 position, Vector2 unit)
		{
			int difficulty = (ushort)CVolatileData.difficulty;
			// 0.9424779 equals 3π/10 (54°). The two integer counts scale with difficulty. Example:
			// difficulty 3 gives 10 and 3 + (int)1.5 = 4.
			CPatternShot._wideLineShot(position, unit, 1.8f, 2.2f, 0.9424779f,
				4 + difficulty * 2, 3 + (int)(difficulty * 0.5f), 5,
				CStateStatic.blackCard);
		}

		/// <summary>扇状弾B発射。</summary>
		/// <param name="position">発射位置。</param>
		/// <param name="unit">発射方向。</param>
		private static void shotB(Vector2 position, Vector2 unit)
		{
			int difficulty = (ushort)CVolatileData.difficulty;
			// 0.7853982 equals π/4 (45°). Only the first count scales here, as 5 + difficulty.
			CPatternShot._wideLineShot(position, unit, 2.4f, 3f, 0.7853982f,
				5 + difficulty, 2, 5, CStateStatic.purpleReverseCard);
		}

		/// <summary>扇状弾C発射。</summary>
		/// <param name="position">発射位置。</param>
		/// <param name="unit">発射方向。</param>
		private static void shotC(Vector2 position, Vector2 unit)
		{
			int difficulty = (ushort)CVolatileData.difficulty;
			// Here the upper speed and the second count scale. Example: difficulty 2 gives 4.0 and
			// 6.
			CPatternShot._wideLineShot(position, unit, 3f,
				3.2f + difficulty * 0.4f, 0.9424779f, 3, 2 + difficulty * 2, 5,
				CStateStatic.greenReverseCard);
		}

		#endregion
		#region ■制御

		/// <summary>状態に入る時、一度だけ呼ばれます。初期化処理を担当します。
		/// </summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			entity.resetCounter();
		}

		/// <summary>1フレームに一回呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void update(
			CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			int counter = entity.counter;
			// Fires on counter 0 too, so the first volley comes on the entry frame.
			if(counter % 8 == 0)
			{
				CGame.se.play(EAudioIndex.tan00.getAsset());
				CEnemy enemy = (CEnemy)entity.owner;
				Vector2 position = enemy.position;
				// Runs backward, C, B, A; the order only changes bullet creation order.
				int i = data.Length;
				while(0 <= --i)
				{
					// Called directly on the array element so the struct's updated direction stays
					// stored. Copying the element to a local first would lose the turn.
					data[i].shot(position);
				}
			}
		}

		/// <summary>毎フレームの描画時に呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void draw(
			CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>毎フレームの処理の最初に呼ばれます。後片付け担当です。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		/// <param name="nextState">
		/// 次の状態 (引数を持たないコンストラクタによるインスタンス)。
		/// </param>
		public override void teardown(CVariableOwner entity,
			object privateMembers, IState nextState)
		{
		}

		#endregion
		#endregion

		#region static readonly メンバ変数

		/// <summary>3種類の扇状弾を発射するstateのインスタンス。</summary>
		public static readonly IState<CVariableOwner, object> instance =
			new WideLineShotState();

		#endregion

		#region 構造体

		/// <summary>発射パターン1種類分のデータ。</summary>
		private struct ShotData
		{
			/// <summary>発射処理。</summary>
			private readonly Action<Vector2, Vector2> action;

			/// <summary>発射ごとの回転量。</summary>
			private readonly Quaternion rotate;

			/// <summary>現在の発射方向。</summary>
			public Vector2 unit;

			/// <summary>発射パターン1種類分のデータを構築します。</summary>
			/// <param name="action">発射処理。</param>
			/// <param name="rotate">発射ごとの回転量。</param>
			public ShotData(Action<Vector2, Vector2> action, Quaternion rotate)
			{
				this.action = action;
				unit = Vector2.UnitY;
				this.rotate = rotate;
			}

			/// <summary>発射し、発射方向を回転させます。</summary>
			/// <param name="position">発射位置。</param>
			public void shot(Vector2 position)
			{
				// Fires with the current direction, then turns it, so the first volley uses UnitY.
				action(position, unit);
				// Example: rotate for 0.1 rad turns UnitY (0, 1) to about (−0.0998, 0.995).
				unit = Vector2.Transform(unit, rotate);
			}
		}

		#endregion
	}
}
