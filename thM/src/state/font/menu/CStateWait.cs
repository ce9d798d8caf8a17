using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.font.menu
{
	/// <summary>
	/// メニュー項目テキストオブジェクト用フレームの移行様式クラスです。
	/// </summary>
	internal sealed class CStateWait : CStateBase
	{
		/// <summary>
		/// シングルトンインスタンス。
		/// </summary>
		public static readonly IState<CFont, object> instance = new CStateWait();

		/// <summary>
		/// CStateWait クラスのコンストラクタです。
		/// </summary>
		private CStateWait()
		{
		}

		/// <summary>
		/// 毎フレームの更新処理を行います。
		/// </summary>
		/// <param name="entity">実行主体。</param>
		/// <param name="privateMembers">非公開メンバ。</param>
		/// <param name="gameTime">ゲーム時間。</param>
		public override void update( CFont entity, object privateMembers, GameTime gameTime )
		{
			// The base update runs before the checks below read selectChangedCount and timer.
			base.update( entity, privateMembers, gameTime );
			// A selection change takes precedence over fading out. If neither condition holds, the
			// item keeps waiting.
			if( selectChangedCount <= 3 )
			{
				entity.nextState = CStateChanged.instance;
			}
			else if( entity.timer >= 0 )
			{
				entity.nextState = CStateFadeOut.instance;
			}
		}
	}
}
