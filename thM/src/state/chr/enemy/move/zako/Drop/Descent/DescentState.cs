#region -using-

using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.utils;
using Microsoft.Xna.Framework;

#endregion

namespace brarozo.thM.state.chr.enemy.move.zako.Drop.Descent
{
	/// <summary>真下への移動を開始する状態。</summary>
	internal sealed class DescentState : CState<CVariableOwner, object>
	{
		#region コンストラクタ

		/// <summary>真下への移動を開始する状態の
		/// インスタンスを構築します。</summary>
		private DescentState()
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
			CEnemy	enemy	= (CEnemy)entity.owner;

			// The downward velocity along +Y is set once here. update never touches it, so this
			// state adds no further steering.
			enemy.velocity = Vector2.UnitY * 1.5f;
			// decay is a flat 10 here, not a multiple of any rate.
			enemy.decay = 10f;
		}

		/// <summary>1フレームに一回呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// 存在しない場合 null 。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void update(
			CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>毎フレームの描画時に呼ばれます。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// 存在しない場合 null 。</param>
		/// <param name="gameTime">時間情報。</param>
		public override void draw(
			CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>毎フレームの処理の最初に呼ばれます。後片付け担当です。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// 存在しない場合 null 。</param>
		/// <param name="nextState">
		/// 次の状態 (引数を持たないコンストラクタによるインスタンス)。</param>
		public override void teardown(CVariableOwner entity,
				object privateMembers, IState nextState)
		{
		}

		#endregion
		#endregion

		#region static readonly メンバ変数

		/// <summary>真下への移動を開始する状態のインスタンス。</summary>
		public static readonly IState<CVariableOwner, object> instance =
			new DescentState();

		#endregion
	}
}
