/*
 * Adds a camera shake on top of the shared camera-path animation state by wrapping it and
 * forwarding setup, update, draw and teardown to it. Each update writes a random offset into
 * CCameraPath.instance.fromGap, bounded by CInterpolate.lerpClampOutQuad(force, 0.0f, time,
 * expires), and then runs the wrapped state. Once the frames since the last state change reach
 * expires, the entity's next state becomes the wrapped state itself, and teardown zeroes fromGap.
 * The three shared instances differ only in duration (200 or 30 frames) and force (0.5 or 0.2).
 */
using brarozo.nineball.data.animation;
using brarozo.nineball.entity;
using brarozo.nineball.entity.manager;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.CL.entity.animation;
using brarozo.thM.CPD.camerapath;
using Microsoft.Xna.Framework;
using System;

namespace brarozo.thM.state.animation
{
	/// <summary>
	/// 共通カメラ・シェイク描画アニメーションです。
	/// </summary>
	internal sealed class CStateCameraQuake
		: CState<CAnimation<
			CCameraPathData, CCameraPathData.SCameraData>, Object>
	{
		#region Singleton

		/// <summary>
		/// 大く長く
		/// </summary>
		public static readonly IState<CAnimation<
			CCameraPathData, CCameraPathData.SCameraData>, Object> largeLong
				= new CStateCameraQuake( 200, 0.5f );

		/// <summary>
		/// 小く長く
		/// </summary>
		public static readonly IState<CAnimation<
			CCameraPathData, CCameraPathData.SCameraData>, Object> smallLong
				= new CStateCameraQuake( 200, 0.2f );

		/// <summary>
		/// 小く短く
		/// </summary>
		public static readonly IState<CAnimation<
			CCameraPathData, CCameraPathData.SCameraData>, Object> smallShort
				= new CStateCameraQuake( 30, 0.2f );

		#endregion

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CStateCameraQuake( Int32 expires, Single force )
			: base( )
		{
			// Frames, counted from the last state change, after which control goes back to the
			// wrapped state: 200 for largeLong and smallLong, 30 for smallShort.
			this.expires = expires;
			// First argument to lerpClampOutQuad, and so the bound used for the per-axis offset:
			// 0.5 for largeLong, 0.2 for the other two.
			this.force = force;
		}

		/// <summary>
		/// 状態時間。
		/// </summary>
		private readonly Int32 expires;

		/// <summary>
		/// 揺れの量。
		/// </summary>
		private readonly Single force;

		/// <summary>
		/// 親となるアニメーションステートです。
		/// </summary>
		private readonly IState<CAnimation<
			CCameraPathData, CCameraPathData.SCameraData>, Object> adaptee
				= brarozo.nineball.state.manager.CStateAnimation<
				CCameraPathData, CCameraPathData.SCameraData>.instance;

		/// <summary>
		/// ランダマイザ。
		/// </summary>
		private readonly Random rnd = new Random( );

		/// <summary>
		/// 状態が開始されるとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		public override void setup( CAnimation<
			CCameraPathData, CCameraPathData.SCameraData> entity,
			Object privateMembers )
		{
			adaptee.setup( entity, privateMembers );
		}

		/// <summary>
		/// 状態が更新されるタイミングで呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="gameTime">このゲームの処理時間</param>
		public override void update( CAnimation<
			CCameraPathData, CCameraPathData.SCameraData> entity,
			Object privateMembers, GameTime gameTime )
		{
			// The instances are shared by every entity that uses them, so elapsed time comes from
			// the entity's own counters and not from a field; for example, counter 250 with the
			// last change at 150 gives 100.
			Int32 time = entity.counter - entity.lastStateChangeCounter;
			Single len = CInterpolate.lerpClampOutQuad( force, 0.0f, time, expires );
			// NextDouble returns a value in [0, 1), so each axis gets an offset from 0 up to len
			// and never a negative one; with len 0.5 and a draw of 0.4, that axis moves by 0.2.
			CCameraPath.instance.fromGap = new Vector3( ( Single )rnd.NextDouble( ) * len,
				( Single )rnd.NextDouble( ) * len, ( Single )rnd.NextDouble( ) * len );
			if( time >= expires )
			{
				// The wrapped state still updates below on this frame, and teardown clears the
				// offset when the change takes place.
				entity.nextState = adaptee;
			}
			adaptee.update( entity, privateMembers, gameTime );
		}

		/// <summary>
		/// 状態が描画されるタイミングで呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="gameTime">このゲームの処理時間</param>
		public override void draw( CAnimation<
			CCameraPathData, CCameraPathData.SCameraData> entity,
			Object privateMembers, GameTime gameTime )
		{
			adaptee.draw( entity, privateMembers, gameTime );
		}

		/// <summary>
		/// 状態が終了するとき一度だけ呼び出されます。
		/// </summary>
		/// <param name="entity">関連づけられているエンジルーチンマネージャ</param>
		/// <param name="privateMembers">このエンティティ固有のデータ</param>
		/// <param name="nextState">次の状態</param>
		public override void teardown( CAnimation<
			CCameraPathData, CCameraPathData.SCameraData> entity,
			Object privateMembers, IState nextState )
		{
			// Without this reset, the last random offset would stay on the shared camera path
			// after the shake ends.
			CCameraPath.instance.fromGap = Vector3.Zero;
			adaptee.teardown( entity, privateMembers, nextState );
		}
	}
}
