/*
 * Repeats a 180-frame cycle. At frame 0 it fires two volleys aimed at the player. At frame 60 it
 * eases over 60 frames to the player's X, at the Y of MoveToCornerState.target. At frame 120 it
 * plays a sound and creates a hidden explode gizmo at the enemy. The counter is reset in setup, so
 * the first volley comes on entry. Nothing in this state ends the cycle.
 */
#region -using-

using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.gizmo;
using brarozo.thM.state.chr.shot.anime;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

#endregion

namespace brarozo.thM.state.chr.enemy.move.boss.ocoral.AimedPattern
{
	/// <summary>自機狙いの拡散弾の発射と、自機のX座標への移動を繰り返すstate。
	/// </summary>
	internal sealed class AimedShotState : CState<CVariableOwner, object>
	{
		#region コンストラクタ

		/// <summary>
		/// 自機狙いの拡散弾の発射と、自機のX座標への移動を繰り返すstateの
		/// インスタンスを構築します。
		/// </summary>
		private AimedShotState()
		{
		}

		#endregion

		#region メソッド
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
		public override void update(CVariableOwner entity,
			object privateMembers, GameTime gameTime)
		{
			CEnemy enemy = (CEnemy)entity.owner;

			#region 発射

			// 180 frames per cycle, so at 60 frames per second the sequence repeats every three
			// seconds.
			switch(entity.counter % 180)
			{
				case 0:
					shot(enemy);
					break;

				case 60:
					// The player's X is read only at frame 60, so the move does not follow the
					// player during its 60 frames.
					enemy.moveSlowdown(new Vector2(
						CPlayer.instance.position.X, MoveToCornerState.target.Y), 60);
					break;

				case 120:
					CGame.se.play(EAudioIndex.power0.getAsset());
					CGizmoManager.instance.create(
						CStateExplode.hidden, enemy.position);
					break;
			}

			#endregion
		}

		/// <summary>毎フレームの描画時に呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// インスタンス化されていない場合 null 。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void draw(CVariableOwner entity,
			object privateMembers, GameTime gameTime)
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
		#region ■支援

		/// <summary>拡散1発射。</summary>
		/// <param name="enemy">対象エネミー</param>
		private void shot(CEnemy enemy)
		{
			Vector2 position = enemy.position;
			// Direction from the enemy toward the player at the moment of firing.
			Vector2 unit = CVectorUtil.normalize(
				CPlayer.instance.position - position, Vector2.UnitY);

			// Both volleys share this aimed direction and the blackBig bullet kind.
			CPatternShot._roundShot01(position, unit,
				24, 10, CStateStatic.blackBig);
			// ToRadians(22.5f) equals π/8, the spread passed to the wide ring.
			CPatternShot._roundWideShot01(position, unit,
				MathHelper.ToRadians(22.5f), 9, 3, 15, CStateStatic.blackBig);

			// One sound for both volleys.
			CGame.se.play(EAudioIndex.tan01.getAsset());
		}

		#endregion
		#endregion

		#region static readonly メンバ変数

		/// <summary>自機狙いの拡散弾の発射と、自機のX座標への移動を繰り返す
		/// stateのインスタンス。</summary>
		public static readonly IState<CVariableOwner, object> instance =
			new AimedShotState();

		#endregion
	}
}
