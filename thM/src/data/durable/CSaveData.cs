/*
 * Base for serializable save records. Each subclass names itself as _T, so Clone returns the
 * concrete type by making a new _T and copying fields into it. Subclasses define reset.
 */
using System;
using System.Reflection;
using brarozo.nineball.util;
using brarozo.nineball.util.math;

namespace brarozo.thM.data.durable
{
	/// <summary>
	/// セーブデータ(試合結果やリプレイ等)の仕様を定義した抽象クラス。
	/// </summary>
	/// <typeparam name="_T">継承先のサブクラスの型と一致する型名。</typeparam>
	public abstract class CSaveData<_T> : ICloneable where _T : CSaveData<_T>, new()
	{
		/// <summary>
		/// データを初期状態にします。
		/// </summary>
		public abstract void reset();

		/// <summary>
		/// クローンを取得します。
		/// </summary>
		public _T Clone()
		{
			_T result = new _T();
			// GetFields() returns only public fields. Reference fields such as arrays are copied
			// by reference, so the clone shares them with the source.
			FieldInfo[] infoList = typeof(_T).GetFields();
			for (int i = infoList.Length; --i >= 0; )
			{
				FieldInfo infoItem = infoList[i];
				infoItem.SetValue(result, infoItem.GetValue(this));
			}
			return result;
		}

		#region ICloneable メンバ

		object ICloneable.Clone()
		{
			return Clone();
		}

		#endregion

	}	// CSaveData<_T> {}

}	// brarozo.thM.data.durable {}
