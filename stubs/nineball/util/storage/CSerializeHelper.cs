// 作者のフレームワーク brarozo.nineball の代役（セーブデータの保存と読み込み、XNAのGuideとストレージの代わり）。ゲームの呼び出し方から書いたもの。
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace brarozo.nineball.util.storage
{
	/// <summary>
	/// データをXMLで（compressなら更にgzipで）
	/// 「マイ ドキュメント/SavedGames/ゲーム名/AllPlayers」のファイルへ保存・読み込みします。
	/// </summary>
	public class CSerializeHelper<T> where T : class, new()
	{
		private readonly string path;

		private readonly bool compress;

		public CSerializeHelper(string gameName, string fileName, bool compress)
		{
			path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SavedGames", gameName, "AllPlayers", fileName);
			this.compress = compress;
			data = new T();
		}

		/// <summary>データ。</summary>
		public T data { get; private set; }

		/// <summary>ファイルから読み込みます。ファイルがなければ新しいデータにします。</summary>
		public void load()
		{
			if (!File.Exists(path))
			{
				data = new T();
				return;
			}
			using (Stream file = File.OpenRead(path))
			using (Stream stream = compress ? new GZipStream(file, CompressionMode.Decompress) : file)
			{
				data = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
			}
		}

		/// <summary>ファイルへ保存します。</summary>
		public void save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (Stream file = File.Create(path))
			using (Stream stream = compress ? new GZipStream(file, CompressionMode.Compress) : file)
			{
				new XmlSerializer(typeof(T)).Serialize(stream, data);
			}
		}

		/// <summary>データの内容を返します（起動ログ用）。</summary>
		public override string ToString()
		{
			return data.ToString();
		}
	}

	/// <summary>
	/// XNAのGamerServicesのGuideの代わり。サインインのサービスは作り直していないため、ガイドは開きません。
	/// </summary>
	public sealed class CGuideWrapper
	{
		public static CGuideWrapper instance { get; private set; }

		public CGuideWrapper(Game game)
		{
			instance = this;
		}

		/// <summary>ガイドが表示中かどうか。常にfalse。</summary>
		public bool IsVisible
		{
			get { return false; }
		}

		/// <summary>通知の表示位置（記録するだけ）。</summary>
		public NotificationPosition NotificationPosition { get; set; }

		/// <summary>GamerServicesComponentを外します。追加していないので何もしません。</summary>
		public void removeGamerServiceComponent() { }
	}

	/// <summary>
	/// 保存先ストレージの状態。ローカルのファイルなので常に使えます。
	/// </summary>
	public sealed class CIOInfo : IDisposable
	{
		public static readonly CIOInfo instance = new CIOInfo();

		private CIOInfo() { }

		/// <summary>保存先が使えるかどうか。</summary>
		public bool deviceReady
		{
			get { return true; }
		}

		public void Dispose() { }
	}
}
