/*
 * Runs the seventh stage as a chain of coroutines, each feeding enemy spawn events from a shared
 * table, together with a mid-boss and a final boss fight. Each phase coroutine looks up its list
 * in phaseEventMap and passes every frame number to occurPhaseEvent. That method picks the events
 * whose window and frequency match the frame, then execEnemyEvent places an enemy at a point built
 * by calcEventPointValue. When a phase ends, it registers the next phase with the coroutine
 * manager and returns. Every waiting frame also calls checkExtendItem, which compares the point
 * total with thresholds and uses extendedCount to grant up to three extra lives.
 */
using brarozo.thM.data;
using brarozo.nineball.data;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.entity.game.flyweight.chr;
using System.Collections;
using brarozo.thM.entity.game.manager;
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.thM.CL.entity.fryweight;
using brarozo.thM.state.chr.enemy.move.boss.hinode;
using brarozo.thM.state.chr.enemy.anime;
using brarozo.thM.state.chr.enemy.move.zako.ex;
using brarozo.thM.state.chr.enemy.move.boss.marisa;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.state.chr.item;
using brarozo.nineball.data.content;
using brarozo.thM.CL.entity.animation;
using brarozo.thM.CPD.camerapath;
using brarozo.nineball.state;
using brarozo.thM.CPD.talk;

namespace brarozo.thM.state.stage
{
	/// <summary>
	/// 第7ステージの処理を実装した、CStage7シーンクラス
	/// </summary>
	sealed class CStage7 : CStageBase
	{
		/// <summary>
		/// Anchor that a spawn coordinate is measured from: a field edge, the player's coordinate,
		/// or the player's coordinate mirrored across the field size.
		/// </summary>
		private enum Position
		{
			FIELD_TOP,
			FIELD_RIGHT,
			FIELD_BOTTOM,
			FIELD_LEFT,
			PLAYER_X,
			PLAYER_Y,
			INV_PLAYER_X,
			INV_PLAYER_Y
		}

		/// <summary>
		/// Spawn point recipe for one axis pair; on each axis the result is the anchor plus base,
		/// plus (step × count) wrapped by range when range is nonzero.
		/// </summary>
		struct EventPoint
		{
			public readonly Position positionX;
			public readonly int baseX;
			public readonly int rangeX;
			public readonly int stepX;
			public readonly int randX;
			public readonly Position positionY;
			public readonly int baseY;
			public readonly int rangeY;
			public readonly int stepY;
			public readonly int randY;


			public EventPoint(Position positionX, int baseX, int rangeX, int stepX, int randX,
				Position positionY, int baseY, int rangeY, int stepY, int randY)
			{
				this.positionX = positionX;
				this.baseX = baseX;
				this.rangeX = rangeX;
				this.stepX = stepX;
				this.randX = randX;
				this.positionY = positionY;
				this.baseY = baseY;
				this.rangeY = rangeY;
				this.stepY = stepY;
				this.randY = randY;
			}
		}

		/// <summary>
		/// One spawn rule: starting at startFrame, it spawns an enemy every frequency frames until
		/// startFrame + rangeFrame (inclusive), with fixed AI and animation states, a fixed
		/// velocity and a spawn point recipe.
		/// </summary>
		struct PhaseEnemyEvent
		{
			public readonly int startFrame;
			public readonly int rangeFrame;
			public readonly int frequency;
			public readonly IState mainState;
			public readonly IState animeState;
			public readonly int vx;
			public readonly int vy;
			public readonly EventPoint eventPoint;

			public PhaseEnemyEvent(int startFrame, int rangeFrame, int frequency, IState mainState, IState animeState,
				int vx, int vy, EventPoint eventPoint)
			{
				this.startFrame = startFrame;
				this.rangeFrame = rangeFrame;
				// Non-positive frequencies are forced to 1 so that the modulo and division in
				// occurPhaseEvent never divide by zero.
				this.frequency = frequency > 0 ? frequency : 1;
				this.mainState = mainState;
				this.animeState = animeState;
				this.vx = vx;
				this.vy = vy;
				this.eventPoint = eventPoint;
			}
		}

		/// <summary>
		/// このシーンのシングルトンインスタンスを取得します。
		/// 変更することもできますが、慣習に反しますので取得のみとしています。
		/// </summary>
		public static readonly IState<CStageManager, object> instance = new CStage7();


		/// <summary>
		/// Spawn tables keyed by phase name, one key per phase coroutine. The _e arguments are
		/// start frame, frame range, frequency, AI state, animation state, vx and vy. The _p
		/// arguments, given for X and then Y, are anchor, base, range, step and rand. Example from
		/// "ex_phase1_3": X starts from the left edge + 20 with step 140 and range 480, so counts 0
		/// to 4 give offsets 20, 160, 300, 440 and 100, because 560 % 480 is 80.
		/// </summary>
		private static readonly Dictionary<string, List<PhaseEnemyEvent>> phaseEventMap =
			new Dictionary<string, List<PhaseEnemyEvent>>
			{
				{
					"ex_phase1_1",
					new List<PhaseEnemyEvent>
					{
						_e( 0, 300, 25, CAIEX.EX_FAIRY_A01, CStateFairy.whiteNA, 4, 2,
							_p( Position.FIELD_LEFT, -12, 0, 0, 0,
								Position.FIELD_TOP, 24, 128, 80, 0 ) ),
						_e( 0, 300, 25, CAIEX.EX_FAIRY_A01, CStateFairy.whiteNA, -4, 2,
							_p( Position.FIELD_RIGHT, 12, 0, 0, 0,
								Position.FIELD_TOP, 24, 128, 80, 0 ) )
					}
				},
				{
					"ex_phase1_2",
					new List<PhaseEnemyEvent>
					{
						_e( 0, 300, 25, CAIEX.EX_FAIRY_A02, CStateFairy.blackNA, 4, 2,
							_p( Position.FIELD_LEFT, -12, 0, 0, 0,
								Position.FIELD_TOP, 24, 128, 80, 0 ) ),
						_e( 0, 300, 25, CAIEX.EX_FAIRY_A02, CStateFairy.blackNA, -4, 2,
							_p( Position.FIELD_RIGHT, 12, 0, 0, 0,
								Position.FIELD_TOP, 24, 128, 80, 0 ) )
					}
				},
				{
					"ex_phase1_3",
					new List<PhaseEnemyEvent>
					{
						_e( 0, 400, 20, CAIEX.EX_FAIRY_B01, CStateFairy.whiteNB, 0, 4,
							_p( Position.FIELD_LEFT, 20, 480, 140, 0,
								Position.FIELD_TOP, -24, 24, 8, 0 ) )
					}
				},
				{
					"ex_phase1_4",
					new List<PhaseEnemyEvent>
					{
						_e( 0,   600, 300, CAIEX.EX_FAIRY_C01, CStateFairy.whiteNC, -1, 4,
							_p( Position.FIELD_LEFT, 40, 80, 30, 0,
								Position.FIELD_TOP, -24, 24, 12, 0 ) ),
						_e( 130, 100,  10, CAIEX.EX_FAIRY_A03, CStateFairy.blackNA, -5, 3,
							_p( Position.FIELD_RIGHT, 0, 48, 20, 0,
								Position.FIELD_TOP, 12, 96, 60, 0 ) ),
						_e( 500, 140,  10, CAIEX.EX_FAIRY_A03, CStateFairy.blackNA, -5, 3,
							_p( Position.FIELD_RIGHT, 0, 48, 20, 0,
								Position.FIELD_TOP, 12, 96, 60, 0 ) )
					}
				},
				{
					"ex_phase1_5",
					new List<PhaseEnemyEvent>
					{
						_e( 0,   600, 300, CAIEX.EX_FAIRY_C02, CStateFairy.blackNC, 1, 4,
							_p( Position.FIELD_RIGHT, -100, 80, 30, 0,
								Position.FIELD_TOP, -24, 24, 12, 0 ) ),
						_e( 100, 100,  10, CAIEX.EX_FAIRY_A04, CStateFairy.whiteNA, 5, 3,
							_p( Position.FIELD_LEFT, -48, 48, 20, 0,
								Position.FIELD_TOP, 12, 96, 60, 0 ) ),
						_e( 400, 140,  10, CAIEX.EX_FAIRY_A04, CStateFairy.whiteNA, 5, 3,
							_p( Position.FIELD_LEFT, -48, 48, 20, 0,
								Position.FIELD_TOP, 12, 96, 60, 0 ) )
					}
				},
				{
					"ex_phase1_6",
					new List<PhaseEnemyEvent>
					{
						_e( 0,   120, 30, CAIEX.EX_FAIRY_A05, CStateFairy.whiteNA, -2, 4,
							_p( Position.FIELD_RIGHT, -120, 96, 20, 0,
								Position.FIELD_TOP, -32, 48, 20, 0 ) ),
						_e( 60,  120, 30, CAIEX.EX_FAIRY_A05, CStateFairy.whiteNA, 2, 4,
							_p( Position.FIELD_LEFT, 24, 96, 20, 0,
								Position.FIELD_TOP, -32, 48, 20, 0 ) ),
						_e( 100, 120, 60, CAIEX.EX_FAIRY_A06, CStateFairy.blackNA, 0, 4,
							_p( Position.INV_PLAYER_X, 0, 64, 28, 0,
								Position.FIELD_TOP, -32, 48, 20, 0 ) ),
						_e( 160, 120, 60, CAIEX.EX_FAIRY_A06, CStateFairy.blackNA, 0, 4,
							_p( Position.INV_PLAYER_X, 0, 64, 28, 0,
								Position.FIELD_TOP, -32, 48, 20, 0 ) ),
						_e( 200, 120, 30, CAIEX.EX_FAIRY_A05, CStateFairy.whiteNA, -2, 4,
							_p( Position.FIELD_RIGHT, -120, 96, 20, 0,
								Position.FIELD_TOP, -32, 48, 20, 0 ) ),
						_e( 260, 120, 30, CAIEX.EX_FAIRY_A05, CStateFairy.whiteNA, 2, 4,
							_p( Position.FIELD_LEFT, 24, 96, 20, 0,
								Position.FIELD_TOP, -32, 48, 20, 0 ) ),
						_e( 400, 120, 30, CAIEX.EX_FAIRY_A05, CStateFairy.whiteNA, -2, 4,
							_p( Position.FIELD_RIGHT, -120, 96, 20, 0,
								Position.FIELD_TOP, -32, 48, 20, 0 ) ),
						_e( 430, 120, 30, CAIEX.EX_FAIRY_A05, CStateFairy.whiteNA, 2, 4,
							_p( Position.FIELD_LEFT, 24, 96, 20, 0,
								Position.FIELD_TOP, -32, 48, 20, 0 ) ),
						_e( 460, 120, 60, CAIEX.EX_FAIRY_A06, CStateFairy.blackNA, 0, 4,
							_p( Position.INV_PLAYER_X, 0, 64, 28, 0,
								Position.FIELD_TOP, -32, 48, 20, 0 ) ),
						_e( 490, 120, 60, CAIEX.EX_FAIRY_A06, CStateFairy.blackNA, 0, 4,
							_p( Position.INV_PLAYER_X, 0, 64, 28, 0,
								Position.FIELD_TOP, -32, 48, 20, 0 ) ),
						_e( 510, 120, 30, CAIEX.EX_FAIRY_A05, CStateFairy.whiteNA, -2, 4,
							_p( Position.FIELD_RIGHT, -120, 96, 20, 0,
								Position.FIELD_TOP, -32, 48, 20, 0 ) ),
						_e( 530, 120, 30, CAIEX.EX_FAIRY_A05, CStateFairy.whiteNA, 2, 4,
							_p( Position.FIELD_LEFT, 24, 96, 20, 0,
								Position.FIELD_TOP, -32, 48, 20, 0 ) )
					}
				},
				{
					"ex_phase1_7",
					new List<PhaseEnemyEvent>
					{
						_e( 0,   60, 30, CAIEX.EX_FAIRY_A07, CStateFairy.whiteNA, 0,  3,
							_p( Position.FIELD_RIGHT, -96, 96, 20, 0,
								Position.FIELD_TOP, -32, 48, 0, 0 ) ),
						_e( 5,   60, 30, CAIEX.EX_FAIRY_A07, CStateFairy.whiteNA, 0,  3,
							_p( Position.FIELD_LEFT, 24, 96, 20, 0,
								Position.FIELD_TOP, -32, 48, 0, 0 ) ),
						_e( 600,  1, 10, CAIEX.EX_FAIRY_C02R, CStateFairy.blackNC, -1, 4,
							_p( Position.FIELD_LEFT, 40, 0, 0, 0,
								Position.FIELD_TOP, -24, 24, 12, 0 ) ),
						_e(601,  1, 10, CAIEX.EX_FAIRY_C02, CStateFairy.blackNC, 1, 4,
							_p( Position.FIELD_RIGHT, -40, 0, 30, 0,
								Position.FIELD_TOP, -24, 24, 12, 0 ) ),
					}
				},
				{
					"ex_phase2_1",
					new List<PhaseEnemyEvent>
					{
						_e( 0,   1, 10, CAIEX.EX_FAIRY_D02, CStateFairy.blackND, 1, 4,
							_p( Position.FIELD_RIGHT, -80, 0, 30, 0,
								Position.FIELD_TOP, -24, 24, 12, 0 ) ),
						_e(300,  1, 10, CAIEX.EX_FAIRY_D01, CStateFairy.blackND, -1, 4,
							_p( Position.FIELD_LEFT, 80, 0, 0, 0,
								Position.FIELD_TOP, -24, 24, 12, 0 ) )
					}
				},
				{
					"ex_phase2_2",
					new List<PhaseEnemyEvent>
					{
						_e(0, 600, 25, CAIEX.EX_FAIRY_B01, CStateFairy.blackNB, 0, 4,
							_p( Position.FIELD_LEFT, 160, 80, 50, 0,
								Position.FIELD_TOP, -24, 24, 8, 0 ) )
					}
				},
				{
					"ex_phase2_3",
					new List<PhaseEnemyEvent>
					{
						_e( 0,   1, 10, CAIEX.EX_FAIRY_D02, CStateFairy.blackND, 1, 4,
							_p( Position.FIELD_RIGHT, -80, 0, 30, 0,
								Position.FIELD_TOP, -24, 24, 12, 0 ) ),
						_e(200,  1, 10, CAIEX.EX_FAIRY_D01, CStateFairy.blackND, -1, 4,
							_p( Position.FIELD_LEFT, 80, 0, 0, 0,
								Position.FIELD_TOP, -24, 24, 12, 0 ) ),
						_e( 400,  1, 10, CAIEX.EX_FAIRY_D02, CStateFairy.blackND, 1, 4,
							_p( Position.FIELD_RIGHT, -140, 0, 30, 0,
								Position.FIELD_TOP, 0, 24, 12, 0 ) ),
						_e(600,  1, 10, CAIEX.EX_FAIRY_D01, CStateFairy.blackND, -1, 4,
							_p( Position.FIELD_LEFT, 140, 0, 0, 0,
								Position.FIELD_TOP, 0, 24, 12, 0 ) )
					}
				},
				{
					"ex_phase2_4",
					new List<PhaseEnemyEvent>
					{
						_e( 0, 600, 200, CAIEX.EX_FAIRY_C03, CStateFairy.whiteNC, -1, 4,
							_p( Position.FIELD_LEFT, 40, 80, 30, 0,
								Position.FIELD_TOP, -24, 24, 12, 0 ) ),
						_e( 100, 600, 200, CAIEX.EX_FAIRY_C04, CStateFairy.blackNC, 1, 4,
							_p( Position.FIELD_RIGHT, -100, 80, 30, 0,
								Position.FIELD_TOP, -24, 24, 12, 0 ) )
					}
				},
				{
					"ex_phase2_5",
					new List<PhaseEnemyEvent>
					{
						_e( 0, 600,  8, CAIEX.EX_FAIRY_A02, CStateFairy.blackNA, 0,  4,
							_p( Position.FIELD_LEFT, 20, 480, 140, 0,
								Position.FIELD_TOP, -24, 24, 8, 0 ) )
					}
				}
			};


		/// <summary>
		/// 現在エクステンドアイテムによって増えた回数
		/// </summary>
		public int extendedCount;

		/// <summary>
		/// 通常の<see cref="CStage7.instance"/>からインスタンスの複製ができないよう、
		/// 基底クラスのコンストラクタを指定してコンストラクタはprivateにしてください。
		/// </summary>
		private CStage7()
			: base( EAudioIndex.BGM_Tr14 )
		{
		}

		/// <summary>
		/// 次のステージへと移行する時に推移するIStateを取得します。
		/// </summary>
		protected override IState nextStage
		{
			// The ending scene follows this stage.
			get
			{
				return CStageEnding.instance;
			}
		}

		/// <summary>
		/// ステージロゴの矩形を取得します。
		/// </summary>
		/// <remarks>
		/// 表示したくない場合はnullを返します。
		/// </remarks>
		public override Rectangle stageLogoRect
		{
			get
			{
				// Source rectangle of the logo, in x, y, width, height order: 445×112 pixels taken
				// from y 338.
				return new Rectangle( 0, 338, 445, 112 );
			}
		}

		/// <summary>
		/// Short factory that keeps the spawn table entries compact.
		/// </summary>
		private static PhaseEnemyEvent _e(
			int startFrame,
			int rangeFrame,
			int frequency,
			IState mainState,
			IState animeState,
			int vx,
			int vy,
			EventPoint eventPoint )
		{
			return new PhaseEnemyEvent( startFrame, rangeFrame, frequency, mainState, animeState, vx, vy, eventPoint );
		}

		/// <summary>
		/// Short factory for spawn point recipes; the X group comes first, then the Y group.
		/// </summary>
		private static EventPoint _p(
			Position positionX, int baseX, int rangeX, int stepX, int randX,
			Position positionY, int baseY, int rangeY, int stepY, int randY )
		{
			return new EventPoint(
				positionX, baseX, rangeX, stepX, randX,
				positionY, baseY, rangeY, stepY, randY );
		}

		/// <summary>
		/// 敵イベントを発動します。
		/// </summary>
		private void occurPhaseEvent( int frame, List<PhaseEnemyEvent> eventList )
		{
			// Every event in the list is checked on every frame, so several events can spawn on
			// the same frame.
			foreach ( PhaseEnemyEvent enemyEvent in eventList )
			{
				// The window includes both ends. Example: start 130, range 100 and frequency 10
				// fire at 130, 140, … 230, which gives eleven spawns with counts 0 to 10.
				if ( enemyEvent.startFrame <= frame
					&& frame <= enemyEvent.startFrame + enemyEvent.rangeFrame )
				{
					// Frames are counted from the event's own start, so the first spawn always
					// lands exactly on startFrame.
					int executeFrame = frame - enemyEvent.startFrame;
					if ( executeFrame % enemyEvent.frequency == 0 )
					{
						// count is the index of this spawn within the event, and it drives the
						// stepped offset of the spawn point.
						int count = executeFrame / enemyEvent.frequency;
						execEnemyEvent( enemyEvent, count );
					}
				}
			}
		}

		/// <summary>
		/// 敵イベントを実行します。
		/// </summary>
		/// <param name="enemyEvent">敵イベント</param>
		private void execEnemyEvent(
			PhaseEnemyEvent enemyEvent, int count )
		{
			// The point is computed at spawn time, so anchors that use the player read the
			// player's position on that frame.
			Vector2 point = calcEventPointVector( enemyEvent, count );
			CCharacter enemy = mgrEnemy.create( enemyEvent.mainState, enemyEvent.animeState, point );
			// The integer velocity from the table is given to the enemy right after it is created.
			enemy.velocity = new Vector2( enemyEvent.vx, enemyEvent.vy );
		}

		/// <summary>
		/// X and Y are each resolved on their own by calcEventPointValue with the same spawn count.
		/// </summary>
		private Vector2 calcEventPointVector( PhaseEnemyEvent enemyEvent, int count )
		{
			EventPoint eventPoint = enemyEvent.eventPoint;
			int x = calcEventPointValue( eventPoint.positionX, eventPoint.baseX, eventPoint.rangeX, eventPoint.randX, eventPoint.stepX, count );
			int y = calcEventPointValue( eventPoint.positionY, eventPoint.baseY, eventPoint.rangeY, eventPoint.randY, eventPoint.stepY, count );
			return new Vector2( x, y );
		}

		/// <summary>
		/// Result is base + anchor, plus (stepValue × count) % rangeValue when rangeValue is
		/// nonzero. C# % keeps the sign of the left operand, so a negative step would give a
		/// negative offset.
		/// </summary>
		private int calcEventPointValue( Position position, int baseValue, int rangeValue, int randValue, int stepValue, int count )
		{
			int value = baseValue;
			// An unknown position adds nothing, so the base value is used as an absolute
			// coordinate.
			switch ( position )
			{
				case Position.FIELD_TOP:
					value += field.Top;
					break;
				case Position.FIELD_RIGHT:
					value += field.Right;
					break;
				case Position.FIELD_BOTTOM:
					value += field.Bottom;
					break;
				case Position.FIELD_LEFT:
					value += field.Left;
					break;
				case Position.PLAYER_X:
					value += (int)CPlayer.instance.position.X;
					break;
				case Position.PLAYER_Y:
					value += (int)CPlayer.instance.position.Y;
					break;
				case Position.INV_PLAYER_X:
					// Mirrors the player's X across the field width. For example, a width of 400
					// and a player X of 100 add 300, which places spawns on the side opposite the
					// player.
					value += field.Right - field.Left - (int)CPlayer.instance.position.X;
					break;
				case Position.INV_PLAYER_Y:
					value += field.Bottom - field.Top - (int)CPlayer.instance.position.Y;
					break;
			}
			// A zero range turns off stepping and avoids a modulo by zero, so every spawn of the
			// event uses the same coordinate.
			if ( rangeValue != 0 )
			{
				int ret;
				ret = 0;
				// The modulo wraps the stepped offset back inside [0, range) for non-negative
				// steps, so successive spawns sweep across the range again and again.
				value += ( ret + stepValue * count ) % rangeValue;
			}
			return value;
		}

		/// <summary>
		/// シーンの初期化を実行します。
		/// </summary>
		/// <param name="entity">このシーンを保有するエンティティクラス</param>
		/// <param name="privateMembers">開発者が設定したプライベートメンバ</param>
		public override void setup( CStageManager entity, object privateMembers )
		{
			// The stage id and the hall background model, camera path and fog are all set before
			// the base class setup runs.
			entity.stageId = 7;
			CBGModelManager.instance.create( CONTENT.modelBGHall );
			CCameraPath.instance.setData( CONTENT.cpiHall_1 );
			CFogAnimation.instance.setData( CONTENT.fogHall_1 );
			base.setup( entity, privateMembers );
		}

		/// <summary>
		/// シーンの制御を実行するメソッドです。
		/// </summary>
		/// <param name="entity">このシーンを保有するエンティティクラス</param>
		/// <param name="mgr">このシーンを制御するコルーチンマネージャ</param>
		/// <returns>コルーチン</returns>
		protected override IEnumerator coStage( CStageManager entity, CCoRoutineManager mgr )
		{
			// Waits one frame first. extendedCount is then reset because the single shared
			// instance keeps its fields from an earlier play.
			yield return null;
			extendedCount = 0;
			// Starts the chain. From here on, each phase registers the next one before it ends.
			mgr.Add( coStagePhase0( entity, mgr ) );
		}

		private IEnumerator coStagePhase0( CStageManager entity, CCoRoutineManager mgr )
		{
			// The countdown loop runs exactly 50 frames; the same pattern is used for every fixed
			// wait below.
			for ( int i = 50; --i >= 0; )
				yield return null;
			showStageLogo();
			for ( int i = 200; --i >= 0; )
				yield return null;
			mgr.Add( coStagePhase1_1( entity, mgr ) );
			yield break;
		}

		private IEnumerator coStagePhase1_1( CStageManager entity, CCoRoutineManager mgr )
		{
			List<PhaseEnemyEvent> eventList = phaseEventMap[ "ex_phase1_1" ];
			// The bound is inclusive, so 301 frames (0 to 300) are fed to the event table; events
			// only fire on frames inside this loop.
			for ( int f = 0; f <= 300; ++f )
			{
				occurPhaseEvent( f, eventList );
				checkExtendItem();
				yield return null;
			}
			// A quiet gap with no spawns lets the wave clear, while extends are still checked.
			for ( int i = 200; --i >= 0; )
			{
				checkExtendItem();
				yield return null;
			}
			mgr.Add( coStagePhase1_2( entity, mgr ) );
			yield break;
		}

		private IEnumerator coStagePhase1_2( CStageManager entity, CCoRoutineManager mgr )
		{
			List<PhaseEnemyEvent> eventList = phaseEventMap[ "ex_phase1_2" ];
			for ( int f = 0; f <= 300; ++f )
			{
				occurPhaseEvent( f, eventList );
				checkExtendItem();
				yield return null;
			}
			for ( int i = 80; --i >= 0; )
			{
				checkExtendItem();
				yield return null;
			}
			mgr.Add( coStagePhase1_3( entity, mgr ) );
			yield break;
		}

		private IEnumerator coStagePhase1_3( CStageManager entity, CCoRoutineManager mgr )
		{
			List<PhaseEnemyEvent> eventList = phaseEventMap[ "ex_phase1_3" ];
			for ( int f = 0; f <= 400; ++f )
			{
				occurPhaseEvent( f, eventList );
				checkExtendItem();
				yield return null;
			}
			for ( int i = 100; --i >= 0; )
			{
				checkExtendItem();
				yield return null;
			}
			mgr.Add( coStagePhase1_4( entity, mgr ) );
			yield break;
		}

		private IEnumerator coStagePhase1_4( CStageManager entity, CCoRoutineManager mgr )
		{
			List<PhaseEnemyEvent> eventList = phaseEventMap[ "ex_phase1_4" ];
			for ( int f = 0; f <= 600; ++f )
			{
				occurPhaseEvent( f, eventList );
				checkExtendItem();
				yield return null;
			}
			for ( int i = 150; --i >= 0; )
			{
				checkExtendItem();
				yield return null;
			}
			mgr.Add( coStagePhase1_5( entity, mgr ) );
			yield break;
		}

		private IEnumerator coStagePhase1_5( CStageManager entity, CCoRoutineManager mgr )
		{
			List<PhaseEnemyEvent> eventList = phaseEventMap[ "ex_phase1_5" ];
			for ( int f = 0; f <= 600; ++f )
			{
				occurPhaseEvent( f, eventList );
				checkExtendItem();
				yield return null;
			}
			for ( int i = 160; --i >= 0; )
			{
				checkExtendItem();
				yield return null;
			}
			mgr.Add( coStagePhase1_6( entity, mgr ) );
			yield break;
		}

		private IEnumerator coStagePhase1_6( CStageManager entity, CCoRoutineManager mgr )
		{
			List<PhaseEnemyEvent> eventList = phaseEventMap[ "ex_phase1_6" ];
			for ( int f = 0; f <= 500; ++f )
			{
				occurPhaseEvent( f, eventList );
				checkExtendItem();
				yield return null;
			}
			for ( int i = 90; --i >= 0; )
			{
				checkExtendItem();
				yield return null;
			}
			mgr.Add( coStagePhase1_7( entity, mgr ) );
			yield break;
		}

		private IEnumerator coStagePhase1_7( CStageManager entity, CCoRoutineManager mgr )
		{
			List<PhaseEnemyEvent> eventList = phaseEventMap[ "ex_phase1_7" ];
			for ( int f = 0; f <= 700; ++f )
			{
				occurPhaseEvent( f, eventList );
				// A one-off spawn outside the table: at frame 140 a star fairy appears at the
				// horizontal middle of the field on the top edge and moves straight down.
				if ( f == 140 )
				{
					CCharacter enemy = mgrEnemy.create( CAIEX.EX_FAIRY_STAR01, CStateFairy.blueNE,
															new Vector2( ( field.Right - field.Left ) / 2
																		 + field.Left,
																		(float)field.Top ) );
					enemy.velocity = new Vector2( 0, 5.5f );
				}
				checkExtendItem();
				yield return null;
			}
			for ( int i = 180; --i >= 0; )
			{
				checkExtendItem();
				yield return null;
			}
			// After the trailing gap, control passes to the mid-boss sequence.
			mgr.Add( coMidBoss( entity, mgr ) );
			yield break;
		}

		private IEnumerator coMidBoss( CStageManager entity, CCoRoutineManager mgr )
		{
			SpriteFont font = null;
			CTalkEventData talk = null;
			// Chooses the dialogue and font by player type; a type not listed leaves both null.
			switch ( CPlayer.instance.type )
			{
				case EPlayer.nitoriMomiji:
					talk = CONTENT.talk7_1_NitoriMomiji;
					font = CONTENT.texFontTalkExtra;
					break;
				case EPlayer.cirnoSuwako:
					talk = CONTENT.talk7_1_NitoriMomiji;
					font = CONTENT.texFontTalkExtra;
					break;
				case EPlayer.keineMokou:
					talk = CONTENT.talk7_1_NitoriMomiji;
					font = CONTENT.texFontTalkExtra;
					break;
			}
			// Hands off to the overload that holds the chosen data; this coroutine then ends after
			// one frame.
			mgr.Add( coMidBoss( entity, mgr, font, talk ) );
			yield return null;
		}

		private IEnumerator coMidBoss( CStageManager entity, CCoRoutineManager mgr, SpriteFont font, CTalkEventData talk )
		{
			// Clears remaining enemies and shots before the boss appears.
			vanishEnemyAndShot();
			IEntity boss = mgrEnemy.create( CStateMarisaEx.instance, CStateBoss.marisa,
											new Vector2( center.X + 64, -32 ) );
			CEventManager.instance.start( font, talk );
			// The boss already exists, but the fight loop waits until the dialogue index reaches
			// 2.
			while ( CEventManager.instance.index < 2 )
				yield return null;
			int elapsed = 0;
			// The do-while runs at least one frame, then waits until the boss's state becomes
			// CState.empty, which marks the end of the fight.
			do
			{
				elapsed += 1;
				checkExtendItem();
				yield return null;
			}
			while ( boss.currentState != CState.empty );
			for ( int i = 100; --i >= 0; )
			{
				checkExtendItem();
				yield return null;
			}
			// Stage 2 waves begin only after the boss is gone and a 100-frame gap has passed.
			mgr.Add( coStagePhase2_1( entity, mgr ) );
			yield return null;
		}

		private IEnumerator coStagePhase2_1( CStageManager entity, CCoRoutineManager mgr )
		{
			List<PhaseEnemyEvent> eventList = phaseEventMap[ "ex_phase2_1" ];
			for ( int f = 0; f <= 600; ++f )
			{
				occurPhaseEvent( f, eventList );
				checkExtendItem();
				yield return null;
			}
			for ( int i = 60; --i >= 0; )
			{
				checkExtendItem();
				yield return null;
			}
			mgr.Add( coStagePhase2_2( entity, mgr ) );
			yield return null;
		}

		private IEnumerator coStagePhase2_2( CStageManager entity, CCoRoutineManager mgr )
		{
			List<PhaseEnemyEvent> eventList = phaseEventMap[ "ex_phase2_2" ];
			for ( int f = 0; f <= 600; ++f )
			{
				occurPhaseEvent( f, eventList );
				checkExtendItem();
				yield return null;
			}
			for ( int i = 120; --i >= 0; )
			{
				checkExtendItem();
				yield return null;
			}
			mgr.Add( coStagePhase2_3( entity, mgr ) );
			yield return null;
		}

		private IEnumerator coStagePhase2_3( CStageManager entity, CCoRoutineManager mgr )
		{
			List<PhaseEnemyEvent> eventList = phaseEventMap[ "ex_phase2_3" ];
			for ( int f = 0; f <= 600; ++f )
			{
				occurPhaseEvent( f, eventList );
				checkExtendItem();
				yield return null;
			}
			for ( int i = 400; --i >= 0; )
			{
				checkExtendItem();
				yield return null;
			}
			mgr.Add( coStagePhase2_4( entity, mgr ) );
			yield return null;
		}

		private IEnumerator coStagePhase2_4( CStageManager entity, CCoRoutineManager mgr )
		{
			List<PhaseEnemyEvent> eventList = phaseEventMap[ "ex_phase2_4" ];
			for ( int f = 0; f <= 600; ++f )
			{
				occurPhaseEvent( f, eventList );
				checkExtendItem();
				yield return null;
			}
			for ( int i = 100; --i >= 0; )
			{
				checkExtendItem();
				yield return null;
			}
			mgr.Add( coStagePhase2_5( entity, mgr ) );
			yield return null;
		}

		private IEnumerator coStagePhase2_5( CStageManager entity, CCoRoutineManager mgr )
		{
			List<PhaseEnemyEvent> eventList = phaseEventMap[ "ex_phase2_5" ];
			for ( int f = 0; f <= 600; ++f )
			{
				occurPhaseEvent( f, eventList );
				checkExtendItem();
				yield return null;
			}
			// The bound is inclusive, so this tail lasts 801 frames; at frame 200 a faster star
			// fairy drops from the top middle of the field.
			for ( int i = 0; i <= 800; ++i )
			{
				if ( i == 200 )
				{
					CCharacter enemy = mgrEnemy.create( CAIEX.EX_FAIRY_STAR02, CStateFairy.blueNE,
															new Vector2( ( ( field.Right - field.Left ) / 2 + field.Left ),
																		 (float)( field.Top ) ) );
					enemy.velocity = new Vector2( 0, 7.5f );
				}
				checkExtendItem();
				yield return null;
			}
			// The final boss sequence starts once the tail ends.
			mgr.Add( coBoss( entity, mgr ) );
			yield return null;
		}

		private IEnumerator coBoss( CStageManager entity, CCoRoutineManager mgr )
		{
			SpriteFont font = null;
			CTalkEventData talkA = null;
			int phaseAppear = 0;
			int phaseBGMChange = 0;
			// Besides the dialogue, each player type sets the dialogue index at which the boss
			// appears and the index at which the music changes. For a type not listed both stay 0,
			// so those waits do not block on a non-negative index.
			switch ( CPlayer.instance.type )
			{
				case EPlayer.nitoriMomiji:
					talkA = CONTENT.talk7_2_NitoriMomiji;
					font = CONTENT.texFontTalkExtra;
					phaseAppear = 3;
					phaseBGMChange = 19;
					break;
				case EPlayer.cirnoSuwako:
					talkA = CONTENT.talk7_2_CirnoSuwako;
					font = CONTENT.texFontTalkExtra;
					phaseAppear = 5;
					phaseBGMChange = 17;
					break;
				case EPlayer.keineMokou:
					talkA = CONTENT.talk7_2_MokouKeine;
					font = CONTENT.texFontTalkExtra;
					phaseAppear = 5;
					phaseBGMChange = 19;
					break;
			}
			mgr.Add( coBoss( entity, mgr, font, talkA, phaseAppear, phaseBGMChange ) );
			yield return null;
		}

		private IEnumerator coBoss( CStageManager entity, CCoRoutineManager mgr,
			SpriteFont font, CTalkEventData talkA, int phaseAppear, int phaseBGMChange )
		{
			// Enemies and shots are cleared before the dialogue starts, so the boss is created
			// partway through the talk.
			vanishEnemyAndShot();
			CEventManager.instance.start( font, talkA );
			while ( CEventManager.instance.index < phaseAppear )
				yield return null;
			IEntity boss = mgrEnemy.create( CStateHinode.instance, CStateBoss.hinode,
											new Vector2( center.X + 64, -32 ) );
			while ( CEventManager.instance.index < phaseBGMChange )
				yield return null;
			// The boss theme replaces the stage music once the dialogue reaches its cue.
			changeBGM( entity, EAudioIndex.BGM_Tr15 );
			do
			{
				checkExtendItem();
				yield return null;
			}
			while ( CEventManager.instance.isEventRunning || boss.currentState != CState.empty );
			// Shows the result screen and marks the stage as cleared, then lets 600 frames pass
			// before the coroutine ends.
			CStageResult.instance.start();
			CVolatileData.currentStageResult.clear = true;
			for ( int i = 600; --i >= 0; )
				yield return null;
			yield break;
		}

		#region ヘルパメソッド

		/// <summary>
		/// エクステンドアイテム獲得由来のメソッドです。
		/// </summary>
		private void checkExtendItem()
		{
			// Grants at most one extend per call. If the points jump from 1400 to 3100 in one
			// frame, the first extend happens now and the second on the next call. After three
			// extends, no further extends are granted.
			if ( extendedCount == 0 && CVolatileData.point >= 1500f )
				extendPlayer();
			else if ( extendedCount == 1 && CVolatileData.point >= 3000f )
				extendPlayer();
			else if ( extendedCount == 2 && CVolatileData.point >= 4500f )
				extendPlayer();
		}

		/// <summary>
		/// プレイヤーが扱える自機を増やします。
		/// </summary>
		private void extendPlayer()
		{
			// The counter is raised first, so the next call compares against the next threshold.
			++extendedCount;
			CPlayer player = CPlayer.instance;
			// Lives go up only while they are 8 or fewer, which caps them at 9; beyond that, the
			// bomb item's pickup action runs instead.
			if ( player.life <= 8 )
				++player.life;
			else
				CStateItemBomb.instance.onGetAction();
			// Each extend also adds 10 to the score.
			CVolatileData.score += 10;
		}

		#endregion ヘルパメソッド
	}
}
