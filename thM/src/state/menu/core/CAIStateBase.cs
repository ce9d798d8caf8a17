namespace brarozo.thM.state.menu.core {
    using System;
    using System.Collections.Generic;
    using brarozo.nineball.data.input;
    using brarozo.nineball.entity;
    using brarozo.nineball.entity.manager;
    using brarozo.nineball.state;
    using brarozo.nineball.state.manager.task;
    using brarozo.nineball.util;
    using brarozo.nineball.util.math;
    using brarozo.nineball.util.storage;
    using brarozo.thM.core;
    using brarozo.thM.data;
    using brarozo.thM.data.durable;
    using brarozo.thM.entity.menu;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// <para>メニュー項目/タブがパッカーンしたり入れ替わったり増減したりする処理を実装した基本ステートクラス。</para>
    /// <para>Basic state class implemented the explosion vanishing/swapping/changing of menu items/tabs.</para>
    /// </summary>
    internal abstract class CAIStateBase : CState<CEntity, object> {

        /// <summary>
        /// <para>メニュー最上部の座標Y。</para>
        /// <para>Axis Y of the top of the menu.</para>
        /// </summary>
        public const float MENU_TOP = 200f;

        /// <summary>
        /// <para>メニュー最下部の座標Y。</para>
        /// <para>Axis Y of the bottom of the menu.</para>
        /// </summary>
        public const float MENU_BOTTOM = 448f;

        /// <summary>
        /// <para>デバッグを行うかどうか。</para>
        /// <para>Whether to debug.</para>
        /// </summary>
        protected const bool DEBUG = false;

        /// <summary>
        /// <para>チートを行うかどうか。</para>
        /// <para>Whether to cheat.</para>
        /// </summary>
        protected const bool CHEAT = false;

        /// <summary>
        /// <para>Windows 環境かどうか。</para>
        /// <para>Whether it is Windows.</para>
        /// </summary>
        protected const bool WINDOWS = true;

        /// <summary>
        /// <para>非ロック時の項目を格納する List。</para>
        /// <para>List containing an item at the time of the lock ex.</para>
        /// </summary>
        protected readonly List<int> locked;

        /// <summary>
        /// <para>見出し項目を格納する List。</para>
        /// <para>List containing the cue item.</para>
        /// </summary>
        protected readonly List<string> caption;

        /// <summary>
        /// <para>説明項目を格納する List。</para>
        /// <para>List containing a description item.</para>
        /// </summary>
        protected readonly List<string> description;

        /// <summary>
        /// <para>遷移先ステートクラスを格納する List。</para>
        /// <para>List it transfers the destination state class to contain.</para>
        /// </summary>
        protected readonly List<IState> next;

        /// <summary>
        /// <para>決定キー押下状況を判定するデリゲート。</para>
        /// <para>Delegate judging a determination key press situation.</para>
        /// </summary>
        private Func<SInputInfo, int, int, bool> m_validatePushEnter;

        /// <summary>
        /// <para>現在の選択位置。</para>
        /// <para>Current option position.</para>
        /// </summary>
        private int m_selected;

        /// <summary>
        /// SE:項目の選択音
        /// </summary>
        protected readonly String seSelectAssetName = EAudioIndexExtension.getAsset(EAudioIndex.select00);

        /// <summary>
        /// SE:項目や表示の中止音
        /// </summary>
        protected readonly String seCancelAssetName = EAudioIndexExtension.getAsset(EAudioIndex.cancel00);

        /// <summary>
        /// SE:項目の決定音
        /// </summary>
        protected readonly String seEnterAssetName = EAudioIndexExtension.getAsset(EAudioIndex.ok00);

        /// <summary>
        /// メニュー項目を左から右に移動させるキーのリピート情報。
        /// </summary>
        protected readonly IList<SInputInfo> inputData = ((nineball.entity.input.CInputEmptyAdapter)CInput.instance.collection).buttonList;

        /// <summary>
        /// 解説文の描画 Z座標。
        /// </summary>
        private readonly float LAYER_DESC = ELayerExtention.getLayer(ELayer.frameInfomation);

        /// <summary>
        /// <para>コンストラクタ。</para>
        /// <para>Constructor.</para>
        /// </summary>
        /// <param name="data">
        /// <para>メニュー画面表示用データ。</para>
        /// <para>Menu screen display data.</para>
        /// </param>
        protected CAIStateBase(SData[] data) {
            // Indices of locked entries are collected rather than a flag per item, so deploy and
            // the cursor loop can test membership directly. Caption, description and next stay
            // parallel: entry i of each belongs to data[i].
            int length = data.Length;
            List<int> objLocked = new List<int>(length);
            List<string> objCaption = new List<string>(length);
            List<string> objDescription = new List<string>(length);
            List<IState> objNext = new List<IState>(length);
            for(int index = 0; index < length; ++index) {
                SData work = data[index];
                // Stores the position in data, not the item, so a later Contains(selected)
                // compares cursor indices.
                if(work.locked) { objLocked.Add(index); }
                objCaption.Add(work.caption);
                objDescription.Add(work.description);
                objNext.Add(work.next);
            }
            locked = objLocked;
            caption = objCaption;
            description = objDescription;
            next = objNext;
            // Enter starts as a single-press check; a subclass opts into held-key repeat by
            // setting this to true.
            allowEnterLoop = false;
        }

        /// <summary>
        /// <para>現在の選択位置。</para>
        /// <para>Current option position.</para>
        /// </summary>
        public int selected {
            get { return m_selected; }
            // Negative values are raised to 0. No upper bound is applied here, so callers keep the
            // value below the heading count.
            protected set { m_selected = Math.Max(value, 0); }
        }

        /// <summary>
        /// <para>決定キーの押しっぱなし状態を認めるかどうか。</para>
        /// <para>Whether it admits a determined key pressing fastened state.</para>
        /// </summary>
        protected bool allowEnterLoop {
            set {
                // true: Enter also fires repeatedly while held, paced by delay and interval.
                // false: only the press itself counts, and delay and interval are ignored.
                m_validatePushEnter = value ?
                    (data, delay, interval) => data.pushLoopZ(delay, interval) : // ※Ｚキーにジャックされています。
                    new Func<SInputInfo, int, int, bool>((data, delay, interval) => data.push);
            }
        }

        /// <summary>
        /// <para>見出し項目を格納した List を取得する。</para>
        /// <para>Acquire a List containing a heading item.</para>
        /// </summary>
        protected static readonly List<CMenuSpriteFont> headingList = new List<CMenuSpriteFont>();

        /// <summary>
        /// <para>非ロック時の項目を格納した List。</para>
        /// <para>List containing an item at the time of the lock ex.</para>
        /// </summary>
        protected static readonly List<int> lockedList = new List<int>();

        /// <summary>
        /// <para>遷移先ステートクラスを格納した List。</para>
        /// <para>List it transfers the destination state class to contain.</para>
        /// </summary>
        protected static readonly List<IState> nextStateList = new List<IState>();

        /// <summary>
        /// <para>メニュー表示タスク群に使用するマネージャ。</para>
        /// <para>Manager containing a heading item.</para>
        /// </summary>
        protected static readonly CTaskManager mgrMenuTask = new CTaskManager(CStateAutoReject.emptyState);

        /// <summary>
        /// <para>ステートの初期化処理を実装します。</para>
        /// <para>Implementation state state initialization process.</para>
        /// </summary>
        /// <param name="entity">
        /// <para>元になるエンティティクラス。</para>
        /// <para>Original entity class.</para>
        /// </param>
        public override void setup(CEntity entity, object privateMembers) {
            // The heading, locked and next lists are static and shared by every menu state, and
            // this appends to them. Setup therefore expects remove to have emptied them, or the
            // indices stored in locked would point at older headings.
            SpriteFont font = CONTENT.texFontMenu;
            for(int index = 0; index < caption.Count; ++index) {
                headingList.Add(new CMenuSpriteFont(font, caption[index]));
            }
            lockedList.AddRange(locked);
            nextStateList.AddRange(next);
            // Must follow the AddRange calls: deploy reads lockedList and headingList by index.
            deploy();
        }

        /// <summary>
        /// <para>ステートの更新処理を実装します。</para>
        /// <para>Implement update processing state.</para>
        /// </summary>
        /// <param name="entity">
        /// <para>元になるエンティティクラス。</para>
        /// <para>Original entity class.</para>
        /// </param>
        public override void update(CEntity entity, object privateMembers, GameTime gameTime) {
            mgrMenuTask.update(gameTime);
        }

        /// <summary>
        /// <para>ステートの描画処理を実装する。</para>
        /// <para>Draw processing is implemented in the state.</para>
        /// </summary>
        /// <param name="entity">
        /// <para>元になるエンティティクラス。</para>
        /// <para>Original entity class.</para>
        /// </param>
        /// <param name="gameTime">
        /// <para>ゲーム時間のスナップショット。</para>
        /// <para>Snapshot of game time.</para>
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "2"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0")]
        public override void draw(CEntity entity, object privateMembers, GameTime gameTime) {
            mgrMenuTask.draw(gameTime);
            // Guards only the empty case. description[selected] still needs selected below
            // description.Count.
            if (description.Count > 0) {
                CGame.sprite.add(CONTENT.texFontMenu, description[selected], new Vector2(160, 430),
                    Color.White, 0, Vector2.Zero, new Vector2(0.5f), SpriteEffects.None,
                    LAYER_DESC, SpriteBlendMode.AlphaBlend);
            }
        }

        /// <summary>
        /// <para>ステートを実行する前後の処理を実装する。</para>
        /// <para>Implementing process before and after executing the state.</para>
        /// </summary>
        /// <param name="entity">
        /// <para>元になるエンティティクラス。</para>
        /// <para>Original entity class.</para>
        /// </param>
        /// <param name="nextState">
        /// <para>次に実行するステートクラス。</para>
        /// <para>Item to be executed next state class.</para>
        /// </param>
        public override void teardown(CEntity entity, object privateMembers, IState nextState) {
            // Moving to another menu state keeps the shared task manager and its headings alive,
            // so outgoing headings can finish while the next menu deploys. Only leaving the menu
            // family tears them down.
            if(!(nextState is CAIStateBase)) { getOut(entity, nextState); }
        }

        /// <summary>
        /// <para>退場処理を実装する。</para>
        /// <para>Implement process Exit.</para>
        /// </summary>
        /// <param name="entity">
        /// <para>元になるエンティティクラス。</para>
        /// <para>Original entity class.</para>
        /// </param>
        /// <param name="nextState">
        /// <para>次に実行するステートクラス。</para>
        /// <para>Item to be executed next state class.</para>
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "2"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0")]
        protected virtual void getOut(CEntity entity, IState nextState) {
            mgrMenuTask.Dispose();
            // Reset after Dispose so the shared manager, reused by the next menu setup, starts
            // with the empty state as its target.
            mgrMenuTask.nextState = CStateAutoReject.emptyState;
        }

        /// <summary>
        /// <para>配置の見出し項目入場処理。</para>
        /// <para>Arrangement of heading item entrance processing.</para>
        /// </summary>
        protected void deploy() {
            int max = headingList.Count;
            // Runs before positioning, so locked headings are already marked when they are added
            // to the task manager.
            for(int index = 0; index < lockedList.Count; ++index) {
                headingList[lockedList[index]].locked = true;
            }
            // Throws if headingList is empty or selected is not below its count.
            headingList[selected].selected = true;
            for(int index = 0; index < max; ++index) {
                CMenuSpriteFont target = headingList[index];
                // X blends from 48 toward 32 while Y blends from MENU_TOP toward MENU_BOTTOM. An
                // amount of 0.5 gives (40, 324).
                float amount = CInterpolate.amountLinearClamp(index, max);
                target.pos = new Vector2(MathHelper.Lerp(48, 32, amount),
                    MathHelper.Lerp(MENU_TOP, MENU_BOTTOM, amount));
                mgrMenuTask.Add(target);
            }
        }

        /// <summary>
        /// <para>配置の見出し項目退場処理。</para>
        /// <para>Deployment exit heading item processing.</para>
        /// </summary>
        /// <param name="keepSelected">
        /// <para>選択中項目の退場を保留するかどうか。</para>
        /// <para>Whether to suspend the exit option middle.</para>
        /// </param>
        protected void remove(bool keepSelected) {
            int length = headingList.Count;
            while((--length) >= 0) {
                CMenuSpriteFont heading = headingList[length];
                // Headings are not removed from mgrMenuTask here. They only get timer 60 while the
                // task manager keeps updating and drawing them.
                heading.timer = 60;
                // With keepSelected true, the chosen heading keeps its selected flag through the
                // exit.
                if(!keepSelected) { heading.selected = false; }
            }
            // Clearing all three lists is what lets the next setup append fresh entries starting
            // at index 0.
            headingList.Clear();
            nextStateList.Clear();
            lockedList.Clear();
        }

        /// <summary>
        /// <para>キャンセルキーと決定キーのチェックを行う。</para>
        /// <para>Make the check of the cancel key and the deterministic key.</para>
        /// </summary>
        protected virtual int checkInput() {
            // Returns 1 for Enter, -1 for cancel, 0 otherwise. All input is ignored while the
            // guide overlay is visible.
            int judge = 0;
            if(!CGuideWrapper.instance.IsVisible) {
                CPreferenceData preferenceData = CGame.preferenceData.data;
                SInputInfo inputInfo = inputData[0];
                // The sign of the Y component of button 0 picks the direction: negative moves the
                // cursor by -1, positive by +1.
                int work = Math.Sign(inputInfo.velocity.Y);
                bool push = inputInfo.pushLoop((int)preferenceData.keyRepeatDelay, (int)preferenceData.keyRepeatInterval);
                bool right = work < 0 && push;
                bool left = work > 0 && push;
                if(right || left) {
                    int maxHeading = headingList.Count;
                    CGame.se.play(seSelectAssetName);
                    headingList[selected].selected = false;
                    // Steps once, then keeps stepping in the same direction while the landing
                    // index is locked, so the cursor never rests on a locked heading.
                    do {selected = (int)CMisc.clampLoop((selected + (left ? 1 : -1)), 0, maxHeading);
                    } while(lockedList.Contains(selected));
                    headingList[selected].selected = true;
                }
                // Checked after the cursor move, so Enter in the same frame applies to the new
                // selection. Enter also wins over cancel when both are pressed.
                if(m_validatePushEnter(inputData[6], (int)preferenceData.keyRepeatDelay, (int)preferenceData.keyRepeatInterval)) {
                    judge = 1;
                } else if(inputData[7].push || inputData[5].push) {
                    judge = -1;
                }
            }
            return judge;
        }

        /// <summary>
        /// <para>定形的なチェック処理を行う。</para>
        /// <para>Perform the form of the check process.</para>
        /// </summary>
        /// <param name="entity">
        /// <para>元になるエンティティクラス。</para>
        /// <para>Original entity class.</para>
        /// </param>
        /// <param name="backState">
        /// <para>キャンセル時に遷移するステートクラス。</para>
        /// <para>Item that transitions to cancel that state class.</para>
        /// </param>
        /// <returns>
        /// <para>-1:白紙撤回 0:変更なし 1:決定</para>
        /// <para>-1:Withdrawal     1:Decide 0:Unchanged</para>
        /// </returns>
        protected int defaultUpdate(IEntity entity, IState backState) {
            // On decide or cancel this sets the entity's next state, plays a sound and clears the
            // shared lists.
            int state = checkInput();
            if (state > 0) {
                // 項目決定
                CGame.se.play(seEnterAssetName);
                // Must come before remove: remove clears nextStateList, and this lookup would then
                // fail.
                entity.nextState = nextStateList[selected];
                remove(true);
            } else if (state < 0) {
                // 前の項目に戻る
                CGame.se.play(seCancelAssetName);
                entity.nextState = backState;
                // false clears every selected flag, so no heading stays highlighted on the way
                // back.
                remove(false);
            }
            return state;
        }

        /// <summary>
        /// <para>処理で用いる情報を格納した内部構造体。</para>
        /// <para>Inside structure containing the information used in processing.</para>
        /// </summary>
        protected struct SData {

            // メンバ全般
            public bool locked;
            /// <summary>
            /// Becomes next[i] and, for the chosen heading, the entity's next state in
            /// defaultUpdate.
            /// </summary>
            public IState next;
            public string caption;
            public string description;
        }
    }
}
