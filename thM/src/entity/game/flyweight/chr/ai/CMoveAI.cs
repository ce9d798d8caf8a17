using System;
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.state.audio;
using brarozo.nineball.util.math;
using brarozo.thM.state.chr.ai;

namespace brarozo.thM.entity.game.flyweight.chr.ai
{
	/// <summary>
	/// 匿名エンティティのAI。
	/// </summary>
	internal sealed class CMoveAI : CEntity
	{
		/// <summary>
		/// 開始位置。
		/// </summary>
		public Vector2 firstPosition = Vector2.Zero;

		/// <summary>
		/// 目標位置。
		/// </summary>
		public Vector2 targetPosition = Vector2.Zero;
		
		/// <summary>
		/// ベクトル生成用変数その1。CIS_Splineでのみ使用します。
		/// </summary>
		public Vector2 tangent1 = Vector2.Zero;
		
		/// <summary>
		/// ベクトル生成用変数その2。CIS_Splineでのみ使用します。
		/// </summary>
		public Vector2 tangent2 = Vector2.Zero;

		/// <summary>
		/// ターンアラウンド。
		/// </summary>
		public int travelTime = 0;

		/// <summary>
		/// 目標位置のタイミング調整用誤差。
		/// </summary>
		public float margin;

		// プロパティの定義
		#region -プロパティ-

		/// <summary>
		/// このインスタンスが終了処理を行うか。
		/// true: setupの呼び出し回数が初期化時より1増えたら終了処理を行う。
		/// false: end()されない限り終了処理を行わない。
		/// </summary>
		public bool autoDispose = true;

		/// <summary>
		/// 補間メソッド。
		/// </summary>
		private EInterpolate m_interpolate;

		#endregion

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="owner">このステートを保つエンティティ。</param>
		public CMoveAI(CCharacter owner)
			: base(null, owner)
		{
			// The same two values are restored in Dispose, so reused instances start alike.
			allowSameState = true;
			interpolate = EInterpolate.Linear;
		}

		/// <summary>
		/// 補間メソッド。
		/// </summary>
		public EInterpolate interpolate
		{
			get
			{
				return m_interpolate;
			}
			private set
			{
				// Setting interpolate also refreshes getAmount, so the two never disagree. Assign
				// through the property, not the field.
				m_interpolate = value;
				getAmount = value.getAmountFunction();
			}
		}

		/// <summary>
		/// 補間値を取得するデリゲート。
		/// </summary>
		public Func<float, float, float> getAmount { get; private set; }

		/// <summary>
		/// 破棄メソッド。
		/// </summary>
		public override void Dispose()
		{
			// Puts a pooled instance back to reusable values. margin becomes 100F here, whereas a
			// new instance starts at 0.
			firstPosition = Vector2.Zero;
			targetPosition = Vector2.Zero;
			tangent1 = Vector2.Zero;
			tangent2 = Vector2.Zero;
			travelTime = 0;
			margin = 100F;
			base.Dispose();
			allowSameState = true;
			interpolate = EInterpolate.Linear;
			autoDispose = true;
		}

		/// <summary>
		/// 移動する動作を開始します。
		/// </summary>
		/// <param name="target">参照先エンティティの位置。</param>
		/// <param name="tat">参照先エンティティの位置に到着するまで掛けたい時間(フレーム単位)</param>
		public void start(Vector2 target, int tat)
		{
			// An int argument picks this Spline overload; a float picks the Linear one. For
			// example, 30 and 30F behave differently.
			interpolate = EInterpolate.Spline;
			start(CStateMoveInterpolate.instance, target, tat);
		}

	    /// <summary>
	    /// エンティティを移動させます。
	    /// </summary>
	    /// <param name="target">参照先エンティティの位置。</param>
	    /// <param name="speed">参照先エンティティの位置に到着するまでのフレーム速度</param>
	    public void start(Vector2 target, float speed)
		{
			interpolate = EInterpolate.Linear;
			// Assumes privateMembers is the owning CCharacter.
			Vector2 distance = target - ((CCharacter)privateMembers).position;
			// Frames = distance / speed, truncated: 100 px at 3 px per frame gives 33. speed must
			// be non-zero, and a target at the current position gives 0 frames.
			start(CStateMoveInterpolate.instance, target, (int)(distance.Length() / speed));
		}

		/// <summary>
		/// 移動する動作を開始します。
		/// </summary>
		/// <param name="state">開始するステート。</param>
		/// <param name="target">参照先エンティティの位置。</param>
		/// <param name="tat">参照先エンティティの位置に到着するまで掛けたい時間(フレーム単位)</param>
		public void start(IState state, Vector2 target, int tat)
		{
			// Only records the move. interpolate keeps whatever it held before.
			nextState = state;
			targetPosition = target;
			this.travelTime = tat;
		}

	}	// CMoveAI {}

}	// brarozo.thM.entity.game.flyweight.chr.ai {}
