/*
 * Enemy-layer shot that can curve: a nonzero angular value turns its velocity and acceleration by
 * a fixed rotation on every move, and kill swaps the shot for a vanish effect before zeroing its
 * life.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.nineball.state.manager.task;
using brarozo.thM.state.chr.gizmo;

namespace brarozo.thM.entity.game.flyweight.chr
{
	/// <summary>
	/// 機体用ショットを管理するクラスです。
	/// </summary>
	internal sealed class CShot : CShotBase
	{
		#region フィールド

		/// <summary>
		/// グレイズしたか否かを取得または設定します。
		/// </summary>
		/// <value>グレイズした場合は<c>true</c>。</value>
		public bool graze;

		#endregion

		#region プロパティ

		/// <summary>
		/// 角速度を取得または設定します。パフォーマンス向上のため、非使用時は<c>0</c>を代入してください。
		/// </summary>
		public override float angular
		{
			get
			{
				return base.angular;
			}
			set
			{
				// The rotation is rebuilt only for a new nonzero rate; setting 0 keeps the old
				// quaternion, which move then ignores because angular is 0.
				if (value != 0 && angular != value)
				{
					quaternion = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, value);
				}
				base.angular = value;
			}
		}

		/// <summary>
		/// 回転行列を取得します。
		/// </summary>
		/// <value>回転行列。</value>
		public Quaternion quaternion
		{
			get;
			private set;
		}

		#endregion

		#region コンストラクタ

		/// <summary>
		/// <see cref="CShot"/>の新しいインスタンスを初期化します。
		/// </summary>
		public CShot()
		{
			animationSprite.layer = ELayer.enemyShot.getLayer();
		}
		#endregion

		#region メソッド
		/// <summary>
		/// 体力を0にして、死亡状態に遷移するようにします。
		/// </summary>
		public override void kill()
		{
			nextState = CState.empty;
			// The vanish effect and Dispose run only while the current state is not CState.empty;
			// base.kill zeroes life in every case.
			if (currentState != CState.empty)
			{
				CGizmoManager.instance.create(CStateVanish.instance, position);
				Dispose();
			}
			base.kill();
		}

		/// <summary>
		/// このインスタンスのプロパティを初期状態にリセットします。
		/// </summary>
		public override void resetParameters()
		{
			graze = false;
			base.resetParameters();
		}

		/// <summary>
		/// 移動処理を行います。
		/// </summary>
		/// <seealso cref="velocity"/>
		protected override void move()
		{
			// Rotating both vectors keeps their lengths. With angular 0.05 the heading turns 0.05
			// radians, about 2.9 degrees, per move call. Nothing turns while construction is set.
			if (!construction && angular != 0)
			{
				velocity = Vector2.Transform(velocity, quaternion);
				accelerate = Vector2.Transform(accelerate, quaternion);
			}
			base.move();
		}
		#endregion
	}
}
