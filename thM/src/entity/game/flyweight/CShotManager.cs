namespace brarozo.thM.entity.game.flyweight
{
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.item;
	using brarozo.thM.state.chr.shot;
	using Microsoft.Xna.Framework;
	using System;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// 弾マネージャ
	/// </summary>
	internal sealed class CShotManager : CChrFlyweightManager<CShot>
	{
		/// <summary>
		/// 敵マネージャのインスタンスを表します。
		/// </summary>
		public static readonly CShotManager enemy = new CShotManager();
		/// <summary>
		/// プレイヤーマネージャのインスタンスを表します。
		/// </summary>
		public static readonly CShotManager player = new CShotManager();
		/// <summary>
		/// アイテム化アクション
		/// </summary>
		public static readonly Action<IEntity> changeItem = _changeItem;
		/// <summary>
		/// 全員殺す(Kill)アクション
		/// </summary>
		public static readonly Action<IEntity> allKill = e => ((CCharacter)e).kill();
		/// <summary>
		/// コンストラクタの可視性はprivateに制限されています。一つのインスタンスへのアクセスには
		/// インスタンスフィールドをお使いください。
		/// </summary>
		private CShotManager() :
			base(() => new CShot())
		{
		}
		/// <summary>
		/// 使用中のテーブルエントリをすべて未使用状態にします。
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
		}
		/// <summary>
		/// 弾を作成します。
		/// </summary>
		/// <param name="mainState">弾の状態。</param>
		/// <param name="animeState">画像回転の状態（「スタティック」固定推奨）</param>
		/// <param name="pos">弾の表示位置。</param>
		/// <returns>弾の参照。</returns>
		public CShot create(IState mainState, IState animeState, Vector2 pos)
		{
			CShot shot = create(mainState, pos);
			shot.aiGraphics.nextState = animeState;
			return shot;
		}
		/// <summary>
		/// 遅延出現弾を作成します。
		/// </summary>
		/// <param name="mainState">弾の状態。</param>
		/// <param name="animeState">画像回転の状態（「スタティック」固定推奨）</param>
		/// <param name="pos">弾の表示位置。</param>
		/// <returns>弾の参照。</returns>
		public CShot createDelayShot(IState mainState, IState animeState,
				Vector2 pos)
		{
			// The default delay is 15 updates, which is half a second at the 30 updates per second
			// given below.
			return createDelayShot(mainState, animeState, pos, 15);
		}
		/// <summary>
		/// 遅延出現弾を作成します。
		/// </summary>
		/// <param name="mainState">弾の状態。</param>
		/// <param name="animeState">画像回転の状態（「スタティック」固定推奨）</param>
		/// <param name="pos">弾の表示位置。</param>
		/// <param name="delay">弾が出現するまでの時間(Update処理　30回で1秒)。</param>
		/// <returns>弾の参照。</returns>
		public CShot createDelayShot(IState mainState, IState animeState,
				Vector2 pos, int delay)
		{
			// The construction state is committed at once, so the shot is in it from this update
			// on. The main state is then queued and takes over after delay updates.
			CShot result = create(mainState, pos);
			result.nextState = CStateConstruction.instance;
			result.commitNextState(true);
			result.delayChangeState = delay;
			result.nextState = mainState;
			// The animation state is queued separately on the graphics entity and is not held back
			// by the delay.
			result.aiGraphics.nextState = animeState;
			return result;
		}
		/// <summary>
		/// 指定された座標の指定された半径以内にある弾に、指定されたアクションを実行します。
		/// </summary>
		/// <param name="center">基点座標。</param>
		/// <param name="radiusSquared">半径rの二乗。</param>
		/// <param name="action">実行するアクション。</param>
		/// <returns>範囲内に存在した弾の数。</returns>
		public int ForEachInArea(Vector2 center, float radiusSquared, Action<IEntity> action)
		{
			// Only entries whose state is not CState.empty are tested or counted. The distance
			// test is strict, so a shot exactly on the radius is left out.
			int result = 0;
			// The radius is passed squared, so no square root is needed: a radius of 20 is passed
			// as 400.
			ForEach(
				e =>
				{
					CCharacter chr = (CCharacter)e;
					if (chr.currentState != CState.empty &&
							Vector2.DistanceSquared(chr.position, center) < radiusSquared)
					{
						result++;
						action(e);
					}
				});
			return result;
		}
		/// <summary>
		/// 弾をアイテム化する際のアクションです。
		/// </summary>
		/// <param name="entity">弾のエンティティ。</param>
		[SuppressMessage("Microsoft.Design", "CA1062: ValidateArgumentsOfPublicMethods")]
		private static void _changeItem(IEntity entity)
		{
			// The shot is killed and one score item appears at its position, so each converted
			// shot yields exactly one item.
			CShot shot = (CShot)entity;
			shot.kill();
			CItemManager.instance.create(CStateItemScore.instance, shot.position);
		}
	}
}
