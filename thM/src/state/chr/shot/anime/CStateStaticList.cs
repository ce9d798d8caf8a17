/*
 * Builds the catalog of still enemy bullet states from sprite sheets laid out by shape and color.
 * A color value picks a sheet and a column. A shape value picks a row and, for values of 16 and
 * up, rotation. create turns each pair into a CStateStatic with the matching texture, source
 * rectangle, hit size and directivity. The public fields are one create call per color and shape
 * pair in use, plus a hand-built player test shot with its own texture, rectangle and layer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.data;
using brarozo.thM.entity.game.flyweight.chr;

namespace brarozo.thM.state.chr.shot.anime
{
	/// <summary>
	/// 静止した弾の一覧です。テクスチャは 1 行が 1 形状、1 列が 1 色です。
	/// </summary>
	internal sealed partial class CStateStatic
	{
		/// <summary>色です。上位 3 ビットがテクスチャ、下位 3 ビットが列です。</summary>
		private enum C
		{
			/// <summary>
			/// The value divided by 8 gives the sheet index and the value modulo 8 gives the
			/// column, so each group of eight shares one sheet. Red to black use sheet 0, orange to
			/// wheat sheet 1, green to orchid sheet 2, and blue to purpleReverse sheet 3. No group
			/// uses column 7, so columns run from 0 to at most 6.
			/// </summary>
			red, coral, chocolate, white, gray, black,
			orange = 8, yellow, wheat,
			green = 16, lime, greenReverse, pink, magenta, orchid,
			blue = 24, aqua, cyan, indigo, violet, purple, purpleReverse
		}

		/// <summary>形状です。下位 4 ビットが行、16 以上は回転するものです。</summary>
		private enum S
		{
			/// <summary>
			/// The first sixteen values are rows 0 to 15 and index hitAreas and directivities
			/// directly. Both tables have exactly sixteen entries.
			/// </summary>
			Micro, MicroStar, Ball, Duplex, Rocket, Rice, Petal, Card,
			Wedge, Knife, Ellipse, Butterfly, Star, Ring, BigStar, Big,
			/// <summary>
			/// A rotating variant adds 16 to its base row. create masks with 15 to recover the row
			/// and compares the full value with 16 to choose rotation.
			/// </summary>
			RiceRotate = 16 + Rice, PetalRotate = 16 + Petal,
			KnifeRotate = 16 + Knife, EllipseRotate = 16 + Ellipse
		}

		/// <summary>色ごとのテクスチャです（赤白、金銀、緑桃、青紫）。</summary>
		private static readonly CCache<Texture2D>[] sheets =
			{ CONTENT.texDotShot1, CONTENT.texDotShot2, CONTENT.texDotShot3, CONTENT.texDotShotEx };

		/// <summary>行ごとの当たり判定の大きさです。</summary>
		private static readonly float[] hitAreas =
			{ 2.5f, 2.5f, 4f, 4f, 4f, 3f, 4f, 3.5f, 3.5f, 3.5f, 4f, 5f, 4f, 5f, 8f, 12f };

		/// <summary>行ごとの進行方向です。</summary>
		private static readonly EDirectivity[] directivities =
		{
			EDirectivity.none, EDirectivity.round001, EDirectivity.none, EDirectivity.none,
			EDirectivity.playerShot, EDirectivity.playerShot, EDirectivity.playerShot, EDirectivity.playerShot,
			EDirectivity.bipolar, EDirectivity.playerShot, EDirectivity.playerShot, EDirectivity.playerShot,
			EDirectivity.round001, EDirectivity.none, EDirectivity.round001, EDirectivity.none
		};

		/// <summary>
		/// 敵弾の状態を作ります。行 0-1 は 16、2-13 は 32、14-15 は 64 ドット角です。
		/// </summary>
		/// <param name="color">色。</param>
		/// <param name="shape">形状。</param>
		/// <returns>弾の状態。</returns>
		private static CStateStatic create(C color, S shape)
		{
			// sheets, hitAreas and directivities are declared above the fields that call create.
			// Static initializers in one class body run in textual order, so moving those arrays
			// below the calls would leave them null when create runs. Example: aqua is 25 and Ball
			// is row 2. That gives sheet 25 >> 3 = 3, column 25 & 7 = 1, size 32 and y 32, so the
			// rectangle is Rectangle(32, 32, 32, 32) with hit size 4.
			int c = (int)color, row = (int)shape & 15;
			// Rows 0 and 1 are 16 pixels square, rows 2 to 13 are 32, and rows 14 and 15 are 64.
			int size = row < 2 ? 16 : row < 14 ? 32 : 64;
			// Rows stack without gaps. Rows 0 and 1 sit at y 0 and 16, row 2 starts at 32 and row
			// 13 at 384, ending at 416 where row 14 starts. Row 15 starts at 15 * 64 - 480 = 480.
			int y = row < 2 ? row * 16 : row < 14 ? row * 32 - 32 : row * 64 - 480;
			// Any shape of 16 or more gets round010 instead of its row's table entry, and every
			// enemy shot passes the same 255. A second example: blackEllipseRotate is color 5 and
			// shape 26. That gives sheet 0, column 5 and row 10, so the rectangle is
			// Rectangle(160, 288, 32, 32), with hit size 4 and directivity round010.
			return new CStateStatic(sheets[c >> 3],
				(int)shape >= 16 ? EDirectivity.round010 : directivities[row], 255,
				hitAreas[row], ELayer.enemyShot, new Rectangle((c & 7) * size, y, size, size));
		}

		/// <summary>自機の試験弾</summary>
		public static readonly IState<CEntity, CShot> playerTest = new CStateStatic(CONTENT.texDotShotTest,
			EDirectivity.playerShot, 160, 8f, ELayer.fieldAdd, new Rectangle(0, 0, 16, 32));

		/// <summary>敵弾（色×形状）</summary>
		public static readonly IState<CEntity, CShot>
			aquaBall = create(C.aqua, S.Ball), aquaBig = create(C.aqua, S.Big),
			aquaCard = create(C.aqua, S.Card), aquaDuplex = create(C.aqua, S.Duplex),
			aquaMicro = create(C.aqua, S.Micro), aquaMicroStar = create(C.aqua, S.MicroStar),
			aquaPetal = create(C.aqua, S.Petal), aquaRice = create(C.aqua, S.Rice),
			aquaRing = create(C.aqua, S.Ring), aquaWedge = create(C.aqua, S.Wedge),
			blackBig = create(C.black, S.Big), blackButterfly = create(C.black, S.Butterfly),
			blackCard = create(C.black, S.Card), blackDuplex = create(C.black, S.Duplex),
			blackEllipse = create(C.black, S.Ellipse),
			blackEllipseRotate = create(C.black, S.EllipseRotate), blackKnife = create(C.black, S.Knife),
			blackMicro = create(C.black, S.Micro), blackMicroStar = create(C.black, S.MicroStar),
			blueBall = create(C.blue, S.Ball), blueButterfly = create(C.blue, S.Butterfly),
			blueDuplex = create(C.blue, S.Duplex), blueKnife = create(C.blue, S.Knife),
			blueKnifeRotate = create(C.blue, S.KnifeRotate), blueMicro = create(C.blue, S.Micro),
			bluePetal = create(C.blue, S.Petal), blueRocket = create(C.blue, S.Rocket),
			chocolateCard = create(C.chocolate, S.Card),
			coralBall = create(C.coral, S.Ball), coralBig = create(C.coral, S.Big),
			coralMicro = create(C.coral, S.Micro),
			cyanDuplex = create(C.cyan, S.Duplex), cyanKnifeRotate = create(C.cyan, S.KnifeRotate),
			grayBall = create(C.gray, S.Ball), grayButterfly = create(C.gray, S.Butterfly),
			grayEllipse = create(C.gray, S.Ellipse),
			greenBall = create(C.green, S.Ball), greenBig = create(C.green, S.Big),
			greenButterfly = create(C.green, S.Butterfly), greenDuplex = create(C.green, S.Duplex),
			greenEllipse = create(C.green, S.Ellipse), greenKnifeRotate = create(C.green, S.KnifeRotate),
			greenPetalRotate = create(C.green, S.PetalRotate), greenRing = create(C.green, S.Ring),
			greenReverseCard = create(C.greenReverse, S.Card),
			greenReverseEllipse = create(C.greenReverse, S.Ellipse),
			indigoBigStar = create(C.indigo, S.BigStar), indigoRice = create(C.indigo, S.Rice),
			indigoStar = create(C.indigo, S.Star),
			limeBall = create(C.lime, S.Ball), limeButterfly = create(C.lime, S.Butterfly),
			limeEllipse = create(C.lime, S.Ellipse), limeMicro = create(C.lime, S.Micro),
			limeStar = create(C.lime, S.Star),
			magentaCard = create(C.magenta, S.Card), magentaRice = create(C.magenta, S.Rice),
			magentaStar = create(C.magenta, S.Star),
			orangeBall = create(C.orange, S.Ball), orangeBig = create(C.orange, S.Big),
			orangeBigStar = create(C.orange, S.BigStar), orangeButterfly = create(C.orange, S.Butterfly),
			orangeCard = create(C.orange, S.Card), orangeDuplex = create(C.orange, S.Duplex),
			orangeMicro = create(C.orange, S.Micro), orangeMicroStar = create(C.orange, S.MicroStar),
			orangeRiceRotate = create(C.orange, S.RiceRotate), orangeRing = create(C.orange, S.Ring),
			orangeStar = create(C.orange, S.Star),
			orchidPetal = create(C.orchid, S.Petal),
			pinkBall = create(C.pink, S.Ball), pinkBig = create(C.pink, S.Big),
			pinkCard = create(C.pink, S.Card), pinkDuplex = create(C.pink, S.Duplex),
			pinkMicro = create(C.pink, S.Micro), pinkRice = create(C.pink, S.Rice),
			pinkRing = create(C.pink, S.Ring),
			purpleBall = create(C.purple, S.Ball), purpleBig = create(C.purple, S.Big),
			purpleButterfly = create(C.purple, S.Butterfly), purpleCard = create(C.purple, S.Card),
			purpleEllipseRotate = create(C.purple, S.EllipseRotate),
			purplePetal = create(C.purple, S.Petal),
			purpleReverseBig = create(C.purpleReverse, S.Big),
			purpleReverseCard = create(C.purpleReverse, S.Card),
			purpleReverseEllipse = create(C.purpleReverse, S.Ellipse),
			purpleReverseRice = create(C.purpleReverse, S.Rice),
			purpleReverseRiceRotate = create(C.purpleReverse, S.RiceRotate),
			redBall = create(C.red, S.Ball), redBig = create(C.red, S.Big),
			redBigStar = create(C.red, S.BigStar), redButterfly = create(C.red, S.Butterfly),
			redCard = create(C.red, S.Card), redDuplex = create(C.red, S.Duplex),
			redEllipse = create(C.red, S.Ellipse), redEllipseRotate = create(C.red, S.EllipseRotate),
			redRice = create(C.red, S.Rice), redWedge = create(C.red, S.Wedge),
			violetBall = create(C.violet, S.Ball), violetButterfly = create(C.violet, S.Butterfly),
			violetEllipseRotate = create(C.violet, S.EllipseRotate),
			violetWedge = create(C.violet, S.Wedge),
			wheatCard = create(C.wheat, S.Card),
			whiteBall = create(C.white, S.Ball), whiteBig = create(C.white, S.Big),
			whiteBigStar = create(C.white, S.BigStar), whiteCard = create(C.white, S.Card),
			whiteDuplex = create(C.white, S.Duplex), whiteEllipse = create(C.white, S.Ellipse),
			whiteEllipseRotate = create(C.white, S.EllipseRotate), whiteRice = create(C.white, S.Rice),
			whiteRing = create(C.white, S.Ring),
			yellowBall = create(C.yellow, S.Ball), yellowBigStar = create(C.yellow, S.BigStar),
			yellowDuplex = create(C.yellow, S.Duplex);
	}
}
