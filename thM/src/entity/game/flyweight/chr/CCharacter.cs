using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr.ai;
using brarozo.thM.entity.game.manager;

namespace brarozo.thM.entity.game.flyweight.chr
{
	/// <summary>
	/// 敵機の基礎クラスです。
	/// </summary>
	/// <seealso cref="brarozo.thM.entity.game.flyweight.chr.CEnemy"/>
	internal class CCharacter : CEntity
	{
		#region フィールド

		/// <summary>
		/// 指定可能な値の数を表す定数。
		/// </summary>
		public const int VALUES_LENGTH = 10;

		/// <summary>
		/// 次に割り当てる識別情報を取得または設定します。
		/// </summary>
		private static ulong tagCounter = 0;

		/// <summary>
		/// 移動状態時のグローバルな移動速度係数を取得または設定します。
		/// </summary>
		/// <value>
		/// グローバルな移動速度係数。初期値:<c>1</c>
		/// </value>
		public static float globalSpeedRate = 1f;

		/// <summary>
		/// 同期確認を去れるか否かを取得または設定します。
		/// </summary>
		/// <value>
		/// 同期状態にしたい場合は<c>true</c>。初期値:<c>false</c>
		/// </value>
		public bool forceMainThread;

		/// <summary>
		/// アニメーションを制御するインスタンスを取得します。
		/// </summary>
		public readonly CAnimationSprite animationSprite;

		/// <summary>
		/// AI記憶エンティティマネージャを取得します。
		/// </summary>
		/// <value>AI記憶エンティティマネージャ。</value>
		public readonly CAIList aiList;

		/// <summary>
		/// タスク管理を行うクラスを取得します。
		/// </summary>
		public readonly CTaskManager taskManager;

		/// <summary>
		/// コルーチン管理を行うクラスを取得します。
		/// </summary>
		public readonly CCoRoutineManager coRoutineManager;

		/// <summary>
		/// グラフィックスを制御するAIの振る舞いを取得します。
		/// </summary>
		public readonly CEntity aiGraphics;

		/// <summary>
		/// 識別情報を取得します。
		/// </summary>
		public readonly ulong tag;

		/// <summary>
		/// フリーで取得、代入可能な値リストを取得します。
		/// </summary>
		/// <value>値リスト。</value>
		public readonly float[] values;

		/// <summary>
		/// 所属する親オブジェクトを取得または設定します。
		/// </summary>
		/// <value>所属する親オブジェクト。</value>
		public CCharacter parent;

		/// <summary>
		/// 所属する子オブジェクトのコンテナを取得または設定します。
		/// </summary>
		public CCharacter[] childs;

		/// <summary>
		/// 元の座標を取得または設定します。
		/// </summary>
		public Vector2 homePosition;

		/// <summary>
		/// ダメージ量の減衰比率
		/// </summary>
		public float decay;

		/// <summary>
		/// 当たり判定の半径を取得または設定します。
		/// </summary>
		public float hitArea;

		/// <summary>
		/// 描画時に用いる色を取得または設定します。
		/// </summary>
		/// <value>色。初期値:<see cref="Color.White"/></value>
		public Color color;

		/// <summary>
		/// 描画時に用いるブレンド方式を取得または設定します。
		/// </summary>
		/// <value>ブレンド方式。初期値:<see cref="SpriteBlendMode.AlphaBlend"/></value>
		public SpriteBlendMode blendMode;

		/// <summary>
		/// 実行中の弾幕パターン数を取得または設定します。
		/// </summary>
		/// <value>実行中の弾幕パターン数。</value>
		public int patternCount;

		/// <summary>
		/// 加速度を取得または設定します。
		/// </summary>
		public Vector2 accelerate;

		/// <summary>
		/// 最高速度を取得または設定します。
		/// </summary>
		public float velocityLimit;

		/// <summary>
		/// 描画時に用いるレイヤーのギャップを取得または設定します。
		/// </summary>
		/// <value>
		/// レイヤーのギャップ(既定のレイヤーに加算)。
		/// 初期値:<c>0</c>
		/// </value>
		public float layerGap;

		/// <summary>
		/// フリーで用いることができるオブジェクトを取得または設定します。
		/// </summary>
		/// <value>フリーで用いることができるオブジェクト。</value>
		public object anyData;

		/// <summary>
		/// 速度ベクトルに対し係数で乗算した量を取得または設定します。
		/// </summary>
		/// <value>
		/// 係数。初期値:<c>Vector2.One</c>
		/// </value>
		public Vector2 dir;

		/// <summary>
		/// 速度を取得または設定します。
		/// </summary>
		private Vector2 m_velocity;

		/// <summary>
		/// 座標を取得または設定します。
		/// </summary>
		private Vector2 m_position;

		/// <summary>
		/// 体力の最大値を取得または設定します。
		/// </summary>
		private int m_maxLife;

		#endregion

		#region プロパティ

		/// <summary>
		/// 無敵か否かを取得または設定します。
		/// </summary>
		/// <value>無敵の場合は<c>true</c>。</value>
		public virtual bool invincible
		{
			get;
			set;
		}

		/// <summary>
		/// 体力を取得または設定します。
		/// </summary>
		/// <value>体力。</value>
		public virtual int life
		{
			get;
			set;
		}

		/// <summary>
		/// 体力の最大値を取得（設定時は体力も全回復）または設定します。
		/// </summary>
		/// <value>体力の最大値。</value>
		public virtual int maxLife
		{
			get
			{
				return m_maxLife;
			}
			set
			{
				// Setting the maximum also refills life through the virtual life setter, so any
				// reduction must come after it, as in CStateBossBase.setup.
				m_maxLife = value;
				life = value;
			}
		}

		/// <summary>
		/// 座標を取得または設定します。
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">
		/// 座標にNaNが代入された場合はスローされます。
		/// </exception>
		public virtual Vector2 position
		{
			get
			{
				return m_position;
			}
			set
			{
				// A NaN in either component throws before anything is stored, so the stored
				// position and the sprite position never diverge.
				if (float.IsNaN(value.X) || float.IsNaN(value.Y))
				{
					throw new ArgumentOutOfRangeException("value");
				}
				m_position = value;
				// The sprite keeps its own copy of the position; writing m_position directly would
				// leave the drawn sprite behind.
				animationSprite.position = value;
			}
		}

		/// <summary>
		/// 速度を取得または設定します。
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">
		/// 速度にNaNが代入された場合はスローされます。
		/// </exception>
		public virtual Vector2 velocity
		{
			get
			{
				return m_velocity;
			}
			set
			{
				if (float.IsNaN(value.X) || float.IsNaN(value.Y))
				{
					throw new ArgumentOutOfRangeException("value");
				}
				// previousVelocity holds the value replaced by the latest assignment;
				// affectAccelerate compares the two to detect crossing the speed limit.
				previousVelocity = m_velocity;
				m_velocity = value;
			}
		}

		/// <summary>
		/// 1更新中に最後に設定されていた速度を取得または設定します。
		/// </summary>
		public virtual Vector2 previousVelocity
		{
			get;
			private set;
		}

		#endregion

		#region 拡張コンストラクタ

		/// <summary>
		/// <see cref="CCharacter"/>の新しいインスタンスを初期化します。
		/// </summary>
		public CCharacter() : this(null, null)
		{
		}

		/// <summary>
		/// 初期状態を指定して<see cref="CCharacter"/>の
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="firstState">初期状態。</param>
		public CCharacter(IState firstState) : this(firstState, null)
		{
		}

		/// <summary>
		/// 初期状態と非公開メンバを指定して型<see cref="CCharacter"/>の
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="firstState">初期状態。</param>
		/// <param name="privateMembers">非公開メンバ。</param>
		public CCharacter(IState firstState, object privateMembers) : base(firstState, privateMembers)
		{
			taskManager = new CTaskManager();
			coRoutineManager = new CCoRoutineManager();
			// Post-increment: the first instance gets tag 0. resetParameters never touches tag, so
			// a reset instance keeps its tag.
			tag = tagCounter++;
			values = new float[VALUES_LENGTH];

			// One slot only; resetParameters clears its contents but keeps the length.
			childs = new CCharacter[1];
			aiGraphics = new CEntity(null, this);
			aiList = new CAIList(this);
			animationSprite = new CAnimationSprite(this);
			// animationSprite and values must exist before this call, since resetParameters writes
			// the sprite scale and clears values.
			resetParameters();
		}

		#endregion

		#region メソッド

		/// <summary>
		/// 更新処理を行います。
		/// </summary>
		/// <param name="gameTime">更新時間情報。</param>
		public override void update(GameTime gameTime)
		{
			base.update(gameTime);
			move();
		}

		/// <summary>
		/// 廃棄します。
		/// </summary>
		public override void Dispose()
		{
			taskManager.ForEach(task =>
			{
				task.Dispose();
			});
			taskManager.Dispose();
			taskManager.nextState = brarozo.nineball.state.manager.task.CStateDefault.instance;
			animationSprite.Dispose();
			animationSprite.nextState = brarozo.thM.state.manager.CStateASCustomColor.instance;
			aiList.Dispose();
			aiGraphics.Dispose();
			parent = null;
			base.Dispose();
		}

		/// <summary>
		/// 体力を0にして、死亡状態に遷移するようにします。
		/// </summary>
		public virtual void kill()
		{
			// Only zeroes life; the move states see life <= 0 in their update and run the death
			// handling there.
			life = 0;
		}

		/// <summary>
		/// このインスタンスのプロパティを初期状態にリセットします。
		/// </summary>
		public virtual void resetParameters()
		{
			resetCounter();
			parent = null;
			anyData = null;
			life = 1;
			hitArea = 0;
			invincible = false;
			forceMainThread = false;
			decay = 1;
			patternCount = 0;
			velocityLimit = 0;
			color = Color.White;
			blendMode = SpriteBlendMode.AlphaBlend;
			layerGap = 0;
			dir = Vector2.One;
			accelerate = Vector2.Zero;
			// Written directly so the setter does not copy the old velocity into previousVelocity;
			// both are zeroed explicitly. Position is not reset here.
			m_velocity = Vector2.Zero;
			previousVelocity = Vector2.Zero;
			homePosition = Vector2.Zero;
			animationSprite.scale = new Vector2(0.625f);
			animationSprite.rotate = 0;
			Array.Clear(values, 0, values.Length);
			Array.Clear(childs, 0, childs.Length);
		}

		/// <summary>
		/// ダメージを算出します。
		/// </summary>
		/// <param name="value">元となるダメージ量。</param>
		/// <returns>実際に与えられるダメージ量。</returns>
		public virtual int damage(float value)
		{
			// The product is truncated toward zero: value 3 with decay 10 deals 30, value 0.5 with
			// decay 1 deals 0. Life loses the truncated amount, which is also returned.
			int result = (int)(value * decay);
			life -= result;
			return result;
		}

		/// <summary>
		/// 移動処理を行います。
		/// </summary>
		/// <seealso cref="velocity"/>
		protected virtual void move()
		{
			affectAccelerate();
			// Component-wise product: velocity (2, 3), dir (1, -1) and globalSpeedRate 0.5 move by
			// (1, -1.5). Goes through the position setter, so a NaN result throws.
			position += velocity * dir * globalSpeedRate;
		}

		/// <summary>
		/// 加速度の影響を与えます。
		/// </summary>
		protected virtual void affectAccelerate()
		{
			if (accelerate != Vector2.Zero)
			{
				velocity += accelerate;
				// velocityLimit is compared with squared lengths, so it holds the squared top
				// speed: 16 caps speed at 4. A negative value disables the cap.
				if (velocityLimit >= 0)
				{
					float vLength = velocity.LengthSquared();
					float pvLength = previousVelocity.LengthSquared();
					// The speed crossed the limit this step, upward or downward. Acceleration
					// stops and speed snaps to exactly sqrt(velocityLimit) along the current
					// direction; with limit 16, a step from speed 3 to 5 ends at 4.
					if (vLength <= velocityLimit && pvLength > velocityLimit ||
						vLength > velocityLimit && pvLength <= velocityLimit)
					{
						accelerate = Vector2.Zero;
						// A zero vector has no direction to normalize, so it stays zero.
						if (vLength == 0)
						{
							velocity = Vector2.Zero;
							return;
						}
						Vector2 newVelocity = velocity;
						newVelocity.Normalize();
						velocity = newVelocity * (float)Math.Sqrt(velocityLimit);
					}
					else
					{
						float aLength = accelerate.LengthSquared();
						// An acceleration step larger than the limit can carry velocity through
						// zero and out the other side without the crossing test above seeing it.
						if (aLength > velocityLimit)
						{
							if (pvLength < aLength || vLength < aLength)
							{
								Vector2 aNormalized = accelerate;
								Vector2 vNormalized = velocity;
								Vector2 pvNormalized = previousVelocity;
								aNormalized.Normalize();
								vNormalized.Normalize();
								pvNormalized.Normalize();

								// Velocity reversed against the previous step and now points along
								// the acceleration: stop accelerating and hold the limit speed in
								// the new direction, or stop entirely when the limit is 0.
								if (Vector2.Dot(vNormalized, pvNormalized) < 0 &&
									Vector2.Dot(aNormalized, vNormalized) > 0)
								{
									accelerate = Vector2.Zero;
									velocity = velocityLimit == 0
										? Vector2.Zero : vNormalized * (float)Math.Sqrt(velocityLimit);
								}
							}
						}
					}
				}
			}
		}

		#endregion
	}
}
