using brarozo.nineball.entity;
using brarozo.nineball.state;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using System;

namespace brarozo.thM.entity.game.flyweight
{
	/// <summary>
	/// 敵機キャラクター管理フライ級マネージャです。
	/// </summary>
	internal sealed class CEnemyManager
		: CChrFlyweightManager<CEnemy>
	{
		/// <summary>
		/// 敵本体フライ級マネージャのシングルトンインスタンス。
		/// </summary>
		public static readonly CEnemyManager enemy = new CEnemyManager( () => new CEnemy() );

		/// <summary>
		/// 敵の影フライ級マネージャのシングルトンインスタンス。
		/// </summary>
		public static readonly CEnemyManager shadow = new CEnemyManager( () => new CShadow() );

		/// <summary>
		/// 破棄を伝えるデリゲート。
		/// </summary>
		public static readonly Action<IEntity> allKill = e =>
		{
			CCharacter c = ( CCharacter )e;
			c.kill();
		};

		/// <summary>
		/// CEnemyManager クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="createInstance">クラスをインスタンス化するデリゲート。</param>
		private CEnemyManager( Func<CEnemy> createInstance )
			: base( createInstance )
		{
		}

		/// <summary>
		/// 要素のインスタンスを作り、マネージャに登録します。パフォーマンス計測オプションを使用できます。
		/// </summary>
		/// <remarks>Dispose() が呼ばれると、インスタンスをそのまま再利用します。</remarks>
		/// <param name="mainState">敵本体の振る舞い部。</param>
		/// <param name="animeState">アニメーションの振る舞い部。</param>
		/// <param name="pos">生成位置。</param>
		/// <returns>生成されたインスタンス</returns>
		public CEnemy create( IState mainState, IState animeState, Vector2 pos )
		{
			CEnemy returnValue = create( mainState, pos );
			// The animation state is committed here, before returning, rather than left pending in
			// nextState.
			returnValue.aiGraphics.nextState = animeState;
			returnValue.aiGraphics.commitNextState( true );
			return returnValue;
		}
	}
}
