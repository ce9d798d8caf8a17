/*
 * Shows the three player pairs as menu items, and every item leads to game start. On setup it
 * locks the pairs that the release data does not yet allow for the chosen mode. Input handling is
 * left to defaultUpdate, which is given the state the entity came from.
 */
namespace brarozo.thM.state.menu.title.game
{
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.core;
using brarozo.thM.data;
using brarozo.thM.state.menu.core;
using Microsoft.Xna.Framework;

	/// <summary>
	/// プレイヤーキャラクター選択の状態を表すクラス。
	/// </summary>
	internal sealed class CAISelectPlayer : CAIStateBase
	{
		// ===========================================
		// - public static 定数(const)宣言
		// -------------------------------------------

		/// <summary>
		/// 1つのインスタンスを表す定数。
		/// </summary>
		/// <remarks>
		/// <para>IStateクラスはシングルトンとして扱われます。</para>
		/// <para>フィールドからのみ呼び出される場合、</para>
		/// <para>close メソッドは呼び出さないでください。</para>
		/// </remarks>
		public static readonly CAIStateBase instance = new CAISelectPlayer();

		/// <summary>
		/// 項目を <see cref="EPlayer"/> の順に設定します。
		/// </summary>
		private CAISelectPlayer() : base(items()) { }

		/// <summary>
		/// 自機の組を <see cref="EPlayer"/> の値の位置に並べた項目を返します。
		/// </summary>
		private static SData[] items()
		{
			// The array is indexed by the EPlayer value, so it needs the three members to cast to
			// 0, 1 and 2; a member cast to 3 or above would throw here.
			SData[] data = new SData[3];
			data[(int)EPlayer.nitoriMomiji] = new SData { caption = "Nitori & Momiji", description = "Nitori Kawashiro and Momiji Inubashiri.", next = core.CAIStateExecute.gameStart };
			data[(int)EPlayer.cirnoSuwako] = new SData { caption = "Cirno & Suwako", description = "Cirno and Suwako Moriya.", next = core.CAIStateExecute.gameStart };
			data[(int)EPlayer.keineMokou] = new SData { caption = "Keine & Mokou", description = "Keine Kamishirasawa and Fujiwara no Mokou.", next = core.CAIStateExecute.gameStart };
			return data;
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
			bool[]	extra	= CReleaseData.extra;
			int[]	stage	= CReleaseData.stage;
			int		number	= CAIStateSelectStage.instance.selected + 1;
			// Rebuilds the locked set on each entry. In extra mode index j is locked when extra[j]
			// is false, and in practice mode when the stage number (selected index plus one)
			// exceeds stage[j]. For example, selected index 2 gives number 3, so a pair with
			// stage[j] of 2 is locked. Both arrays need at least caption.Count entries.
			locked.Clear();
			for(int j = caption.Count; 0 <= --j; ) if(
				(CAIStateMain.instance.extra && !extra[j]) ||
				(CAIStateMain.instance.practice && number > stage[j])) locked.Add(j);
			base.setup(entity, privateMembers);
		}

		/// <summary>
		/// 最新の状態に更新します (以降の<see cref="draw"/>への引数設定などを含む)。
		/// </summary>
		/// <param name="entity">状態の処理を実行するエンティティ。<paramref name="entity"/>の型は実行時型チェックが行われるため、共変性の制限を受けません。</param>
		/// <param name="privateMembers">状態のスコープで共有する値。</param>
		/// <param name="gameTime">現在のゲーム時間。</param>
		public override void update(CEntity entity,
			object privateMembers, GameTime gameTime)
		{
			defaultUpdate(entity, entity.previousState);
			base.update(entity, privateMembers, gameTime);
		}
	}
}
