using System;
using Microsoft.Xna.Framework;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.state.chr.gizmo;

namespace brarozo.thM.entity.game.flyweight.chr
{
	/// <summary>
	/// 機体用ショットの基礎クラスです。このクラスを継承し、フレームごとに仮想メソッドの多態動作で行うこともできます。
	/// </summary>
	/// <seealso cref="CShot"/>
	/// <seealso cref="CLaser"/>
	internal abstract class CShotBase : CCharacter
	{
		#region フィールド
		#region デリゲート

		/// <summary>
		/// <see cref="velocity"/>の<see cref="Vector2.One"/>における角度を計算する
		/// 処理を指定したデリゲートを取得します。
		/// </summary>
		/// <value>処理を指定したデリゲート。</value>
		/// <seealso cref="velocity"/>
		/// <seealso cref="Vector2.One"/>
		public readonly Converter<Vector2, float> convertToAngleFromVelocity =
			v => (float)Math.Atan2(v.Y, v.X) + MathHelper.PiOver2;

		/// <summary>
		/// <see cref="angle"/>を用いて<see cref="velocity"/>を算出する処理を指定した
		/// デリゲートを取得します。
		/// </summary>
		/// <value>処理を指定したデリゲート。</value>
		/// <seealso cref="velocity"/>
		/// <seealso cref="angle"/>
		public readonly Converter<float, Vector2> convertToVelocityFromAngle;

		/// <summary>
		/// 常に角度を返して<see cref="angle"/>を算出しない処理を指定したデリゲートを取得します。
		/// </summary>
		/// <value>処理を指定したデリゲート。</value>
		public readonly Converter<Vector2, float> convertToAngleNOOP;

		/// <summary>
		/// 常に同じ速さを返して<see cref="velocity"/>を算出しない処理を指定した
		/// デリゲートを取得します。
		/// </summary>
		/// <value>処理を指定したデリゲート。</value>
		public readonly Converter<float, Vector2> convertToVelocityNOOP;

		#endregion

		/// <summary>
		/// 移動用のAIを取得します。
		/// </summary>
		public readonly CMoveAI aiMove;

		#endregion

		#region プロパティ

		/// <summary>
		/// <see cref="velocity"/>の<see cref="Vector2.One"/>における角度を
		/// 計算する処理を取得または設定します。
		/// </summary>
		/// <value>
		/// 処理を指定したデリゲート。
		/// 初期値:常に<c>angle</c>を返す処理。
		/// </value>
		public Converter<Vector2, float> vector2Angle;

		/// <summary>
		/// <see cref="angle"/>を用いて<see cref="velocity"/>を算出する処理を
		/// 取得または設定します。
		/// </summary>
		/// <value>
		/// 処理を指定したデリゲート。
		/// 初期値:常に<see cref="velocity"/>を返す処理。
		/// </value>
		public Converter<float, Vector2> angle2Vector;

		#endregion

		/// <summary>
		/// 方向を取得します。
		/// </summary>
		/// <value>方向。</value>
		public SDirection[] direction;

		/// <summary>
		/// スコア、グレイズ、相殺カウントを変更するための係数を取得または設定します。
		/// </summary>
		/// <value>
		/// 通常は<c>1</c>、取るに足らないショットは<c>0</c>に設定されます。
		/// 初期値:<c>1</c>
		/// </value>
		public float teeth;

		/// <summary>
		/// 移動時間を0にするか否かを取得または設定します。
		/// </summary>
		/// <value>
		/// 移動時間を0にする場合は<c>true</c>。
		/// </value>
		public bool construction;

		/// <summary>
		/// ゲーム画面外にでた場合に、破棄するか否かを取得または設定します。
		/// </summary>
		/// <value>
		/// ゲーム画面外にでた場合に、破棄する場合は<c>true</c>。
		/// </value>
		public bool overAndKill;

		/// <summary>
		/// 角度を取得または設定します。
		/// </summary>
		/// <value>角度。単位:ラジアン。</value>
		/// <seealso cref="velocity"/>
		public virtual float angle
		{
			get
			{
				return m_angle;
			}
			set
			{
				m_angle = value;
				// Calls the base setter so this class's override does not recompute m_angle from
				// the result; the angle stays exactly as assigned.
				base.velocity = angle2Vector(value);
			}
		}

		/// <summary>
		/// 角速度を取得または設定します。パフォーマンス向上のため、非使用時は<c>0</c>を代入してください。
		/// </summary>
		public virtual float angular
		{
			get;
			set;
		}

		/// <summary>
		/// <see cref="angle"/>を取得または設定します。
		/// </summary>
		private float m_angle;

		/// <summary>
		/// 速度を取得または設定します。
		/// </summary>
		public override Vector2 velocity
		{
			get
			{
				return base.velocity;
			}
			set
			{
				base.velocity = value;
				// A zero velocity has no direction, so the previous angle is kept. With the
				// default converter, velocity (0, -1) gives angle 0 and (1, 0) gives π/2.
				if (value.LengthSquared() > 0)
				{
					m_angle = vector2Angle(value);
				}
			}
		}

		#region コンストラクタ

		/// <summary>
		/// <see cref="CShotBase"/>の新しいインスタンスを初期化します。
		/// </summary>
		public CShotBase()
		{
			aiMove = new CMoveAI(this);
			// With the no-op converters, a velocity change leaves the angle as it was and an angle
			// change writes back the current velocity unchanged.
			convertToAngleNOOP = v => m_angle;
			convertToVelocityNOOP = a => velocity;
			convertToVelocityFromAngle = a =>
				Vector2.Transform(velocity, Quaternion.CreateFromAxisAngle(Vector3.UnitZ, a));
			// resetParameters already ran from the CCharacter constructor before these delegates
			// were assigned, leaving angle2Vector null; this call installs the defaults.
			reset();
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 破棄します。
		/// </summary>
		public override void Dispose()
		{
			// Shot fields are restored before aiMove and the base are disposed.
			reset();
			aiMove.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// このインスタンスのプロパティを初期状態にリセットします。
		/// </summary>
		public override void resetParameters()
		{
			reset();
			base.resetParameters();
		}

		/// <summary>
		/// ショット特化のプロパティを初期化します。
		/// </summary>
		public void reset()
		{
			// Restores the default converters; any converter swapped in for a single shot is
			// dropped.
			vector2Angle = convertToAngleFromVelocity;
			angle2Vector = convertToVelocityFromAngle;
			teeth = 1;
			m_angle = 0;
			angular = 0;
			construction = false;
			// Removal on leaving the screen defaults to on and must be turned off again after
			// every reset.
			overAndKill = true;
			direction = null;
		}

		/// <summary>
		/// 現在のフレーム番号に対応する、開始命令インスタンスを探して開始します。
		/// </summary>
		public void startCurrentDirection()
		{
			Action<CShotBase> action = null;
			int count = direction?.Length ?? 0;
			// Scans from the last entry down and stops at the first whose counter equals the
			// current counter, so with duplicate counters the later entry wins. A null array runs
			// nothing; at most one action runs.
			while (--count >= 0)
			{
				SDirection direction = this.direction[count];
				if (direction.counter == counter)
				{
					action = direction.action;
					break;
				}
			}
			action?.Invoke(this);
		}

		/// <summary>
		/// 移動処理を行います。
		/// </summary>
		/// <seealso cref="velocity"/>
		protected override void move()
		{
			// While construction is set nothing moves, acceleration included, since
			// affectAccelerate is called from move.
			if (!construction)
			{
				base.move();
			}
		}

		#endregion
	}
}
