namespace brarozo.thM.entity.game.manager.talk {
	using brarozo.nineball.entity;
	using brarozo.nineball.entity.fonts;
	using brarozo.thM.CPD.talk;
	using brarozo.thM.data;
	using brarozo.thM.state.manager.talk;
	using brarozo.thM.state.manager.talk.cutin;
	using Microsoft.Xna.Framework.Graphics;

	/// <summary>
	/// イベント 系統管理クラス。
	/// シングルトンです。唯一のインスタンスは instance です。
	/// </summary>
	internal sealed class CEventManager : CEntity {
		/// <summary>
		/// インスタンス
		/// </summary>
		public static readonly CEventManager instance = new CEventManager();

		/// <summary>
		/// セリフの描画オブジェクト
		/// </summary>
		public readonly CFont talkView;

		/// <summary>
		/// イベント データを取得します。
		/// </summary>
		public CTalkEventData eventData { get; private set; }

		/// <summary>
		/// イベントが進行中かどうかを取得します。
		/// </summary>
		public bool isEventRunning { get; private set; }

		/// <summary>
		/// 会話実行中のノードのインデックスを取得します。
		/// </summary>
		public int index {
			// The node index is held by the shared event state, not by this manager, so it reads
			// that state's value even when no event is running.
			get { return CStateEventManager.instance.index; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private CEventManager() {
			talkView = new CFont(CONTENT.texFontTalkNM1_3);
		}

		/// <summary>
		/// 必要なリソースを開放。
		/// 開放処理を行ったら、必ず GC.SuppressFinalize で実行を止め、
		/// ファイナライザを呼ばないように設定しなければなりません。
		/// </summary>
		public override void Dispose() {
			// The flag is cleared first so isEventRunning already reads false while the base
			// disposal runs.
			isEventRunning = false;
			base.Dispose();
		}

		/// <summary>
		/// イベントを開始
		/// </summary>
		/// <param name="font">表示に使うフォント</param>
		/// <param name="eventData">会話イベント データ</param>
		public void start(SpriteFont font, CTalkEventData eventData) {
			// Font, cutin reset, data and flag are all set before the state is committed, so the
			// event state already sees the new event when it is entered.
			talkView.font = font;
			CEventCutin.reset();
			this.eventData = eventData;
			isEventRunning = true;
			nextState = CStateEventManager.instance;
			commitNextState(false);
		}
	}
}
