// 作者のフレームワーク brarozo.nineball の代役（キーフレームアニメーション）。ゲームの呼び出し方から書いたもの。
using System;
using brarozo.nineball.entity;
using brarozo.nineball.state.manager;

namespace brarozo.nineball.data.animation
{
	/// <summary>
	/// キーフレームの配列を順にたどり、各キーの開始値から終了値までを補間するエンティティ。
	/// キーの読み方（間隔・次のキー・補間）は派生クラスが決めます。
	/// </summary>
	/// <typeparam name="TData">キーフレームの型。</typeparam>
	/// <typeparam name="TElement">補間される値の型。</typeparam>
	public abstract class CAnimation<TData, TElement> : CEntity
	{
		protected CAnimation() : base(CStateAnimation<TData, TElement>.instance) { }

		/// <summary>キーフレームの配列。</summary>
		public TData[] data { get; private set; }

		/// <summary>現在のキーの添字。</summary>
		public int index { get; set; }

		/// <summary>現在のキーに入ってからのフレーム数。</summary>
		public int frame { get; set; }

		/// <summary>現在の補間値。</summary>
		public TElement current { get; set; }

		/// <summary>キーフレームの配列を設定し、先頭に戻します。</summary>
		public void setData(TData[] data)
		{
			this.data = data;
			reset();
		}

		/// <summary>先頭のキーに戻します。</summary>
		public virtual void reset()
		{
			index = 0;
			frame = 0;
		}

		/// <summary>キーの長さ（フレーム）。</summary>
		public abstract int getInterval(TData key);

		/// <summary>キーを終えたあとに移るキーの添字。範囲外なら最後の値で止まります。</summary>
		public abstract int getNext(TData key);

		/// <summary>キーの開始値から終了値までを、割合amount（0～1）で補間します。</summary>
		public abstract TElement interpolate(TData key, float amount);
	}
}

namespace brarozo.nineball.state.manager
{
	using brarozo.nineball.data.animation;
	using Microsoft.Xna.Framework;

	/// <summary>
	/// CAnimationのキーフレームを1フレームずつ進め、currentを更新する状態。
	/// </summary>
	public sealed class CStateAnimation<TData, TElement> : CState<CAnimation<TData, TElement>, object>
	{
		public static readonly IState<CAnimation<TData, TElement>, object> instance = new CStateAnimation<TData, TElement>();

		private CStateAnimation() { }

		public override void update(CAnimation<TData, TElement> entity, object privateMembers, GameTime gameTime)
		{
			TData[] data = entity.data;
			if (data == null || data.Length == 0)
			{
				return;
			}
			TData key = data[entity.index];
			int interval = entity.getInterval(key);
			entity.current = entity.interpolate(key, interval > 0 ? Math.Min((float)entity.frame / interval, 1f) : 1f);
			if (++entity.frame >= interval)
			{
				int next = entity.getNext(key);
				if (next >= 0 && next < data.Length)
				{
					entity.index = next;
					entity.frame = 0;
				}
				else
				{
					entity.frame = interval;
				}
			}
		}
	}
}
