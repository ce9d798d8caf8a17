/*
 * Shot behaviour that layers scripted motion over the default enemy shot state. Each static field
 * binds one motion list looked up by key in MotionDefinition.SHOT, and every call is forwarded to
 * CStateShotDefault.enemy; update first applies the motion through
 * MotionStateUtils.updateShotMotion. The state keeps no per-shot fields, so one instance serves
 * every shot assigned to it and all of those shots share its motion list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.state.utils;

namespace brarozo.thM.state.chr.shot.ex
{
	/// <summary>
	/// モーション付き弾CShotのAI状態
	/// </summary>
	sealed class CStateShotMoton : CState<CShot, object>
	{
		/// <summary>
		/// モーションデータ一覧
		/// </summary>
		readonly List<ShotMotionData> motionGroup;
		/// <summary>
		/// All of setup, draw and teardown, and the rest of update, are handled by this default
		/// enemy shot state.
		/// </summary>
		readonly IState<CShot, object> adaptee =
			CStateShotDefault.enemy;
		/// <summary>
		/// Each of these keys is resolved once, when the type is initialized, not once per shot.
		/// </summary>
		public static readonly IState<CShot, object> NONE_01 = new
			CStateShotMoton(MotionDefinition.SHOT["none"]);
		public static readonly IState<CShot, object> AIM_FORWARD_01 = new
			CStateShotMoton(MotionDefinition.SHOT["shot_aimForward"]);
		public static readonly IState<CShot, object> DELAY_01 = new
			CStateShotMoton(MotionDefinition.SHOT["delay_01"]);
		public static readonly IState<CShot, object> DELAY_02 = new
			CStateShotMoton(MotionDefinition.SHOT["delay_02"]);
		public static readonly IState<CShot, object> DELAY_03 = new
			CStateShotMoton(MotionDefinition.SHOT["delay_03"]);
		public static readonly IState<CShot, object> DELAY_03R = new
			CStateShotMoton(MotionDefinition.SHOT["delay_03R"]);
		public static readonly IState<CShot, object> DELAY_04 = new
			CStateShotMoton(MotionDefinition.SHOT["delay_04"]);
		public static readonly IState<CShot, object> DELAY_05 = new
			CStateShotMoton(MotionDefinition.SHOT["delay_05"]);
		public static readonly IState<CShot, object> DELAY_05R = new
			CStateShotMoton(MotionDefinition.SHOT["delay_05R"]);
		public static readonly IState<CShot, object> DELAY_BLUR_01 = new
			CStateShotMoton(MotionDefinition.SHOT["delay_blur_01"]);
		public static readonly IState<CShot, object> DELAY_AIM_01 = new
			CStateShotMoton(MotionDefinition.SHOT["delay_aim_01"]);
		public static readonly IState<CShot, object> DELAY_AIM_02 = new
			CStateShotMoton(MotionDefinition.SHOT["delay_aim_02"]);
		public static readonly IState<CShot, object> EXPLOSION_01 = new
			CStateShotMoton(MotionDefinition.SHOT["explosion_01"]);
		public static readonly IState<CShot, object> WAVE_01 = new
			CStateShotMoton(MotionDefinition.SHOT["wave_01"]);
		public static readonly IState<CShot, object> ACCEL_01 = new
			CStateShotMoton(MotionDefinition.SHOT["accel_01"]);

		/// <summary>
		/// モーション付き弾CShotのAI状態オブジェクトを生成します。
		/// </summary>
		/// <param name="motionGroup">モーションデータ一覧</param>
		private CStateShotMoton(List<ShotMotionData> motionGroup) { this.motionGroup = motionGroup; }

		/// <summary>
		/// 状態を初期化します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		public override void setup(CShot entity, object privateMembers)
		{
			// Setup adds nothing of its own; the entity counter is not reset here, and only the
			// default state's setup runs.
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>
		/// 状態を更新します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="gameTime">ゲーム時間</param>
		public override void update(CShot entity, object privateMembers, GameTime gameTime)
		{
			// Motion runs before the default update, so the default update works on whatever the
			// motion data changed this frame.
			MotionStateUtils.updateShotMotion(entity, motionGroup);
			adaptee.update(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 描画します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="gameTime">ゲーム時間</param>
		public override void draw(CShot entity, object privateMembers, GameTime gameTime)
		{
			// Drawing is entirely the default state's.
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 状態を終了します。
		/// </summary>
		/// <param name="entity">呼び出し元エンティティ</param>
		/// <param name="privateMembers">呼び出し元プライベート メンバ</param>
		/// <param name="nextState">次の状態</param>
		public override void teardown(CShot entity, object privateMembers, IState nextState)
		{
			// Teardown likewise only forwards, passing nextState through unchanged.
			adaptee.teardown(entity, privateMembers, nextState);
		}
	}
}
