using brarozo.nineball.data.content;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace brarozo.thM.data {
	/// <summary>
	/// コンテンツキャッシュを使用可能な定数
	/// </summary>
	static class CONTENT {
		/// <summary>
		/// Content managerを設定します。
		/// </summary>
		/// <param name="mgrContent">コンテンツをロードする際に使用するContent Manager</param>
		public static void setContentManager(ContentManager mgrContent) {
			// GetFields() with no binding flags returns only public fields. Because the class is
			// static, every one of them is a static field, so each public cache declared below is
			// visited here. A cache made private or internal is skipped: it never receives a
			// manager, and find cannot see it either. Reading a field through reflection runs the
			// class's static initializers first, so every cache already exists when the loop
			// reaches it. The runtime does not promise that fields come back in declaration order,
			// so nothing here may depend on which cache is set first.
			foreach(System.Reflection.FieldInfo fi in typeof(CONTENT).GetFields()) {
				// The cast is not guarded, so every public field of this class must hold an
				// ICache. Adding a public field of any other type, including a public const, makes
				// this line throw InvalidCastException partway through the loop. The caches after
				// that field are then left without a manager. A field whose value is null passes
				// the cast and then fails on the next line with NullReferenceException. GetValue
				// is given null as the target because the fields are static.
				ICache c = (ICache)fi.GetValue(null);
				// Every cache gets the same ContentManager instance. Calling this again replaces
				// the manager on every cache, and passing null stores null on every cache. This
				// step only stores the manager and loads nothing.
				c.mgrContent = mgrContent;
			}
		}

		/// <summary>
		/// コンテンツキャッシュを検索
		/// </summary>
		/// <param name="asset">アセット名</param>
		/// <returns>見つけたらそのアセット名に関連付けられた
		/// ICacheクラス、見つからなかったらnull</returns>
		public static ICache find(string asset) {
			// Stays null when no field's asset matches, so a name that no cache uses comes back as
			// null rather than an exception. Callers must check for null before using the result.
			ICache retCache = null;
			// The same rules as in setContentManager apply: only public fields are searched, and
			// each must hold a non-null ICache, or the lookup throws instead of returning null.
			// There is no early exit, so every call walks all fields through reflection. With N
			// public fields, one lookup always costs N GetValue calls and N comparisons, whether
			// the match is the first field or the last.
			foreach(System.Reflection.FieldInfo fi in typeof(CONTENT).GetFields()) {
				// Reading the field here may be the first touch of the class, and in that case it
				// runs the static initializers before the value is returned.
				ICache c = (ICache)fi.GetValue(null);
				// A match needs plain equality with the stored asset value; no trimming, path
				// normalising or case folding is done here. Later matches overwrite retCache, so
				// when two caches share an asset name, the one returned is the last in GetFields
				// order. That order is not promised to be declaration order, so asset names must
				// stay unique for the result to be predictable.
				if (c.asset == asset) retCache = c;
			}
			// Returns the last matching cache or null. A missing name never throws; only a bad
			// public field, as described above, does.
			return retCache;
		}

		// ******************************************************************
		// テクスチャ群
		// ******************************************************************

		// ===================================================== エネミー弾群
		/// <summary>
		/// 雑魚：その他弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyOther = CONTENT_ID.ICDE_OTHER;
		/// <summary>
		/// 雑魚妖精A（バリエーション黒）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyABlack =
			CONTENT_ID.ICDE_FAIRY_A_BLACK;
		/// <summary>
		/// 雑魚妖精A（バリエーション青）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyABlue =
			CONTENT_ID.ICDE_FAIRY_A_BLUE;
		/// <summary>
		/// 雑魚妖精A（バリエーション赤）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyARed =
			CONTENT_ID.ICDE_FAIRY_A_RED;
		/// <summary>
		/// 雑魚妖精A（バリエーション紫）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyAPurple =
			CONTENT_ID.ICDE_FAIRY_A_PURPLE;
		/// <summary>
		/// 雑魚妖精A（バリエーション緑）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyAGreen =
			CONTENT_ID.ICDE_FAIRY_A_GREEN;
		/// <summary>
		/// 雑魚妖精A（バリエーション黄色）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyAYellow =
			CONTENT_ID.ICDE_FAIRY_A_YELLOW;
		/// <summary>
		/// 雑魚妖精A（バリエーション白）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyAWhite =
			CONTENT_ID.ICDE_FAIRY_A_WHITE;
		/// <summary>
		/// 雑魚妖精A（バリエーション橙）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyAOrange =
			CONTENT_ID.ICDE_FAIRY_A_ORANGE;
		/// <summary>
		/// 雑魚妖精B（バリエーション黒）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyBBlack =
			CONTENT_ID.ICDE_FAIRY_B_BLACK;
		/// <summary>
		/// 雑魚妖精B（バリエーション青）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyBBlue =
			CONTENT_ID.ICDE_FAIRY_B_BLUE;
		/// <summary>
		/// 雑魚妖精B（バリエーション赤）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyBRed =
			CONTENT_ID.ICDE_FAIRY_B_RED;
		/// <summary>
		/// 雑魚妖精B（バリエーション紫）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyBPurple =
			CONTENT_ID.ICDE_FAIRY_B_PURPLE;
		/// <summary>
		/// 雑魚妖精B（バリエーション緑）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyBGreen =
			CONTENT_ID.ICDE_FAIRY_B_GREEN;
		/// <summary>
		/// 雑魚妖精B（バリエーション橙）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyBOrange =
			CONTENT_ID.ICDE_FAIRY_B_ORANGE;
		/// <summary>
		/// 雑魚妖精B（バリエーション白）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyBWhite =
			CONTENT_ID.ICDE_FAIRY_B_WHITE;
		/// <summary>
		/// 雑魚妖精B（バリエーション黄色）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyBYellow =
			CONTENT_ID.ICDE_FAIRY_B_YELLOW;
		/// <summary>
		/// 雑魚妖精C（バリエーション黒）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyCBlack =
			CONTENT_ID.ICDE_FAIRY_C_BLACK;
		/// <summary>
		/// 雑魚妖精C（バリエーション青）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyCBlue =
			CONTENT_ID.ICDE_FAIRY_C_BLUE;
		/// <summary>
		/// 雑魚妖精C（バリエーション赤）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyCRed =
			CONTENT_ID.ICDE_FAIRY_C_RED;
		/// <summary>
		/// 雑魚妖精C（バリエーション紫）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyCPurple =
			CONTENT_ID.ICDE_FAIRY_C_PURPLE;
		/// <summary>
		/// 雑魚妖精C（バリエーション緑）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyCGreen =
			CONTENT_ID.ICDE_FAIRY_C_GREEN;
		/// <summary>
		/// 雑魚妖精C（バリエーション橙）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyCOrange =
			CONTENT_ID.ICDE_FAIRY_C_ORANGE;
		/// <summary>
		/// 雑魚妖精C（バリエーション白）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyCWhite =
			CONTENT_ID.ICDE_FAIRY_C_WHITE;
		/// <summary>
		/// 雑魚妖精C（バリエーション黄色）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyCYellow =
			CONTENT_ID.ICDE_FAIRY_C_YELLOW;
		/// <summary>
		/// 雑魚妖精D（バリエーション白）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyDWhite =
			CONTENT_ID.ICDE_FAIRY_D_WHITE;
		/// <summary>
		/// 雑魚妖精D（バリエーション黒）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyDBlack =
			CONTENT_ID.ICDE_FAIRY_D_BLACK;
		/// <summary>
		/// 雑魚妖精D（バリエーション青）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyDBlue =
			CONTENT_ID.ICDE_FAIRY_D_BLUE;
		/// <summary>
		/// 雑魚妖精D（バリエーション赤）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyDRed =
			CONTENT_ID.ICDE_FAIRY_D_RED;
		/// <summary>
		/// 雑魚妖精D（バリエーション紫）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyDPurple =
			CONTENT_ID.ICDE_FAIRY_D_PURPLE;
		/// <summary>
		/// 雑魚妖精D（バリエーション緑）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyDGreen =
			CONTENT_ID.ICDE_FAIRY_D_GREEN;
		/// <summary>
		/// 雑魚妖精D（バリエーション黄色）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyDYellow =
			CONTENT_ID.ICDE_FAIRY_D_YELLOW;
		/// <summary>
		/// 雑魚妖精D（バリエーション橙）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyDOrange =
			CONTENT_ID.ICDE_FAIRY_D_ORANGE;
		/// <summary>
		/// 雑魚妖精E（バリエーション黒）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyEBlack =
			CONTENT_ID.ICDE_FAIRY_E_BLACK;
		/// <summary>
		/// 雑魚妖精E（バリエーション青）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyEBlue =
			CONTENT_ID.ICDE_FAIRY_E_BLUE;
		/// <summary>
		/// 雑魚妖精E（バリエーション赤）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyERed =
			CONTENT_ID.ICDE_FAIRY_E_RED;
		/// <summary>
		/// 雑魚妖精E（バリエーション紫）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyEPurple =
			CONTENT_ID.ICDE_FAIRY_E_PURPLE;
		/// <summary>
		/// 雑魚妖精E（バリエーション緑）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyEGreen =
			CONTENT_ID.ICDE_FAIRY_E_GREEN;
		/// <summary>
		/// 雑魚妖精E（バリエーション橙）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyEOrange =
			CONTENT_ID.ICDE_FAIRY_E_ORANGE;
		/// <summary>
		/// 雑魚妖精E（バリエーション白）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyEWhite =
			CONTENT_ID.ICDE_FAIRY_E_WHITE;
		/// <summary>
		/// 雑魚妖精E（バリエーション黄色）弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotEnemyFairyEYellow =
			CONTENT_ID.ICDE_FAIRY_E_YELLOW;
		// ===================================================== プレイヤー弾群
		/// <summary>
		/// 霧雨魔理沙－通常弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotMarisa1 = CONTENT_ID.ICDB_MARISA_1;
		/// <summary>
		/// 河童_メイ－通常弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotMei1 = CONTENT_ID.ICDB_MEI_1;
		/// <summary>
		/// 八岐大蛇－通常弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotOrochi1 = CONTENT_ID.ICDB_OROCHI_1;
		/// <summary>
		/// 源三位頼政－通常弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotOral1 = CONTENT_ID.ICDB_ORAL_1;
		/// <summary>
		/// 魔界神－通常弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotCoral1 = CONTENT_ID.ICDB_CORAL_1;
		/// <summary>
		/// 天邪鬼－通常弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotGenya1 = CONTENT_ID.ICDB_GENYA_1;
		/// <summary>
		/// 日向天魔－通常弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotHyuga1 = CONTENT_ID.ICDB_HYUGA_1;
		/// <summary>
		/// 日眞夜御子－通常弾
		/// </summary>
		public static readonly CCache<Texture2D> texDotHinode1 = CONTENT_ID.ICDB_HINODE_1;
		// ===================================================== プレイヤーショット
		/// <summary>
		/// ショット（赤白弾）
		/// </summary>
		public static readonly CCache<Texture2D> texDotShot1 = CONTENT_ID.ICDS_SET_1;
		/// <summary>
		/// ショット（金銀弾）
		/// </summary>
		public static readonly CCache<Texture2D> texDotShot2 = CONTENT_ID.ICDS_SET_2;
		/// <summary>
		/// ショット（緑桃弾）
		/// </summary>
		public static readonly CCache<Texture2D> texDotShot3 = CONTENT_ID.ICDS_SET_3;
		/// <summary>
		/// ショット（青紫弾）
		/// </summary>
		public static readonly CCache<Texture2D> texDotShotEx = CONTENT_ID.ICDS_SET_EX;
		/// <summary>
		/// ショット（テスト弾）
		/// </summary>
		public static readonly CCache<Texture2D> texDotShotTest = CONTENT_ID.ICDS_SET_TEST;
		// ===================================================== プレイヤー
		/// <summary>
		/// 通常機－盾1
		/// </summary>
		public static readonly CCache<Texture2D> texDotPlayerMomiji = CONTENT_ID.ICDP_MOMIJI;
		/// <summary>
		/// 通常機－弓1
		/// </summary>
		public static readonly CCache<Texture2D> texDotPlayerNitori = CONTENT_ID.ICDP_NITORI;
		/// <summary>
		/// 通常機－氷1
		/// </summary>
		public static readonly CCache<Texture2D> texDotPlayerCirno = CONTENT_ID.ICDP_CIRNO;
		/// <summary>
		/// 通常機－曰1
		/// </summary>
		public static readonly CCache<Texture2D> texDotPlayerSuwako = CONTENT_ID.ICDP_SUWAKO;
		/// <summary>
		/// 通常機－楯1
		/// </summary>
		public static readonly CCache<Texture2D> texDotPlayerKeine = CONTENT_ID.ICDP_KEINE;
		/// <summary>
		/// 通常機－剣1
		/// </summary>
		public static readonly CCache<Texture2D> texDotPlayerMokou = CONTENT_ID.ICDP_MOKOU;
		/// <summary>
		/// テスト機
		/// </summary>
		public static readonly CCache<Texture2D> texDotPlayerTest = CONTENT_ID.ICDP_TEST;
		// ===================================================== その他
		/// <summary>
		/// アイテム1（小点）
		/// </summary>
		public static readonly CCache<Texture2D> texDotItem = CONTENT_ID.ICDO_ITEM;
		/// <summary>
		/// 魔方陣（小～自機サイズ）
		/// </summary>
		public static readonly CCache<Texture2D> texDotSealTiny = CONTENT_ID.ICDO_SEAL_TINY;
		/// <summary>
		/// 魔方陣（w32 x h32）
		/// </summary>
		public static readonly CCache<Texture2D> texDotSealCircle = CONTENT_ID.ICDO_SEAL_CIRCLE;
		/// <summary>
		/// 魔方陣（THM-STAFF）
		/// </summary>
		public static readonly CCache<Texture2D> texDotSealTHM = CONTENT_ID.ICDO_SEAL_THM;
		/// <summary>
		/// 魔方陣（THM-CHARACTER）
		/// </summary>
		public static readonly CCache<Texture2D> texDotSealTHC = CONTENT_ID.ICDO_SEAL_THC;
		// ===================================================== プレイヤーカットイン
		/// <summary>
		/// 河城 にとり（通常カットインイラスト1……右上ギアついてる）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinNitori1 = 
			CONTENT_ID.ICCP_NITORI_1;
		/// <summary>
		/// 河城 にとり（通常カットインイラスト2……ギアとれたバージョン）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinNitori2 =
			CONTENT_ID.ICCP_NITORI_2;
		/// <summary>
		/// 河城 にとり（通常カットインイラスト3……下向き）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinNitori3 =
			CONTENT_ID.ICCP_NITORI_3;
		/// <summary>
		/// 河城 にとり（通常カットインイラスト4……腕組み）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinNitori4 =
			CONTENT_ID.ICCP_NITORI_4;
		/// <summary>
		/// 河城 にとり（通常カットインイラスト5……ちょっとステレオたれ目）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinNitori5 =
			CONTENT_ID.ICCP_NITORI_5;
		/// <summary>
		/// 河城 にとり（通常カットインイラスト6……ポーズ）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinNitori6 =
			CONTENT_ID.ICCP_NITORI_6;
		/// <summary>
		/// 河城 にとり（通常カットインイラスト7……キメポーズ）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinNitori7 =
			CONTENT_ID.ICCP_NITORI_7;
		/// <summary>
		/// 河城 にとり（通常カットインイラスト8……ちいさなバージョン）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinNitori8 =
			CONTENT_ID.ICCP_NITORI_8;
		/// <summary>
		/// 河城 にとり（通常カットインイラスト9……エンブレム付き）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinNitori9 =
			CONTENT_ID.ICCP_NITORI_9;
		/// <summary>
		/// 犬走 椛（カットインイラスト1……振り返り）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMomiji1 =
			CONTENT_ID.ICCP_MOMIJI_1;
		/// <summary>
		/// 犬走 椛（カットインイラスト2……方見返り&tear）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMomiji2 =
			CONTENT_ID.ICCP_MOMIJI_2;
		/// <summary>
		/// 犬走 椛（カットインイラスト3……横向き）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMomiji3 =
			CONTENT_ID.ICCP_MOMIJI_3;
		/// <summary>
		/// 犬走 椛（カットインイラスト4……盾構え）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMomiji4 =
			CONTENT_ID.ICCP_MOMIJI_4;
		/// <summary>
		/// 犬走 椛（カットインイラスト5……横向きたれ目ステレオ）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMomiji5 =
			CONTENT_ID.ICCP_MOMIJI_5;
		/// <summary>
		/// 犬走 椛（カットインイラスト6……横向き振り返り）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMomiji6 =
			CONTENT_ID.ICCP_MOMIJI_6;
		/// <summary>
		/// 犬走 椛（カットインイラスト7……キメポーズ）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMomiji7 =
			CONTENT_ID.ICCP_MOMIJI_7;
		/// <summary>
		/// 犬走 椛（カットインイラスト8……エンブレム有り）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMomiji8 =
			CONTENT_ID.ICCP_MOMIJI_8;
		/// <summary>
		/// チルノ（カットインイラスト1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinCirno1 =
			CONTENT_ID.ICCP_CIRNO_1;
		/// <summary>
		/// チルノ（カットインイラスト2……ちいさい＋うれし泣き）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinCirno2 =
			CONTENT_ID.ICCP_CIRNO_2;
		/// <summary>
		/// チルノ（カットインイラスト3……ちいさい＋号泣）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinCirno3 =
			CONTENT_ID.ICCP_CIRNO_3;
		/// <summary>
		/// チルノ（カットインイラスト4……+1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinCirno4 =
			CONTENT_ID.ICCP_CIRNO_4;
		/// <summary>
		/// チルノ（カットインイラスト5……1 upイラストブレ）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinCirno5 =
			CONTENT_ID.ICCP_CIRNO_5;
		/// <summary>
		/// チルノ（カットインイラスト6……1 upイラスト）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinCirno6 =
			CONTENT_ID.ICCP_CIRNO_6;
		/// <summary>
		/// チルノ（カットインイラスト7……1 upイラスト2）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinCirno7 =
			CONTENT_ID.ICCP_CIRNO_7;
		/// <summary>
		/// チルノ（カットインイラスト8……エンブレム有り）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinCirno8 =
			CONTENT_ID.ICCP_CIRNO_8;
		/// <summary>
		/// 洩矢 諏訪子（カットインイラスト1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSuwako1 =
			CONTENT_ID.ICCP_SUWAKO_1;
		/// <summary>
		/// 洩矢 諏訪子（カットインイラスト2）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSuwako2 =
			CONTENT_ID.ICCP_SUWAKO_2;
		/// <summary>
		/// 洩矢 諏訪子（カットインイラスト3）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSuwako3 =
			CONTENT_ID.ICCP_SUWAKO_3;
		/// <summary>
		/// 洩矢 諏訪子（カットインイラスト4）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSuwako4 =
			CONTENT_ID.ICCP_SUWAKO_4;
		/// <summary>
		/// 洩矢 諏訪子（カットインイラスト5）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSuwako5 =
			CONTENT_ID.ICCP_SUWAKO_5;
		/// <summary>
		/// 洩矢 諏訪子（カットインイラスト6）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSuwako6 =
			CONTENT_ID.ICCP_SUWAKO_6;
		/// <summary>
		/// 洩矢 諏訪子（カットインイラスト7）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSuwako7 =
			CONTENT_ID.ICCP_SUWAKO_7;
		/// <summary>
		/// 洩矢 諏訪子（カットインイラスト8）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSuwako8 =
			CONTENT_ID.ICCP_SUWAKO_8;
		/// <summary>
		/// 上白沢 慧音（カットインイラスト1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinKeine1 =
			CONTENT_ID.ICCP_KEINE_1;
		/// <summary>
		/// 上白沢 慧音（カットインイラスト2）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinKeine2 =
			CONTENT_ID.ICCP_KEINE_2;
		/// <summary>
		/// 上白沢 慧音（カットインイラスト3）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinKeine3 =
			CONTENT_ID.ICCP_KEINE_3;
		/// <summary>
		/// 上白沢 慧音（カットインイラスト4）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinKeine4 =
			CONTENT_ID.ICCP_KEINE_4;
		/// <summary>
		/// 藤原 妹紅（カットインイラスト1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMokou1 =
			CONTENT_ID.ICCP_MOKOU_1;
		/// <summary>
		/// 藤原 妹紅（カットインイラスト2）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMokou2 =
			CONTENT_ID.ICCP_MOKOU_2;
		/// <summary>
		/// 藤原 妹紅（カットインイラスト3）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMokou3 =
			CONTENT_ID.ICCP_MOKOU_3;
		/// <summary>
		/// 藤原 妹紅（カットインイラスト4）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMokou4 =
			CONTENT_ID.ICCP_MOKOU_4;
		/// <summary>
		/// 2Pキャラ共通スペルカードイラスト(河城 にとり犬走 椛)
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSpellNitoriMomiji =
			CONTENT_ID.ICCPS_NM;
		/// <summary>
		/// 2Pキャラ共通スペルカードイラスト(チルノ洩矢 諏訪子)
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSpellCirnoSuwako =
			CONTENT_ID.ICCPS_CS;
		/// <summary>
		/// 藤原 妹紅スペルカードイラスト
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSpellMokou =
			CONTENT_ID.ICCPS_MOKOU;
		/// <summary>
		/// 上白沢 慧音スペルカードイラスト
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSpellKeine =
			CONTENT_ID.ICCPS_KEINE;
		/// <summary>
		/// 霧雨 魔理沙（通常カットインイラスト1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMarisa1 =
			CONTENT_ID.ICCE_MARISA_1;
		/// <summary>
		/// 霧雨 魔理沙（通常カットインイラスト2）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMarisa2 =
			CONTENT_ID.ICCE_MARISA_2;
		/// <summary>
		/// 河童（カットインイラスト1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMei1 =
			CONTENT_ID.ICCE_MEI_1;
		/// <summary>
		/// 河童（カットインイラスト2）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinMei2 =
			CONTENT_ID.ICCE_MEI_2;
		/// <summary>
		/// 八岐大蛇（カットインイラスト1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinOrochi1 =
			CONTENT_ID.ICCE_OROCHI_1;
		/// <summary>
		/// 八岐大蛇（カットインイラスト2）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinOrochi2 =
			CONTENT_ID.ICCE_OROCHI_2;
		/// <summary>
		/// 八岐大蛇（カットインイラスト3）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinOrochi3 =
			CONTENT_ID.ICCE_OROCHI_3;
		/// <summary>
		/// 八岐大蛇（カットインイラスト4）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinOrochi4 =
			CONTENT_ID.ICCE_OROCHI_4;
		/// <summary>
		/// 魔界神（カットインイラスト1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinCoral1 =
			CONTENT_ID.ICCE_CORAL_1;
		/// <summary>
		/// 魔界神（カットインイラスト2）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinCoral2 =
			CONTENT_ID.ICCE_CORAL_2;
		/// <summary>
		/// 魔界神（カットインイラスト3）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinCoral3 =
			CONTENT_ID.ICCE_CORAL_3;
		/// <summary>
		/// 魔界神（カットインイラスト4）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinCoral4 =
			CONTENT_ID.ICCE_CORAL_4;
		/// <summary>
		/// 源三位頼政（カットインイラスト1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinOral1 =
			CONTENT_ID.ICCE_ORAL_1;
		/// <summary>
		/// 源三位頼政（カットインイラスト2）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinOral2 =
			CONTENT_ID.ICCE_ORAL_2;
		/// <summary>
		/// 源三位頼政（カットインイラスト3）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinOral3 =
			CONTENT_ID.ICCE_ORAL_3;
		/// <summary>
		/// 天邪鬼（カットインイラスト1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinGenya1 =
			CONTENT_ID.ICCE_GENYA_1;
		/// <summary>
		/// 天邪鬼（カットインイラスト2）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinGenya2 =
			CONTENT_ID.ICCE_GENYA_2;
		/// <summary>
		/// 天邪鬼（カットインイラスト3）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinGenya3 =
			CONTENT_ID.ICCE_GENYA_3;
		/// <summary>
		/// 天邪鬼（カットインイラスト4）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinGenya4 =
			CONTENT_ID.ICCE_GENYA_4;
		/// <summary>
		/// 天邪鬼（カットインイラスト5）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinGenya5 =
			CONTENT_ID.ICCE_GENYA_5;
		/// <summary>
		/// 日向天魔（カットインイラスト1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinHyuga1 =
			CONTENT_ID.ICCE_HYUGA_1;
		/// <summary>
		/// 日向天魔（カットインイラスト2）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinHyuga2 =
			CONTENT_ID.ICCE_HYUGA_2;
		/// <summary>
		/// 日向天魔（カットインイラスト3）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinHyuga3 =
			CONTENT_ID.ICCE_HYUGA_3;
		/// <summary>
		/// 日向天魔（カットインイラスト4）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinHyuga4 =
			CONTENT_ID.ICCE_HYUGA_4;
		/// <summary>
		/// 日向天魔（カットインイラスト5）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinHyuga5 =
			CONTENT_ID.ICCE_HYUGA_5;
		/// <summary>
		/// 日向天魔（カットインイラスト6）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinHyuga6 =
			CONTENT_ID.ICCE_HYUGA_6;
		/// <summary>
		/// 日眞夜御子（カットインイラスト1）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinHinode1 =
			CONTENT_ID.ICCE_HINODE_1;
		/// <summary>
		/// 日眞夜御子（カットインイラスト2）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinHinode2 =
			CONTENT_ID.ICCE_HINODE_2;
		/// <summary>
		/// 日眞夜御子（カットインイラスト3）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinHinode3 =
			CONTENT_ID.ICCE_HINODE_3;
		/// <summary>
		/// 日眞夜御子（カットインイラスト4）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinHinode4 =
			CONTENT_ID.ICCE_HINODE_4;
		/// <summary>
		/// 日眞夜御子（カットインイラスト5）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinHinode5 =
			CONTENT_ID.ICCE_HINODE_5;
		/// <summary>
		/// 日眞夜御子（カットインイラスト6）
		/// </summary>
		public static readonly CCache<Texture2D> texCutinHinode6 =
			CONTENT_ID.ICCE_HINODE_6;
		/// <summary>
		/// 2Pキャラ共通スペルカードイラスト(霧雨 魔理沙河童)
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSpellMarisaMei =
			CONTENT_ID.ICCES_MAME;
		/// <summary>
		/// 2Pキャラ共通スペルカードイラスト(八岐大蛇天邪鬼)
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSpellOrochiGenya =
			CONTENT_ID.ICCES_ORGE;
		/// <summary>
		/// 魔界神スペルカードイラスト
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSpellCoral =
			CONTENT_ID.ICCES_CORAL;
		/// <summary>
		/// 源三位頼政スペルカードイラスト
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSpellOral =
			CONTENT_ID.ICCES_ORAL;
		/// <summary>
		/// 日向天魔スペルカードイラスト
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSpellHyuga =
			CONTENT_ID.ICCES_HYUGA;
		/// <summary>
		/// 日眞夜御子スペルカードイラスト
		/// </summary>
		public static readonly CCache<Texture2D> texCutinSpellHinode =
			CONTENT_ID.ICCES_HINODE;
		// ===================================================== 背景
		/// <summary>
		/// 背景－テスト
		/// </summary>
		public static readonly CCache<Texture2D> texSpellBGTest =
			CONTENT_ID.ISPB_TEST;
		/// <summary>
		/// 背景－ステージ1
		/// </summary>
		public static readonly CCache<Texture2D> texSpellBGMarisa =
			CONTENT_ID.ISPB_MARISA;
		/// <summary>
		/// 背景－ステージ2
		/// </summary>
		public static readonly CCache<Texture2D> texSpellBGMei =
			CONTENT_ID.ISPB_MEI;
		/// <summary>
		/// 背景－ステージ3-1
		/// </summary>
		public static readonly CCache<Texture2D> texSpellBGOCoral =
			CONTENT_ID.ISPB_OCORAL;
		/// <summary>
		/// 背景－ステージ3-2
		/// </summary>
		public static readonly CCache<Texture2D> texSpellBGOrochi =
			CONTENT_ID.ISPB_OROCHI;
		/// <summary>
		/// 背景－ステージ4
		/// </summary>
		public static readonly CCache<Texture2D> texSpellBGGenya =
			CONTENT_ID.ISPB_GENYA;
		/// <summary>
		/// 背景－ステージ5（第1回天狗軍団弾幕会議上層部第1部）
		/// </summary>
		public static readonly CCache<Texture2D> texSpellBGHyuga1 =
			CONTENT_ID.ISPB_HYUGA1;
		/// <summary>
		/// 背景－ステージ6（第1回天狗軍団弾幕会議上層部第2部）
		/// </summary>
		public static readonly CCache<Texture2D> texSpellBGHyuga2 =
			CONTENT_ID.ISPB_HYUGA2;
		/// <summary>
		/// 背景－ステージ7（天竺殿）
		/// </summary>
		public static readonly CCache<Texture2D> texSpellBGHinode =
			CONTENT_ID.ISPB_HINODE;
		// ===================================================== タイトル/その他
		/// <summary>
		/// タイトル文字・テクスチャ
		/// </summary>
		public static readonly CCache<Texture2D> texTitle = CONTENT_ID.ISYC_TITLE;
		/// <summary>
		/// タイトル背景・テクスチャ
		/// </summary>
		public static readonly CCache<Texture2D> texTitleBackground = CONTENT_ID.ISYC_TITLEBG;
		/// <summary>
		/// フレーム・テクスチャ
		/// </summary>
		public static readonly CCache<Texture2D> texFrame = CONTENT_ID.ISYC_FRAME;
		/// <summary>
		/// タイトル背景・テクスチャ(カットイン)
		/// </summary>
		public static readonly CCache<Texture2D> texTitleBackgroundCutIn = CONTENT_ID.ISYC_TITLEBG_CUTIN;
		/// <summary>
		/// ※続きはWebで！テクスチャ
		/// </summary>
		public static readonly CCache<Texture2D> texTobeContinued = CONTENT_ID.ISYC_TOBECONTINUED;
		/// <summary>
		/// LOADING演出テクスチャ
		/// </summary>
		public static readonly CCache<Texture2D> texLoading = CONTENT_ID.ISYC_LOADING;
		/// <summary>
		/// 新規タイトル背景・テクスチャ
		/// </summary>
		public static readonly CCache<Texture2D> texNewTitleBG = CONTENT_ID.ISYC_TITLE_NEW;
		/// <summary>
		/// Ending用イラスト with CS & KM
		/// </summary>
		public static readonly CCache<Texture2D> texEndingNM = CONTENT_ID.ISYG_ENDING_NM;
		/// <summary>
		/// Ending用イラスト
		/// </summary>
		public static readonly CCache<Texture2D> texEndingCS = CONTENT_ID.ISYG_ENDING_CS;
		/// <summary>
		/// Ending用イラスト
		/// </summary>
		public static readonly CCache<Texture2D> texEndingKM = CONTENT_ID.ISYG_ENDING_KM;
		/// <summary>
		/// Ending用イラスト
		/// </summary>
		public static readonly CCache<Texture2D> texEndingNormal = CONTENT_ID.ISYG_ENDING_NOR;
		/// <summary>
		/// Ending用イラスト
		/// </summary>
		public static readonly CCache<Texture2D> texEndingExtra = CONTENT_ID.ISYG_ENDING_EX;
		/// <summary>
		/// スタッフロール板
		/// </summary>
		public static readonly CCache<Texture2D> texStaffRoll = CONTENT_ID.ISYG_STAFFROLL;
		/// <summary>
		/// ステージ開始時ロゴ
		/// </summary>
		public static readonly CCache<Texture2D> texTextStageLogo= CONTENT_ID.ISYO_FONT_STAGE_LOGO;
		/// <summary>
		/// スペルカードタイトル文字-スペル系
		/// </summary>
		public static readonly CCache<Texture2D> texTextSpellCard1 =
			CONTENT_ID.ISYO_FONT_SPELLCARD_1;
		/// <summary>
		/// スペルカードタイトル文字-スペル系
		/// </summary>
		public static readonly CCache<Texture2D> texTextSpellCard2 =
			CONTENT_ID.ISYO_FONT_SPELLCARD_2;
		/// <summary>
		/// 会話前のそれぞれ敵制作者テキストの色
		/// </summary>
		public static readonly CCache<Texture2D> texTextEnemyName =
			CONTENT_ID.ISYO_FONT_ENEMY_NAME;
		// ******************************************************************
		// フォント群
		// ******************************************************************
		/// <summary>
		/// 会話用フォント
		/// </summary>
		public static readonly CCache<SpriteFont> texFontTalkNM1_3 = CONTENT_ID.ISYO_FONT_TALK_NM13;
		/// <summary>
		/// ポーズメニュー用フォント
		/// </summary>
		public static readonly CCache<SpriteFont> texFontMenu = CONTENT_ID.ISYO_FONT_MENU;
		/// <summary>
		/// タイマー用フォント
		/// </summary>
		public static readonly CCache<SpriteFont> texFontTimer = CONTENT_ID.ISYO_FONT_TIMER;
		/// <summary>
		/// 会話用フォント
		/// </summary>
		public static readonly CCache<SpriteFont> texFontTalkNM4_6 = CONTENT_ID.ISYO_FONT_TALK_NM46;
		/// <summary>
		/// 会話用フォント
		/// </summary>
		public static readonly CCache<SpriteFont> texFontTalkCS1_3 = CONTENT_ID.ISYO_FONT_TALK_CS13;
		/// <summary>
		/// 会話用フォント
		/// </summary>
		public static readonly CCache<SpriteFont> texFontTalkCS4_6 = CONTENT_ID.ISYO_FONT_TALK_CS46;
		/// <summary>
		/// 会話用フォント
		/// </summary>
		public static readonly CCache<SpriteFont> texFontTalkKM1_3 = CONTENT_ID.ISYO_FONT_TALK_KM13;
		/// <summary>
		/// 会話用フォント
		/// </summary>
		public static readonly CCache<SpriteFont> texFontTalkKM4_6 = CONTENT_ID.ISYO_FONT_TALK_KM46;
		/// <summary>
		/// Extraステージ会話用フォント
		/// </summary>
		public static readonly CCache<SpriteFont> texFontTalkExtra = CONTENT_ID.ISYO_FONT_TALK_EXTRA;
		/// <summary>
		/// ED用フォント(1/3)
		/// </summary>
		public static readonly CCache<SpriteFont> texFontEnding1 = CONTENT_ID.ISYO_FONT_TALK_ED1;
		/// <summary>
		/// ED用フォント(2/3)
		/// </summary>
		public static readonly CCache<SpriteFont> texFontEnding2 = CONTENT_ID.ISYO_FONT_TALK_ED2;
		// ******************************************************************
		// 3Dモデル群
		// ******************************************************************
		#region BGモデル群
		/// <summary>
		/// BG---通常 1-1
		/// </summary>
		public static readonly CCache<Microsoft.Xna.Framework.Graphics.Model> modelBGForest = CONTENT_ID.MB_FOREST;
		/// <summary>
		/// BG---通常 1-2
		/// </summary>
		public static readonly CCache<Microsoft.Xna.Framework.Graphics.Model> modelBGVil = CONTENT_ID.MB_VIL;
		/// <summary>
		/// BG---通常 1-3
		/// </summary>
		public static readonly CCache<Microsoft.Xna.Framework.Graphics.Model> modelBGRiver = CONTENT_ID.MB_RIVER;
		/// <summary>
		/// BG---通常 2-1
		/// </summary>
		public static readonly CCache<Microsoft.Xna.Framework.Graphics.Model> modelBGFesta = CONTENT_ID.MB_FESTA;
		/// <summary>
		/// BG---通常 2-2
		/// </summary>
		public static readonly CCache<Microsoft.Xna.Framework.Graphics.Model> modelBGHall = CONTENT_ID.MB_HALL;
		/// <summary>
		/// BG---通常 2-3
		/// </summary>
		public static readonly CCache<Microsoft.Xna.Framework.Graphics.Model> modelBGStep = CONTENT_ID.MB_STEP;
		/// <summary>
		/// BG---通常 3-3
		/// </summary>
		public static readonly CCache<Microsoft.Xna.Framework.Graphics.Model> modelBGFinal = CONTENT_ID.MB_FINAL;
		/// <summary>
		/// 共通---スカイスフィア
		/// </summary>
		public static readonly CCache<Microsoft.Xna.Framework.Graphics.Model> modelBGSkySphere = CONTENT_ID.MM_SKYSPHERE;
		#endregion
		/// <summary>
		/// テスト用モデル
		/// </summary>
		public static readonly CCache<Microsoft.Xna.Framework.Graphics.Model> modelTest = CONTENT_ID.MM_TEST;
		// ******************************************************************
		// 2Dアニメーションスプライト群
		// ******************************************************************
		/// <summary>
		/// プレイヤー共通アニメーション定義
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiPlayerCommon = CONTENT_ID.OASP_COMMON;

		/// <summary>
		/// テスト機
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiPlayerTest = CONTENT_ID.OASP_TEST;

		/// <summary>
		/// 雑魚妖精共通アニメーション定義タイプA
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyS1 = CONTENT_ID.OASZ_FAIRY_S1;

		/// <summary>
		/// 雑魚妖精共通アニメーション定義タイプB
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyS2 = CONTENT_ID.OASZ_FAIRY_S2;

		/// <summary>
		/// 雑魚妖精共通アニメーション定義タイプA
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyM1 = CONTENT_ID.OASZ_FAIRY_M1;

		/// <summary>
		/// 雑魚妖精共通アニメーション定義タイプB
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyM2 = CONTENT_ID.OASZ_FAIRY_M2;

		/// <summary>
		/// 雑魚妖精共通アニメーション定義タイプC
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyM3 = CONTENT_ID.OASZ_FAIRY_M3;

		/// <summary>
		/// 雑魚妖精共通アニメーション定義タイプD
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyM4 = CONTENT_ID.OASZ_FAIRY_M4;

		/// <summary>
		/// 雑魚妖精共通アニメーション定義タイプA
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyL1 = CONTENT_ID.OASZ_FAIRY_L1;

		/// <summary>
		/// 雑魚妖精共通アニメーション定義タイプB
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyL2 = CONTENT_ID.OASZ_FAIRY_L2;

		/// <summary>
		/// 雑魚カラス共通アニメーション定義
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoCrow = CONTENT_ID.OASZ_CROW;

		/// <summary>
		/// 雑魚死者共通アニメーション定義
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoShadow = CONTENT_ID.OASZ_SHADOW;

		/// <summary>
		/// 雑魚妖精A共通アニメーション定義
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyA = CONTENT_ID.OASZ_FAIRY_A;

		/// <summary>
		/// 雑魚妖精B共通アニメーション定義
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyB = CONTENT_ID.OASZ_FAIRY_B;

		/// <summary>
		/// 雑魚妖精C共通アニメーション定義
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyC = CONTENT_ID.OASZ_FAIRY_C;

		/// <summary>
		/// 雑魚妖精D共通アニメーション定義
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyD = CONTENT_ID.OASZ_FAIRY_D;

		/// <summary>
		/// 雑魚妖精E共通アニメーション定義
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiZakoFairyE = CONTENT_ID.OASZ_FAIRY_E;

		/// <summary>
		/// ボス敵－1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiBoss1 = CONTENT_ID.OASB_1;

		/// <summary>
		/// ボス敵－空撃ち1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiShotFlameRed = CONTENT_ID.OASO_FLAMESHOT_RED;

		/// <summary>
		/// ボス敵－空撃ち2
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.animationsprite.CAnimationSpriteData>
			asiShotFlameBlue = CONTENT_ID.OASO_FLAMESHOT_BLUE;

		// ******************************************************************
		// カメラ移動定義続群
		// ******************************************************************
		/// <summary>
		/// 1面カメラ移動定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CCameraPathData[]>
			cpiForest_1 = CONTENT_ID.OCS_FOREST_1;

		/// <summary>
		/// 2面カメラ移動定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CCameraPathData[]>
			cpiVil_1 = CONTENT_ID.OCS_VIL_1;

		/// <summary>
		/// 3面カメラ移動定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CCameraPathData[]>
			cpiRiver_1 = CONTENT_ID.OCS_RIVER_1;

		/// <summary>
		/// 4面カメラ移動定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CCameraPathData[]>
			cpiFesta_1 = CONTENT_ID.OCS_FESTA_1;

		/// <summary>
		/// 5面カメラ移動定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CCameraPathData[]>
			cpiHall_1 = CONTENT_ID.OCS_HALL_1;

		/// <summary>
		/// 6面カメラ移動定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CCameraPathData[]>
			cpiStep_1 = CONTENT_ID.OCS_STEP_1;

		/// <summary>
		/// 7面カメラ移動定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CCameraPathData[]>
			cpiFinal_1 = CONTENT_ID.OCS_FINAL_1;
		// ******************************************************************
		// フォグアニメーション群
		// ******************************************************************
		/// <summary>
		/// 1面フォグ定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CFogAnimationData[]>
			fogForest_1 = CONTENT_ID.OFAS_FOREST_1;

		/// <summary>
		/// 2面フォグ定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CFogAnimationData[]>
			fogVil_1 = CONTENT_ID.OFAS_VIL_1;

		/// <summary>
		/// 3面フォグ定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CFogAnimationData[]>
			fogRiver_1 = CONTENT_ID.OFAS_RVER_1;

		/// <summary>
		/// 4面フォグ定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CFogAnimationData[]>
			fogFesta_1 = CONTENT_ID.OFAS_FESTA_1;

		/// <summary>
		/// 5面フォグ定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CFogAnimationData[]>
			fogHall_1 = CONTENT_ID.OFAS_HALL_1;

		/// <summary>
		/// 6面フォグ定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CFogAnimationData[]>
			fogStep_1 = CONTENT_ID.OFAS_STEP_1;

		/// <summary>
		/// 7面フォグ定義1
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.camerapath.CFogAnimationData[]>
			fogFinal_1 = CONTENT_ID.OFAS_FINAL_1;
		// ******************************************************************
		// 会話イベント郡
		// ******************************************************************
		/// <summary>
		/// 第一幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk1_1_NitoriMomiji = CONTENT_ID.TALK_1_1_NITORI_MOMIJI;

		/// <summary>
		/// 第一幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk1_2_NitoriMomiji = CONTENT_ID.TALK_1_2_NITORI_MOMIJI;

		/// <summary>
		/// 第一幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk1_1_CirnoSuwako = CONTENT_ID.TALK_1_1_CIRNO_SUWAKO;

		/// <summary>
		/// 第一幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk1_2_CirnoSuwako = CONTENT_ID.TALK_1_2_CIRNO_SUWAKO;

		/// <summary>
		/// 第一幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk1_1_MokouKeine = CONTENT_ID.TALK_1_1_MOKOU_KEINE;

		/// <summary>
		/// 第一幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk1_2_MokouKeine = CONTENT_ID.TALK_1_2_MOKOU_KEINE;

		/// <summary>
		/// 第二幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk2_1_NitoriMomiji = CONTENT_ID.TALK_2_1_NITORI_MOMIJI;

		/// <summary>
		/// 第二幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk2_2_NitoriMomiji = CONTENT_ID.TALK_2_2_NITORI_MOMIJI;

		/// <summary>
		/// 第二幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk2_1_CirnoSuwako = CONTENT_ID.TALK_2_1_CIRNO_SUWAKO;

		/// <summary>
		/// 第二幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk2_2_CirnoSuwako = CONTENT_ID.TALK_2_2_CIRNO_SUWAKO;

		/// <summary>
		/// 第二幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk2_1_MokouKeine = CONTENT_ID.TALK_2_1_MOKOU_KEINE;

		/// <summary>
		/// 第二幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk2_2_MokouKeine = CONTENT_ID.TALK_2_2_MOKOU_KEINE;

		/// <summary>
		/// 第三幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk3_1_NitoriMomiji = CONTENT_ID.TALK_3_1_NITORI_MOMIJI;

		/// <summary>
		/// 第三幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk3_2_NitoriMomiji = CONTENT_ID.TALK_3_2_NITORI_MOMIJI;

		/// <summary>
		/// 第三幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk3_1_CirnoSuwako = CONTENT_ID.TALK_3_1_CIRNO_SUWAKO;

		/// <summary>
		/// 第三幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk3_2_CirnoSuwako = CONTENT_ID.TALK_3_2_CIRNO_SUWAKO;

		/// <summary>
		/// 第三幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk3_1_MokouKeine = CONTENT_ID.TALK_3_1_MOKOU_KEINE;

		/// <summary>
		/// 第三幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk3_2_MokouKeine = CONTENT_ID.TALK_3_2_MOKOU_KEINE;

		/// <summary>
		/// 第四幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk4_1_NitoriMomiji = CONTENT_ID.TALK_4_1_NITORI_MOMIJI;

		/// <summary>
		/// 第四幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk4_2_NitoriMomiji = CONTENT_ID.TALK_4_2_NITORI_MOMIJI;

		/// <summary>
		/// 第四幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk4_1_CirnoSuwako = CONTENT_ID.TALK_4_1_CIRNO_SUWAKO;

		/// <summary>
		/// 第四幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk4_2_CirnoSuwako = CONTENT_ID.TALK_4_2_CIRNO_SUWAKO;

		/// <summary>
		/// 第四幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk4_1_MokouKeine = CONTENT_ID.TALK_4_1_MOKOU_KEINE;

		/// <summary>
		/// 第四幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk4_2_MokouKeine = CONTENT_ID.TALK_4_2_MOKOU_KEINE;

		/// <summary>
		/// 第五幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk5_1_NitoriMomiji = CONTENT_ID.TALK_5_1_NITORI_MOMIJI;

		/// <summary>
		/// 第五幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk5_2_NitoriMomiji = CONTENT_ID.TALK_5_2_NITORI_MOMIJI;

		/// <summary>
		/// 第五幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk5_1_CirnoSuwako = CONTENT_ID.TALK_5_1_CIRNO_SUWAKO;

		/// <summary>
		/// 第五幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk5_2_CirnoSuwako = CONTENT_ID.TALK_5_2_CIRNO_SUWAKO;

		/// <summary>
		/// 第五幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk5_1_MokouKeine = CONTENT_ID.TALK_5_1_MOKOU_KEINE;

		/// <summary>
		/// 第五幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk5_2_MokouKeine = CONTENT_ID.TALK_5_2_MOKOU_KEINE;

		/// <summary>
		/// 第六幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk6_1_NitoriMomiji = CONTENT_ID.TALK_6_1_NITORI_MOMIJI;

		/// <summary>
		/// 第六幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk6_1_CirnoSuwako = CONTENT_ID.TALK_6_1_CIRNO_SUWAKO;

		/// <summary>
		/// 第六幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk6_1_MokouKeine = CONTENT_ID.TALK_6_1_MOKOU_KEINE;

		/// <summary>
		/// 第七幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk7_1_NitoriMomiji = CONTENT_ID.TALK_7_1_NITORI_MOMIJI;

		/// <summary>
		/// 第七幕/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk7_2_NitoriMomiji = CONTENT_ID.TALK_7_2_NITORI_MOMIJI;

		/// <summary>
		/// 第七幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk7_1_CirnoSuwako = CONTENT_ID.TALK_7_1_CIRNO_SUWAKO;

		/// <summary>
		/// 第七幕/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk7_2_CirnoSuwako = CONTENT_ID.TALK_7_2_CIRNO_SUWAKO;

		/// <summary>
		/// 第七幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk7_1_MokouKeine = CONTENT_ID.TALK_7_1_MOKOU_KEINE;

		/// <summary>
		/// 第七幕/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CTalkEventData>
			talk7_2_MokouKeine = CONTENT_ID.TALK_7_2_MOKOU_KEINE;

		/// <summary>
		/// エンディング/チルノ-洩矢 諏訪子
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CEndingData>
			ending_CirnoSuwako = CONTENT_ID.OES_1;

		/// <summary>
		/// エンディング/チルノ-洩矢 諏訪子（Extra）
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CEndingData>
			ending_CirnoSuwako_Ex = CONTENT_ID.OES_2;

		/// <summary>
		/// エンディング/河城 にとり-犬走 椛
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CEndingData>
			ending_NitoriMomiji = CONTENT_ID.OES_3;

		/// <summary>
		/// エンディング/河城 にとり-犬走 椛（Extra）
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CEndingData>
			ending_NitoriMomiji_Ex = CONTENT_ID.OES_4;

		/// <summary>
		/// エンディング/藤原 妹紅-上白沢 慧音
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CEndingData>
			ending_MokouKeine = CONTENT_ID.OES_5;

		/// <summary>
		/// エンディング/藤原 妹紅-上白沢 慧音（Extra）
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CEndingData>
			ending_MokouKeine_Ex = CONTENT_ID.OES_6;

		/// <summary>
		/// スタッフロール
		/// </summary>
		public static readonly CCache<brarozo.thM.CPD.talk.CStaffRollData[]>
			ending_Staffroll = CONTENT_ID.OESS;
	}
}
