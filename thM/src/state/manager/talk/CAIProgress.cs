/*
 * Runs a conversation one line per visit to this single shared state. On each setup it reads the
 * current talk entry to set up the text font, portrait cut-ins and name gizmos, and it resets the
 * entity counter. update waits a minimum number of frames, then advances when the limit expires,
 * skip is held or the advance button is pushed. It bumps the index and re-enters this same state
 * until the talk array runs out, then moves to empty. teardown clears the text, and on the final
 * exit it fades the window, sends the portraits off and adds a score bonus if nothing was skipped.
 * noskip carries over between re-entries because the instance is shared.
 */
using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.entity.input;
using brarozo.nineball.state;
using brarozo.nineball.data.input;
using brarozo.thM.CL.entity.animation;
using brarozo.thM.CL.entity.fryweight;
using brarozo.thM.data;
using brarozo.thM.data.durable;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using brarozo.thM.entity.game.manager.talk;
using brarozo.thM.state.chr;
using brarozo.thM.state.chr.gizmo.talk.name;
using brarozo.thM.state.manager.talk.cutin;
using brarozo.thM.state.manager.talk.window;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using brarozo.nineball.state.manager;
using brarozo.thM.CPD.talk;
using brarozo.thM.core;
namespace brarozo.thM.state.manager.talk {
	/// <summary>
	///   イベント機構の進行状況に対応したAIステートの実装です。
	/// </summary>
	/// <remarks>
	///   シングルトン。
	/// </remarks>
	internal sealed class CAIProgress : CState<CEntity, CStateEventManager> {
		// フィールド -----

		/// <summary>インスタンスを取得します。</summary>
		public static readonly IState<CEntity, CStateEventManager> instance =
			new CAIProgress();

		/// <summary>台詞表示領域の位置です。</summary>
		public readonly Vector2 position;

		/// <summary>台詞がスキップされていないかどうかです。</summary>
		public bool noskip;

		/// <summary>最短表示フレームです。</summary>
		private int minSleep;

		/// <summary>特定フレーム数経過時点でスキップ処理を行う意図のフレーム数です。</summary>
		private int fixedExpires;

		/// <summary>
		/// Button list polled directly every frame. update reads pressZ of entry 4 as a held skip
		/// and push of entry 6 as a single advance. The cast throws InvalidCastException if the
		/// input collection is of another type.
		/// </summary>
		private readonly IList<SInputInfo> inputData = ((CInputEmptyAdapter)CInput.instance.collection).buttonList;

		// コンストラクタ -----

		/// <summary>
		///   デフォルトコンストラクタ。
		/// </summary>
		private CAIProgress() {
			// X comes from the frame centre, and Y sits 56 pixels above the bottom of the field
			// area; for example, a bottom of 480 puts the text at Y 424.
			Vector2 pos = CFrame.instance.centerV2;
			pos.Y = CFrame.instance.fieldArea.Bottom - 56;
			position = pos;
		}

		// メソッド -----

		/// <summary>
		///   初期化しステートを成立させます。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>オーナーのプライベートメンバ。</param>
		public override void setup(CEntity entity, CStateEventManager privateMembers) {
			setupTalkView();
			setupCutin();
			setupName();
			// Restarts the frame count so that minSleep and fixedExpires are measured from the
			// moment this line appears.
			entity.resetCounter();
			// update hands back this same state to show the next line, so same-state transitions
			// must be allowed.
			entity.allowSameState = true;
			// noskip is reset only when the conversation starts from another state. Re-entries for
			// later lines keep it, so one skip anywhere in the talk cancels the bonus.
			if (entity.previousState != this) {
				noskip = true;
			}
		}

		/// <summary>
		///   更新処理を実装します。
		/// </summary>
		/// <param name="entity">エンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>オーナーのプライベートメンバ。</param>
		/// <param name="gameTime">経過時間情報。</param>
		public override void update(CEntity entity, CStateEventManager privateMembers, GameTime gameTime) {
			int counter = entity.counter;
			bool skip = inputData[4].pressZ;
			// Latches false: once skip has been held on any frame, noskip stays false for the rest
			// of the conversation.
			noskip = noskip && !skip;
			// Both comparisons are strict. With limit 90 (minSleep 90, fixedExpires 600), a push
			// advances at frame 91 at the earliest, and with no input the line advances at 601.
			// With limit 200, both values are 200, so the line advances at 201 on its own.
			if (counter > minSleep &&
			    (counter > fixedExpires || skip || inputData[6].push)) {
				// The index is incremented before the length check. With three lines and index 1
				// it becomes 2, so this state repeats. From index 2 it becomes 3, which is not
				// below 3, so the talk ends with empty.
				entity.nextState =
					(++privateMembers.index <
					 CEventManager.instance.eventData.talk.Length) ?
					this : empty;
			}
		}

		/// <summary>
		/// 描画処理を実装します。
		/// </summary>
		/// <param name="entity">描画処理対象ステートを成立させているエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>オーナーのプライベートメンバ。</param>
		/// <param name="gameTime">経過時間情報。</param>
		public override void draw(CEntity entity, CStateEventManager privateMembers, GameTime gameTime) {
		}

		/// <summary>
		/// 破棄しステートを解消します。
		/// </summary>
		/// <param name="entity">"this"が成立するエンティティ。</param>
		/// <param name="privateMembers"><paramref name="entity"/>オーナーのプライベートメンバ。</param>
		/// <param name="nextState">次のステート。</param>
		public override void teardown(CEntity entity, CStateEventManager privateMembers, IState nextState) {
			CEventManager.instance.talkView.text = string.Empty;
			// The wrap-up runs only when the whole conversation ends, not between lines.
			if (nextState == empty) {
				privateMembers.aiWindow.nextState = window.CAIFade.fadeout;
				// Counts down over every cut-in. Slots 0 and 1 get the player exit animation, and
				// all higher slots get the enemy exit.
				for (int i = CEventCutin.instance.Length; --i >= 0; ) {
					CEventCutin.instance[i].nextState =
						(i < 2) ? CStateAnimation.playerExit : CStateAnimation.enemyExit;
				}
				if (noskip) {
					// The bonus scales with the stage; for example, stage 3 adds 300.
					CVolatileData.score += 100 * CStageManager.instance.stageId;
				}
			}
		}
		
		/// <summary>
		/// 状況に相応しい台詞情報を設定します。
		/// </summary>
		private void setupTalkView() {
			// The line is chosen by CStateEventManager.instance.index, while setupCutin and
			// setupName read CEventManager.instance.index.
			CStateEventManager state = CStateEventManager.instance;
			CTalkEventData.STalkInfo talkInfo = CEventManager.instance.eventData.talk[state.index];
			CFont talkView = CEventManager.instance.talkView;
			talkView.resetCounter();
			talkView.gradationMode = false;
			talkView.layer = ELayer.windowInfomation.getLayer();
			talkView.pos = position;
			talkView.scale = new Vector2(0.625f);
			talkView.sprite = CGame.sprite;
			talkView.text = talkInfo.text;
			talkView.color = talkInfo.color;
			// A limit under 120 lets the line stay up to 600 frames until input; a limit of 120 or
			// more expires as soon as minSleep passes.
			fixedExpires = (talkInfo.limit < 120) ? 600 : talkInfo.limit;
			minSleep = talkInfo.limit;
		}

		/// <summary>
		/// 状況に相応しいカットイン情報を設定します。
		/// </summary>
		private void setupCutin() {
			CEventManager manager = CEventManager.instance;
			int index = manager.index;
			CTalkEventData.SAssetDeployInfo[] cutinList = manager.eventData.deployCutin;
			for (int cnt = cutinList.Length, i = 0; i < cnt; i++) {
				CTalkEventData.SAssetDeployInfo info = cutinList[i];
				// Only deploy entries tagged with the current line index swap a cut-in's texture
				// and source rectangle.
				if (info.scene == index) {
					CEventCutin cutin =	CEventCutin.instance[info.target];
					cutin.texture = CONTENT.find(info.asset);
					cutin.srcRect = info.rect;
					cutin.nextState =
						(info.target < 2) ? CStateAnimation.playerFlipFace : CStateAnimation.enemyFlipFace;
				}
			}
			CTalkEventData.STalkInfo talkInfo = manager.eventData.talk[index];
			for (int i = CEventCutin.instance.Length; --i >= 0; ) {
				CEventCutin cutin = CEventCutin.instance[i];
				// Bit i of focus selects cut-in i. For example, focus 5 (binary 101) turns slots 0
				// and 2 to face the viewer and slots 1 and 3 away.
				bool face = (talkInfo.focus & (1 << i)) > 0;
				// Slots 0 and 1 use the player animations, and the rest use the enemy ones,
				// matching teardown.
				if (i < 2) {
					cutin.nextState =
						(!face) ?
						CStateAnimation.playerFlipBack : CStateAnimation.playerFlipFace;
				} else {
					cutin.nextState =
						(!face) ?
						CStateAnimation.enemyFlipBack : CStateAnimation.enemyFlipFace;
				}
			}
		}

		/// <summary>
		/// 状況に相応しい名前情報表示用のForagroundを生成します。
		/// </summary>
		private void setupName() {
			CEventManager manager = CEventManager.instance;
			int index = manager.index;
			CTalkEventData.SAssetDeployInfo[] nameList = manager.eventData.deployName;
			for (int cnt = nameList.Length, i = 0; i < cnt; i++) {
				CTalkEventData.SAssetDeployInfo info = nameList[i];
				if (info.scene == index) {
					IState createState = null;
					// Only targets 2 and 3 create a name gizmo; any other target is ignored.
					switch (info.target) {
						case 2:
							createState = CStateNameView.enemyJa;
							break;
						case 3:
							createState = CStateNameView.enemyEn;
							break;
					}
					if (createState != null) {
						// Each name gizmo is created at the origin and gets its texture and source
						// rectangle through anyData and values[0..3].
						CCharacter c = CGizmoManager.instance.create(createState, Vector2.Zero);
						c.anyData = (Texture2D)(CCache<Texture2D>)CONTENT.find(info.asset);
						c.values[4] = 1;	// 本来はIToggle.toggleResetValueの値を参照する。
						c.values[0] = info.rect.X;
						c.values[1] = info.rect.Y;
						c.values[2] = info.rect.Width;
						c.values[3] = info.rect.Height;
					}
				}
			}
		}
	}
}
