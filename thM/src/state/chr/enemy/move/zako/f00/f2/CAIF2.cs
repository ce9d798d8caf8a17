/*
 * Entry state for a small enemy type. setup sets maxLife 0x7f and decay 1, trims the AI list to
 * one slot and queues this instance's next state in it, then runs the base setup. teardown drops a
 * big point item and a second item only when the enemy's life is at or below zero, then runs the
 * base cleanup. The four static instances differ only in which TimedShotState they chain into.
 */
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight;
using brarozo.thM.state.chr.enemy.move.zako.Drop.Descent;
using brarozo.thM.state.chr.item;
namespace brarozo.thM.state.chr.enemy.move.zako.f00.f2
{
    #region -using所属によるCのネーミング規則違反-

	using CEnemy = thM.entity.game.flyweight.chr.CEnemy;

	#endregion

	/// <summary>敵機00aザコの↑移動処理2型を担当するstate用クラス。</summary>
	internal sealed class CAIF2 : CStateBase
    {
        #region フィールド
        //*************************************************************************
        // 制御
        //*************************************************************************

		/// <summary>次の状態。</summary>
		private readonly IState nextState;

		#endregion

		#region コンストラクタ

		/// <summary>敵機00aザコの↑移動処理2型を担当するstate用クラスの
		/// インスタンスを構築します。</summary>
		/// <param name="nextState">次の状態。</param>
		private CAIF2(IState nextState)
		{
			// Fixed per instance; each of the four static fields passes a different
			// TimedShotState.
			this.nextState = nextState;
		}

		#endregion

		#region メソッド
		#region ■制御
		//*************************************************************************
		// 制御
		//*************************************************************************

        /// <summary>状態に入る時、一度だけ呼ばれます。初期化処理を担当します。
        /// </summary>
        /// <param name="entity">操作対象。</param>
        /// <param name="privateMembers">状態専用データ。
        /// インスタンス化されていない場合 null 。</param>
        public override void setup(CEnemy entity,
                                           object privateMembers)
        {
            // 0x7f is 127.
            entity.maxLife = 0x7f;

            #region decay値

            entity.decay = 1f;

			#endregion

			// The list is cut to one slot before slot 0 is written, so only the chained state
			// remains queued.
			entity.aiList.Count = 1;

			#region 次の処理

			// Queued on the AI slot rather than entered here, so setup completes first.
			entity.aiList[0].nextState = nextState;

			#endregion

			// Base setup runs after the fields above are set.
			base.setup(entity, privateMembers);
        }

		/// <summary>毎フレームの処理の最初に呼ばれます。後片付け担当です。</summary>
		/// <param name="entity">操作対象。</param>
		/// <param name="privateMembers">状態専用データ。
		/// 存在しない場合 null 。</param>
		/// <param name="nextState">
		/// 次の状態 (引数を持たないコンストラクタによるインスタンス)。</param>
		public override void teardown(
			CEnemy entity, object privateMembers, IState nextState)
		{
			// Drops happen only at life 0 or below; leaving with life left drops nothing.
			if (0 >= entity.life)
			{
				// アイテムを出現させます
				((CChrFlyweightManager<CItem>)CItemManager.instance).create(
					CStateItemPoint.big, entity.position);
				// A second drop at the same position, with the value 1.
				CItemManager.instance.create(entity.position, 1);
			}

			// Base cleanup runs after the drops, using the position read above.
			base.teardown(entity, privateMembers, nextState);
		}

		#endregion
		#endregion

		#region 固有 static readonly メンバ変数

		/// <summary>
		/// 円運動(範囲:1)。
		/// </summary>
		public static readonly IState<CEnemy, object> circle =
			new CAIF2(TimedShotState.circle);

		/// <summary>
		/// 方向転換運動(範囲:1)。
		/// </summary>
		public static readonly IState<CEnemy, object> direction =
			new CAIF2(TimedShotState.direction);
		
		/// <summary>
		/// 円運動(範囲:2)。
		/// </summary>
		public static readonly IState<CEnemy, object> circle2 =
			new CAIF2(TimedShotState.circle2);
		
		/// <summary>
		/// 方向転換運動(範囲:2)。
		/// </summary>
		public static readonly IState<CEnemy, object> direction2 =
			new CAIF2(TimedShotState.direction2);

		#endregion
	}
}
