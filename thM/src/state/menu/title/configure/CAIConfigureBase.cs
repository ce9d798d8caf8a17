/*
 * Lays out one value font per menu entry, shows them while the state is active and turns input
 * into enter or cancel actions. A positive checkInput result plays the enter sound and calls the
 * subclass's onEnter, and a negative one plays the cancel sound and moves to cancelState. Leaving
 * the state removes the fonts and saves the preference data, so every exit writes the settings.
 * Subclasses supply onEnter and may override cancelState, and assignData is a shared item table
 * for the button assignment screen.
 */
namespace brarozo.thM.state.menu.title.configure
{

using System.Collections.Generic;
using brarozo.nineball.data.content;
using brarozo.nineball.entity;
using brarozo.nineball.entity.fonts;
using brarozo.nineball.state;
using brarozo.nineball.util.math;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.state.menu.core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

	/// <summary>
	/// 各種設定値の状態を表す基礎クラス。
	/// </summary>
	internal abstract class CAIConfigureBase : CAIStateBase
	{
		// ===========================================
		// - protected 変数
		// -------------------------------------------

		/// <summary>
		/// 設定値を表示するフォントの一覧。
		/// </summary>
		protected readonly List<CFont> values;

		/// <summary>
		/// ボタン割り当て画面の項目 (割り当て 1～7 と完了)。
		/// </summary>
		protected static readonly SData[] assignData = {
			new SData { caption = "Shot", description = "Press the button for shot." },
			new SData { caption = "Bomb", description = "Press the button for bomb." },
			new SData { caption = "Slow", description = "Press the button for slow move." },
			new SData { caption = "Skip", description = "Press the button for skipping talk." },
			new SData { caption = "Pause", description = "Press the button for pause." },
			new SData { caption = "Enter", description = "Press the button for menu enter." },
			new SData { caption = "Cancel", description = "Press the button for menu cancel." },
			new SData { caption = "Done", description = "The assignment is saved." } };

		// ===========================================
		// - protected 関数
		// -------------------------------------------
		/// <summary>
		/// 状態終了後の状態を取得します(このクラスでは<see cref="brarozo.thM.state.menu.title.configure.CAIConfigureRoot.instance"/>)。
		/// </summary>
		public virtual IState cancelState { get { return CAIConfigureRoot.instance; } }

		/// <summary>
		/// Enterキーが押された時の処理を行います。
		/// </summary>
		/// <param name="entity">状態の処理を実行するエンティティ。<paramref name="entity"/>の型は実行時型チェックが行われるため、共変性の制限を受けません。</param>
		protected abstract void onEnter(CEntity entity);

		// ===========================================
		// - public/protected 関数
		// -------------------------------------------
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="data">設定値の文字列に対応するデータ。</param>
		protected CAIConfigureBase(SData[] data) : base(data)
		{
			// Creates one font per data entry, so values holds exactly data.Length fonts and index
			// i matches entry i; an empty array makes no fonts.
			values = new List<CFont>();
			int num = data.Length;
			for(int i = 0; i < num; ++i)
			{
				float rate = CInterpolate.amountLinearClamp(i, num);
				CFont font = new CFont(CONTENT.texFontMenu);
				font.scale = new Vector2(0.8f);
				font.color = new Color(255, 192, 160);
				font.sprite = CGame.sprite;
				font.layer = ELayer.frameInfomation.getLayer();
				// Lerp places each font on a line through the rate taken from its index and the
				// count: at rate 0 it sits at (MENU_BOTTOM, 200) and at rate 1 at (496,
				// MENU_BOTTOM).
				font.pos = new Vector2(
					MathHelper.Lerp(MENU_BOTTOM, 496, rate),
					MathHelper.Lerp(200, MENU_BOTTOM, rate));
				values.Add(font);
			}
			allowEnterLoop = true;
		}

		// ===========================================
		// - public 関数
		// -------------------------------------------
		/// <summary>
		/// この状態を開始する際に必要な処理を行います。
		/// </summary>
		/// <param name="entity">状態の処理を実行するエンティティ。<paramref name="entity"/>の型は実行時型チェックが行われるため、共変性の制限を受けません。</param>
		/// <param name="privateMembers">状態のスコープで共有する値。</param>
		public override void setup(CEntity entity, object privateMembers)
		{
			// Registers every value font with the menu task manager before base.setup runs, with
			// gradation switched off on each; teardown removes the same fonts.
			for(int i = values.Count; 0 <= --i; )
			{
				CFont font = values[i];
				font.gradationMode = false;
				mgrMenuTask.Add(font);
			}
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// 最新の状態に更新します (以降の<see cref="draw"/>への引数設定などを含む)。
		/// </summary>
		/// <param name="entity">状態の処理を実行するエンティティ。<paramref name="entity"/>の型は実行時型チェックが行われるため、共変性の制限を受けません。</param>
		/// <param name="privateMembers">状態のスコープで共有する値。</param>
		/// <param name="gameTime">現在のゲーム時間。</param>
		public override void update(CEntity entity, object privateMembers, GameTime gameTime)
		{
			// A positive result counts as enter, a negative one as cancel, and zero means no input
			// on this call; base.update runs in every case, even after cancel.
			int result = checkInput();
			if(0 < result)
			{
				CGame.se.play(seEnterAssetName);
				onEnter(entity);
			}
			else if(result < 0)
			{
				CGame.se.play(seCancelAssetName);
				// Cancel sets the next state to cancelState, which is the configure root unless a
				// subclass overrides it, and then calls remove(false).
				entity.nextState = cancelState;
				remove(false);
			}
			base.update(entity, privateMembers, gameTime);
		}

		/// <summary>
		/// 状態終了時に，必要な設定を行います。
		/// </summary>
		/// <param name="entity">状態の処理を実行するエンティティ。<paramref name="entity"/>の型は実行時型チェックが行われるため、共変性の制限を受けません。</param>
		/// <param name="privateMembers">状態のスコープで共有する値。</param>
		/// <param name="nextState">次の状態。</param>
		public override void teardown(CEntity entity, object privateMembers, IState nextState)
		{
			// Removes the fonts added in setup, then saves the preference data so changes persist
			// on every exit from the state.
			for(int i = values.Count; 0 <= --i; ) mgrMenuTask.Remove(values[i]);
			CGame.preferenceData.save();
			base.teardown(entity, privateMembers, nextState);
		}
	}
}
