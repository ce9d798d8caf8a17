/*
 * Runs a 60-frame burst for the boss: on each update it fires one or two green ball shots from the
 * enemy's position at random speeds and directions, plays a sound every third frame, and after 60
 * frames picks a KnifeFanState variant according to the previous state.
 */
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.chr.shot.anime;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.chr.enemy.move.boss.genya.Pattern2
{
	/// <summary>
	/// ゲンヤ様AIパターン2-3です。
	/// </summary>
	internal sealed class GenyaRandomShotState
		: CState<CVariableOwner, Object>
	{
		/// <summary>
		/// このステートのシングルトンインスタンス
		/// </summary>
		public static readonly IState<CVariableOwner, Object> instance = new GenyaRandomShotState();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private GenyaRandomShotState( )
		{
		}

		/// <summary>
		/// 状態が開始されるとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		public override void setup( CVariableOwner entity, Object privateMembers )
		{
			// update reads this counter both for the 60-frame limit and for the sound timing, so
			// the burst length is measured from entry into this state.
			entity.resetCounter( );
		}

		/// <summary>
		/// 状態が更新されるタイミングで呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="gameTime">このゲームの処理時間</param>
		public override void update( CVariableOwner entity,
			Object privateMembers, GameTime gameTime )
		{
			Int32 counter = entity.counter;
			// The cast throws InvalidCastException if the owner is not a CEnemy.
			CEnemy enemy = (CEnemy)entity.owner;
			if( counter >= 60 )
			{
				// A previous state of SwayPhaseState.plus leads to KnifeFanState.minus, and any
				// other previous state leads to plus. Shots below are still fired on the frame
				// that sets this.
				entity.nextState = ( entity.previousState ==
					SwayPhaseState.plus ? KnifeFanState.minus : KnifeFanState.plus );
			}
			// Plays on counter 0, 3, 6 and so on, whatever the number of shots.
			if( counter % 3 == 0 )
			{
				CGame.se.play( EAudioIndex.tan01.getAsset( ) );
			}
			Vector2 startPosition = enemy.position;
			Random random = CStaticRandom.random;
			// Difficulty 0 gives one shot per frame and every other value gives two; with 2, the
			// pre-decrement yields 1 and 0 before reaching -1, so the loop runs exactly twice.
			int shotCount = (ushort)( CVolatileData.difficulty ) == 0 ? 1 : 2;
			while( --shotCount >= 0 )
			{
				CShot shot = CShotManager.enemy.createDelayShot( CAIShot.instance,
					CStateStatic.greenBall, startPosition );
				// Next(8, 12) excludes its upper bound, so the speed argument is 8, 9, 10 or 11;
				// the angle argument is nextFloat() times TwoPi.
				shot.velocity = CVectorUtil.createVector2( random.Next( 8, 12 ),
					random.nextFloat( ) * MathHelper.TwoPi );
			}
		}

		/// <summary>
		/// 状態が描画されるタイミングで呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="gameTime">このゲームの処理時間</param>
		public override void draw( CVariableOwner entity,
			Object privateMembers, GameTime gameTime )
		{
		}

		/// <summary>
		/// 状態が終了するとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="nextState">次の状態</param>
		public override void teardown( CVariableOwner entity,
			Object privateMembers, IState nextState )
		{
		}
	}
}
