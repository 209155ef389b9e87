/*
 * Holds tooltip tables that are loaded from XML and keyed by file attribute, table number and unit
 * key. It uses them to answer hover and click messages on WPF windows. AppendFromFile reads tables
 * 1 to 3 for an attribute and unit key pair through TipsTable.Load, and does nothing if that pair
 * is already present. Get looks an item up under the unit key first and falls back to the key with
 * no unit key. ProcMouseMsgWPF hit-tests the window under the mouse and walks up the visual tree
 * to an ITips_Conv element whose info has data. It then shows the TipsDialog popup on a click or a
 * hand cursor on a hover. TipsTable deserializes one file and indexes its items by a hexadecimal
 * item number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Controls;

namespace RefrigerantCircuitDiagramLibrary.Tips {
	public class Tips {
		/// <summary>
		/// Every table for one attribute and unit key pair shares those two key parts and differs
		/// only in table number.
		/// </summary>
		private Dictionary<tipsTableKey, TipsTable>	m_tipsTables = new Dictionary<tipsTableKey, TipsTable>();	// ツールチップス用換算ﾃｰﾌﾞﾙ

		//----------------------------------------------------------------
		/// <summary>
		/// 接続情報にツールチップスの存在が存在するか
		/// </summary>
		/// <param name="convInfo">接続情報</param>
		/// <returns>情報を持っている場合にtrue</returns>
		public bool HasTips(TipsConvInfo convInfo) {
			// A null info has no tips, so hit-testing can pass a missing result straight in.
			if(convInfo == null) {
				return false;
			}
			return this.HasTips(convInfo.Attribute, convInfo.TableNo, convInfo.ItemNo, convInfo.UnitKey);
		}
		//----------------------------------------------------------------
		/// <summary>
		/// 指定した換算ﾃｰﾌﾞﾙ・項番にツールチップスのデータが存在するか
		/// </summary>
		/// <param name="attribute">ﾌｧｲﾙ属性文字列</param>
		/// <param name="tableNo">換算ﾃｰﾌﾞﾙ番号</param>
		/// <param name="itemNo">項番</param>
		/// <param name="unitKey">ユニットキー</param>
		/// <returns>データを持っている場合にtrue</returns>
		public bool HasTips(string attribute, int tableNo, int itemNo, string unitKey) {
			return this.Get(attribute, tableNo, itemNo, unitKey) != null;
		}
		//----------------------------------------------------------------
		/// <summary>
		/// 指定した換算ﾃｰﾌﾞﾙ・項番のツールチップスのデータを返す
		/// </summary>
		/// <param name="attribute">ﾌｧｲﾙ属性文字列</param>
		/// <param name="tableNo">換算ﾃｰﾌﾞﾙ番号</param>
		/// <param name="itemNo">項番</param>
		/// <param name="unitKey">ユニットキー</param>
		/// <returns>存在する場合はそのデータ、存在しない場合はnull</returns>
		public TipsTable.item Get(string attribute, int tableNo, int itemNo, string unitKey) {
			// ユニットキー付きで検索
			Func<tipsTableKey, TipsTable.item> get_tipsItem = key => {
				// A table indexer returns null for an unknown item number, so both a missing table
				// and a missing item give null here.
				if(this.m_tipsTables.ContainsKey(key) && this.m_tipsTables[key][itemNo] != null) {
					return this.m_tipsTables[key][itemNo];
				}
				return null;
			};

			var retItem = get_tipsItem(new tipsTableKey(attribute, tableNo, unitKey));
			if(retItem != null) {
				return retItem;
			}

			// 上記で見つからない場合にユニットキー無しで検索
			return get_tipsItem(new tipsTableKey(attribute, tableNo));
		}
		//----------------------------------------------------------------
		/// <summary>
		/// ファイルの属性とユニットキーがともに該当するか
		/// </summary>
		/// <param name="attribute">ファイルの属性</param>
		/// <param name="unitKey">ユニットキー</param>
		/// <returns></returns>
		public bool Contains(string attribute, string unitKey = "") {
			// A null unit key is treated like the empty one, matching tipsTableKey. The check
			// matches any table number.
			unitKey = unitKey ?? "";
			return this.m_tipsTables.Any(pair => pair.Key.Attribute == attribute && pair.Key.UnitKey == unitKey);
		}
		//----------------------------------------------------------------
		/// <summary>
		/// 指定した属性とユニットキーのデータをファイルから追加で読み込み
		/// </summary>
		/// <param name="attribute"></param>
		/// <param name="unitKey"></param>
		public void AppendFromFile(string attribute, string unitKey = "") {
			// 含まれているか
			if(this.Contains(attribute, unitKey)) {
				// Loading is skipped once any table for this pair is present. If no file was found
				// before, nothing was stored, so the next call tries the disk again.
				return;
			}

			var appendTables = TipsTable.Load(attribute, unitKey);
			if(appendTables == null) {
				return;
			}

			foreach(var pair in appendTables) {
				// Tables are stored under the requested unit key, and a table already stored under
				// the same key is replaced.
				var key = new tipsTableKey(attribute, pair.Key, unitKey);
				this.m_tipsTables[key] = pair.Value;
			}
		}
		//----------------------------------------------------------------
		/// <summary>
		/// 読み込んだデータをクリアする
		/// </summary>
		public void Clear() {
			// After clearing, every attribute reports as absent, so AppendFromFile reads its files
			// again.
			this.m_tipsTables.Clear();
		}
		//----------------------------------------------------------------
		/// <summary>
		/// WPF上のマウスメッセージを処理し、換算テーブル用のポップアップを表示
		/// 通常はマウスオーバーで処理されるが、別プロセス（ツールバーから起動、図面コピー）でツールチップスツールを実行させた際にWindowsメッセージをこちらで処理する
		/// </summary>
		/// <param name="hwnd">ウィンドウハンドル</param>
		/// <param name="isClick">マウスクリックメッセージの場合はtrueを指定</param>
		public void ProcMouseMsgWPF(IntPtr hwnd, bool isClick) {
			// The HwndSource is null when the handle does not belong to a WPF window, and that
			// case falls to the reset branch below.
			var source = HwndSource.FromHwnd(hwnd);
			if(source?.RootVisual is UIElement && source.RootVisual is IInputElement) {
				//---- 重複起動防止
				// ツールバーから起動したｲﾝｽﾀﾝｽを呼び出しに使用しているので、ただのノンモーダルなダイアログで、
				// ツールチップスがアクティブになるまで重複起動防止に効果があった。
				if(source.RootVisual is TipsDialog) {
					// 自分自身の場合は処理しない
					Mouse.OverrideCursor = null;
					return;
				}

				// The position is relative to the root visual, which is the frame that
				// findTipsConvInfo hit-tests in.
				var pos = Mouse.GetPosition(source.RootVisual as IInputElement);

				// 換算テーブルのポップアップ表示処理ができるか？
				var convInfo = this.findTipsConvInfo(source.RootVisual, pos, isClick);
				if(convInfo != null) {
					// ｶｰｿﾙをﾎﾟｲﾝﾀで Windows座標に移動
					var popupPos = (source.RootVisual as UIElement).PointToScreen(pos);
					if(isClick) {
						TipsDialog.Instance.ShowConvInfo(popupPos, convInfo);
					}
					else {
						Mouse.OverrideCursor = Cursors.Hand;
					}
				}
				else {
					if(isClick) {
						TipsDialog.Instance.CloseTips();
					}
					else {
						// A click shows or closes the popup, while a hover only switches the
						// cursor. The cursor is reset only when an override is actually set.
						if(Mouse.OverrideCursor != null) {
							Mouse.OverrideCursor = null;
						}
					}
				}
			}
			else {
				if(isClick) {
					TipsDialog.Instance.CloseTips();
				}
				else {
					if(Mouse.OverrideCursor != null) {
						Mouse.OverrideCursor = null;
					}
				}
			}
		} //ProcMouseMsg

		private TipsConvInfo findTipsConvInfo(Visual v, Point pos, bool isClick) {
			// InputHitTest returns the topmost input element at the point, or null if none, in
			// which case the loop is skipped.
			DependencyObject parent = (v as UIElement).InputHitTest(pos) as DependencyObject;
			while(parent != null) {
				// Tests the element hit directly first, then each of its ancestors in turn.
				// ITips_Convｲﾝﾀｰﾌｪｲｽを実装しているか
				if(parent is ITips_Conv && (parent as ITips_Conv).GetConvInfo(v, pos, out TipsConvInfo convInfo) && this.HasTips(convInfo)) {
					return convInfo;
				}
				// An element that supplies info with no stored data does not stop the search; its
				// ancestors are still tried.
				parent = VisualTreeHelper.GetParent(parent);
			}
			return null;
		}

		//----------------------------------------------------------------
		/// <summary>
		/// 換算ﾃｰﾌﾞﾙの検索キー
		/// </summary>
		private class tipsTableKey {
			public string Attribute { get; private set; }		// ﾌｧｲﾙ属性文字列
			public int TableNo { get; private set; }			// 換算ﾃｰﾌﾞﾙ番号
			public string UnitKey { get; private set; }			// ユニットキー

			/// <summary>
			/// This overload is used for the unit-independent tables that Get falls back to.
			/// </summary>
			public tipsTableKey(string attr, int tblNo) : this(attr, tblNo, "") {
			}

			public tipsTableKey(string attr, int tblNo, string uKey) {
				this.Attribute = attr;
				this.TableNo = tblNo;
				// Normalizing null to an empty string makes a key built with a null unit key equal
				// to one built without a unit key.
				this.UnitKey = uKey ?? "";
			}

			/// <summary>
			/// Equality is by value, so a freshly built key finds the entry stored under an equal
			/// key in the dictionary.
			/// </summary>
			public override bool Equals(object obj) {
				var other = obj as tipsTableKey;
				if(other == null) {
					return false;
				}
				return this.Attribute == other.Attribute && this.TableNo == other.TableNo && this.UnitKey == other.UnitKey;
			}

			/// <summary>
			/// The hash code combines the same three fields that Equals compares, so equal keys
			/// hash alike.
			/// </summary>
			public override int GetHashCode() {
				return this.Attribute.GetHashCode() ^ this.TableNo.GetHashCode() ^ this.UnitKey.GetHashCode();
			}
		}
	} //class

	//========================================================================
	// class 換算テーブル
	//========================================================================
	[System.Serializable]
	[System.Xml.Serialization.XmlRoot("ConvTable")]
	public class TipsTable {
		//----------------------------------------------------------------
		// XMLﾗｲﾌﾞﾗﾘを使用した換算ﾃｰﾌﾞﾙｸﾗｽへの直接読込
		//----------------------------------------------------------------

		private item[] m_ラベルセット;

		[System.Xml.Serialization.XmlElement("Item")]
		public item[] Items {
			// XmlSerializer fills the items through this property; the lookup dictionary is built
			// from it after loading.
			get => this.m_ラベルセット;
			set => this.m_ラベルセット = value;
		}

		[System.Xml.Serialization.XmlIgnore]
		private Dictionary<int, item> m_itemTable = new Dictionary<int, item>();

		/// <summary>
		/// Returns null instead of throwing for an item number that is not in the table.
		/// </summary>
		public item this[int itemNo] {
			get {
				if(this.m_itemTable.ContainsKey(itemNo)) {
					return this.m_itemTable[itemNo];
				}
				return null;
			}
		}

		/// <summary>
		/// ツールチップスのﾌｧｲﾙを取得
		/// </summary>
		/// <param name="attr">ファイル属性</param>
		/// <param name="convNo">換算テーブルNo.</param>
		/// <param name="unitKey">ユニットキー</param>
		/// <returns></returns>
		public static string MakeFileName(string attr, int convNo, string unitKey = "") {
			// The name is built from a format string with the attribute and table number as
			// arguments.
			string filename = string.Format(Selvaro.Framework.MaintenanceTool.MtNetLibrary.ek.alf(),
				attr,
				convNo.ToString());

			// A unit-specific file adds a separator and the unit key before the final suffix.
			if(!string.IsNullOrEmpty(unitKey)) {
				filename += Selvaro.Framework.MaintenanceTool.MtNetLibrary.ek.alg() + unitKey;
			}
			filename += Selvaro.Framework.MaintenanceTool.MtNetLibrary.ek.alh();

			return filename;
		}

		//----------------------------------------------------------------
		// アセンブリのあるフォルダからテーブルの読み込み
		//----------------------------------------------------------------

		/// <summary>
		/// 指定した属性のデータを、アセンブリのあるフォルダのXMLから直接読込
		/// </summary>
		/// <param name="attr">ファイル属性</param>
		/// <returns>読み込めたTipsTableを換算テーブルNo.ごとに格納した辞書</returns>
		public static Dictionary<int, TipsTable> Load(string attr, string unitKey = "") {
			// Tables 1 to 3 are tried, and the result holds only those whose file exists, so it
			// can be empty.
			var tipsTables = new Dictionary<int, TipsTable>();

			// 現状はﾍﾞｰｽﾃｰﾌﾞﾙは 1 ～ 3 まで
			for(int convNo = 1; convNo <= 3; ++convNo) {
				// ファイル名を取得し、Tipsﾌｧｲﾙのﾊﾟｽを作成して読込
				string filename = MakeFileName(attr, convNo, unitKey);
				// Files are looked up in a subfolder of the directory that holds this assembly.
				var table = Load(System.IO.Path.Combine(System.IO.Path.Combine(
					System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), 
					Selvaro.Framework.MaintenanceTool.MtNetLibrary.ek.ale()), 
					filename));
				if(table != null) {
					tipsTables[convNo] = table;
				}
			}
			return tipsTables;
		}

		/// <summary>
		/// 指定したファイル名のXMLを直接読み込む
		/// </summary>
		/// <param name="filePath">読み込むXMLのファイルパス</param>
		/// <returns>成功した場合はTipsTable、失敗した場合はnull</returns>
		public static TipsTable Load(string filePath) {
			// A missing file yields null, which the caller treats as an absent table.
			if(!System.IO.File.Exists(filePath)) {
				return null;
			}

			TipsTable retTable = null;
			var serializer = new System.Xml.Serialization.XmlSerializer(typeof(TipsTable));

			// FileShare.ReadWrite allows the file to be read while another process has it open for
			// writing. Deserialization errors are not caught here and reach the caller.
			using(var stream = System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)) {
				retTable = serializer.Deserialize(stream) as TipsTable;
			}

			// 検索しやすいように、構造体データを Dictionary へ移しかえる
			if(retTable != null) {
				// The dictionary is rebuilt after deserialization so that the indexer can find
				// items by number.
				retTable.m_itemTable = new Dictionary<int, item>();
				// An XML file with no Item elements leaves Items null; it loads as a table without items.
				foreach(var tableItem in retTable.Items ?? new item[0]) {
					// Item numbers are parsed as hexadecimal, so "1A" becomes 26 and "10" becomes
					// 16. Items that do not parse are left out, and with a duplicate number the
					// later item wins.
					if(int.TryParse(tableItem.ItemNo, System.Globalization.NumberStyles.AllowHexSpecifier, null, out int itemNo)) {
						retTable.m_itemTable[itemNo] = tableItem;
					}
				}
			}

			return retTable;
		}

		//----------------------------------------------------------------
		/// <summary>
		/// 1企画番号に存在するラベル情報
		/// </summary>
		public class item {
			/// <summary>
			/// This is the item number as hexadecimal text, stored as an XML attribute; the labels,
			/// names, units and meanings follow as Japanese and English element pairs.
			/// </summary>
			[System.Xml.Serialization.XmlAttribute]					// 属性
			public string ItemNo { get; set; }						// 項番

			[System.Xml.Serialization.XmlElement("Label_JA")]		// 表記
			public string Label_ja { get; set; }					// 日本語
			[System.Xml.Serialization.XmlElement("Label_EA")]		// 表記
			public string Label_en { get; set; }					// 英語

			[System.Xml.Serialization.XmlElement("Name_JA")]		// 表題
			public string Name_ja { get; set; }						// 日本語
			[System.Xml.Serialization.XmlElement("Name_EA")]		// 表題
			public string Name_en { get; set; }						// 英語

			[System.Xml.Serialization.XmlElement("Unit_JA")]		// 単位系
			public string Unit_ja { get; set; }						// 日本語
			[System.Xml.Serialization.XmlElement("Unit_EA")]		// 単位系
			public string Unit_en { get; set; }						// 英語

			[System.Xml.Serialization.XmlElement("Meaning_JA")]		// 意味
			public string Meaning_ja { get; set; }					// 日本語
			[System.Xml.Serialization.XmlElement("Meaning_EA")]		// 意味
			public string Meaning_en { get; set; }					// 英語
		}//item
	} //class
}
