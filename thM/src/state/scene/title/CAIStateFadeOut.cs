/*
 * Fades the title background from white to black over INTERVAL frames. Each frame it writes the
 * grey level into the scene's private members. When the fade is complete it switches to the empty
 * state.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;

namespace brarozo.thM.state.scene.title
{
	/// <summary>
	/// 背景色を変化させるAIです。
	/// </summary>
	internal sealed class CAIStateFadeOut : CState<CEntity, CSceneTitle.CPrivateMembers>
	{
		/// <summary>
		/// 単一インスタンスを取得します。
		/// </summary>
		public static readonly IState instance = new CAIStateFadeOut();
		/// <summary>
		/// 遷移するまでにかかるフレーム数を指定します。(60で1秒)
		/// </summary>
		private const int INTERVAL = 50;
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private CAIStateFadeOut()
		{
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void setup(CEntity entity, CSceneTitle.CPrivateMembers privateMembers)
		{
			// The counter is reset so the fade starts at full white on entry.
			entity.resetCounter();
		}
		/// <summary>
		/// 変化のパラメータを計算し、変化を反映させます。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update(CEntity entity, CSceneTitle.CPrivateMembers privateMembers, GameTime gameTime)
		{
			int t = entity.counter;
			// Eases from 255 to 0 with a quadratic ease-out, clamped at INTERVAL; assuming the
			// standard curve, t = 25 gives about 64 and t = 50 or later gives 0.
			byte element = (byte)(CInterpolate.lerpClampOutQuad(255, 0, t, INTERVAL));
			privateMembers.colorBG = new Microsoft.Xna.Framework.Color(element, element, element);
			// The last frame writes black before switching, so the background ends fully dark.
			if (t >= INTERVAL)
				entity.nextState = empty;
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void draw(CEntity entity, CSceneTitle.CPrivateMembers privateMembers, GameTime gameTime)
		{
		}
		/// <summary>
		/// 実行用のデリゲートです。
		/// </summary>
		public override void teardown(CEntity entity, CSceneTitle.CPrivateMembers privateMembers, IState nextState)
		{
		}
	}
}
