/*
 * Title state that eases the background from black to white and slides the logo from offset -320
 * to 0 over INTERVAL counter steps, then switches to the empty state.
 */
using Microsoft.Xna.Framework;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.nineball.util.math;

namespace brarozo.thM.state.scene.title
{
	/// <summary>
	/// クレジット画面から来た最初の一回だけ、背景とロゴをフェードインさせる状態です。
	/// </summary>
	internal sealed class CAIStateFirstFadeIn : CState<CEntity, CSceneTitle.CPrivateMembers>
	{
		public static readonly IState instance = new CAIStateFirstFadeIn();
		private const int INTERVAL = 60;
		private CAIStateFirstFadeIn()
		{
		}
		public override void setup(CEntity entity, CSceneTitle.CPrivateMembers privateMembers)
		{
			entity.resetCounter();
		}
		public override void update(CEntity entity, CSceneTitle.CPrivateMembers privateMembers, GameTime gameTime)
		{
			int t = entity.counter;
			// Both interpolations share t and INTERVAL, so the colour and the logo reach their end
			// values on the same frame.
			byte element = (byte)(CInterpolate.lerpClampOutQuad(0, 255, t, INTERVAL));
			privateMembers.colorBG = new Color(element, element, element);
			privateMembers.logoXOffset = CInterpolate.lerpClampOutQuad(-320, 0, t, INTERVAL);
			// The end values were written just above, so leaving at t=60 keeps the background
			// white and the logo at offset 0.
			if (t >= INTERVAL)
				entity.nextState = empty;
		}
	}
}
