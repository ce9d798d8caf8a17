/*
 * Turns camera path keys into an animated camera: each key gives a length in frames, the index of
 * the key that follows, and start and end camera values that are blended by the eased progress
 * within the key.
 */
using brarozo.nineball.data.animation;
using brarozo.thM.CPD.camerapath;
using Microsoft.Xna.Framework;

namespace brarozo.thM.CL.entity.animation
{
	/// <summary>
	/// 背景を映すカメラの移動アニメーションです。
	/// </summary>
	internal sealed class CCameraPath : CAnimation<CCameraPathData, CCameraPathData.SCameraData>
	{
		/// <summary>
		/// 唯一のインスタンス。
		/// </summary>
		public static readonly CCameraPath instance = new CCameraPath();

		/// <summary>
		/// 視点に加えるずれ（カメラの揺れ）。
		/// </summary>
		public Vector3 fromGap;

		/// <summary>
		/// new できないようにデフォルトコンストラクタを private に。
		/// </summary>
		private CCameraPath()
		{
		}

		/// <summary>
		/// キーの長さを取得します。
		/// </summary>
		public override int getInterval(CCameraPathData key)
		{
			// This key's length, as read by the CAnimation base.
			return key.interval;
		}

		/// <summary>
		/// 次のキーの添字を取得します。
		/// </summary>
		public override int getNext(CCameraPathData key)
		{
			// Lets keys chain to any index, not only the next one in the list.
			return key.next;
		}

		/// <summary>
		/// キーの開始値から終了値までを補間します。
		/// </summary>
		public override CCameraPathData.SCameraData interpolate(CCameraPathData key, float amount)
		{
			// Eases the raw progress with CFogAnimation.getAmount and the key's interpolate
			// setting, the same helper used for fog.
			amount = CFogAnimation.getAmount(key.interpolate, amount);
			CCameraPathData.SCameraData result;
			// With amount 0.5 the eye point sits halfway between the start and end positions; to,
			// up and fov below follow the same rule.
			result.from = Vector3.Lerp(key.start.from, key.end.from, amount);
			result.to = Vector3.Lerp(key.start.to, key.end.to, amount);
			// Blended component by component and not normalized here.
			result.up = Vector3.Lerp(key.start.up, key.end.up, amount);
			result.fov = MathHelper.Lerp(key.start.fov, key.end.fov, amount);
			return result;
		}
	}
}
