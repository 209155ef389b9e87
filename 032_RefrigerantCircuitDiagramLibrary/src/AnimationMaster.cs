/*
 * Stores and loads animation master records, each holding a name, a revision counter and a list of
 * interlock objects, as one file per ID under the animation directory, either in that directory
 * itself or in one of the subdirectories listed in AttributeDirectories. An ID is resolved to a
 * file by trying each entry of AttributeDirectories in list order, and loading sets ID and
 * AttrDirName from that search rather than from the file content. A static dictionary of every
 * loadable master is built on the first GetMasterDictionary call and refreshed only by
 * RenewMasterDictionaryFromFiles. GetMaster_FileUpdateTarget picks the cached masters whose stored
 * list differs from the current interlock objects, and ReviseMasterFile rewrites one of them,
 * restoring its list and revision if the write throws.
 */
namespace RefrigerantCircuitDiagramLibrary
{
	using Selvaro.Framework.MaintenanceTool.MtNetLibrary;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;

	public class AnimationMaster
	{
		/// <summary>
		/// Subdirectory names searched in order; an empty entry is mapped to the animation
		/// directory itself in GetAnimationFiles and MakeFilePath, so files there are checked
		/// first.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static List<string> AttributeDirectories;

		/// <summary>
		/// Cache shared by all callers; null until the first GetMasterDictionary call, after which
		/// it is only replaced as a whole by RenewMasterDictionaryFromFiles.
		/// </summary>
		private static Dictionary<string, AnimationMaster> _master;
		private string _Id;
		/// <summary>
		/// Empty means the file sits directly in the animation directory.
		/// </summary>
		private string _attrDirName = "";
		private string _name;
		private int _Revision;
		private InterlockObjects _animationObjList;

		//コンストラクタ
		static AnimationMaster()
		{
			// The empty entry comes first, so SearchAttributeDirectoryName prefers the base
			// directory when the same ID exists in both places.
			AttributeDirectories = new List<string>() { "", Setting.AnimationAttributeName() };
		}

		/// <summary>
		/// 管理番号
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ID
		{
			get { return _Id; }
			set { _Id = value; }
		}

		/// <summary>
		/// 属性を表すディレクトリ名
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string AttrDirName
		{
			get { return _attrDirName; }
			set { _attrDirName = value; }
		}

		/// <summary>
		/// 名前
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// 管理用リビジョン番号
		/// </summary>
		public int Revision
		{
			get { return _Revision; }
			set { _Revision = value; }
		}

		/// <summary>
		/// 連動オブジェクトのリスト
		/// </summary>
		public InterlockObjects AnimationObjList
		{
			get { return _animationObjList; }
			set { _animationObjList = value; }
		}


		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public AnimationMaster()
		{
			// The list is created here so ReplaceAnimationObjList and the comparison in
			// GetMaster_FileUpdateTarget have an instance to work on.
			AnimationObjList = new InterlockObjects();
			Revision = 0;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="name">表示する内容</param>
		public AnimationMaster(string name)
			: this()
		{
			Name = name;
		}

		/// <summary>
		/// リビジョン番号を＋＋する
		/// </summary>
		public void IncrementRevision()
		{
			// 無限に増えてしまうのを防ぐ
			if (this.Revision < 1000)
			{
				// Capped at 1000: 999 becomes 1000, and 1000 stays 1000.
				this.Revision++;
			}
		}

		/// <summary>
		/// リビジョン番号を－－する
		/// </summary>
		public void DecrementRevision()
		{
			// ゼロ未満にならないようにする
			if (this.Revision > 0)
			{
				this.Revision--;
			}
		}

		/// <summary>
		/// AnimationObjListを新しいリストで上書きする
		/// </summary>
		/// <param name="newList">新しいリスト</param>
		public void ReplaceAnimationObjList(IEnumerable<InterlockObject> newList)
		{
			// Clears and refills the same InterlockObjects instance instead of assigning a new
			// one, so anyone holding this list sees the new contents.
			this.AnimationObjList.Clear();
			this.AnimationObjList.AddRange(newList);
		}

		/// <summary>
		/// ファイルを上書きする
		/// </summary>
		public void UpdateToFileByID(string id)
		{
			// If no directory holds the ID, attrDirName stays empty and the file is written to the
			// base directory.
			string attrDirName;
			AnimationMaster.SearchAttributeDirectoryName(id, out attrDirName);
			this.SaveToFile(AnimationMaster.MakeFilePath(id, attrDirName));
		}

		/// <summary>
		/// ファイルにXML形式で保存する
		/// </summary>
		/// <param name="filePath">出力先のファイルパス</param>
		public void SaveToFile(string filePath)
		{
			// File.Open does not create missing folders, so the directory is made first;
			// FileMode.Create truncates an existing file.
			Directory.CreateDirectory(Path.GetDirectoryName(filePath));
			using (FileStream stream = File.Open(filePath, FileMode.Create))
			{
				Xaml.SaveToStream("", this, stream);
			}
		}

		/// <summary>
		/// ファイルから読み込む
		/// </summary>
		/// <param name="id">指定ID</param>
		/// <returns>IDが見つかれば、その中身が入.見つからなければ空のAnimationMasterが入る</returns>
		public static AnimationMaster LoadFromFileByID(string id)
		{
			string attrDirName;
			AnimationMaster.SearchAttributeDirectoryName(id, out attrDirName);
			// ID and AttrDirName come from the lookup, not from the file; if no file matched, the
			// path points to the base directory.
			AnimationMaster obj = AnimationMaster.InternalLoadFromFile(AnimationMaster.MakeFilePath(id, attrDirName));
			obj.ID = id;
			obj.AttrDirName = attrDirName;
			return obj;
		}

		/// <summary>
		/// 内部用読み込みメソッド
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		static AnimationMaster InternalLoadFromFile(string path)
		{
			// The as-cast yields null when the content is of another type; the following obj.ID
			// then throws, which the dictionary builders catch and skip.
			return Xaml.LoadFromFile(path, false) as AnimationMaster;
		}

		/// <summary>
		/// 連動のディレクトリから読み込んだ辞書を返す
		/// 特に条件に依らずすべてを読み込む
		/// </summary>
		/// <returns>キー：管理番号 バリュー：その管理番号の内容</returns>
		public static Dictionary<string, AnimationMaster> GetMasterDictionary()
		{
			// Loaded once on demand; later calls return the same dictionary and its same
			// instances.
			if (AnimationMaster._master == null)
			{
				RenewMasterDictionaryFromFiles();
			}
			return AnimationMaster._master;
		}

		/// <summary>
		/// targetIdsに含まれているAnimationMasterだけを読み取る
		/// </summary>
		/// <param name="targetIDs">ターゲットとする管理番号の配列</param>
		/// <returns>targetIdsに含まれているAnimationMaster</returns>
		public static Dictionary<string, AnimationMaster> ReadSpecifiedMaster(IEnumerable<string> targetIDs)
		{
			// 探すファイル名
			Dictionary<string, string> searchedFilenameDictionary = targetIDs
				.Where(x => !string.IsNullOrEmpty(x))
				.Distinct()
				.ToDictionary(x => x, x => x);

			// 返り値
			Dictionary<string, AnimationMaster> dictionary = new Dictionary<string, AnimationMaster>();

			// ファイルが存在するならループ
			if (Directory.Exists(GetDirectoryPath()))
			{
				// Every file in every attribute directory is scanned rather than building paths
				// from the IDs; null, empty and duplicate IDs were removed above, so ToDictionary
				// cannot hit a duplicate key.
				foreach (var targetFilePath in AnimationMaster.GetAnimationFiles())
				{
					// ファイル名からフォルダ部分と拡張子を取る
					string id = GetIdFromFilePath(Path.GetFileName(targetFilePath));

					// 探しているファイル名のリスト（targetIDs）にあればリストに加える
					if (searchedFilenameDictionary.ContainsKey(id))
					{
						// A file that fails to load is left out and the loop goes on.
						try
						{
							// A name found in two attribute directories yields one ID, and
							// LoadFromFileByID always resolves it to the first directory in
							// AttributeDirectories.
							dictionary[id] = LoadFromFileByID(id);
						}
						catch
						{
						}
					}
				}
			}
			return dictionary;
		}

		/// <summary>
		/// ファイルからemptyMasterを作る
		/// </summary>
		public static void RenewMasterDictionaryFromFiles()
		{
			// Replaces the cache wholesale; instances handed out earlier are not updated.
			_master = CreateMasterDictionaryFromFiles();
		}

		/// <summary>
		/// ファイルから辞書（管理番号は型名.拡張子を除いたIDを利用）を作る
		/// </summary>
		/// <returns>ファイルから作った、ID -> AnimationMasterの辞書</returns>
		public static Dictionary<string, AnimationMaster> CreateMasterDictionaryFromFiles()
		{
			Dictionary<string, AnimationMaster> dictionary = new Dictionary<string, AnimationMaster>();

			// ファイルが存在するならループ
			if (Directory.Exists(GetDirectoryPath()))
			{
				// Files of any extension are listed; the ID is the name without extension, while
				// loading looks for ID plus the animation extension, so a stray file either
				// resolves to the matching data file or fails and is skipped.
				foreach (var targetFilePath in AnimationMaster.GetAnimationFiles())
				{
					// ファイル名からフォルダ部分と拡張子を取る
					string id = GetIdFromFilePath(Path.GetFileName(targetFilePath));
					try
					{
						dictionary[id] = LoadFromFileByID(id);
					}
					catch
					{
					}
				}
			}

			return dictionary;
		}

		private static string GetIdFromFilePath(string filePath)
		{
			// Drops only the last extension: a file named A.B.ext gives the ID A.B.
			return Path.GetFileNameWithoutExtension(filePath);
		}

		/// <summary>
		/// 指定IDを持つXMLファイルのファイルパス
		/// </summary>
		/// <param name="attr">指定属性名</param>
		/// <param name="id">指定ID</param>
		/// <returns></returns>
		public static string MakeFilePath(string id, string attr = "")
		{
			// Shortcut that discards the directory and file name outputs.
			string dir;
			string fileName;
			return AnimationMaster.MakeFilePath(id, attr, out dir, out fileName);
		}

		/// <summary>
		/// 指定IDを持つXMLファイルのファイルパス
		/// </summary>
		/// <param name="attr">指定属性名</param>
		/// <param name="id">指定ID</param>
		/// <param name="dir">指定属性のファイルがあるディレクトリのファイルパス</param>
		/// <param name="fileName">指定属性の指定IDを持つファイルのファイル名</param>
		/// <returns></returns>
		public static string MakeFilePath(string id, string attr, out string dir, out string fileName)
		{
			// 連動のマスターデータのファイル名
			fileName = id + Setting.AnimationFileExt();

			// 連動のマスターデータを置いてあるディレクトリ
			dir = Path.Combine(GetDirectoryPath(), AnimationMaster.GetAttrDirectoryName(attr));

			// 連動のマスターデータのファイルパス
			return Path.Combine(dir, fileName);
		}

		/// <summary>
		/// 連動のマスターデータを置いてあるディレクトリ
		/// </summary>
		/// <returns>連動のマスターデータを置いてあるディレクトリ</returns>
		public static string GetDirectoryPath()
		{
			// Base directory, relative to the application root.
			return Path.Combine(Util.GetMyRootPath(), Setting.AnimationPath());
		}

		/// <summary>
		/// マスタから文字列を取る
		/// </summary>
		/// <param name="idNo">管理番号</param>
		/// <returns>管理番号にあたる文字列</returns>
		public static string ToIdName(string idNo)
		{
			// 空なら空文字を返す
			if (string.IsNullOrEmpty(idNo))
			{
				// Null and empty IDs give an empty string without loading the cache.
				return "";
			}

			// 連動のマスターデータを読み込む
			Dictionary<string, AnimationMaster> master = AnimationMaster.GetMasterDictionary();

			// マスターデータにないなら空文字を返す
			if (!master.ContainsKey(idNo))
			{
				return "";
			}

			// ID名
			return master[idNo].Name;
		}

		/// <summary>
		/// 連動オブジェクトでファイルを更新する必要がある最小限のAnimationMasterを取る
		/// </summary>
		/// <returns>最小限の更新目標</returns>
		public static IEnumerable<AnimationMaster> GetMaster_FileUpdateTarget(IEnumerable<string> targetIds, IEnumerable<InterlockObject> interlockList)
		{
			// The returned items are the cached instances themselves, so ReviseMasterFile on them
			// also updates the cache.
			List<AnimationMaster> targetMaster = new List<AnimationMaster>();

			// ファイルから読み込んだものをすべて確認する
			foreach (var kv in AnimationMaster.GetMasterDictionary())
			{
				var id = kv.Key;
				var master = kv.Value;

				// targetIdsにないならスキップ
				if (!targetIds.Contains(id))
				{
					// IDs in targetIds that have no file are never reached, because only cached
					// masters are iterated.
					continue;
				}

				// 引数でリストアップされたオブジェクト
				var target = interlockList
					.Where(x => x.HasID(id))
					.ToArray();

				// 両者が同じならスキップ
				if (master.AnimationObjList.SequenceEqual(target))
				{
					// Compared element by element, in order, with InterlockObject's Equals; the
					// same objects in another order count as a change.
					continue;
				}

				// 差があるなら対象に加える
				targetMaster.Add(master);
			}

			return targetMaster;
		}


		/// <summary>
		/// 指定のマスターデータを書き換えます。
		/// エラーが起きたら自動で巻き戻します。
		/// </summary>
		/// <param name="master">書き換え対象のマスターデータ</param>
		/// <param name="interlockList">連動オブジェクトのリスト</param>
		/// <exception cref="System.Exception">ファイル更新失敗時</exception>
		public static void ReviseMasterFile(AnimationMaster master, IEnumerable<InterlockObject> interlockList)
		{
			// 指定のマスターデータを保存する
			InterlockObject[] oldList = master.AnimationObjList.ToArray();

			// 指定のマスターデータを連動オブジェクトで更新する
			InterlockObject[] targetInterlocks = interlockList
				.Where(x => x.HasID(master.ID))
				.ToArray();
			// oldList was copied to an array before this call, because ReplaceAnimationObjList
			// clears the very list it came from.
			master.ReplaceAnimationObjList(targetInterlocks);

			// リビジョンを加算する
			master.IncrementRevision();

			// ファイル更新
			try
			{
				// Relies on master.ID being set, as LoadFromFileByID does.
				master.UpdateToFileByID(master.ID);
			}
			// エラーが起きた場合、一時保存していた値を書き戻す
			catch
			{
				// Restores both the list and the revision so the in-memory master matches the
				// unchanged file.
				master.ReplaceAnimationObjList(oldList);
				master.DecrementRevision();
				// Rethrows with the original stack trace after rolling back.
				throw;
			}
		}

		/// <summary>
		/// すべての属性の連動のマスターデータのファイル一覧を取る
		/// </summary>
		/// <returns>すべての属性の連動のマスターデータのファイル一覧</returns>
		public static IEnumerable<string> GetAnimationFiles()
		{
			// すべての属性の連動のマスターデータのファイル一覧
			List<string> fileList = new List<string>();

			// 連動のマスターデータが置いてあるディレクトリ
			var dir = AnimationMaster.GetDirectoryPath();

			// ファイルを取る
			foreach (var path in AnimationMaster.AttributeDirectories
				.Select(x => string.IsNullOrEmpty(x) ? dir : Path.Combine(dir, x))
				.Where(Directory.Exists))
			{
				// GetFiles is not recursive, so listing the base directory does not pick up files
				// in attribute subdirectories.
				fileList.AddRange(Directory.GetFiles(path));
			}

			return fileList;
		}


		/// <summary>
		/// 属性名を元に、属性を表すディレクトリ名を返す
		/// </summary>
		/// <param name="attr">属性</param>
		/// <returns>属性を表すディレクトリ名</returns>
		public static string GetAttrDirectoryName(string attr)
		{
			// Matches case-insensitively but returns attr as passed; null or unknown names give
			// the empty entry, which maps to the base directory.
			if (!AttributeDirectories.Any(a => a.Equals(attr, StringComparison.OrdinalIgnoreCase)))
			{
				return "";
			}

			return attr;
		}

		/// <summary>
		/// 指定された管理番号を登録済みかどうか判定する
		/// </summary>
		/// <param name="id">管理番号</param>
		/// <returns>登録済みならTRUE 未登録ならFALSEを返す</returns>
		public static bool Exists(string id)
		{
			string attrDirName;
			return AnimationMaster.SearchAttributeDirectoryName(id, out attrDirName);
		}

		/// <summary>
		/// 指定された管理番号を登録済みかどうか判定し、所属を返す
		/// </summary>
		/// <param name="id">管理番号</param>
		/// <returns>登録済みならTRUE 未登録ならFALSEを返す</returns>
		public static bool SearchAttributeDirectoryName(string id, out string attrDirName)
		{
			// The first directory in list order that holds ID plus extension wins; if none does,
			// attrDirName stays empty.
			attrDirName = "";
			foreach (var dirName in AttributeDirectories)
			{
				if (File.Exists(MakeFilePath(id, dirName)))
				{
					attrDirName = dirName;
					return true;
				}
			}
			return false;
		}
	}
}
