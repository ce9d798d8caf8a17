/*
 * Drives a boss attack on a 300-count cycle of the entity's counter. At count 0 it fires a
 * leaf-shaped spread of four-way rings, at 150 and 180 it fires two more, and sound cues play in
 * between. The constructor builds the SDirection tables that later rotate or split the shots.
 * Setup picks the starting angle into m_unit and sets the boss's decay, and twiddleShot reads
 * m_unit and the difficulty to lay out every ring. Because the instance is a shared singleton,
 * m_unit is shared by every entity using it, and each setup overwrites it.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.chr.ai;
using Microsoft.Xna.Framework;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.state.chr.shot;

namespace brarozo.thM.state.chr.enemy.move.boss.orochi.Attack
{
	/// <summary>ボス(大蛇)の攻撃AIです。</summary>
	internal sealed class TwiddleShotState : CState<CVariableOwner, object>
	{
		public static readonly IState<CVariableOwner, object> instance = new TwiddleShotState();

		/// <summary>
		/// Ring shots alternate between these two graphics by the low bit of their index, so a ring
		/// of four is black, green, black, green.
		/// </summary>
		private readonly IState[] stateGraphicsA = new IState[] { shot.anime.CStateStatic.blackEllipse, shot.anime.CStateStatic.greenEllipse };

		/// <summary>
		/// Each table holds one SDirection with the value 40 and an action on the shot. A rotates
		/// the shot's velocity by +45 degrees about Z and B rotates it by -45 degrees. C splits the
		/// shot: it spawns a plain shot at the same spot with the same graphics heading -45
		/// degrees, while the original turns +45.
		/// </summary>
		private readonly SDirection[] directionA;
		private readonly SDirection[] directionB;
		private readonly SDirection[] directionC;

		/// <summary>
		/// Direction of the first ring as a unit vector. twiddleShot works on a copy and never
		/// writes it back, so every volley between setups starts at the same angle.
		/// </summary>
		private Vector2 m_unit;

		/// <summary>
		/// <see cref="TwiddleShotState"/>クラスの<see langword="private"/>コンストラクタです。
		/// </summary>
		private TwiddleShotState()
		{
			Quaternion qa = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver4);
			Quaternion qb = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, -MathHelper.PiOver4);

			directionA = new SDirection[] {
				new SDirection(40, s => s.velocity = Vector2.Transform(s.velocity, qa))
			};
			directionB = new SDirection[] {
				new SDirection(40, s => s.velocity = Vector2.Transform(s.velocity, qb))
			};
			directionC = new SDirection[] {
				new SDirection(40, s => {
				CShot shot = CShotManager.enemy.create(CStateShotDefault.enemy, s.aiGraphics.currentState, s.position);
				shot.velocity = Vector2.Transform(s.velocity, qb);
				s.velocity = Vector2.Transform(s.velocity, qa);
				})
			};
		}

		/// <summary>【CState】セットアップを行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		public override void setup(CVariableOwner entity, object privateMembers)
		{
			// 角度と速度の初期化
			entity.resetCounter();
			// The angle is 135 degrees plus nextFloat times 5 degrees of jitter, with length 1.
			m_unit = CVectorUtil.createVector2(1.0f, MathHelper.ToRadians(135.0f + CStaticRandom.random.nextFloat() * 5.0f));

			CEnemy enemy = (CEnemy)entity.owner;
			// ばらまき設定
			enemy.decay = 12.0f;
		}

		/// <summary>【CState】思考を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void update(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
			CEnemy enemy = (CEnemy)entity.owner;
			// Each case is hit once per 300-count cycle, and counts not listed do nothing.
			switch(entity.counter % 300)
			{
				// The opening volley passes null so twiddleShot picks the difficulty's default
				// table.
				case 0:
					// 弾幕中
					twiddleShot(enemy, null);
					break;

				case 30:
				case 210:
					// SE
					CGame.se.play(EAudioIndex.tan00.getAsset());
					break;
				case 70:
				case 220:
				case 250:
					// SE
					CGame.se.play(EAudioIndex.kira00.getAsset());
					break;

				case 150:
					// 弾幕移動１
					twiddleShot(enemy, directionA);
					break;

				case 180:
					// SE
					CGame.se.play(EAudioIndex.tan00.getAsset());
					// 弾幕移動２
					twiddleShot(enemy, directionB);
					break;
			}
		}

		/// <summary>【CState】描画を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="gameTime"><see cref="GameTime"/>。</param>
		public override void draw(CVariableOwner entity, object privateMembers, GameTime gameTime)
		{
		}

		/// <summary>【CState】次のStateへの移行処理を行います。</summary>
		/// <param name="entity">CThis Entity.</param>
		/// <param name="privateMembers">CThis Entity's private member(s).</param>
		/// <param name="nextState">Next State.</param>
		public override void teardown(CVariableOwner entity, object privateMembers, IState nextState)
		{
		}

		/// <summary>葉状の弾幕を生成します。</summary>
		/// <param name="enemy">ボスの<see cref="CEnemy"/>。</param>
		/// <param name="direction">弾の方向転換情報。</param>
		private void twiddleShot(CEnemy enemy, SDirection[] direction)
		{
			float speed = 0.6f;
			Vector2 unit = m_unit;
			Quaternion tangent = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver2);
			Quaternion rotate = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.ToRadians(5.8f));
			EDifficulty current = CVolatileData.difficulty;
			// A null table marks the opening volley. Difficulties whose en() is true get the plain
			// +45-degree turn, and the others get the splitting table C.
			if(direction == null)
				direction = current.en() ? directionA : directionC;
			const int LARGE = 15;
			// The ring count is 60 plus 15 per difficulty step, and the pre-decrement loop runs
			// exactly that many times. For example, difficulty value 2 gives 90 rings of four,
			// which is 360 shots.
			int i = 60 + LARGE * (ushort)current;
			while(--i >= 0)
			{
				Vector2 buffer = unit;
				// Four shots per ring, each a quarter-turn from the last via tangent, so each ring
				// leaves as a cross.
				for(int j = 0; j < 4; j++)
				{
					CShot shot = CShotManager.enemy.createDelayShot(
						CStateShotDirection.instance,
						stateGraphicsA[j & 1],
						enemy.position,
						30);
					shot.velocity = buffer * speed;
					shot.direction = direction;
					buffer = Vector2.Transform(buffer, tangent);
				}
				// Each ring is 0.03 faster and turned 5.8 degrees from the previous one, which
				// spirals the rings. With 60 rings, the last flies at 0.6 + 59 × 0.03 = 2.37 and
				// is turned 59 × 5.8 = 342.2 degrees from the first.
				speed += 0.03f;
				unit = Vector2.Transform(unit, rotate);
			}
		}
	}
}
