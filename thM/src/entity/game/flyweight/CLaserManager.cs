/*
 * Pools laser objects in two separate instances, one for enemies and one for the player, each
 * built on a flyweight base that uses the constructor's factory for new CLaser objects. create
 * resets each laser it hands out, and the four-argument overload then sets its position, scale,
 * hit area and pending drawing state. hitTest scans the active lasers for contact with a
 * character. changeItem turns a live laser into a row of score items and then kills it.
 */
namespace brarozo.thM.entity.game.flyweight {
	using System;
	using brarozo.nineball.entity;
	using brarozo.nineball.state;
	using brarozo.nineball.util.math;
	using brarozo.thM.CL.entity.fryweight;
	using brarozo.thM.entity.game.flyweight.chr;
	using brarozo.thM.state.chr.item;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// レーザー 系統管理クラス。
	/// </summary>
	internal sealed class CLaserManager : CFlyweight<CLaser> {
		/// <summary>
		/// 敵用インスタンス
		/// </summary>
		public static readonly CLaserManager enemy = new CLaserManager();

		/// <summary>
		/// 自機用インスタンス
		/// </summary>
		public static readonly CLaserManager player = new CLaserManager();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		private CLaserManager()
			: base(() => new CLaser()) {
			// 処理無し
		}

		/// <summary>
		/// 既存オブジェクト取得もしくはプール保持数をオーバーしたときは新規作成します。<br />
		/// 使用中のオブジェクトは利用されない為、オーバーした場合はエラー のち 新規作成します。
		/// </summary>
		/// <param name="state">作成時のステート</param>
		/// <returns>作成された オブジェクト</returns>
		public override CLaser create(IState state) {
			// The base may hand back a pooled laser, so resetParameters clears the values left
			// over from its earlier use.
			CLaser laser = base.create(state);
			laser.resetParameters();
			return laser;
		}

		/// <summary>
		/// レーザー 作成
		/// </summary>
		/// <param name="mainState">メインステート</param>
		/// <param name="graphicState">描画ステート</param>
		/// <param name="pos">位置</param>
		/// <param name="scale">当たり判定の大きさ</param>
		/// <returns>レーザー 作成オブジェクト</returns>
		public CLaser create(IState mainState, IState graphicState, Vector2 pos, Vector2 scale) {
			CLaser laser = create(mainState);
			laser.position = pos;
			laser.scale = scale;
			laser.hitArea = scale.X * CLaser.SCALE_HITAREA;
			laser.aiGraphics.nextState = graphicState;
			return laser;
		}

		/// <summary>
		/// 当たり判定の結果を取得
		/// </summary>
		/// <param name="chr">判定を行いたい対象物</param>
		/// <param name="laser">当たったオブジェクト</param>
		/// <returns>判定の結果</returns>
		public int hitTest(CCharacter chr, ref CLaser laser) {
			// Scans from the last active laser down to index 0. The first result is always taken;
			// a negative result can be replaced only by a 1, and a 1 ends the scan. While the
			// result is still zero, laser is overwritten with each laser examined, so on a zero
			// result it holds the laser at index 0.
			int result = 0;
			int counter = taskManager.Count;
			while ((counter -= 1) >= 0) {
				var compareLaser = (CLaser)taskManager[counter];
				int hitInfo = compareLaser.hitTest(chr);
				if (result == 0 || result < 0 && hitInfo == 1) {
					laser = compareLaser;
					result = hitInfo;
				}
				if (result == 1) {
					laser = compareLaser;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// 弾の状態をチェックし、必要ならアイテムに変更します。
		/// </summary>
		public static readonly Action<IEntity> changeItem = e => {
			var entity = (CLaser)e;
			// Only a laser that still has a state and positive life is converted; any other laser
			// is left as it is.
			if(!entity.emptyState && entity.life > 0) {
				// Items are placed every 20 units of index along scale.Y. The do-while always
				// drops at least one: a length of 50 gives index 0, 20 and 40, so three items, and
				// a length of 0 still gives one.
				float length = entity.scale.Y, index = 0;
				do {
					float param = CInterpolate.amountLinear(index, length);
					Vector2 pos = Vector2.Lerp(entity.position, entity.head, param);
					((CChrFlyweightManager<CItem>)CItemManager.instance).create(CStateItemScore.instance, pos);
				} while((index += 20f) < length);
				// The laser is killed only after all of its items exist, so its position and head
				// stay valid throughout the loop.
				entity.kill();
			}
		};
	}
}
