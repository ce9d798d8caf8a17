using System.Linq;
using brarozo.nineball.state;
using brarozo.thM.CL.entity.fryweight;
using brarozo.thM.entity.game.flyweight.chr;
using brarozo.thM.entity.game.flyweight.test;
using brarozo.thM.entity.game.manager;
using Microsoft.Xna.Framework;
using System;

namespace brarozo.thM.entity.game.flyweight
{
	/// <summary>
	/// キャラクターフライ級マネージャの抽象クラスです。
	/// </summary>
	/// <typeparam name="_T">処理対象とするクラス。</typeparam>
	internal abstract class CChrFlyweightManager<_T> : CFlyweight<_T>
		where _T : CCharacter
	{
		/// <summary>
		/// 同期オブジェクト。
		/// </summary>
		protected readonly object syncLock = new object ();

		/// <summary>
		/// X軸における距離を求めるFuncオブジェクト。
		/// </summary>
		private readonly Func<Vector2, Vector2, float> distanceX =
			( v1, v2 ) => Math.Abs( v1.X - v2.X );

		/// <summary>
		/// Y軸における距離を求めるFuncオブジェクト。
		/// </summary>
		private readonly Func<Vector2, Vector2, float> distanceY =
			( v1, v2 ) => Math.Abs( v1.Y - v2.Y );

		/// <summary>
		/// 2次元ベクトルにおける距離を求めるFuncオブジェクト。
		/// </summary>
		private readonly Func<Vector2, Vector2, float> distance2D =
			Vector2.DistanceSquared;

		/// <summary>
		/// 当たり判定処理部。
		/// </summary>
		private readonly CHitTest<_T> hittest;

		/// <summary>
		/// 有効なフィールド判定幅。
		/// </summary>
		private readonly Rectangle field;

		/// <summary>
		/// Z座標微調整用オフセット座標。
		/// </summary>
		private float _layerGap;

		/// <summary>
		/// CChrFlyweightManager クラスのコンストラクタです。
		/// </summary>
		/// <param name="createInstance">インスタンス化対象デリゲート。</param>
		protected CChrFlyweightManager( Func<_T> createInstance )
			: base( createInstance )
		{
			hittest = new CHitTest<_T>( taskManager );
			// Rectangle is a struct, so Inflate changes only this local copy. The margin is 48 on
			// each side: a 400-wide field becomes 496 wide, starting 48 further left.
			Rectangle area = CFrame.instance.fieldArea;
			area.Inflate( 48, 48 );
			field = area;
		}

		/// <summary>
		/// 要素のインスタンスを作り、マネージャに登録します。
		/// </summary>
		/// <remarks>Dispose() が呼ばれると、インスタンスをそのまま再利用します。</remarks>
		/// <param name="state">パフォーマンス計測オプションを使用する場合のみ指定。</param>
		/// <returns>生成されたインスタンス。</returns>
		public override _T create( IState state )
		{
			_T returnValue = base.create( state );
			// Instances are reused after Dispose(), so old parameters are reset before the
			// per-instance values are assigned.
			returnValue.resetParameters();
			returnValue.layerGap = _layerGap;
			// The step is 1/1000 of the wrap value 16/352 (≈ 0.04545), so gaps run 0, 0.0000455,
			// 0.0000909 … and wrap after about 1000 creations. Each new instance gets a slightly
			// different depth offset, which is added to its sprite layer.
			_layerGap = ( _layerGap + 4.5454544E-05F ) % ( 16F / 352F );
			return returnValue;
		}

		/// <summary>
		/// 要素のインスタンスを作り、マネージャに登録します。パフォーマンス計測オプションを使用できます。
		/// </summary>
		/// <remarks>Dispose() が呼ばれると、インスタンスをそのまま再利用します。</remarks>
		/// <param name="state">パフォーマンス計測オプションを使用する場合のみ指定。</param>
		/// <param name="pos">生成位置。</param>
		/// <returns>生成されたインスタンス。</returns>
		public _T create( IState state, Vector2 pos )
		{
			_T returnValue = create( state );
			returnValue.position = pos;
			// Both the current and the home position start at the spawn point.
			returnValue.homePosition = pos;
			return returnValue;
		}

		/// <summary>
		/// 指定位置から水平方向で見て近くにある Character を探します。
		/// </summary>
		/// <param name="pos">基準位置。</param>
		/// <param name="threshold">閾値。水平方向の距離がこの値未満なら検索を打ち切って返します。</param>
		/// <returns>指定位置から水平方向で見て近い Characterクラス。</returns>
		public _T getNearX( Vector2 pos, float threshold )
		{
			return getNear( pos, threshold, distanceX );
		}

		/// <summary>
		/// 指定位置から垂直方向で見て近くにある Character を探します。
		/// </summary>
		/// <param name="pos">基準位置。</param>
		/// <param name="threshold">閾値。垂直方向の距離がこの値未満なら検索を打ち切って返します。</param>
		/// <returns>指定位置から垂直方向で見て近い Characterクラス。</returns>
		public _T getNearY( Vector2 pos, float threshold )
		{
			return getNear( pos, threshold, distanceY );
		}

		/// <summary>
		/// 指定位置から近くにある Character を探します。
		/// </summary>
		/// <param name="pos">基準位置。</param>
		/// <param name="threshold">閾値。閾値未満なら検索を打ち切って返します。</param>
		/// <returns>指定位置から近い Characterクラス。</returns>
		public _T getNear( Vector2 pos, float threshold )
		{
			// distance2D is Vector2.DistanceSquared, so threshold is compared with a squared
			// distance: to stop within 10 pixels, pass 100.
			return getNear( pos, threshold, distance2D );
		}

		/// <summary>
		/// フィールド内で、指定位置から近くにある Character を探します。
		/// </summary>
		/// <param name="position">基準位置。</param>
		/// <param name="threshold">閾値。閾値未満なら検索を打ち切って返します。</param>
		/// <param name="getDistance">
		/// 距離算出に使うメソッド。
		/// 第一引数に対象の子 Character 位置が、第二引数に position が渡されるため、
		/// 二項目から一項目を引いて絶対値を返すような計算を行うメソッドを指定してください。
		/// </param>
		/// <returns>指定位置から近い Characterクラス。</returns>
		public _T getNear(
			Vector2 position, float threshold, Func<Vector2, Vector2, float> getDistance )
		{
			_T returnValue = default( _T );
			float distance = float.MaxValue;
			// Scans from the last index down to 0.
			int index = taskManager.Count;
			while ( index-- > 0 )
			{
				_T current = taskManager[index] as _T;
				// Skips empty, invincible and dead characters, and characters outside the widened
				// field. The position is truncated to int before the containment test.
				if ( !current.emptyState
					&& !current.invincible
					&& current.life > 0
					&& field.Contains( ( int )current.position.X, ( int )current.position.Y ) )
				{
					float nowDistance = getDistance( current.position, position );
					// The comparison is strict, so on equal distances the candidate found first,
					// the one at the higher index, is kept.
					if ( distance > nowDistance )
					{
						distance = nowDistance;
						returnValue = current;
						// Stops at the first candidate at or under threshold, which need not be
						// the nearest. A negative threshold never stops early, so the nearest
						// candidate is returned.
						if ( distance <= threshold ) { break; }
					}
				}
			}
			// Stays null (default) when nothing qualifies, including when the manager is empty.
			return returnValue;
		}

		/// <summary>
		/// 指定された Character と自機弾の当たり判定を行います。
		/// </summary>
		/// <param name="chr">当たり判定を行う対象のキャラクター。</param>
		/// <returns>
		/// 対象のキャラクターと当たっていた自機弾 Character を返します。
		/// 当たるものが無い場合は null を返します。
		/// </returns>
		public _T hitTest( CCharacter chr )
		{
			return hittest.test( chr );
		}

		/// <summary>
		/// 指定された Character と自機弾の当たり判定を行います。
		/// </summary>
		/// <param name="chr">当たり判定を行う対象のキャラクター。要素0のみ、当たった自機弾と衝突します。</param>
		/// <param name="list">省略すると、内部配列を使います。</param>
		/// <returns>当たった回数を返します。</returns>
		public int hitTest( CCharacter chr, _T[] list )
		{
			return hittest.test( chr, list );
		}

		/// <summary>
		/// 全オブジェクトの子 CCharacter に対し kill() を呼びます。
		/// </summary>
		/// <param name="parent">
		/// フィルタリングに使うオブジェクト。
		/// この引数が一致しない限り、オブジェクトに対する kill() を呼びません。
		/// </param>
		public virtual void killChild( CCharacter parent )
		{
			// Kills only characters whose parent is the given one; all others are left alone.
			Action<brarozo.nineball.entity.IEntity> checkParent = ( e ) =>
			{
				CCharacter chr = ( CCharacter )e;
				if ( chr.parent == parent )
				{
					chr.kill();
				}
			};
			this.ForEach( checkParent );
		}
	}
}
