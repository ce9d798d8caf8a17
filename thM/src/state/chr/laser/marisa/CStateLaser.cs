/*
 * Marisa laser state that wraps the common laser state. Each update steps the laser's angle by a
 * fixed amount, choosing the sign by comparing it with the angle toward the player. It then pins
 * the laser 16 units from its parent along that angle, grows its scale, and kills it at counter
 * 240 before delegating to the wrapped state. The plus and minus instances differ only in the sign
 * of the step. setup, draw and teardown forward straight to the wrapped state.
 */
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using Microsoft.Xna.Framework;
using System;
namespace brarozo.thM.state.chr.laser.marisa
{
	/// <summary>魔理沙メインレーザーの状態です。</summary>
	sealed class CStateLaser : CState<CLaser, object>
	{
		/// <summary>プラス方向回転の魔理沙メインレーザーの状態です。</summary>
		public readonly static IState<CLaser, object> plus =
			new CStateLaser(1);

		/// <summary>マイナス方向回転の魔理沙メインレーザーの状態です。</summary>
		public readonly static IState<CLaser, object> minus =
			new CStateLaser(-1);
		
		/// <summary>魔理沙メインレーザーの状態です。</summary>
		/// <param name="direction">回転方向（1または-1）。</param>
		private CStateLaser(int direction)
		{
			// The step is 0.001 radians per update, signed by direction.
			speed = 0.001f * direction;
		}

		/// <summary>基本状態。</summary>
		private readonly IState<CLaser, object> adaptee = laser.CStateLaser.instance;

		/// <summary>自機レーザーのAI速度を取得します。</summary>
		private readonly float speed;

		/// <summary>この状態の開始処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		public override void setup(CLaser entity, object privateMembers)
		{
			adaptee.setup(entity, privateMembers);
		}

		/// <summary>この状態の更新処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void update(CLaser entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
			// Angle from the laser to the player, using the same zero-at-minus-Y convention as
			// entity.angle.
			float angleRot = convertToAngleFromVelocity(
				CPlayer.instance.position - entity.position);
			// If the player's angle is below the current one, the step is added; otherwise it is
			// subtracted. With target 0.5 and current 1.0, plus yields 1.001 and minus yields
			// 0.999.
			float angle = angleRot - entity.angle < 0.0f ?
				entity.angle + speed : entity.angle - speed;
			var quaternion = Quaternion.CreateFromAxisAngle(
				Vector3.UnitZ, angle);
			// -UnitY * 16 is rotated by the new angle and added to the parent's position. Angle 0
			// therefore places the laser 16 units along -Y from its parent.
			entity.position = entity.parent.position
				+ Vector2.Transform(-Vector2.UnitY * 16, quaternion);
			entity.angle = angle;
			// The scale compounds by 0.1% per update, so after 240 updates it is about 1.27 times
			// its starting size.
			entity.scale *= 1.001f;
			// The wrapped update still runs on the same call that kills the laser.
			if (entity.counter >= 240) { entity.kill(); }
			adaptee.update(entity, privateMembers, gameTime);
		}

		/// <summary>この状態の描画時処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="gameTime">ゲーム時間情報。</param>
		public override void draw(CLaser entity, object privateMembers,
			Microsoft.Xna.Framework.GameTime gameTime)
		{
			adaptee.draw(entity, privateMembers, gameTime);
		}

		/// <summary>この状態の終了処理。</summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers">エンティティ固有情報。</param>
		/// <param name="nextState">次状態。</param>
		public override void teardown(CLaser entity,
			object privateMembers, IState nextState)
		{
			adaptee.teardown(entity, privateMembers, nextState);
		}

		/// <summary>
		/// 速度情報から角度を求めます。
		/// </summary>
		/// <param name="v">速度情報。</param>
		/// <returns>移動方向への角度（ラジアン）。</returns>
		static float convertToAngleFromVelocity(Vector2 v)
		{
			// Atan2 measures from +X, and adding π/2 moves zero to -Y. So (0, -1) gives 0 and (1,
			// 0) gives π/2.
			return (float)(Math.Atan2(v.Y, v.X)) + (float)(Math.PI / 2.0);
		}
	}
}
