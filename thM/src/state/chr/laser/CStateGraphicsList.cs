#region


using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.global;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.nineball.data.parameter;
using brarozo.nineball.data;

#endregion

namespace brarozo.thM.state.chr.laser
{
    /// <summary>
    /// このシステムに使用する状態クラスです。
    /// </summary>
    internal sealed partial class CStateGraphics : CState<CEntity, CLaser>
	{


		/// <summary>赤小弾</summary>
		public static readonly IState<CEntity, CLaser> redMicro = new CState<CEntity, CLaser>();
		/// <summary>赤小星弾</summary>
		public static readonly IState<CEntity, CLaser> redMicroStar = new CState<CEntity, CLaser>();
		/// <summary>赤玉</summary>
		public static readonly IState<CEntity, CLaser> redBall = new CState<CEntity, CLaser>();
		/// <summary>赤二重丸</summary>
		public static readonly IState<CEntity, CLaser> redDuplex = new CState<CEntity, CLaser>();
		/// <summary>赤ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> redRocket = new CState<CEntity, CLaser>();
		/// <summary>赤米粒</summary>
		public static readonly IState<CEntity, CLaser> redRice = new CState<CEntity, CLaser>();
		/// <summary>赤牡丹</summary>
		public static readonly IState<CEntity, CLaser> redPetal = new CState<CEntity, CLaser>();
		/// <summary>赤カード</summary>
		public static readonly IState<CEntity, CLaser> redCard = new CState<CEntity, CLaser>();
		/// <summary>赤ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> redWedge = new CState<CEntity, CLaser>();
		/// <summary>赤ナイフ</summary>
		public static readonly IState<CEntity, CLaser> redKnife = new CState<CEntity, CLaser>();
		/// <summary>赤楕円</summary>
		public static readonly IState<CEntity, CLaser> redEllipse = new CState<CEntity, CLaser>();
		/// <summary>赤蝶</summary>
		public static readonly IState<CEntity, CLaser> redButterfly = new CState<CEntity, CLaser>();
		/// <summary>赤星</summary>
		public static readonly IState<CEntity, CLaser> redStar = new CState<CEntity, CLaser>();
		/// <summary>赤大星</summary>
		public static readonly IState<CEntity, CLaser> redBigStar = new CState<CEntity, CLaser>();
		/// <summary>赤大玉</summary>
		public static readonly IState<CEntity, CLaser> redBig = new CState<CEntity, CLaser>();
		/// <summary>桃小弾</summary>
		public static readonly IState<CEntity, CLaser> magentaMicro = new CState<CEntity, CLaser>();
		/// <summary>桃小星弾</summary>
		public static readonly IState<CEntity, CLaser> magentaMicroStar = new CState<CEntity, CLaser>();
		/// <summary>桃玉</summary>
		public static readonly IState<CEntity, CLaser> magentaBall = new CState<CEntity, CLaser>();
		/// <summary>桃二重丸</summary>
		public static readonly IState<CEntity, CLaser> magentaDuplex = new CState<CEntity, CLaser>();
		/// <summary>桃ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> magentaRocket = new CState<CEntity, CLaser>();
		/// <summary>桃米粒</summary>
		public static readonly IState<CEntity, CLaser> magentaRice = new CState<CEntity, CLaser>();
		/// <summary>桃牡丹</summary>
		public static readonly IState<CEntity, CLaser> magentaPetal = new CState<CEntity, CLaser>();
		/// <summary>桃カード</summary>
		public static readonly IState<CEntity, CLaser> magentaCard = new CState<CEntity, CLaser>();
		/// <summary>桃ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> magentaWedge = new CState<CEntity, CLaser>();
		/// <summary>桃ナイフ</summary>
		public static readonly IState<CEntity, CLaser> magentaKnife = new CState<CEntity, CLaser>();
		/// <summary>桃楕円</summary>
		public static readonly IState<CEntity, CLaser> magentaEllipse = new CState<CEntity, CLaser>();
		/// <summary>桃蝶</summary>
		public static readonly IState<CEntity, CLaser> magentaButterfly = new CState<CEntity, CLaser>();
		/// <summary>桃星</summary>
		public static readonly IState<CEntity, CLaser> magentaStar = new CState<CEntity, CLaser>();
		/// <summary>桃大星</summary>
		public static readonly IState<CEntity, CLaser> magentaBigStar = new CState<CEntity, CLaser>();
		/// <summary>桃大玉</summary>
		public static readonly IState<CEntity, CLaser> magentaBig = new CState<CEntity, CLaser>();
		/// <summary>ピンク小弾</summary>
		public static readonly IState<CEntity, CLaser> pinkMicro = new CState<CEntity, CLaser>();
		/// <summary>ピンク小星弾</summary>
		public static readonly IState<CEntity, CLaser> pinkMicroStar = new CState<CEntity, CLaser>();
		/// <summary>ピンク玉</summary>
		public static readonly IState<CEntity, CLaser> pinkBall = new CState<CEntity, CLaser>();
		/// <summary>ピンク二重丸</summary>
		public static readonly IState<CEntity, CLaser> pinkDuplex = new CState<CEntity, CLaser>();
		/// <summary>ピンクロケット弾</summary>
		public static readonly IState<CEntity, CLaser> pinkRocket = new CState<CEntity, CLaser>();
		/// <summary>ピンク米粒</summary>
		public static readonly IState<CEntity, CLaser> pinkRice = new CState<CEntity, CLaser>();
		/// <summary>ピンク牡丹</summary>
		public static readonly IState<CEntity, CLaser> pinkPetal = new CState<CEntity, CLaser>();
		/// <summary>ピンクカード</summary>
		public static readonly IState<CEntity, CLaser> pinkCard = new CState<CEntity, CLaser>();
		/// <summary>ピンクナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> pinkWedge = new CState<CEntity, CLaser>();
		/// <summary>ピンクナイフ</summary>
		public static readonly IState<CEntity, CLaser> pinkKnife = new CState<CEntity, CLaser>();
		/// <summary>ピンク楕円</summary>
		public static readonly IState<CEntity, CLaser> pinkEllipse = new CState<CEntity, CLaser>();
		/// <summary>ピンク蝶</summary>
		public static readonly IState<CEntity, CLaser> pinkButterfly = new CState<CEntity, CLaser>();
		/// <summary>ピンク星</summary>
		public static readonly IState<CEntity, CLaser> pinkStar = new CState<CEntity, CLaser>();
		/// <summary>ピンク大星</summary>
		public static readonly IState<CEntity, CLaser> pinkBigStar = new CState<CEntity, CLaser>();
		/// <summary>ピンク大玉</summary>
		public static readonly IState<CEntity, CLaser> pinkBig = new CState<CEntity, CLaser>();
		/// <summary>灰小弾</summary>
		public static readonly IState<CEntity, CLaser> grayMicro = new CState<CEntity, CLaser>();
		/// <summary>灰小星弾</summary>
		public static readonly IState<CEntity, CLaser> grayMicroStar = new CState<CEntity, CLaser>();
		/// <summary>灰玉</summary>
		public static readonly IState<CEntity, CLaser> grayBall = new CState<CEntity, CLaser>();
		/// <summary>灰二重丸</summary>
		public static readonly IState<CEntity, CLaser> grayDuplex = new CState<CEntity, CLaser>();
		/// <summary>灰ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> grayRocket = new CState<CEntity, CLaser>();
		/// <summary>灰米粒</summary>
		public static readonly IState<CEntity, CLaser> grayRice = new CState<CEntity, CLaser>();
		/// <summary>灰牡丹</summary>
		public static readonly IState<CEntity, CLaser> grayPetal = new CState<CEntity, CLaser>();
		/// <summary>灰カード</summary>
		public static readonly IState<CEntity, CLaser> grayCard = new CState<CEntity, CLaser>();
		/// <summary>灰ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> grayWedge = new CState<CEntity, CLaser>();
		/// <summary>灰ナイフ</summary>
		public static readonly IState<CEntity, CLaser> grayKnife = new CState<CEntity, CLaser>();
		/// <summary>灰楕円</summary>
		public static readonly IState<CEntity, CLaser> grayEllipse = new CState<CEntity, CLaser>();
		/// <summary>灰蝶</summary>
		public static readonly IState<CEntity, CLaser> grayButterfly = new CState<CEntity, CLaser>();
		/// <summary>灰星</summary>
		public static readonly IState<CEntity, CLaser> grayStar = new CState<CEntity, CLaser>();
		/// <summary>灰大星</summary>
		public static readonly IState<CEntity, CLaser> grayBigStar = new CState<CEntity, CLaser>();
		/// <summary>灰大玉</summary>
		public static readonly IState<CEntity, CLaser> grayBig = new CState<CEntity, CLaser>();
		/// <summary>白小弾</summary>
		public static readonly IState<CEntity, CLaser> whiteMicro = new CState<CEntity, CLaser>();
		/// <summary>白小星弾</summary>
		public static readonly IState<CEntity, CLaser> whiteMicroStar = new CState<CEntity, CLaser>();
		/// <summary>白玉</summary>
		public static readonly IState<CEntity, CLaser> whiteBall = new CState<CEntity, CLaser>();
		/// <summary>白二重丸</summary>
		public static readonly IState<CEntity, CLaser> whiteDuplex = new CState<CEntity, CLaser>();
		/// <summary>白ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> whiteRocket = new CState<CEntity, CLaser>();
		/// <summary>白米粒</summary>
		public static readonly IState<CEntity, CLaser> whiteRice = new CState<CEntity, CLaser>();
		/// <summary>白牡丹</summary>
		public static readonly IState<CEntity, CLaser> whitePetal = new CState<CEntity, CLaser>();
		/// <summary>白カード</summary>
		public static readonly IState<CEntity, CLaser> whiteCard = new CState<CEntity, CLaser>();
		/// <summary>白ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> whiteWedge = new CState<CEntity, CLaser>();
		/// <summary>白ナイフ</summary>
		public static readonly IState<CEntity, CLaser> whiteKnife = new CState<CEntity, CLaser>();
		/// <summary>白楕円</summary>
		public static readonly IState<CEntity, CLaser> whiteEllipse = new CState<CEntity, CLaser>();
		/// <summary>白蝶</summary>
		public static readonly IState<CEntity, CLaser> whiteButterfly = new CState<CEntity, CLaser>();
		/// <summary>白星</summary>
		public static readonly IState<CEntity, CLaser> whiteStar = new CState<CEntity, CLaser>();
		/// <summary>白大星</summary>
		public static readonly IState<CEntity, CLaser> whiteBigStar = new CState<CEntity, CLaser>();
		/// <summary>白大玉</summary>
		public static readonly IState<CEntity, CLaser> whiteBig = new CState<CEntity, CLaser>();
		/// <summary>黒小弾</summary>
		public static readonly IState<CEntity, CLaser> blackMicro = new CState<CEntity, CLaser>();
		/// <summary>黒小星弾</summary>
		public static readonly IState<CEntity, CLaser> blackMicroStar = new CState<CEntity, CLaser>();
		/// <summary>黒玉</summary>
		public static readonly IState<CEntity, CLaser> blackBall = new CState<CEntity, CLaser>();
		/// <summary>黒二重丸</summary>
		public static readonly IState<CEntity, CLaser> blackDuplex = new CState<CEntity, CLaser>();
		/// <summary>黒ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> blackRocket = new CState<CEntity, CLaser>();
		/// <summary>黒米粒</summary>
		public static readonly IState<CEntity, CLaser> blackRice = new CState<CEntity, CLaser>();
		/// <summary>黒牡丹</summary>
		public static readonly IState<CEntity, CLaser> blackPetal = new CState<CEntity, CLaser>();
		/// <summary>黒カード</summary>
		public static readonly IState<CEntity, CLaser> blackCard = new CState<CEntity, CLaser>();
		/// <summary>黒ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> blackWedge = new CState<CEntity, CLaser>();
		/// <summary>黒ナイフ</summary>
		public static readonly IState<CEntity, CLaser> blackKnife = new CState<CEntity, CLaser>();
		/// <summary>黒楕円</summary>
		public static readonly IState<CEntity, CLaser> blackEllipse = new CState<CEntity, CLaser>();
		/// <summary>黒蝶</summary>
		public static readonly IState<CEntity, CLaser> blackButterfly = new CState<CEntity, CLaser>();
		/// <summary>黒星</summary>
		public static readonly IState<CEntity, CLaser> blackStar = new CState<CEntity, CLaser>();
		/// <summary>黒大星</summary>
		public static readonly IState<CEntity, CLaser> blackBigStar = new CState<CEntity, CLaser>();
		/// <summary>黒大玉</summary>
		public static readonly IState<CEntity, CLaser> blackBig = new CState<CEntity, CLaser>();
		/// <summary>橙小弾</summary>
		public static readonly IState<CEntity, CLaser> orangeMicro = new CState<CEntity, CLaser>();
		/// <summary>橙小星弾</summary>
		public static readonly IState<CEntity, CLaser> orangeMicroStar = new CState<CEntity, CLaser>();
		/// <summary>橙玉</summary>
		public static readonly IState<CEntity, CLaser> orangeBall = new CState<CEntity, CLaser>();
		/// <summary>橙二重丸</summary>
		public static readonly IState<CEntity, CLaser> orangeDuplex = new CState<CEntity, CLaser>();
		/// <summary>橙ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> orangeRocket = new CState<CEntity, CLaser>();
		/// <summary>橙米粒</summary>
		public static readonly IState<CEntity, CLaser> orangeRice = new CState<CEntity, CLaser>();
		/// <summary>橙牡丹</summary>
		public static readonly IState<CEntity, CLaser> orangePetal = new CState<CEntity, CLaser>();
		/// <summary>橙カード</summary>
		public static readonly IState<CEntity, CLaser> orangeCard = new CState<CEntity, CLaser>();
		/// <summary>橙ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> orangeWedge = new CState<CEntity, CLaser>();
		/// <summary>橙ナイフ</summary>
		public static readonly IState<CEntity, CLaser> orangeKnife = new CState<CEntity, CLaser>();
		/// <summary>橙楕円</summary>
		public static readonly IState<CEntity, CLaser> orangeEllipse = new CState<CEntity, CLaser>();
		/// <summary>橙蝶</summary>
		public static readonly IState<CEntity, CLaser> orangeButterfly = new CState<CEntity, CLaser>();
		/// <summary>橙星</summary>
		public static readonly IState<CEntity, CLaser> orangeStar = new CState<CEntity, CLaser>();
		/// <summary>橙大星</summary>
		public static readonly IState<CEntity, CLaser> orangeBigStar = new CState<CEntity, CLaser>();
		/// <summary>橙大玉</summary>
		public static readonly IState<CEntity, CLaser> orangeBig = new CState<CEntity, CLaser>();
		/// <summary>黄小弾</summary>
		public static readonly IState<CEntity, CLaser> yellowMicro = new CState<CEntity, CLaser>();
		/// <summary>黄小星弾</summary>
		public static readonly IState<CEntity, CLaser> yellowMicroStar = new CState<CEntity, CLaser>();
		/// <summary>黄玉</summary>
		public static readonly IState<CEntity, CLaser> yellowBall = new CState<CEntity, CLaser>();
		/// <summary>黄二重丸</summary>
		public static readonly IState<CEntity, CLaser> yellowDuplex = new CState<CEntity, CLaser>();
		/// <summary>黄ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> yellowRocket = new CState<CEntity, CLaser>();
		/// <summary>黄米粒</summary>
		public static readonly IState<CEntity, CLaser> yellowRice = new CState<CEntity, CLaser>();
		/// <summary>黄牡丹</summary>
		public static readonly IState<CEntity, CLaser> yellowPetal = new CState<CEntity, CLaser>();
		/// <summary>黄カード</summary>
		public static readonly IState<CEntity, CLaser> yellowCard = new CState<CEntity, CLaser>();
		/// <summary>黄ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> yellowWedge = new CState<CEntity, CLaser>();
		/// <summary>黄ナイフ</summary>
		public static readonly IState<CEntity, CLaser> yellowKnife = new CState<CEntity, CLaser>();
		/// <summary>黄楕円</summary>
		public static readonly IState<CEntity, CLaser> yellowEllipse = new CState<CEntity, CLaser>();
		/// <summary>黄蝶</summary>
		public static readonly IState<CEntity, CLaser> yellowButterfly = new CState<CEntity, CLaser>();
		/// <summary>黄星</summary>
		public static readonly IState<CEntity, CLaser> yellowStar = new CState<CEntity, CLaser>();
		/// <summary>黄大星</summary>
		public static readonly IState<CEntity, CLaser> yellowBigStar = new CState<CEntity, CLaser>();
		/// <summary>黄大玉</summary>
		public static readonly IState<CEntity, CLaser> yellowBig = new CState<CEntity, CLaser>();
		/// <summary>藍小弾</summary>
		public static readonly IState<CEntity, CLaser> indigoMicro = new CState<CEntity, CLaser>();
		/// <summary>藍小星弾</summary>
		public static readonly IState<CEntity, CLaser> indigoMicroStar = new CState<CEntity, CLaser>();
		/// <summary>藍玉</summary>
		public static readonly IState<CEntity, CLaser> indigoBall = new CState<CEntity, CLaser>();
		/// <summary>藍二重丸</summary>
		public static readonly IState<CEntity, CLaser> indigoDuplex = new CState<CEntity, CLaser>();
		/// <summary>藍ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> indigoRocket = new CState<CEntity, CLaser>();
		/// <summary>藍米粒</summary>
		public static readonly IState<CEntity, CLaser> indigoRice = new CState<CEntity, CLaser>();
		/// <summary>藍牡丹</summary>
		public static readonly IState<CEntity, CLaser> indigoPetal = new CState<CEntity, CLaser>();
		/// <summary>藍カード</summary>
		public static readonly IState<CEntity, CLaser> indigoCard = new CState<CEntity, CLaser>();
		/// <summary>藍ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> indigoWedge = new CState<CEntity, CLaser>();
		/// <summary>藍ナイフ</summary>
		public static readonly IState<CEntity, CLaser> indigoKnife = new CState<CEntity, CLaser>();
		/// <summary>藍楕円</summary>
		public static readonly IState<CEntity, CLaser> indigoEllipse = new CState<CEntity, CLaser>();
		/// <summary>藍蝶</summary>
		public static readonly IState<CEntity, CLaser> indigoButterfly = new CState<CEntity, CLaser>();
		/// <summary>藍星</summary>
		public static readonly IState<CEntity, CLaser> indigoStar = new CState<CEntity, CLaser>();
		/// <summary>藍大星</summary>
		public static readonly IState<CEntity, CLaser> indigoBigStar = new CState<CEntity, CLaser>();
		/// <summary>藍大玉</summary>
		public static readonly IState<CEntity, CLaser> indigoBig = new CState<CEntity, CLaser>();
		/// <summary>青小弾</summary>
		public static readonly IState<CEntity, CLaser> tealMicro = new CState<CEntity, CLaser>();
		/// <summary>青小星弾</summary>
		public static readonly IState<CEntity, CLaser> tealMicroStar = new CState<CEntity, CLaser>();
		/// <summary>青玉</summary>
		public static readonly IState<CEntity, CLaser> tealBall = new CState<CEntity, CLaser>();
		/// <summary>青二重丸</summary>
		public static readonly IState<CEntity, CLaser> tealDuplex = new CState<CEntity, CLaser>();
		/// <summary>青ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> tealRocket = new CState<CEntity, CLaser>();
		/// <summary>青米粒</summary>
		public static readonly IState<CEntity, CLaser> tealRice = new CState<CEntity, CLaser>();
		/// <summary>青牡丹</summary>
		public static readonly IState<CEntity, CLaser> tealPetal = new CState<CEntity, CLaser>();
		/// <summary>青カード</summary>
		public static readonly IState<CEntity, CLaser> tealCard = new CState<CEntity, CLaser>();
		/// <summary>青ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> tealWedge = new CState<CEntity, CLaser>();
		/// <summary>青ナイフ</summary>
		public static readonly IState<CEntity, CLaser> tealKnife = new CState<CEntity, CLaser>();
		/// <summary>青楕円</summary>
		public static readonly IState<CEntity, CLaser> tealEllipse = new CState<CEntity, CLaser>();
		/// <summary>青蝶</summary>
		public static readonly IState<CEntity, CLaser> tealButterfly = new CState<CEntity, CLaser>();
		/// <summary>青星</summary>
		public static readonly IState<CEntity, CLaser> tealStar = new CState<CEntity, CLaser>();
		/// <summary>青大星</summary>
		public static readonly IState<CEntity, CLaser> tealBigStar = new CState<CEntity, CLaser>();
		/// <summary>青大玉</summary>
		public static readonly IState<CEntity, CLaser> tealBig = new CState<CEntity, CLaser>();
		/// <summary>水小弾</summary>
		public static readonly IState<CEntity, CLaser> cyanMicro = new CState<CEntity, CLaser>();
		/// <summary>水小星弾</summary>
		public static readonly IState<CEntity, CLaser> cyanMicroStar = new CState<CEntity, CLaser>();
		/// <summary>水玉</summary>
		public static readonly IState<CEntity, CLaser> cyanBall = new CState<CEntity, CLaser>();
		/// <summary>水二重丸</summary>
		public static readonly IState<CEntity, CLaser> cyanDuplex = new CState<CEntity, CLaser>();
		/// <summary>水ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> cyanRocket = new CState<CEntity, CLaser>();
		/// <summary>水米粒</summary>
		public static readonly IState<CEntity, CLaser> cyanRice = new CState<CEntity, CLaser>();
		/// <summary>水牡丹</summary>
		public static readonly IState<CEntity, CLaser> cyanPetal = new CState<CEntity, CLaser>();
		/// <summary>水カード</summary>
		public static readonly IState<CEntity, CLaser> cyanCard = new CState<CEntity, CLaser>();
		/// <summary>水ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> cyanWedge = new CState<CEntity, CLaser>();
		/// <summary>水ナイフ</summary>
		public static readonly IState<CEntity, CLaser> cyanKnife = new CState<CEntity, CLaser>();
		/// <summary>水楕円</summary>
		public static readonly IState<CEntity, CLaser> cyanEllipse = new CState<CEntity, CLaser>();
		/// <summary>水蝶</summary>
		public static readonly IState<CEntity, CLaser> cyanButterfly = new CState<CEntity, CLaser>();
		/// <summary>水星</summary>
		public static readonly IState<CEntity, CLaser> cyanStar = new CState<CEntity, CLaser>();
		/// <summary>水大星</summary>
		public static readonly IState<CEntity, CLaser> cyanBigStar = new CState<CEntity, CLaser>();
		/// <summary>水大玉</summary>
		public static readonly IState<CEntity, CLaser> cyanBig = new CState<CEntity, CLaser>();
		/// <summary>緑小弾</summary>
		public static readonly IState<CEntity, CLaser> greenMicro = new CState<CEntity, CLaser>();
		/// <summary>緑小星弾</summary>
		public static readonly IState<CEntity, CLaser> greenMicroStar = new CState<CEntity, CLaser>();
		/// <summary>緑玉</summary>
		public static readonly IState<CEntity, CLaser> greenBall = new CState<CEntity, CLaser>();
		/// <summary>緑二重丸</summary>
		public static readonly IState<CEntity, CLaser> greenDuplex = new CState<CEntity, CLaser>();
		/// <summary>緑ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> greenRocket = new CState<CEntity, CLaser>();
		/// <summary>緑米粒</summary>
		public static readonly IState<CEntity, CLaser> greenRice = new CState<CEntity, CLaser>();
		/// <summary>緑牡丹</summary>
		public static readonly IState<CEntity, CLaser> greenPetal = new CState<CEntity, CLaser>();
		/// <summary>緑カード</summary>
		public static readonly IState<CEntity, CLaser> greenCard = new CState<CEntity, CLaser>();
		/// <summary>緑ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> greenWedge = new CState<CEntity, CLaser>();
		/// <summary>緑ナイフ</summary>
		public static readonly IState<CEntity, CLaser> greenKnife = new CState<CEntity, CLaser>();
		/// <summary>緑楕円</summary>
		public static readonly IState<CEntity, CLaser> greenEllipse = new CState<CEntity, CLaser>();
		/// <summary>緑蝶</summary>
		public static readonly IState<CEntity, CLaser> greenButterfly = new CState<CEntity, CLaser>();
		/// <summary>緑星</summary>
		public static readonly IState<CEntity, CLaser> greenStar = new CState<CEntity, CLaser>();
		/// <summary>緑大星</summary>
		public static readonly IState<CEntity, CLaser> greenBigStar = new CState<CEntity, CLaser>();
		/// <summary>緑大玉</summary>
		public static readonly IState<CEntity, CLaser> greenBig = new CState<CEntity, CLaser>();
		/// <summary>ライム小弾</summary>
		public static readonly IState<CEntity, CLaser> limeMicro = new CState<CEntity, CLaser>();
		/// <summary>ライム小星弾</summary>
		public static readonly IState<CEntity, CLaser> limeMicroStar = new CState<CEntity, CLaser>();
		/// <summary>ライム玉</summary>
		public static readonly IState<CEntity, CLaser> limeBall = new CState<CEntity, CLaser>();
		/// <summary>ライム二重丸</summary>
		public static readonly IState<CEntity, CLaser> limeDuplex = new CState<CEntity, CLaser>();
		/// <summary>ライムロケット弾</summary>
		public static readonly IState<CEntity, CLaser> limeRocket = new CState<CEntity, CLaser>();
		/// <summary>ライム米粒</summary>
		public static readonly IState<CEntity, CLaser> limeRice = new CState<CEntity, CLaser>();
		/// <summary>ライム牡丹</summary>
		public static readonly IState<CEntity, CLaser> limePetal = new CState<CEntity, CLaser>();
		/// <summary>ライムカード</summary>
		public static readonly IState<CEntity, CLaser> limeCard = new CState<CEntity, CLaser>();
		/// <summary>ライムナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> limeWedge = new CState<CEntity, CLaser>();
		/// <summary>ライムナイフ</summary>
		public static readonly IState<CEntity, CLaser> limeKnife = new CState<CEntity, CLaser>();
		/// <summary>ライム楕円</summary>
		public static readonly IState<CEntity, CLaser> limeEllipse = new CState<CEntity, CLaser>();
		/// <summary>ライム蝶</summary>
		public static readonly IState<CEntity, CLaser> limeButterfly = new CState<CEntity, CLaser>();
		/// <summary>ライム星</summary>
		public static readonly IState<CEntity, CLaser> limeStar = new CState<CEntity, CLaser>();
		/// <summary>ライム大星</summary>
		public static readonly IState<CEntity, CLaser> limeBigStar = new CState<CEntity, CLaser>();
		/// <summary>ライム大玉</summary>
		public static readonly IState<CEntity, CLaser> limeBig = new CState<CEntity, CLaser>();
		/// <summary>緑小弾</summary>
		public static readonly IState<CEntity, CLaser> greenReverseMicro = new CState<CEntity, CLaser>();
		/// <summary>緑小星弾</summary>
		public static readonly IState<CEntity, CLaser> greenReverseMicroStar = new CState<CEntity, CLaser>();
		/// <summary>緑玉</summary>
		public static readonly IState<CEntity, CLaser> greenReverseBall = new CState<CEntity, CLaser>();
		/// <summary>緑二重丸</summary>
		public static readonly IState<CEntity, CLaser> greenReverseDuplex = new CState<CEntity, CLaser>();
		/// <summary>緑ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> greenReverseRocket = new CState<CEntity, CLaser>();
		/// <summary>緑米粒</summary>
		public static readonly IState<CEntity, CLaser> greenReverseRice = new CState<CEntity, CLaser>();
		/// <summary>緑牡丹</summary>
		public static readonly IState<CEntity, CLaser> greenReversePetal = new CState<CEntity, CLaser>();
		/// <summary>緑カード</summary>
		public static readonly IState<CEntity, CLaser> greenReverseCard = new CState<CEntity, CLaser>();
		/// <summary>緑ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> greenReverseWedge = new CState<CEntity, CLaser>();
		/// <summary>緑ナイフ</summary>
		public static readonly IState<CEntity, CLaser> greenReverseKnife = new CState<CEntity, CLaser>();
		/// <summary>緑楕円</summary>
		public static readonly IState<CEntity, CLaser> greenReverseEllipse = new CState<CEntity, CLaser>();
		/// <summary>緑蝶</summary>
		public static readonly IState<CEntity, CLaser> greenReverseButterfly = new CState<CEntity, CLaser>();
		/// <summary>緑星</summary>
		public static readonly IState<CEntity, CLaser> greenReverseStar = new CState<CEntity, CLaser>();
		/// <summary>緑大星</summary>
		public static readonly IState<CEntity, CLaser> greenReverseBigStar = new CState<CEntity, CLaser>();
		/// <summary>緑大玉</summary>
		public static readonly IState<CEntity, CLaser> greenReverseBig = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫小弾</summary>
		public static readonly IState<CEntity, CLaser> orchidMicro = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫小星弾</summary>
		public static readonly IState<CEntity, CLaser> orchidMicroStar = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫玉</summary>
		public static readonly IState<CEntity, CLaser> orchidBall = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫二重丸</summary>
		public static readonly IState<CEntity, CLaser> orchidDuplex = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> orchidRocket = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫米粒</summary>
		public static readonly IState<CEntity, CLaser> orchidRice = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫牡丹</summary>
		public static readonly IState<CEntity, CLaser> orchidPetal = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫カード</summary>
		public static readonly IState<CEntity, CLaser> orchidCard = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> orchidWedge = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫ナイフ</summary>
		public static readonly IState<CEntity, CLaser> orchidKnife = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫楕円</summary>
		public static readonly IState<CEntity, CLaser> orchidEllipse = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫蝶</summary>
		public static readonly IState<CEntity, CLaser> orchidButterfly = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫星</summary>
		public static readonly IState<CEntity, CLaser> orchidStar = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫大星</summary>
		public static readonly IState<CEntity, CLaser> orchidBigStar = new CState<CEntity, CLaser>();
		/// <summary>薄紫菫大玉</summary>
		public static readonly IState<CEntity, CLaser> orchidBig = new CState<CEntity, CLaser>();
		/// <summary>菫小弾</summary>
		public static readonly IState<CEntity, CLaser> violetMicro = new CState<CEntity, CLaser>();
		/// <summary>菫小星弾</summary>
		public static readonly IState<CEntity, CLaser> violetMicroStar = new CState<CEntity, CLaser>();
		/// <summary>菫玉</summary>
		public static readonly IState<CEntity, CLaser> violetBall = new CState<CEntity, CLaser>();
		/// <summary>菫二重丸</summary>
		public static readonly IState<CEntity, CLaser> violetDuplex = new CState<CEntity, CLaser>();
		/// <summary>菫ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> violetRocket = new CState<CEntity, CLaser>();
		/// <summary>菫米粒</summary>
		public static readonly IState<CEntity, CLaser> violetRice = new CState<CEntity, CLaser>();
		/// <summary>菫牡丹</summary>
		public static readonly IState<CEntity, CLaser> violetPetal = new CState<CEntity, CLaser>();
		/// <summary>菫カード</summary>
		public static readonly IState<CEntity, CLaser> violetCard = new CState<CEntity, CLaser>();
		/// <summary>菫ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> violetWedge = new CState<CEntity, CLaser>();
		/// <summary>菫ナイフ</summary>
		public static readonly IState<CEntity, CLaser> violetKnife = new CState<CEntity, CLaser>();
		/// <summary>菫楕円</summary>
		public static readonly IState<CEntity, CLaser> violetEllipse = new CState<CEntity, CLaser>();
		/// <summary>菫蝶</summary>
		public static readonly IState<CEntity, CLaser> violetButterfly = new CState<CEntity, CLaser>();
		/// <summary>菫星</summary>
		public static readonly IState<CEntity, CLaser> violetStar = new CState<CEntity, CLaser>();
		/// <summary>菫大星</summary>
		public static readonly IState<CEntity, CLaser> violetBigStar = new CState<CEntity, CLaser>();
		/// <summary>菫大玉</summary>
		public static readonly IState<CEntity, CLaser> violetBig = new CState<CEntity, CLaser>();
		/// <summary>黄紫小弾</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleMicro = new CState<CEntity, CLaser>();
		/// <summary>黄紫小星弾</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleMicroStar = new CState<CEntity, CLaser>();
		/// <summary>黄紫玉</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleBall = new CState<CEntity, CLaser>();
		/// <summary>黄紫二重丸</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleDuplex = new CState<CEntity, CLaser>();
		/// <summary>黄紫ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleRocket = new CState<CEntity, CLaser>();
		/// <summary>黄紫米粒</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleRice = new CState<CEntity, CLaser>();
		/// <summary>黄紫牡丹</summary>
		public static readonly IState<CEntity, CLaser> yellowpurplePetal = new CState<CEntity, CLaser>();
		/// <summary>黄紫カード</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleCard = new CState<CEntity, CLaser>();
		/// <summary>黄紫ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleWedge = new CState<CEntity, CLaser>();
		/// <summary>黄紫ナイフ</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleKnife = new CState<CEntity, CLaser>();
		/// <summary>黄紫楕円</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleEllipse = new CState<CEntity, CLaser>();
		/// <summary>黄紫蝶</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleButterfly = new CState<CEntity, CLaser>();
		/// <summary>黄紫星</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleStar = new CState<CEntity, CLaser>();
		/// <summary>黄紫大星</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleBigStar = new CState<CEntity, CLaser>();
		/// <summary>黄紫大玉</summary>
		public static readonly IState<CEntity, CLaser> yellowpurpleBig = new CState<CEntity, CLaser>();
		/// <summary>栗小弾</summary>
		public static readonly IState<CEntity, CLaser> chocolateMicro = new CState<CEntity, CLaser>();
		/// <summary>栗小星弾</summary>
		public static readonly IState<CEntity, CLaser> chocolateMicroStar = new CState<CEntity, CLaser>();
		/// <summary>栗玉</summary>
		public static readonly IState<CEntity, CLaser> chocolateBall = new CState<CEntity, CLaser>();
		/// <summary>栗二重丸</summary>
		public static readonly IState<CEntity, CLaser> chocolateDuplex = new CState<CEntity, CLaser>();
		/// <summary>栗ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> chocolateRocket = new CState<CEntity, CLaser>();
		/// <summary>栗米粒</summary>
		public static readonly IState<CEntity, CLaser> chocolateRice = new CState<CEntity, CLaser>();
		/// <summary>栗牡丹</summary>
		public static readonly IState<CEntity, CLaser> chocolatePetal = new CState<CEntity, CLaser>();
		/// <summary>栗カード</summary>
		public static readonly IState<CEntity, CLaser> chocolateCard = new CState<CEntity, CLaser>();
		/// <summary>栗ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> chocolateWedge = new CState<CEntity, CLaser>();
		/// <summary>栗ナイフ</summary>
		public static readonly IState<CEntity, CLaser> chocolateKnife = new CState<CEntity, CLaser>();
		/// <summary>栗楕円</summary>
		public static readonly IState<CEntity, CLaser> chocolateEllipse = new CState<CEntity, CLaser>();
		/// <summary>栗蝶</summary>
		public static readonly IState<CEntity, CLaser> chocolateButterfly = new CState<CEntity, CLaser>();
		/// <summary>栗星</summary>
		public static readonly IState<CEntity, CLaser> chocolateStar = new CState<CEntity, CLaser>();
		/// <summary>栗大星</summary>
		public static readonly IState<CEntity, CLaser> chocolateBigStar = new CState<CEntity, CLaser>();
		/// <summary>栗大玉</summary>
		public static readonly IState<CEntity, CLaser> chocolateBig = new CState<CEntity, CLaser>();
		/// <summary>珊瑚小弾</summary>
		public static readonly IState<CEntity, CLaser> coralMicro = new CState<CEntity, CLaser>();
		/// <summary>珊瑚小星弾</summary>
		public static readonly IState<CEntity, CLaser> coralMicroStar = new CState<CEntity, CLaser>();
		/// <summary>珊瑚玉</summary>
		public static readonly IState<CEntity, CLaser> coralBall = new CState<CEntity, CLaser>();
		/// <summary>珊瑚二重丸</summary>
		public static readonly IState<CEntity, CLaser> coralDuplex = new CState<CEntity, CLaser>();
		/// <summary>珊瑚ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> coralRocket = new CState<CEntity, CLaser>();
		/// <summary>珊瑚米粒</summary>
		public static readonly IState<CEntity, CLaser> coralRice = new CState<CEntity, CLaser>();
		/// <summary>珊瑚牡丹</summary>
		public static readonly IState<CEntity, CLaser> coralPetal = new CState<CEntity, CLaser>();
		/// <summary>珊瑚カード</summary>
		public static readonly IState<CEntity, CLaser> coralCard = new CState<CEntity, CLaser>();
		/// <summary>珊瑚ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> coralWedge = new CState<CEntity, CLaser>();
		/// <summary>珊瑚ナイフ</summary>
		public static readonly IState<CEntity, CLaser> coralKnife = new CState<CEntity, CLaser>();
		/// <summary>珊瑚楕円</summary>
		public static readonly IState<CEntity, CLaser> coralEllipse = new CState<CEntity, CLaser>();
		/// <summary>珊瑚蝶</summary>
		public static readonly IState<CEntity, CLaser> coralButterfly = new CState<CEntity, CLaser>();
		/// <summary>珊瑚星</summary>
		public static readonly IState<CEntity, CLaser> coralStar = new CState<CEntity, CLaser>();
		/// <summary>珊瑚大星</summary>
		public static readonly IState<CEntity, CLaser> coralBigStar = new CState<CEntity, CLaser>();
		/// <summary>珊瑚大玉</summary>
		public static readonly IState<CEntity, CLaser> coralBig = new CState<CEntity, CLaser>();
		/// <summary>紫小弾</summary>
		public static readonly IState<CEntity, CLaser> purpleMicro = new CState<CEntity, CLaser>();
		/// <summary>紫小星弾</summary>
		public static readonly IState<CEntity, CLaser> purpleMicroStar = new CState<CEntity, CLaser>();
		/// <summary>紫玉</summary>
		public static readonly IState<CEntity, CLaser> purpleBall = new CState<CEntity, CLaser>();
		/// <summary>紫二重丸</summary>
		public static readonly IState<CEntity, CLaser> purpleDuplex = new CState<CEntity, CLaser>();
		/// <summary>紫ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> purpleRocket = new CState<CEntity, CLaser>();
		/// <summary>紫米粒</summary>
		public static readonly IState<CEntity, CLaser> purpleRice = new CState<CEntity, CLaser>();
		/// <summary>紫牡丹</summary>
		public static readonly IState<CEntity, CLaser> purplePetal = new CState<CEntity, CLaser>();
		/// <summary>紫カード</summary>
		public static readonly IState<CEntity, CLaser> purpleCard = new CState<CEntity, CLaser>();
		/// <summary>紫ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> purpleWedge = new CState<CEntity, CLaser>();
		/// <summary>紫ナイフ</summary>
		public static readonly IState<CEntity, CLaser> purpleKnife = new CState<CEntity, CLaser>();
		/// <summary>紫楕円</summary>
		public static readonly IState<CEntity, CLaser> purpleEllipse = new CState<CEntity, CLaser>();
		/// <summary>紫蝶</summary>
		public static readonly IState<CEntity, CLaser> purpleButterfly = new CState<CEntity, CLaser>();
		/// <summary>紫星</summary>
		public static readonly IState<CEntity, CLaser> purpleStar = new CState<CEntity, CLaser>();
		/// <summary>紫大星</summary>
		public static readonly IState<CEntity, CLaser> purpleBigStar = new CState<CEntity, CLaser>();
		/// <summary>紫大玉</summary>
		public static readonly IState<CEntity, CLaser> purpleBig = new CState<CEntity, CLaser>();
		/// <summary>青小弾</summary>
		public static readonly IState<CEntity, CLaser> blueMicro = new CState<CEntity, CLaser>();
		/// <summary>青小星弾</summary>
		public static readonly IState<CEntity, CLaser> blueMicroStar = new CState<CEntity, CLaser>();
		/// <summary>青玉</summary>
		public static readonly IState<CEntity, CLaser> blueBall = new CState<CEntity, CLaser>();
		/// <summary>青二重丸</summary>
		public static readonly IState<CEntity, CLaser> blueDuplex = new CState<CEntity, CLaser>();
		/// <summary>青ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> blueRocket = new CState<CEntity, CLaser>();
		/// <summary>青米粒</summary>
		public static readonly IState<CEntity, CLaser> blueRice = new CState<CEntity, CLaser>();
		/// <summary>青牡丹</summary>
		public static readonly IState<CEntity, CLaser> bluePetal = new CState<CEntity, CLaser>();
		/// <summary>青カード</summary>
		public static readonly IState<CEntity, CLaser> blueCard = new CState<CEntity, CLaser>();
		/// <summary>青ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> blueWedge = new CState<CEntity, CLaser>();
		/// <summary>青ナイフ</summary>
		public static readonly IState<CEntity, CLaser> blueKnife = new CState<CEntity, CLaser>();
		/// <summary>青楕円</summary>
		public static readonly IState<CEntity, CLaser> blueEllipse = new CState<CEntity, CLaser>();
		/// <summary>青蝶</summary>
		public static readonly IState<CEntity, CLaser> blueButterfly = new CState<CEntity, CLaser>();
		/// <summary>青星</summary>
		public static readonly IState<CEntity, CLaser> blueStar = new CState<CEntity, CLaser>();
		/// <summary>青大星</summary>
		public static readonly IState<CEntity, CLaser> blueBigStar = new CState<CEntity, CLaser>();
		/// <summary>青大玉</summary>
		public static readonly IState<CEntity, CLaser> blueBig = new CState<CEntity, CLaser>();
		/// <summary>紫青小弾</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseMicro = new CState<CEntity, CLaser>();
		/// <summary>紫青小星弾</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseMicroStar = new CState<CEntity, CLaser>();
		/// <summary>紫青玉</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseBall = new CState<CEntity, CLaser>();
		/// <summary>紫青二重丸</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseDuplex = new CState<CEntity, CLaser>();
		/// <summary>紫青ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseRocket = new CState<CEntity, CLaser>();
		/// <summary>紫青米粒</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseRice = new CState<CEntity, CLaser>();
		/// <summary>紫青牡丹</summary>
		public static readonly IState<CEntity, CLaser> purpleReversePetal = new CState<CEntity, CLaser>();
		/// <summary>紫青カード</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseCard = new CState<CEntity, CLaser>();
		/// <summary>紫青ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseWedge = new CState<CEntity, CLaser>();
		/// <summary>紫青ナイフ</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseKnife = new CState<CEntity, CLaser>();
		/// <summary>紫青楕円</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseEllipse = new CState<CEntity, CLaser>();
		/// <summary>紫青蝶</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseButterfly = new CState<CEntity, CLaser>();
		/// <summary>紫青星</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseStar = new CState<CEntity, CLaser>();
		/// <summary>紫青大星</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseBigStar = new CState<CEntity, CLaser>();
		/// <summary>紫青大玉</summary>
		public static readonly IState<CEntity, CLaser> purpleReverseBig = new CState<CEntity, CLaser>();
		/// <summary>水色小弾</summary>
		public static readonly IState<CEntity, CLaser> aquaMicro = new CState<CEntity, CLaser>();
		/// <summary>水色小星弾</summary>
		public static readonly IState<CEntity, CLaser> aquaMicroStar = new CState<CEntity, CLaser>();
		/// <summary>水色玉</summary>
		public static readonly IState<CEntity, CLaser> aquaBall = new CState<CEntity, CLaser>();
		/// <summary>水色二重丸</summary>
		public static readonly IState<CEntity, CLaser> aquaDuplex = new CState<CEntity, CLaser>();
		/// <summary>水色ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> aquaRocket = new CState<CEntity, CLaser>();
		/// <summary>水色米粒</summary>
		public static readonly IState<CEntity, CLaser> aquaRice = new CState<CEntity, CLaser>();
		/// <summary>水色牡丹</summary>
		public static readonly IState<CEntity, CLaser> aquaPetal = new CState<CEntity, CLaser>();
		/// <summary>水色カード</summary>
		public static readonly IState<CEntity, CLaser> aquaCard = new CState<CEntity, CLaser>();
		/// <summary>水色ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> aquaWedge = new CState<CEntity, CLaser>();
		/// <summary>水色ナイフ</summary>
		public static readonly IState<CEntity, CLaser> aquaKnife = new CState<CEntity, CLaser>();
		/// <summary>水色楕円</summary>
		public static readonly IState<CEntity, CLaser> aquaEllipse = new CState<CEntity, CLaser>();
		/// <summary>水色蝶</summary>
		public static readonly IState<CEntity, CLaser> aquaButterfly = new CState<CEntity, CLaser>();
		/// <summary>水色星</summary>
		public static readonly IState<CEntity, CLaser> aquaStar = new CState<CEntity, CLaser>();
		/// <summary>水色大星</summary>
		public static readonly IState<CEntity, CLaser> aquaBigStar = new CState<CEntity, CLaser>();
		/// <summary>水色大玉</summary>
		public static readonly IState<CEntity, CLaser> aquaBig = new CState<CEntity, CLaser>();
		/// <summary>小麦小弾</summary>
		public static readonly IState<CEntity, CLaser> wheatMicro = new CState<CEntity, CLaser>();
		/// <summary>小麦小星弾</summary>
		public static readonly IState<CEntity, CLaser> wheatMicroStar = new CState<CEntity, CLaser>();
		/// <summary>小麦玉</summary>
		public static readonly IState<CEntity, CLaser> wheatBall = new CState<CEntity, CLaser>();
		/// <summary>小麦二重丸</summary>
		public static readonly IState<CEntity, CLaser> wheatDuplex = new CState<CEntity, CLaser>();
		/// <summary>小麦ロケット弾</summary>
		public static readonly IState<CEntity, CLaser> wheatRocket = new CState<CEntity, CLaser>();
		/// <summary>小麦米粒</summary>
		public static readonly IState<CEntity, CLaser> wheatRice = new CState<CEntity, CLaser>();
		/// <summary>小麦牡丹</summary>
		public static readonly IState<CEntity, CLaser> wheatPetal = new CState<CEntity, CLaser>();
		/// <summary>小麦カード</summary>
		public static readonly IState<CEntity, CLaser> wheatCard = new CState<CEntity, CLaser>();
		/// <summary>小麦ナイフ葉</summary>
		public static readonly IState<CEntity, CLaser> wheatWedge = new CState<CEntity, CLaser>();
		/// <summary>小麦ナイフ</summary>
		public static readonly IState<CEntity, CLaser> wheatKnife = new CState<CEntity, CLaser>();
		/// <summary>小麦楕円</summary>
		public static readonly IState<CEntity, CLaser> wheatEllipse = new CState<CEntity, CLaser>();
		/// <summary>小麦蝶</summary>
		public static readonly IState<CEntity, CLaser> wheatButterfly = new CState<CEntity, CLaser>();
		/// <summary>小麦星</summary>
		public static readonly IState<CEntity, CLaser> wheatStar = new CState<CEntity, CLaser>();
		/// <summary>小麦大星</summary>
		public static readonly IState<CEntity, CLaser> wheatBigStar = new CState<CEntity, CLaser>();
		/// <summary>小麦大玉</summary>
		public static readonly IState<CEntity, CLaser> wheatBig = new CState<CEntity, CLaser>();
		/// <summary>陰陽玉</summary>
		public static readonly IState<CEntity, CLaser> inyan = new CState<CEntity, CLaser>();
		/// <summary>氷弾</summary>
		public static readonly IState<CEntity, CLaser> ice = new CState<CEntity, CLaser>();
		/// <summary>スピード弾</summary>
		public static readonly IState<CEntity, CLaser> speedBall = new CState<CEntity, CLaser>();
		/// <summary>飾り剣</summary>
		public static readonly IState<CEntity, CLaser> sword = new CState<CEntity, CLaser>();
		/// <summary>赤環状</summary>
		public static readonly IState<CEntity, CLaser> redRing = new CState<CEntity, CLaser>();
		/// <summary>桃環状</summary>
		public static readonly IState<CEntity, CLaser> pinkRing = new CState<CEntity, CLaser>();
		/// <summary>橙環状</summary>
		public static readonly IState<CEntity, CLaser> orangeRing = new CState<CEntity, CLaser>();
		/// <summary>緑環状</summary>
		public static readonly IState<CEntity, CLaser> greenRing = new CState<CEntity, CLaser>();
		/// <summary>黄環状</summary>
		public static readonly IState<CEntity, CLaser> yellowRing = new CState<CEntity, CLaser>();
		/// <summary>aqua環状</summary>
		public static readonly IState<CEntity, CLaser> aquaRing = new CState<CEntity, CLaser>();
		/// <summary>紫環状</summary>
		public static readonly IState<CEntity, CLaser> purpleRing = new CState<CEntity, CLaser>();
		/// <summary>白環状</summary>
		public static readonly IState<CEntity, CLaser> whiteRing = new CState<CEntity, CLaser>();
		/// <summary>衝撃波</summary>
		public static readonly IState<CEntity, CLaser> shockwave = new CState<CEntity, CLaser>();
		/// <summary>アイスマーカー大</summary>
		public static readonly IState<CEntity, CLaser> iceBig = new CState<CEntity, CLaser>();
		/// <summary>アイスマーカー小</summary>
		public static readonly IState<CEntity, CLaser> iceSmall = new CState<CEntity, CLaser>();
	}
}
