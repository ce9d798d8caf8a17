using System.Collections.Generic;
using brarozo.nineball.state;
using Microsoft.Xna.Framework;

namespace brarozo.thM.state.utils {
	///<summary>
	/// 銃口定義です。
	///</summary>
	///<remarks>
	/// 基本的にはすべて静的参照されます。
	///</remarks>
	partial class GunPortDefinition {

#if false // 別作品の試験用定義（BulletAim, MirasuGame など）。この作品の定義は ForAndroid 側にある
		///<summary>生成引数の組み合わせ</summary>
		///<remarks>
		/// 定義メソッドには type と args を定義して使用します。<para/>
		/// GunPortDefinition.ARGS_WAY_MAP["forRadial"]["wayFrom"] のようにして値を取得します。
		///</remarks>
		private static readonly Dictionary<string, Dictionary<string, object>>
		ARGS_WAY_MAP = new Dictionary<string, Dictionary<string, object>> {
			{"forRadial",
				new Dictionary<string, object> {
					{"wayFrom", 0f}, {"wayTo", 360f}, {"wayNum", 16}
				}
			}
		};

		///<summary>銃口データ定義</summary>
		///<remarks>キー値は自由にお使いください。</remarks>
		public static readonly Dictionary<string, GunPortData>
		GUNPORT = new Dictionary<string, GunPortData> {
			{ "testState", CreateGunPort(BulletAim.createQuadricForRadial,
				StateList.THM_GAME_STAGE, BossEnemyTestState.STATE,
				new Vector2(MirasuGame.MAP_SIZE_X_THIRD, 10.0f),
				new Vector2(0f, 3f), 90f, AngleType.Velocity, "SE_SHOT_N",
				ARGS_WAY_MAP["forRadial"])}
		};

		///<summary>弾データ定義</summary>
		///<remarks>キー値は自由にお使いください。</remarks>
		public static readonly Dictionary<string, List<GunPortBulletEvent>>
		BULLET = new Dictionary<string, List<GunPortBulletEvent>> {
			{ "testState", new List<GunPortBulletEvent> {
				CreateBulletEvent(0, 120, 10, GUNPORT["testState"]) }
			}
		};
#endif

		///<summary>銃口データ定義</summary>
		///<param name="method">定義メソッド</param>
		///<param name="mainState">親となるステート</param>
		///<param name="animeState">銃口アニメーション再生用ステート (なければ null)</param>
		///<param name="position">銃口位置</param>
		///<param name="velocity">弾基準進行方向</param>
		///<param name="angle">弾基準進行方向角度</param>
		///<param name="angleType">角度基準</param>
		///<param name="seName">撃ち出し SE 名</param>
		///<param name="args">定義メソッドへの引数</param>
		///<returns>設定された銃口データ</returns>
		public static GunPortData CreateGunPort(GunPortMethod method, IState mainState,
		IState animeState, Vector2 position, Vector2 velocity, float angle,
		AngleType angleType, string seName, Dictionary<string, object> args) {
			return new GunPortData(method, mainState, animeState, position,
			 -velocity, angle, angleType, seName, args);
		}

		///<summary>弾データ定義</summary>
		///<param name="startFrame">開始フレーム</param>
		///<param name="rangeFrame">期間 (-1 で無限)</param>
		///<param name="frequency">撃ち出し周波数</param>
		///<param name="gunPortData">適用銃口データ</param>
		///<returns>設定された弾データ</returns>
		public static GunPortBulletEvent CreateBulletEvent(int startFrame, int rangeFrame,
		int frequency, GunPortData gunPortData) {
			return new GunPortBulletEvent(startFrame, rangeFrame, frequency, gunPortData);
		}
	}
}
