/*
 * Resolves a unit's attributes to the right maintenance-tool table files and parses them into
 * typed arrays, lists and dictionaries for the operation-monitor screens. The constructor flags
 * choose the table directory and which text columns are read. LoadTableFile must run first,
 * because GetUnitAtrTbl walks _unitAtrTblList and GetMonConvValues reads MonConvTbl. A
 * UnitAttribute is matched against the unit-attribute list, or passed through
 * GetTableAttributeName2, to get a monitor file name. That name, joined with Tablepath() and an
 * extension, is read with FCReader, CSVLoader or the private ReadCSV, which turns each data line
 * into a DataTable row. GetMonFileName can also lower the unit's monitor communication generation
 * as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using Selvaro.Framework.CommunicationEngine.Mnet;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;
using OperationMonitorLibrary = Selvaro.Framework.MaintenanceTool.MtNetLibrary.OperationMonitor.OperationMonitorLibrary;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
  /// <summary>
  /// 初期化・再試運転テーブルを読み込むためのクラス
  /// </summary>
  internal class MonitorTableLoader
  {
    /// <summary>
    /// 変換テーブルの大きさ。
    /// </summary>
    internal static readonly int CONVTBL_MAX = 4;
    /// <summary>
    /// Second dimension of every ConvTbl[,] built here, so an item number read from column 0 of a
    /// conversion table must lie in 0 to 255 or the array store throws IndexOutOfRangeException.
    /// </summary>
    internal static readonly int ITEMNO_MAX = 256;
    /// <summary>
    /// Pattern arrays are allocated with PATTERN_MAX + 1 slots so a pattern number can index them
    /// directly; slot 0 is never filled and rows outside 1 to 256 are skipped.
    /// </summary>
    internal static readonly int PATTERN_MAX = 256;
    /// <summary>
    /// Picks the directory for the Tablepath(TableDirectory) overload; any value other than Develop
    /// or Us falls back to the default directory.
    /// </summary>
    internal enum TableDirectory{
      Default,
      Develop,
      Us
    }
    /// <summary>
    /// The member order matches the column indexes LoadConvertTable reads: ItemNo is column 0, the
    /// two names 1 and 2, the positions 3 to 5, the flags 6 to 8, the three text columns 9 to 11,
    /// ThreshFlg 12 and the spread and graph columns 13 to 16.
    /// </summary>
    private enum ConvTableItems{
      ItemNo,         // 項目番号
      ItemNameJP,     // 項目名 和文
      ItemNameEN,     // 項目名 欧文
      Dsp1PosY,       // 初期／履歴
      Dsp1PosX,       // 初期／履歴
      Dsp5PosX,       // 再運転モニタのセル位置
      DspFlg,         // 初期／履歴
      PreErrFlg,      // 事前チェック
      GraphFlg,       // グラフ表示：2012追加
      TextFlg,        // テキスト表示ファイル名(和文)
      TextFlgDev,     // テキスト表示ファイル名(開発用)
      TextFlgUS,      // テキスト表示ファイル名(アメリカ用)
      ThreshFlg,      // 閾値付操作モニタ対象：2014追加
      SpredDisp,      // スプレッド表示：2012追加
      SpredDispDev,   // スプレッド表示：2012追加
      GraphDisp,      // グラフ表示：2012追加
      GraphDispDev    // グラフ表示：2012追加
    }

    #region 初期化定数定義

    /// <summary>
    /// テーブル記載の機種型式の定義なしワイルドカード
    /// </summary>
    private readonly int WILDCARD_NUM = -999999;

    /// <summary>
    /// ユニット通信ジェネレーション１(旧通信、MDS定義は新通信扱い)
    /// </summary>
    internal readonly int UNIT_GENERATION1 = 1;

    /// <summary>
    /// ユニット通信ジェネレーション２(新通信)
    /// </summary>
    internal readonly int UNIT_GENERATION2 = 2;

    /// <summary>
    /// モニタ通信ジェネレーションレガシー(IC41より前)
    /// </summary>
    internal readonly int GENERATION_IC_LEGACY = 0;

    /// <summary>
    /// モニタ通信ジェネレーション41
    /// </summary>
    internal readonly int GENERATION_IC41 = 3;

    /// <summary>
    /// 初期化、再運転テーブルリストファイル名
    /// </summary>
    private readonly string TABLENAME_UNITATR = (string)tv.gvg();

    /// <summary>
    /// 操作モニタコンバートテーブル設定ファイル名
    /// </summary>
    private readonly string TABLENAME_MONCONV = (string)tv.gvu();

    /// <summary>
    /// 監視情報リストファイル名
    /// </summary>
    private readonly string TABLENAME_ITEMNO = (string)tv.gvv();

    /// <summary>
    /// 監視情報リストファイル名（えあーめてりーる用）
    /// </summary>
    private readonly string TABLENAME_ITEM_EM = (string)tv.gvw();

    /// <summary>
    /// コンバート書式設定ファイル名
    /// </summary>
    private readonly string TABLENAME_CONVFORMAT = (string)tv.gvx();

    /// <summary>
    /// 変換テーブル１ファイル名
    /// </summary>
    private readonly string TABLENAME_CONV1 = (string)tv.gvy();

    /// <summary>
    /// 変換テーブル２ファイル名
    /// </summary>
    private readonly string TABLENAME_CONV2 = (string)tv.gvz();

    /// <summary>
    /// 変換テーブル３ファイル名
    /// </summary>
    private readonly string TABLENAME_CONV3 = (string)tv.gwa();

    /// <summary>
    /// 変換テーブル1ファイル名（えあーめてりーる用）：ビルマル用
    /// </summary>
    private readonly string TABLENAME_CONV1_EM = (string)tv.gwb();

    /// <summary>
    /// 変換テーブル2ファイル名（えあーめてりーる用）：ビルマル用
    /// </summary>
    private readonly string TABLENAME_CONV2_EM = (string)tv.gwc();

    /// <summary>
    /// 変換テーブル3ファイル名（えあーめてりーる用）：ビルマル用
    /// </summary>
    private readonly string TABLENAME_CONV3_EM = (string)tv.gwd();

    /// <summary>
    /// パターン変換テーブルファイル名
    /// </summary>
    private readonly string TABLENAME_PATTERN = (string)tv.gwe();

    /// <summary>
    /// パターン変換テーブルファイル名（えあーめてりーる用）
    /// </summary>
    private readonly string TABLENAME_PATTERN_EM = (string)tv.gwf();

    /// <summary>
    /// エラーコードファイル名
    /// </summary>
    private readonly string TABLENAME_ERRORCODE = (string)tv.gwg();

    /// <summary>
    /// エラーコードファイル名（MC4用）
    /// </summary>
    private readonly string TABLENAME_ERRORCODE_MC4 = (string)tv.gwh();

    /// <summary>
    /// エラーコードファイル名（冷凍ユニット用）
    /// </summary>
    private readonly string TABLENAME_ERRORCODE_REF = (string)tv.gwi();

    /// <summary>
    /// スプレッド画面印刷フォーマットファイル名
    /// </summary>
    private readonly string TABLENAME_SPREAD_PRH = (string)tv.gwj();

    /// <summary>
    /// グラフ画面印刷フォーマットファイル名
    /// </summary>
    private readonly string TABLENAME_GRAPH_PRH = (string)tv.gwk();

    /// <summary>
    /// モニタテーブル拡張子
    /// </summary>
    private readonly string TABLE_EXTENSION_MONTX = (string)tv.gwl();
    /// <summary>
    /// Monitor files come in two layouts: master plus MONTX, MONRX and MONDSP when there is no
    /// symbol name, or master plus MONSFF with symbol plus MONSYM when there is one. GRAPHDSP and
    /// MONDDP serve the graph and DDP readers.
    /// </summary>
    private readonly string TABLE_EXTENSION_MONRX = (string)tv.gwm();
    private readonly string TABLE_EXTENSION_GRAPHDSP = (string)tv.gwr();
    private readonly string TABLE_EXTENSION_MONDSP = (string)tv.gwn();
    private readonly string TABLE_EXTENSION_MONSFF = (string)tv.gwo();
    private readonly string TABLE_EXTENSION_MONSYM = (string)tv.gwp();
    private readonly string TABLE_EXTENSION_MONDDP = (string)tv.goi();

    /// <summary>
    /// 特殊モニタ時の監視ファイル名
    /// </summary>
    internal readonly string SPECIAL_MON_FILE_NAME = (string)tv.gwq();



    /// <summary>
    /// 指定テーブル初期化名称 （通常）
    /// </summary>
    private readonly string DIRECTORY_DEFAULT = (string) tv.gvr();
    /// <summary>
    /// 指定テーブル初期化名称 （開発用）
    /// </summary>
    private readonly string DIRECTORY_DEVELOP = (string) tv.gvs();
    /// <summary>
    /// 指定テーブル初期化名称 （US用）
    /// </summary>
    private readonly string DIRECTORY_US = (string) tv.gvt();

    #endregion

    #region テーブル定義

    /// <summary>
    /// リモコン初期化テーブルリスト定義
    /// </summary>
    private List<UnitAtrTbl> _unitAtrTblList;
    
    /// <summary>
    /// 操作モニタ　アトリビュート別型式定義一覧
    /// </summary>
    internal string[][] MonConvTbl;

    #endregion

    #region メンバ変数
    
    /// <summary>開発用テーブル参照切り替えフラグ</summary>
    private bool _develop;

    /// <summary>アメリカ用テーブルを参照</summary>
    private bool _us;

    /// <summary>英語版使用切り替えフラグ</summary>
    private bool _english;
    #endregion

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="english">英語／日本語フラグ <c>true</c>:英語 <c>false</c>:日本語</param>
    /// <param name="develop">開発用テーブル参照フラグ</param>
    /// <param name="us">使用テーブル指定フラグ <c>true</c>:アメリカ用テーブルを参照</param>
    /// <remarks>
    /// <note>日本でも使用していないことを確認できていない為、英語切替えをUSテーブル指定を分割しました。</note>
    /// <note>英語を必要としている国が現れた場合、このコンストラクタに英語版指定を追加する。</note>
    /// </remarks>
    internal MonitorTableLoader(bool english, bool develop, bool us)
    {
      // _english only changes file-name choices in GetTableAttributeName2 and GetOCTypeCode,
      // _develop changes which text, spread and graph columns are read, and _us changes both the
      // table directory and the text column.
      _english = english;
      _develop = develop;
      _us = us;
    }
    #endregion

    #region Readメソッド

    /// <summary>
    /// 共通テーブル類のロード
    /// </summary>
    public void LoadTableFile()
    {
      // 初期化・再運転テーブルリストファイル読み込み
      _unitAtrTblList = LoadUnitAtrTbl();
      // 操作モニタコンバートテーブル読込み
      MonConvTbl = LoadMonConv();
    }

    /// <summary>
    /// 初期化・再運転テーブルロード
    /// </summary>
    private List<UnitAtrTbl> LoadUnitAtrTbl()
    {
      // Rows stay in file order; that order matters because GetUnitAtrTbl returns the first row
      // that matches.
      var ret = new List<UnitAtrTbl>();
      // Tablepath() ends with the directory name, so the file name is appended directly; a missing
      // file yields an empty table and so an empty list.
      var dt = ReadCSV(Tablepath() + TABLENAME_UNITATR);
      foreach(DataRow dr in dt.Rows) {
        // Columns 0 to 10 and 20 to 25 are read and 11 to 19 are skipped, so the table must have
        // at least 26 columns or the DataRow indexer throws. A Kisyu or TypeCode cell equal to
        // tv.gfg() becomes WILDCARD_NUM, which GetUnitAtrTbl treats as matching any code.
        var unitAtrTbl = new UnitAtrTbl {
          No = (int) Conversion.Val(dr[0].ToString()),
          TypeName = dr[1].ToString(),
          Atr = (int) Conversion.Val((string) tv.cue() + dr[2]),
          Kisyu = dr[3].ToString() == (string) tv.gfg() ? WILDCARD_NUM : (int) Conversion.Val((string) tv.cue() + dr[3]),
          TypeCode = dr[4].ToString() == (string) tv.gfg() ? WILDCARD_NUM : (int) Conversion.Val((string) tv.cue() + dr[4]),
          Place = (int) Conversion.Val((string) tv.cue() + dr[5]),
          MSpec = (int) Conversion.Val((string) tv.cue() + dr[6]),
          SWVerMin = dr[7].ToString(),
          SWVerMax = dr[8].ToString(),
          SWVerSub = dr[9].ToString(),
          SubNo = dr[10].ToString(),
          KisyuLabel = dr[20].ToString(),
          MonFileName = dr[21].ToString(),
          DispLineCount = (int) Conversion.Val(dr[22].ToString()),
          DispUnitType = dr[23].ToString(),
          PreErrorFileName = dr[24].ToString(),
          UnitGeneration = (int) Conversion.Val(dr[25].ToString()),
        };
        ret.Add(unitAtrTbl);
      }
      return ret;
    }

    /// <summary>
    /// 機器呼称取得
    /// </summary>
    /// <param name="unitAtr"></param>
    /// <returns></returns>
    internal string GetKisyuLabel(UnitAttribute unitAtr)
    {
      // An unmatched unit gives an empty label rather than null.
      var tbl = GetUnitAtrTbl(unitAtr);
      if(tbl != null) {
        return tbl.KisyuLabel;
      }
      return "";
    }

    /// <summary>
    /// 指定アトリビュートから対応するファイル名を取得
    /// </summary>
    /// <param name="unitAtr"></param>
    /// <returns></returns>
    internal OperationMonitorLibrary.FileName GetMonFileName(UnitAttribute unitAtr)
    {
      var fileName = new OperationMonitorLibrary.FileName();

      // These three unit kinds get a fixed master name and return before the table lookup and the
      // generation check below, so their generation is never changed here.
      if(unitAtr.IsKimukoh()) {
        //機室向け
        fileName.master = (string) tv.fgc();
        return fileName;
      } else if(unitAtr.IsHVRFIC()) {
        //HVRF(IC)の場合
        fileName.master = (string) tv.ffm();
        return fileName;
      } else if(unitAtr.IsMds()) {
        //MDSの場合
        fileName.master = (string) tv.fgb();
        return fileName;
      }

      // A matching row supplies only the master name; without a match both master and symbol are
      // built from the unit's codes by GetTableAttributeName2.
      var tbl = GetUnitAtrTbl(unitAtr);
      if(tbl != null) {
        fileName.master = tbl.MonFileName;
      } else {
        fileName = GetTableAttributeName2(unitAtr);
      }

      // For a unit at generation 3 or later whose master name starts with the four characters from
      // tv.grh(), an alternative name is tried: tv.gvq() followed by the master from its fifth
      // character on.
      if(unitAtr.MonitorCommGeneration >=GENERATION_IC41 && Strings.Left(fileName.master,4) == (string)tv.grh()) {
        var temp_file_name = (string)tv.gvq() + Strings.Mid(fileName.master, 5);
        // Only the MONTX file of the alternative name is checked. If it is absent the caller's
        // UnitAttribute is lowered to legacy generation 0 and the original master name is kept; if
        // present the alternative replaces the master.
        if(!File.Exists(Tablepath() + temp_file_name + TABLE_EXTENSION_MONTX)) {
          unitAtr.SetMonitorCommGeneration(GENERATION_IC_LEGACY);
        }else{
          fileName.master = temp_file_name;
        }
      }

      return fileName;

    }

    /// <summary>
    /// 監視テーブルファイルが存在するか。
    /// </summary>
    /// <param name="unitAtr">指定アトリビュート</param>
    /// <param name="monFileName">監視ファイル名（アトリビュートから指定したものがDisp、プラス一致するファイルがあるかを検索）</param>
    /// <returns>true:存在する、false:存在しない</returns>
    internal bool IsExistMonFiles(UnitAttribute unitAtr,out string monFileName)
    {
      // monFileName is assigned before any check, so the caller gets the DSP file name even when
      // the method returns false.
      var fileName = GetMonFileName(unitAtr);
      monFileName = fileName.master + TABLE_EXTENSION_MONDSP;
      if(fileName.master == "") return false;
      // An empty symbol means the three-file layout, which needs all of MONTX, MONRX and MONDSP;
      // otherwise only the master SFF file and the symbol SYM file are needed.
      if(fileName.symbol == "") {
        // SPec ファイルなしの形態
        if(File.Exists(Tablepath() + fileName.master + TABLE_EXTENSION_MONTX) &&
          File.Exists(Tablepath() + fileName.master + TABLE_EXTENSION_MONRX) &&
          File.Exists(Tablepath() + fileName.master + TABLE_EXTENSION_MONDSP))
          return (true);
      } else {
        // SPec ファイルありの形態
        if(File.Exists(Tablepath() + fileName.master + TABLE_EXTENSION_MONSFF) &&
          File.Exists(Tablepath() + fileName.symbol + TABLE_EXTENSION_MONSYM))
          return (true);
      }
      return false;
    }

    /// <summary>
    /// プリエラーテーブルファイル名を取得
    /// </summary>
    /// <param name="unitAtr"></param>
    /// <returns></returns>
    internal string GetPreErrorFileName(UnitAttribute unitAtr)
    {
      // Returns an empty string when no row of the unit-attribute list matches.
      var tbl = GetUnitAtrTbl(unitAtr);
      if(tbl != null) {
        return tbl.PreErrorFileName;
      }
      return "";
    }

    /// <summary>
    /// Reads the display unit type from column 23 of the matching row, or an empty string when none
    /// matches.
    /// </summary>
    internal string Get_DispUnitType(UnitAttribute unitAtr)
    {
      var tbl = GetUnitAtrTbl(unitAtr);
      if(tbl != null) {
        return tbl.DispUnitType;
      }
      return "";
    }

    /// <summary>
    /// Reads the line count from column 22 of the matching row; 0 both for no match and for a
    /// non-numeric cell.
    /// </summary>
    internal int Get_DispLineCount(UnitAttribute unitAtr)
    {
      var tbl = GetUnitAtrTbl(unitAtr);
      if(tbl != null) {
        return tbl.DispLineCount;
      }
      return 0;
    }

    /// <summary>
    /// Returns UNIT_GENERATION1, UNIT_GENERATION2 or whatever column 25 holds; 0 when no row
    /// matches, which IsExistOCConvTables treats like any value other than 2.
    /// </summary>
    internal int Get_UnitGeneration(UnitAttribute unitAtr)
    {
      var tbl = GetUnitAtrTbl(unitAtr);
      if(tbl != null) {
        return tbl.UnitGeneration;
      }
      return 0;
    }


    /// <summary>
    /// Linear search in file order that returns the first matching row or null. _unitAtrTblList is
    /// null until LoadTableFile runs, so any caller before then hits a NullReferenceException.
    /// </summary>
    private UnitAtrTbl GetUnitAtrTbl(UnitAttribute unitAtr)
    {
      for(var i = 0;i < _unitAtrTblList.Count;i++) {
        var aUnitAtr = _unitAtrTblList[i];
        //----- 機種名称が一致していれば こけきた時はある機種を試すため
        if(aUnitAtr.TypeName != "" && aUnitAtr.TypeName == unitAtr.UnitTypeName) {
          return aUnitAtr;
        }
        if(aUnitAtr.Atr == unitAtr.AttributeCode)                                 // 機種アトリビュートが一致しているか
        {
          // Kisyu and TypeCode may be wildcards; Place and MSpec below must always match exactly.
          if(aUnitAtr.Kisyu == WILDCARD_NUM || aUnitAtr.Kisyu == unitAtr.KisyuCode)          // 機種コードが一致しているか
          {
            if(aUnitAtr.TypeCode == WILDCARD_NUM || aUnitAtr.TypeCode == unitAtr.TypeCode)      // 型式コードが一致しているか
            {
              if(aUnitAtr.Place == unitAtr.FactoryPlaceCode &&
                aUnitAtr.MSpec == unitAtr.MSpec)                                    // 製造場所、仕様が一致しているか
              {
                // Only the first four characters of the software version are compared, as numbers
                // through Conversion.Val: for version 1205AB, s10 is 1205, which falls in a row's
                // range 1200 to 1299. An empty SWVerMin or SWVerMax cell counts as 0.
                var s10 = Strings.Left(unitAtr.SoftwareVersion, 4);
                if(Conversion.Val(aUnitAtr.SWVerMin) <= Conversion.Val(s10) &&          // ソフトバージョンが一致しているか
                  Conversion.Val(aUnitAtr.SWVerMax) >= Conversion.Val(s10)) {
                  // Characters 5 and 6 of the version, AB in the example, are compared as text
                  // with SWVerSub only when the row gives one.
                  var s1Cho = Strings.Mid(unitAtr.SoftwareVersion, 5, 2);
                  if(aUnitAtr.SWVerSub == "" ||
                    (aUnitAtr.SWVerSub != "" && aUnitAtr.SWVerSub == s1Cho))               // サブソフトバージョンが一致しているか
                  {
                    // An empty SubNo cell matches any sub number; otherwise it must equal the
                    // unit's SubNo exactly.
                    if(aUnitAtr.SubNo == "" ||
                        (aUnitAtr.SubNo != "" && aUnitAtr.SubNo == unitAtr.SubNo))        // サブ番号が一致しているか ※サブ番号はTCU評価で使用 TCUは２機種まで
                    {
                      return aUnitAtr;
                    }
                  }
                }
              }
            }
          }
        }
      }

      // Callers treat null as no table entry and fall back to empty strings, zero or the
      // code-built name.
      return null;
    }

    /// <summary>
    /// 操作モニタコンバート表の読み込み
    /// </summary>
    /// <returns></returns>
    private string[][] LoadMonConv()
    {
      // Each list entry becomes one pattern; GetMonConvValues reads entry n minus 1 for pattern n,
      // so entries must appear in pattern order.
      var monConv = new List<string[]>();
      // Despite its name, bSkip turns true at the label line and from then on enables parsing;
      // lines before it are ignored.
      var bSkip = false;

      // Unlike ReadCSV, the file is not checked first, so a missing conversion file makes
      // FCReader's constructor decide what happens.
      using(var reader = new FCReader(Tablepath() + TABLENAME_MONCONV)) {
        while(!reader.EndOfStream) {
          var tempLine = reader.ReadLine().Trim();
          // Reading stops at the end marker even if lines follow it.
          if(tempLine == (string) tv.cst()) {/*EOFコード*/
            break;
          }

          //----- 配列は、256項目まで設定
          var alColumn = new string[256];
          var s1 = Strings.Left(tempLine, 1);
          // Lines whose first character sorts before tv.cus(), including an empty line whose Left
          // is empty, are skipped.
          if(s1.CompareTo((string) tv.cus()) >= 0) {
            // Lines starting with the comment character from tv.ctw() are not parsed even after
            // the label.
            if(bSkip && s1 != (string)tv.ctw()) { //コメント行
              int iLineLen;
              int iCommaPos1;
              int iCommaPos2;
              // Each pass reads one column-number and value pair. The number is everything before
              // the tv.ctg() separator; the cut then skips the separator and one more character.
              // The value runs up to the next tv.dji() character, and the cut skips it and one
              // more.
              do {
                iLineLen = tempLine.Length;//#1
                iCommaPos1 = Strings.InStr(tempLine, (string)tv.ctg(), CompareMethod.Binary);  //最初にスペース以降の先頭位置
                var iColumnNo = (int) Conversion.Val((string) tv.cue() + Strings.Left(tempLine, iCommaPos1 - 1));
                tempLine = Strings.Mid(tempLine, iCommaPos1 + 2);               //#1
                iCommaPos2 = Strings.InStr(tempLine, (string)tv.dji(), CompareMethod.Binary);      //２番目。
                alColumn[iColumnNo] = Strings.Left(tempLine, iCommaPos2 - 1);        //#1
                tempLine = Strings.Mid(tempLine, iCommaPos2 + 2);               //#1
              }
              
              while (iLineLen != iCommaPos1 + iCommaPos2 + 1 && tempLine != "");
              // Only lines parsed after the label are added, so commented or skipped lines do not
              // shift pattern numbers.
              monConv.Add(alColumn);
            }
          }

          // Checked after parsing, so the label line itself is never parsed as data.
          if(tempLine == (string) tv.csr()) {
              /*ラベル（＃＃＃＃＃＃＃＃＃＃＃＃＃＃＃＃＃）*/
              bSkip = true;
          }
        }
      }

      return monConv.ToArray();
    }

    /// <summary>
    /// 指定パターンの変換テーブル情報を取得する。
    /// </summary>
    /// <param name="dspPtn"></param>
    /// <returns></returns>
    public Dictionary<int,string> GetMonConvValues(int dspPtn)
    {
      // Uses the table loaded by LoadTableFile; before that MonConvTbl is null and the static
      // overload throws on Count().
      return GetMonConvValues(dspPtn,this.MonConvTbl);
    }

    /// <summary>
    /// 指定パターンの変換テーブル情報を取得する。
    /// </summary>
    /// <param name="dspPtn"></param>
    /// <param name="monConvTbl">操作モニタ　アトリビュート別型式定義一覧</param>
    /// <returns></returns>
    public static Dictionary<int,string> GetMonConvValues(int dspPtn,string[][] monConvTbl)
    {
      // Pattern numbers are 1-based: pattern 1 reads entry 0, and pattern 0 or any number above
      // the entry count returns null rather than an empty dictionary.
      var key = dspPtn - 1;
      if(key < 0 || (monConvTbl.Count() <= key)) return null;
      var arrStr = monConvTbl[key];
      var dic = new Dictionary<int,string>();
      // Keys are the column numbers from the file and empty slots are left out, so for a line
      // defining columns 3 and 7 the dictionary holds just keys 3 and 7.
      for (var i = 0;i < arrStr.Length;i++) {
        if(!string.IsNullOrEmpty(arrStr[i])) {
          dic[i] = arrStr[i];
        }
      }
      return dic;
    }

    /// <summary>
    /// 送信フレーム切替えテーブル 読込み
    /// </summary>
    /// <param name="monFileName"></param>
    /// <returns></returns>
    internal string[] LoadRxModelSelTable(string monFileName)
    {
      // Slot n minus 1 holds the text for table number n; numbers never seen leave null gaps.
      var aryColumnData = new List<string>(); //取得するテーブルデータ格納用

      var bSkip = false;
      // The file name is built with the format from tv.cts(); a missing file gives an empty array
      // rather than an exception.
      var path = Path.Combine(Tablepath(),string.Format((string)tv.cts(),monFileName,TABLE_EXTENSION_MONTX));
      if(File.Exists(path)) {
        using(var reader = new FCReader(path)) {
          while(!reader.EndOfStream) {
            var tempLine = reader.ReadLine().Trim();
            if(tempLine == (string)tv.cst()) {// EOFコード 
              break;
            }
            // As in LoadMonConv, only non-comment lines after the label line are parsed.
            if(bSkip && Strings.Left(tempLine,1) != (string)tv.ctw()) {
              // Fixed columns: characters 1 to 2 give the pattern, 4 to 5 the conversion table
              // number, and 7 to 18 the candidate text.
              var iPattern = (int)Conversion.Val(Strings.Left(tempLine,2));               // ｅｔｃ．
              var tblNo = (int)Conversion.Val(Strings.Mid(tempLine,4,2));                 // モニタ変換テーブル番号
              var tempStr = Strings.Mid(tempLine,7,12);
              var len = tempStr.Length;

              var i = 0;
              var rTblStr = "";

              // Characters are taken from the start of the 12-character field until one lies
              // outside both character ranges bounded by tv.cvp() to tv.ebc() and tv.csd() to
              // tv.crx(). At i equal to len plus 1 Mid returns an empty string, which sorts below
              // the lower bounds and ends the loop.
              do {
                i++;
                if( (Strings.Mid(tempStr,i,1).CompareTo((string)tv.cvp()) < 0 || Strings.Mid(tempStr,i,1).CompareTo((string)tv.ebc()) > 0) && //データが英数記号のみ。いってよし。
                   (Strings.Mid(tempStr,i,1).CompareTo((string)tv.csd()) < 0 || Strings.Mid(tempStr,i,1).CompareTo((string)tv.crx()) > 0)) {
                  break;
                }
                rTblStr += Strings.Mid(tempStr,i,1);
              } while (i != len + 1);
              // Table number 0, including a blank or non-numeric field, stores nothing.
              if(tblNo > 0) {
                //切り出したテーブルNO分の領域があるか判定。足りない分は追加しておく
                if(aryColumnData.Count < tblNo) {
                  // The list is padded with nulls up to the table number: with 2 entries and table
                  // 5, three nulls are added and slot 4 is then set.
                  aryColumnData.AddRange(new string[tblNo - aryColumnData.Count]);
                }
                //テーブルデータを格納
                aryColumnData[tblNo - 1] = rTblStr;
              }
            }
            if(tempLine == (string)tv.csr()) {/* ラベル（＃＃＃＃＃＃＃＃＃＃＃＃＃＃＃＃＃） */
              bSkip = true;
            }
          }
        }
      }
      return aryColumnData.ToArray();
    }

    /// <summary>
    /// 同期受信フレーム切替えテーブル(アトリビュート別) 読込み
    /// </summary>
    internal string[] LoadRxModelSelTableEM(string monFileName)
    {
      // Same parsing as LoadRxModelSelTable but on the MONRX file and keyed by pattern instead of
      // table number.
      var aryColumnData = new List<string>(); //取得するテーブルデータ格納用

      var bSkip = false;
      var path = Path.Combine(Tablepath(),string.Format((string)tv.cts(),monFileName,TABLE_EXTENSION_MONRX));
      if(File.Exists(path)) {
        using(var reader = new FCReader(path)) {
          while(!reader.EndOfStream) {
            var tempLine = reader.ReadLine().Trim();
            if(tempLine == (string)tv.cst()) { // EOFコード 
              break;
            }

            // Lines before the label or starting with the comment character are ignored.
            if(bSkip && Strings.Left(tempLine,1) != (string)tv.ctw()) {
              var iPattern = (int)Conversion.Val(Strings.Left(tempLine,2));               // ｅｔｃ．
              // Here the text field starts at character 4, directly after the two-character
              // pattern, and is up to 12 characters long.
              var tempStr = Strings.Mid(tempLine,4,12);
              var len = tempStr.Length;
              var i = 0;
              var rTblStr = "";
              do {
                i++;
                var tempChar = Strings.Mid(tempStr,i,1);
                if( (tempChar.CompareTo((string)tv.cvp()) < 0 || tempChar.CompareTo((string)tv.ebc()) > 0) &&    //データが英数記号のみ。いってよし。
                     (tempChar.CompareTo((string)tv.csd()) < 0 || tempChar.CompareTo((string)tv.crx()) > 0)) {
                  break;
                }
                rTblStr += tempChar;
              } while (i != len + 1);
              // Pattern n fills slot n minus 1 after padding with nulls; pattern 0 or a
              // non-numeric field is skipped, and a later line with the same pattern overwrites
              // the earlier one.
              if(iPattern > 0) {
                //切り出したテーブルNO分の領域があるか判定。足りない分は追加しておく
                if(aryColumnData.Count < iPattern) {
                  aryColumnData.AddRange(new string[iPattern - aryColumnData.Count]);
                }
                //テーブルデータを格納
                aryColumnData[iPattern - 1] = rTblStr;
              }
            }

            if(tempLine == (string)tv.csr()) {/* ラベル（＃＃＃＃＃＃＃＃＃＃＃＃＃＃＃＃＃） */
              bSkip = true;
            }
          }
        }
      }
      return aryColumnData.ToArray();
    }

    /// <summary>
    /// Parses the fixed-column DSP file into one MonitorDispTbl per data line, in file order;
    /// ReadMDP reads the same extension through CSVLoader instead.
    /// </summary>
    internal MonitorDispTbl[] LoadModelSelTable(string monFileName)
    {
      var monTblModelSel = new List<MonitorDispTbl>();
      var bSkip = false;

      // No existence check is made here; IsExistMonFiles or IsMonitorAvailable is the usual guard.
      using(var reader = new FCReader(Tablepath() + monFileName + TABLE_EXTENSION_MONDSP)) {
        while(!reader.EndOfStream) {
          var tempLine = reader.ReadLine().Trim();
          if(tempLine == (string)tv.cst()) {
            /*EOFコード*/
            break;
          }
          // Only lines after the label whose first character is tv.dji() are data lines; all
          // others are skipped.
          if(bSkip && Strings.Left(tempLine, 1) == (string)tv.dji()) {

            var tempTable = new MonitorDispTbl();
            // The title runs from character 2 up to, not including, the next tv.dji() character:
            // listStrPos1 is that character's position in the text after the first character,
            // minus 1.
            var listStrPos1 = Strings.InStr(1, Strings.Mid(tempLine, 2), (string)tv.dji(), CompareMethod.Binary) - 1;           //ダブルコーテーション位置
            // タイトルがどこまでも続いてすべて使用    
            var iPosition = Strings.InStr(1, Strings.Mid(tempLine, 2), (string)tv.ctg(), CompareMethod.Binary) + 2;          //最初にスペース以降の先頭位置
            // If the separator from tv.ctg() sits at position 10 of the text after the first
            // character, iPosition is 12, so RxPos1 comes from characters 12 to 13, RxPos2 from 15
            // to 16, DatLen from 18 to 19 and TrsPtn from 21 to 22.
            tempTable.ClassicDspTitle = Strings.Mid(tempLine, 2,listStrPos1);                            //ダブルコーテーション位置
            tempTable.RxPos1 = (int) Conversion.Val(Strings.Mid(tempLine, iPosition, 2));                  //見出しが何パターンでも使用
            tempTable.RxPos2 = (int) Conversion.Val(Strings.Mid(tempLine, iPosition + 3, 2));                  //データが何パターンでも使用。
            tempTable.DatLen = (int) Conversion.Val((string) tv.cue() + Strings.Mid(tempLine, iPosition + 6, 2));    //切り出しレングス

            tempTable.TrsPtn = (int) Conversion.Val((string) tv.cue() + Strings.Mid(tempLine, iPosition + 9, 2));    //同期受信フレームパターン
            // Continuing the example, iPosition becomes 23, so the table number is searched from
            // character 24 up to the next tv.cua() character.
            iPosition = iPosition + 12 - 1;
            var endPos = Strings.InStr(iPosition + 1, tempLine,(string)tv.cua(), CompareMethod.Binary); //終了コンマ位置 
            // With no terminator after the fixed fields endPos is 0, mozisu is negative, DspTblNo
            // keeps its default, and the X and Y positions are read from the line's start.
            var mozisu = endPos - (iPosition + 1);             //UniCode 文字数
            if(mozisu > 0) {
              tempTable.DspTblNo = (int) Conversion.Val(Strings.Mid(tempLine, iPosition + 1, mozisu));       //クラシック表示テーブルNo.  
            }
            // X, Y and the offline-check value sit in two-character fields at 1, 4 and 7
            // characters after the terminator.
            tempTable.ClassicDspX = (int) Conversion.Val(Strings.Mid(tempLine, endPos+1, 2));     //クラシック表示ﾌﾚｰﾑ表示位置X
            tempTable.ClassicDspY = (int) Conversion.Val(Strings.Mid(tempLine, endPos+4, 2));     //クラシック表示ﾌﾚｰﾑ表示位置Y
            var offlineChkVal = (int) Conversion.Val((string) tv.cue() + Strings.Mid(tempLine, endPos+7, 2)); //オフラインチェック
            // A zero value leaves ItemNo at MonitorDispTbl's own default instead of overwriting
            // it.
            if(offlineChkVal != 0) {
              tempTable.ItemNo = offlineChkVal;
            }
            monTblModelSel.Add(tempTable);
          }
          if(tempLine == (string)tv.csr()) {/* ラベル（＃＃＃＃＃＃＃＃＃＃＃＃＃＃＃＃＃） */
            bSkip = true;
          }
        }
      }
      return monTblModelSel.ToArray();
    }

    /// <summary>
    /// 表示変換テーブルファイルのテーブルを読み込む。
    /// </summary>
    /// <param name="fileNameWithoutExtension">モニタテーブル拡張子の無いモニタテーブルファイル名</param>
    /// <returns>表示変換テーブルファイルのテーブル</returns>
    public MonitorDispTbl[] ReadMDP(string fileNameWithoutExtension)
    {
      // Returns an empty array, not null, when the DSP file is missing.
      var tbls = new List<MonitorDispTbl>();
      var path = Path.Combine(Tablepath(),fileNameWithoutExtension + TABLE_EXTENSION_MONDSP);
      if(!File.Exists(path)) {
        return tbls.ToArray();
      }
      // CSVLoader reads the file with LoadEncrypted and then supplies comment-trimmed rows between
      // its start and end markers.
      var csv = new CSVLoader();
      csv.LoadEncrypted(path);


      var lines = csv.GetCommentTrimedRows_StartToEnd();
      foreach(var line in lines) {
        if(!string.IsNullOrEmpty(line)) {
          // Ten commas are appended so a short line still yields at least nine items and indexes 0
          // to 8 never run past the end; the absent fields are read as empty strings, which Val
          // turns into 0.
          var items = csv.SplitByComma(line + new string(',',10));
          var tempTable = new MonitorDispTbl();
          // The first item carries the title and RxPos1 separated by a colon; an item with no
          // colon is skipped entirely.
          var st = items[0].Split(':');
          if(st.Length >= 2) {
            // Surrounding spaces and double quotes are removed from the title.
            tempTable.ClassicDspTitle = st[0].Trim().Trim('\"');      //ダブルコーテーション位置
                                                        // タイトルがどこまでも続いてすべて使用    
            tempTable.RxPos1 = (int)Conversion.Val(st[1]);  //見出しが何パターンでも使用
            tempTable.RxPos2 = (int)Conversion.Val(items[1]);  //データが何パターンでも使用。
            tempTable.DatLen = (int)Conversion.Val((string)tv.cue() + items[2]);    //切り出しレングス 
            tempTable.TrsPtn = (int)Conversion.Val((string)tv.cue() + items[3]);    //同期受信フレームパターン
            tempTable.DspTblNo = (int)Conversion.Val(items[4]);       //クラシック表示テーブルNo.  

            tempTable.ClassicDspX = (int)Conversion.Val(items[5]);     //クラシック表示ﾌﾚｰﾑ表示位置X
            tempTable.ClassicDspY = (int)Conversion.Val(items[6]);     //クラシック表示ﾌﾚｰﾑ表示位置Y
            tempTable.ItemNo = (int)Conversion.Val((string)tv.cue() + items[7]); //オフラインチェック
            tempTable.ConvTableFileNo = (int)Conversion.Val(items[8]); //変換テーブルファイルNo.
            tbls.Add(tempTable);
          }
        }
      }
      return tbls.ToArray();
    }
    /// <summary>
    /// 指定アトリビュートから対応するエラー記憶テーブルを読み込む
    /// </summary>
    /// <param name="unitAtr"></param>
    /// <returns></returns>
    internal ErrorCodeTbl[] LoadErrorCode(UnitAttribute unitAtr)
    {
      // Rows come back sorted by code, not in file order.
      var errorCodeList = new List<ErrorCodeTbl>();

      //--- M-Netｴﾗｰｺｰﾄﾞ
      var tablename = TABLENAME_ERRORCODE;
      //--- PART判定
      if(unitAtr.IsM_netSecondPart()) {
        tablename = TABLENAME_ERRORCODE_MC4;
      } else if(unitAtr.IsRefrigeratingUnit2()) {
        tablename = TABLENAME_ERRORCODE_REF;
      }
      // A missing file gives an empty table and so an empty array.
      var dt = ReadCSV(Tablepath() + tablename);

      //★　文字列でのソート対象としないための一時対策 ※その場しのぎ
      for(var i = 0;i < dt.Rows.Count;i++) {
        // Each '*' in a code is swapped for 'z' so the sort below orders codes containing '*' as
        // if that character were 'z'.
        var Tablar = ((string) dt.Rows[i][0]).Replace('*','z');
        dt.Rows[i][0] = Tablar;
      }
      // Select with an empty filter and the first column's name returns every row sorted by that
      // column as text.
      var r = dt.Select("",dt.Columns[0].ColumnName);
      for(var i = 0;i < r.Length;i++) {
        // The sorted rows are the table's own rows, so swapping back restores the codes; any 'z'
        // present in a code also becomes '*' at this step.
        var Davedata = ((string) r[i][0]).Replace('z','*');
        r[i][0] = Davedata;
      }

      // Column 0 is the code and column 1 the description; more columns are ignored.
      foreach (var dr in r) {
        var errorCodeTbl = new ErrorCodeTbl {
          Code = dr[0].ToString(),
          Description = dr[1].ToString()
        };
        errorCodeList.Add(errorCodeTbl);
      }
      return errorCodeList.ToArray();
    }

    /// <summary>
    /// 指定アトリビュートから対応する変換テーブルを読み込む
    /// </summary>
    /// <param name="unitAtr"></param>
    /// <param name="edition"></param>
    /// <returns></returns>
    internal ConvTbl[,] LoadConvTable(UnitAttribute unitAtr, OperationMonitorLibrary.Edition edition)
    {
      // Four table slots by 256 items; unfilled cells stay null, so callers must null-check before
      // using an entry.
      var convMon = new ConvTbl[CONVTBL_MAX, ITEMNO_MAX];


      string[] tableNames;

      // The outdoor-type and similar attributes load all three conversion tables; which slot each
      // file fills comes from a number in its name, found in LoadConvertTable.
      switch (unitAtr.AttributeCode) {
        case (int) AttributeCodes.OC:
        case (int) AttributeCodes.HB:
        case (int) AttributeCodes.OS:
        case (int) AttributeCodes.BC:
        case (int) AttributeCodes.HS:
        case (int) AttributeCodes.BS:
        case (int) AttributeCodes.OP:
        case (int) AttributeCodes.CC:
        case (int) AttributeCodes.CS:
        case (int) AttributeCodes.EC:
        case (int) AttributeCodes.LC:
          tableNames = new[] {
                                TABLENAME_CONV1,
                                TABLENAME_CONV2,
                                TABLENAME_CONV3
                              };
          break;
        // Ventilation attributes start with table 1 only; the two checks below can replace that
        // choice, and the VAM check runs last and so wins.
        case (int) AttributeCodes.VA:
        case (int) AttributeCodes.VD:
        case (int) AttributeCodes.VS:
          tableNames = new[] {
                                TABLENAME_CONV1
                              };
          if(unitAtr.IsLumpMonitoredVentilationUnit()) {
            tableNames = new[] {
                                  TABLENAME_CONV2
                                };
          }
          if(unitAtr.AttributeCode == (int) AttributeCodes.VA && unitAtr.KisyuCode == (int) KisyuCodes.VAM) {
            tableNames = new[] {
                                  TABLENAME_CONV1,
                                  TABLENAME_CONV2,
                                  TABLENAME_CONV3
                                };
          }
          break;
        // Any attribute not listed uses only table 1.
        default:
          tableNames = new[] {
                                TABLENAME_CONV1
                              };
          break;
      }
      // convMon is filled in place; ref is not needed to see the entries but lets the callee
      // replace the array.
      LoadConvertTable(unitAtr, edition, tableNames, ref convMon);
      return convMon;
    }

    //VerUp_20110820_PRE-ERROR
    /// <summary>
    /// プリエラー定義した変換テーブルを読み込む
    /// </summary>
    /// <param name="unitAtr"></param>
    /// <param name="edition"></param>
    /// <param name="tableNames"></param>
    /// <param name="convMon"></param>
    private void LoadConvertTable(UnitAttribute unitAtr, OperationMonitorLibrary.Edition edition, string[] tableNames, ref ConvTbl[,] convMon)
    {
      foreach (var tableName in tableNames) {
        //テーブルIndex取得
        var regex = new Regex((string) tv.gvp(),RegexOptions.IgnoreCase);
        // A table name the regex from tv.gvp() does not match is skipped, leaving its slot null.
        var m = regex.Match(tableName);
        if(!m.Success) {
          continue;
        }
        // The slot index comes from the named group tv.gvn() in that match; a value of 4 or more,
        // or an item number outside 0 to 255, throws IndexOutOfRangeException.
        var index = int.Parse(m.Groups[(string) tv.gvn()].Value);
        //対象テーブルロード

        var dt = ReadCSV(Tablepath() + GetTableAttributeName(unitAtr) + tableName);
        //対象テーブル定義
        foreach(DataRow dr in dt.Rows) {
          //項目No
          var idx = (int) Conversion.Val((string) tv.cue() + dr[0]);
          // A later row with the same item number replaces the earlier entry.
          convMon[index, idx] = new ConvTbl();

          //ITEM_NAME
          if(edition == OperationMonitorLibrary.Edition.DomesticNormal ||
              edition == OperationMonitorLibrary.Edition.DomesticSimple) {
            // Domestic editions take the column-1 name and every other edition the column-2 name.
            convMon[index, idx].Name = dr[1].ToString();
          } else {
            convMon[index, idx].Name = dr[2].ToString();
          }
          convMon[index, idx].Dsp1PosY = (int) Conversion.Val(dr[3].ToString());
          convMon[index, idx].Dsp1PosX = (int) Conversion.Val(dr[4].ToString());
          convMon[index, idx].Dsp5PosX = (int) Conversion.Val(dr[5].ToString());
          convMon[index, idx].DspFlg = dr[6].ToString();
          convMon[index, idx].PreErrFlg = dr[7].ToString();
          convMon[index, idx].GraphFlg = dr[8].ToString();
          // The US flag is checked first, so US wins over develop; US text is column 11 put
          // through the format from tv.gvo(), develop reads column 10 and the normal case column
          // 9.
          if(_us) {
            convMon[index, idx].TextFlg = string.Format((string)tv.gvo(), dr[11]);
          } else if(_develop) {
            convMon[index, idx].TextFlg = dr[10].ToString();
          } else {
            convMon[index, idx].TextFlg = dr[9].ToString();
          }
          // Column 12 must exist: a table narrower than 13 columns makes this indexer throw.
          convMon[index, idx].ThreshFlg = (dr[12].ToString() == (string)tv.cvs() ? true : false);

          // ItemArray.Length is the table's column count, set by the widest row, not this row's
          // own width. In a table with at least 14 columns a short row therefore gives an empty
          // string rather than the tv.eft() default.
          if(!_develop) {
            convMon[index, idx].SpredDisp = (dr.ItemArray.Length > 13 ? dr[13].ToString() : (string) tv.eft());
            convMon[index, idx].GraphDisp = (dr.ItemArray.Length > 15 ? dr[15].ToString() : (string) tv.eft());
          } else {
            convMon[index, idx].SpredDisp = (dr.ItemArray.Length > 14 ? dr[14].ToString() : (string) tv.eft());
            convMon[index, idx].GraphDisp = (dr.ItemArray.Length > 16 ? dr[16].ToString() : (string) tv.eft());
          }

        }
      }
    }

    //VerUp_20110820_PRE-ERROR
    /// <summary>
    /// 指定アトリビュートの定義ファイルを読み込む
    /// </summary>
    /// <param name="tableId">検索Key</param>
    /// <param name="tableDirectory">テーブル格納ディレクトリ</param>
    /// <param name="edition"></param>
    /// <returns></returns>
    internal Dictionary<int,ConvTbl> LoadConvTable(string tableId, int tableDirectory, OperationMonitorLibrary.Edition edition)
    {
      // The file name comes from the format in TABLENAME_CONVFORMAT filled with the table id and
      // the directory number, under Tablepath().
      return LoadConvTable(Tablepath(), string.Format(TABLENAME_CONVFORMAT, tableId, tableDirectory), edition);
    }


    internal Dictionary<int,ConvTbl> LoadConvTable(string directory, string fileName, OperationMonitorLibrary.Edition edition)
    {
      // Unlike the array form, results are keyed by item number in a dictionary, so any integer
      // works as a key and a repeated number keeps the last row.
      var ret = new Dictionary<int,ConvTbl>();
      var path = Path.Combine(directory, fileName);
      // A missing file yields an empty dictionary.
      if(!File.Exists(path))
        return ret;

      // Domestic Normal and Simple editions read Japanese names; every other edition reads column
      // 2.
      var tableDomestic = edition == OperationMonitorLibrary.Edition.DomesticNormal || edition == OperationMonitorLibrary.Edition.DomesticSimple;

      var csv = new CSVLoader();
      csv.LoadEncrypted(path);
      var lines = csv.GetCommentTrimedRows_StartToEnd();
      foreach(var line in lines) {
        // SplitByComma is indexed up to 10 with no padding, so a line with fewer than 11 items
        // makes this indexer throw.
        var items = csv.SplitByComma(line);
        var conv = new ConvTbl();
        var idx = (int)Conversion.Val((string)tv.cue() + items[0]);
        conv.Name = items[tableDomestic ? 1 : 2];
        conv.Dsp1PosY = (int)Conversion.Val(items[3]);
        conv.Dsp1PosX = (int)Conversion.Val(items[4]);
        conv.Dsp5PosX = (int)Conversion.Val(items[5]);
        conv.DspFlg = items[6];
        conv.PreErrFlg = items[7];
        conv.GraphFlg = items[8];
        // This form has no US branch and sets no threshold, spread or graph fields: text comes
        // from column 10 in develop mode and column 9 otherwise.
        conv.TextFlg = items[_develop ? 10 : 9];
        ret[idx] = conv;
      }
      return ret;
    }

    /// <summary>
    /// 発停抑止チェック項目用の変換テーブルを読み込む
    /// </summary>
    /// <param name="unitAtr"></param>
    /// <param name="edition"></param>
    /// <returns></returns>
    internal ConvTbl[,] LoadConvTableEM(UnitAttribute unitAtr,OperationMonitorLibrary.Edition edition)
    {
      // Same layout as LoadConvTable, filled from the EM set of files.
      ConvTbl[,] convMon = new ConvTbl[CONVTBL_MAX,ITEMNO_MAX];

      string[] tbleNames;

      // Compared with LoadConvTable, the OP attribute is not listed here, so it falls into the
      // single-table default, and no VAM case widens ventilation units to three tables.
      switch (unitAtr.AttributeCode) {
        case (int) AttributeCodes.OC:
        case (int) AttributeCodes.HB:
        case (int) AttributeCodes.OS:
        case (int) AttributeCodes.BC:
        case (int) AttributeCodes.HS:
        case (int) AttributeCodes.BS:
        case (int) AttributeCodes.CC:
        case (int) AttributeCodes.CS:
        case (int) AttributeCodes.EC:
        case (int) AttributeCodes.LC:
          tbleNames = new[] {
                              TABLENAME_CONV1_EM,
                              TABLENAME_CONV2_EM,
                              TABLENAME_CONV3_EM
                            };
          break;
        case (int) AttributeCodes.VA:
        case (int) AttributeCodes.VD:
        case (int) AttributeCodes.VS:
          tbleNames = new[] {
                              TABLENAME_CONV1_EM
                            };
          // Lump-monitored ventilation units use table 2 instead of table 1.
          if(unitAtr.IsLumpMonitoredVentilationUnit()) {
            tbleNames = new[] {
                                TABLENAME_CONV2_EM
                              };
          }
          break;
        default:
          tbleNames = new[] {
                              TABLENAME_CONV1_EM
                            };
          break;
      }

      // The array is passed by value of reference, so entries written by LoadConvertTableEM appear
      // in convMon.
      LoadConvertTableEM(unitAtr,edition,tbleNames,convMon);

      return convMon;

    }
    //'VerUp_20110820_PRE-ERROR
    private void LoadConvertTableEM(UnitAttribute unitAtr,OperationMonitorLibrary.Edition edition,string[] tableNames,ConvTbl[,] convMon)
    {
      // Same row parsing as LoadConvertTable except that the table index comes from the regex in
      // tv.gvm().
      foreach(var tableName in tableNames) {
        //テーブルIndex取得
        var regex = new Regex((string) tv.gvm(),RegexOptions.IgnoreCase);
        var m = regex.Match(tableName);
        if(!m.Success) {
          continue;
        }
        // An index of 4 or more, or an item number outside 0 to 255, throws
        // IndexOutOfRangeException.
        var index = int.Parse(m.Groups[(string) tv.gvn()].Value);
        //対象テーブルロード
        var dt = ReadCSV(Tablepath() + GetTableAttributeName(unitAtr) + tableName);
        //対象テーブル定義
        foreach(DataRow dr in dt.Rows) {
          //項目No
          var idx = (int)Conversion.Val((string)tv.cue() + dr[0]);
          // A later row with the same item number replaces the earlier entry.
          convMon[index, idx] = new ConvTbl();

          //ITEM_NAME
          if(edition == OperationMonitorLibrary.Edition.DomesticNormal ||
              edition == OperationMonitorLibrary.Edition.DomesticSimple) {
            convMon[index, idx].Name = dr[1].ToString();
          } else {
            convMon[index, idx].Name = dr[2].ToString();
          }
          convMon[index, idx].Dsp1PosY = (int) Conversion.Val(dr[3].ToString());
          convMon[index, idx].Dsp1PosX = (int) Conversion.Val(dr[4].ToString());
          convMon[index, idx].Dsp5PosX = (int) Conversion.Val(dr[5].ToString());
          convMon[index, idx].DspFlg = dr[6].ToString();
          convMon[index, idx].PreErrFlg = dr[7].ToString();
          convMon[index, idx].GraphFlg = dr[8].ToString();
          // US reads column 11 through the tv.gvo() format; otherwise column 10 is read when not
          // in develop mode and column 9 in develop mode.
          if(_us) {
            convMon[index, idx].TextFlg = string.Format((string)tv.gvo(), dr[11]);
          } else if(!_develop) {
            convMon[index, idx].TextFlg = dr[10].ToString();
          } else {
            convMon[index, idx].TextFlg = dr[9].ToString();
          }
          convMon[index, idx].ThreshFlg = (dr[12].ToString() == (string)tv.cvs() ? true : false);

          // Column presence is judged by the table's column count, so a short row in a wide table
          // yields an empty string rather than the tv.eft() default.
          if(!_develop) {
            convMon[index, idx].SpredDisp = (dr.ItemArray.Length > 13 ? dr[13].ToString() : (string) tv.eft());
            convMon[index, idx].GraphDisp = (dr.ItemArray.Length > 15 ? dr[15].ToString() : (string) tv.eft());
          } else {
            convMon[index, idx].SpredDisp = (dr.ItemArray.Length > 14 ? dr[14].ToString() : (string) tv.eft());
            convMon[index, idx].GraphDisp = (dr.ItemArray.Length > 16 ? dr[16].ToString() : (string) tv.eft());
          }

        }
      }

    }

    /// <summary>
    /// パターン変換テーブル読み込み
    /// </summary>
    /// <param name="edition"></param>
    /// <returns></returns>
    internal PatternTbl[] LoadPatternTable(OperationMonitorLibrary.Edition edition)
    {

      // Pattern n is stored at index n; slot 0 and any pattern not listed stay null.
      var convPtn = new PatternTbl[PATTERN_MAX + 1];

      // One shared pattern file, not chosen by attribute.
      var dt = ReadCSV(Tablepath() + TABLENAME_PATTERN);
      foreach(DataRow dr in dt.Rows) {

        //x ﾊﾟﾀｰﾝ(idx)
        var idx = (int) Conversion.Val((string) tv.cue() + dr[0]);

        // Rows numbered 0, above 256, or non-numeric are dropped.
        if(idx >= 1 && idx <= PATTERN_MAX) {
          convPtn[idx] = new PatternTbl();

          // Domestic editions read columns 1 and 3, others columns 2 and 4, so each edition has
          // its own pattern numbers.
          if(edition == OperationMonitorLibrary.Edition.DomesticNormal ||
              edition == OperationMonitorLibrary.Edition.DomesticSimple) {
            convPtn[idx].TrsPtn = (int) Conversion.Val((string) tv.cue() + dr[1]);
            convPtn[idx].DspPtn = (int) Conversion.Val(dr[3].ToString());
          } else {
            convPtn[idx].TrsPtn = (int) Conversion.Val((string) tv.cue() + dr[2]);
            convPtn[idx].DspPtn = (int) Conversion.Val(dr[4].ToString());
          }
        }
      }

      return convPtn;
    }

    /// <summary>
    /// パターン変換テーブル読み込み（モニタファイル別）
    /// </summary>
    /// <param name="fileName">モニタファイル名</param>
    /// <param name="edition"></param>
    /// <returns></returns>
    internal PatternTbl[] LoadPatternTable(OperationMonitorLibrary.FileName fileName,OperationMonitorLibrary.Edition edition)
    {
      // Same array layout as the shared form, filled only from rows of the EM pattern file whose
      // first column names this unit's master file.
      var convPtn = new PatternTbl[PATTERN_MAX + 1];
      var dt = ReadCSV(Tablepath() + TABLENAME_PATTERN_EM);
      foreach(DataRow dr in dt.Rows) {
        //モニタファイルの昔（master）がマッチするか
        var rowMaster = dr[0].ToString();
        // The match is exact and case-sensitive, so a master name that differs in case or padding
        // gives an all-null array.
        if(fileName.master == rowMaster) {
          //ﾊﾟﾀｰﾝ(idx)
          var idx = (int)Conversion.Val((string)tv.cue() + dr[1]);
          // Every column is shifted one to the right of the shared pattern table because column 0
          // holds the file name.
          if(idx >= 1 && idx <= PATTERN_MAX) {
            convPtn[idx] = new PatternTbl();
            if(edition == OperationMonitorLibrary.Edition.DomesticNormal ||
                edition == OperationMonitorLibrary.Edition.DomesticSimple) {
              convPtn[idx].TrsPtn = (int) Conversion.Val((string) tv.cue() + dr[2]);
              convPtn[idx].DspPtn = (int) Conversion.Val(dr[4].ToString());
            } else {
              convPtn[idx].TrsPtn = (int) Conversion.Val((string) tv.cue() + dr[3]);
              convPtn[idx].DspPtn = (int) Conversion.Val(dr[5].ToString());
            }
          }
        }
      }
      return convPtn;
    }

    /// <summary>
    /// itemno.c-temのロード
    /// </summary>
    /// <param name="unitAtr"></param>
    /// <param name="edition"></param>
    /// <returns></returns>
    internal ItemNoTbl[] LoadItemNoTable(UnitAttribute unitAtr,OperationMonitorLibrary.Edition edition)
    {
      // Rows are returned in file order; no item-number range is enforced.
      List<ItemNoTbl> itemList = new List<ItemNoTbl>();

      // Only the side effect of this call is kept: for a generation-3 unit without the alternative
      // MONTX file it lowers the unit to legacy generation.
      GetMonFileName(unitAtr);
      // The file lives under the attribute-based name prefix, so units that share a prefix share
      // one item table.
      var dt = ReadCSV(Tablepath() + GetTableAttributeName(unitAtr) + TABLENAME_ITEMNO);
      foreach(DataRow dr in dt.Rows) {
        var itm = new ItemNoTbl {
          RxFrame = dr[0].ToString(),
          RxPos = (int) Conversion.Val(dr[1].ToString()),
          DatLen = (int) Conversion.Val((string) tv.cue() + dr[2]),
        };
        // Domestic editions take the frame pattern from column 3, others from column 4.
        if(edition == OperationMonitorLibrary.Edition.DomesticNormal ||
            edition == OperationMonitorLibrary.Edition.DomesticSimple) {
          itm.TrsPtn = (int) Conversion.Val((string) tv.cue() + dr[3]);
        } else {
          itm.TrsPtn = (int) Conversion.Val((string) tv.cue() + dr[4]);
        }
        itm.ItemNo = (int) Conversion.Val((string) tv.cue() + dr[5]);
        itemList.Add(itm);
      }

      return itemList.ToArray();
    }

    internal ItemNoTbl[] LoadItemNoTableEM(UnitAttribute unitAtr,OperationMonitorLibrary.Edition edition)
    {
      // The master name, after GetMonFileName's generation handling, selects this unit's rows.
      var itemList = new List<ItemNoTbl>();
      //モニタファイル名取得
      string rMonFile = GetMonFileName(unitAtr).master;
      
      // Rows of every monitor file share one EM file under the attribute prefix; column 0 names
      // the file each row belongs to.
      var dt = ReadCSV(Tablepath() + GetTableAttributeName(unitAtr) + TABLENAME_ITEM_EM);

      foreach(DataRow dr in dt.Rows) {
        //モニタファイルが一致しているか M1271.2/4/9/16/19 .c-temの0330を使用したらｴﾗｰ
        if(dr[0].ToString() == rMonFile) {
          // Every column is one to the right of LoadItemNoTable's layout because of that leading
          // file-name column.
          var item = new ItemNoTbl {
            RxFrame = dr[1].ToString(),
            RxPos = (int) Conversion.Val(dr[2].ToString()),
            DatLen = (int) Conversion.Val((string) tv.cue() + dr[3]),
          };
          if(edition == OperationMonitorLibrary.Edition.DomesticNormal ||
              edition == OperationMonitorLibrary.Edition.DomesticSimple) {
            item.TrsPtn = (int) Conversion.Val((string) tv.cue() + dr[4]);
          } else {
            item.TrsPtn = (int) Conversion.Val((string) tv.cue() + dr[5]);
          }
          item.ItemNo = (int) Conversion.Val((string) tv.cue() + dr[6]);
          itemList.Add(item);
        }
      }
      return itemList.ToArray();
    }
    #endregion

    /// <summary>
    /// テーブル名検索を行う際の"機種別"テーブル名定義を取得する。
    /// </summary>
    /// <param name="unitAtr">指定アトリビュート</param>
    /// <returns>"機種別"テーブル名定義</returns>
    /// <remarks>
    /// "機種別"テーブル検索に適用される機種の定義
    ///   OC,OS機：　　冷凍ユニットの場合　--＞ 冷凍ユニット用
    ///            　OCFの場合　--＞ OCFS
    ///            　その他の機種は　OCとする
    /// BC系、BS系の場合　--＞ BC
    /// HB系、HS系の場合　--＞ HB
    /// CH系、CL系の場合　--＞ CL
    /// その他はAttributeNameを参照
    /// </remarks>
    public static string GetTableAttributeName(UnitAttribute unitAtr)
    {
      // The returned text is a prefix joined directly to table file names, so two attributes that
      // map to the same prefix read the same files.
      switch ((AttributeCodes) unitAtr.AttributeCode) {
        case AttributeCodes.OC:
        case AttributeCodes.OS:
          return GetOCTableName(unitAtr);
        case AttributeCodes.BC:
        case AttributeCodes.BS:
          return (string) tv.dgd();
        case AttributeCodes.HB:
        case AttributeCodes.HS:
          return (string) tv.dge();
        case AttributeCodes.IC:
          return GetICTableName(unitAtr);
        case AttributeCodes.CE:
          return (string) tv.gde();
        case AttributeCodes.CH:
        case AttributeCodes.CL:
          return GetCHTableName(unitAtr);
        case AttributeCodes.CC:
        case AttributeCodes.CS:
          return (string) tv.gdg();
        default:
          return unitAtr.AttributeName;
      }
    }

    /// <summary>
    /// OCユニット/OSユニットのテーブル名を取得する
    /// </summary>
    /// <param name="unitAtr">指定アトリビュート</param>
    /// <returns>OCユニット/OSユニットのテーブル名</returns>
    private static string GetOCTableName(UnitAttribute unitAtr)
    {
      // The refrigeration check comes first and wins over the factory and kisyu test below.
      if(unitAtr.IsRefrigeratingUnit())     return (string) tv.fgg();
      // Attribute 131 from factory place 3 with kisyu 12 or 80 gets its own prefix; all other OC
      // and OS units get the tv.ely() prefix.
      if(unitAtr.AttributeCode == 131 && unitAtr.FactoryPlaceCode == 3) {  //OCV
        if(unitAtr.KisyuCode == 12 || unitAtr.KisyuCode == 80) {     //12:OCFS1-50  80:OCFS1-63
          return (string) tv.fgh();
        }
      }
      return (string) tv.ely();
    }

    /// <summary>
    /// CH/CL定義
    /// </summary>
    /// <param name="unitAtr">指定アトリビュート</param>
    /// <returns>CH/CL定義</returns>
    private static string GetCHTableName(UnitAttribute unitAtr)
    {
      // Uses the same prefix source as refrigerating units in GetOCTableName; other CH and CL
      // units share the CE prefix.
      if(unitAtr.IsEcovBrineCooler())     return (string) tv.fgg();
      return (string) tv.gde();
    }

    /// <summary>
    /// ＩＣユニットのテーブル名を取得する
    /// </summary>
    /// <param name="unitAtr">指定アトリビュート</param>
    /// <returns>ＩＣユニットのテーブル名</returns>
    private static string GetICTableName(UnitAttribute unitAtr)
    {
      //機室向けの場合
      if(unitAtr.IsKimukoh()) {
        // The same three special kinds as in GetMonFileName, checked in the same order, so the
        // table prefix and the monitor file agree.
        return (string) tv.fgc();
        //HVRF(IC)の場合
      } else if(unitAtr.IsHVRFIC()) {
        return (string) tv.ffm();
        //MDSの場合
      } else if(unitAtr.IsMds()) {
        return (string) tv.fgb();
      }
      //PART判定
      switch (unitAtr.KisyuCode) {
        // Listed kisyu codes each get a fixed prefix and return at once.
        case (int) KisyuCodes.RU1:
          return (string) tv.ffw();
        case (int) KisyuCodes.RU2:
          return (string) tv.gcl();
        case (int) KisyuCodes.RC1:
          return (string) tv.ffx();
        case (int) KisyuCodes.RC2:
          return (string) tv.gcz();
        case (int) KisyuCodes.RCM1:
          // RCM1 kisyu gets its prefix only with the RCM1 type code; otherwise break falls through
          // to the standard-type check below.
          if(unitAtr.TypeCode == (int) IcTypeCodes.RCM1) {
            return (string) tv.gvl();
          }
          break;
        case (int) KisyuCodes.T_RCM:
          return (string) tv.gvl();
        case (int) KisyuCodes.CRT:
          return (string) tv.fgf();
      }

      // Standard-type units not caught above share one prefix; anything else uses the attribute
      // name.
      if(unitAtr.TypeCode == (int) IcTypeCodes.STANDARD) {
        return (string) tv.ffz();
      }

      return unitAtr.AttributeName;
    }

    /// <summary>
    /// SPecファイル／シンボルファイルから監視項目のシンボルを読み込む
    /// </summary>
    /// <param name="unitAtr">指定アトリビュート</param>
    /// <param name="symbols">シンボル一覧</param>
    /// <param name="values">SPecファイル記載の値一覧</param>
    internal void LoadSymbolTable(UnitAttribute unitAtr, out string[] symbols, out int[] values)
    {
      // Values are read in SFF order, and symbols are looked up in that same order.
      var names = new List<string>();
      var symbolList = new List<string>();
      var valueList = new List<int>();
      // Both the SFF and SYM paths come from GetMonFileName, so the unit may first be lowered to
      // legacy generation.
      var fileName = GetMonFileName(unitAtr);

      // A missing SFF file gives an empty table and so empty arrays.
      var sff = ReadCSV(Tablepath() + fileName.master + TABLE_EXTENSION_MONSFF);
      for(var i = 0;i < sff.Rows.Count;i++) {
        // Rows whose first cell is one of the marker lines from tv.csr() or tv.css() are not
        // names; column 1 is read with Val, so a non-numeric value becomes 0.
        if(sff.Rows[i][0].ToString().Trim() != (string) tv.csr() && sff.Rows[i][0].ToString().Trim() != (string) tv.css()) {
          names.Add(sff.Rows[i][0].ToString());
          valueList.Add((int) Conversion.Val(sff.Rows[i][1].ToString()));
        }
      }

      // symbols gets one entry per name found in the SYM file, while values gets one per name read
      // from the SFF file.
      var sym = ReadCSV(Tablepath() + fileName.symbol + TABLE_EXTENSION_MONSYM);
      foreach(var name in names) {
        for(var i = 0;i < sym.Rows.Count;i++) {
          // Padding the line on both sides with tv.cus() lets a name at the very start or end of
          // the line be found with the same padded search as one in the middle.
          var line = (string) tv.cus() + sym.Rows[i][0] + (string) tv.cus();
          // Searching for the padded name matches whole fields only, so a name that is part of a
          // longer field is not taken.
          var pos = line.IndexOf((string) tv.cus() + name + (string) tv.cus());
          if(pos > -1) {
            // start is set name.Length plus 2 past the match: with the match at 0 and a
            // three-character name, start is 5.
            var start = pos + name.Length + 2;
            // Any further repeated tv.cus() characters are skipped so the symbol starts at the
            // next field.
            while(start < line.Length && line.Substring(start, 1) == (string) tv.cus()) {
              start++;
            }
            // The symbol runs to the next tv.cus(), which the padding guarantees as long as start
            // is still inside the line.
            var end = line.IndexOf((string) tv.cus(), start);
            symbolList.Add(line.Substring(start, end - start));
            break;
          }
        }
      }

      // The arrays are assigned on every path, as the out parameters require.
      symbols = symbolList.ToArray();
      values = valueList.ToArray();
    }

    /// <summary>
    /// DDPファイルが存在するか
    /// </summary>
    /// <param name="fileName">拡張子の無いファイル名</param>
    /// <param name="tableDirectory">テーブル格納ディレクトリ</param>
    /// <returns>true:存在する、false:存在しない</returns>
    internal bool IsExistDDPFile(string fileName, TableDirectory tableDirectory)
    {
      // Uses the directory overload, so the DDP file can be checked in the develop or US directory
      // independently of the constructor flags.
      return File.Exists(Tablepath(tableDirectory) + fileName + TABLE_EXTENSION_MONDDP);
    }

    /// <summary>
    /// Whether the unit's monitor file name built from its codes carries a suffix (the symbol part
    /// GetTableAttributeName2 adds from the type and version), and that suffix. TextConvert offers a
    /// trend-enabled unit without lump monitoring only when it has one.
    /// </summary>
    internal bool TryFindFileNameSuffix(UnitAttribute unitAtr, out string suffix)
    {
      // symbol is set only for OC units with MSpec 3 and a recognised unit type, and for attribute
      // 132 when no MSpec-4 type name is used; every other branch leaves it empty, so only those
      // units yield true.
      suffix = GetTableAttributeName2(unitAtr).symbol;
      return !string.IsNullOrEmpty(suffix);
    }

    /// <summary>
    /// DDPファイルを読み込む
    /// </summary>
    /// <param name="fileName">拡張子の無いファイル名</param>
    /// <param name="tableDirectory">テーブル格納ディレクトリ</param>
    /// <returns>項目番号と名称の一覧</returns>
    internal SortedList<int,string> LoadDDPTable(string fileName, TableDirectory tableDirectory)
    {
      // SortedList keeps entries ordered by item number whatever their order in the file.
      var ret = new SortedList<int,string>();
      using(var reader = new FCReader(Tablepath(tableDirectory) + fileName + TABLE_EXTENSION_MONDDP)) {
        while(!reader.EndOfStream) {
          var tempLine = reader.ReadLine().Trim();
          // Only lines starting with tv.dji() are entries; everything else, including the label,
          // is ignored.
          if(Strings.Left(tempLine, 1) == (string) tv.dji()) {
            // The item number is the text after the first tv.ctg(), cut short at a following
            // tv.ctw() when there is one.
            var spacePos = Strings.InStr(1, tempLine, (string) tv.ctg(), CompareMethod.Binary);
            var commentPos = Strings.InStr(spacePos + 1, tempLine, (string) tv.ctw(), CompareMethod.Binary);
            int itemNo;
            string title;
            // Without a tv.ctw() after the separator the rest of the line is the item number; Val
            // reads the leading digits and ignores trailing text.
            if(commentPos > 0) {
              itemNo = (int) Conversion.Val(Strings.Mid(tempLine, spacePos + 1, commentPos - spacePos - 1));
            } else {
              itemNo = (int) Conversion.Val(Strings.Mid(tempLine, spacePos + 1));
            }
            // The title is the text between the opening tv.dji() and the next one; with no closing
            // character the rest of the line is used.
            var quotePos = Strings.InStr(2, tempLine, (string) tv.dji(), CompareMethod.Binary);
            if(quotePos > 0) {
              title = Strings.Mid(tempLine, 2, quotePos - 2);
            } else {
              title = Strings.Mid(tempLine, 2);
            }
            // Add throws on a repeated item number; the exception is only traced, so the first
            // title for a number is kept and reading continues.
            try {
              ret.Add(itemNo, title);
            } catch(Exception ex) {
              Trace.WriteLine(ex.Message + (string) tv.gvj() + itemNo.ToString() + (string) tv.gvk() + title);
            }
          }
          // The end check runs after parsing, so an end line that also starts with tv.dji() is
          // stored before the loop stops.
          if(tempLine == (string) tv.cst()) {
            break;
          }
        }
      }
      return ret;
    }

    /// <summary>
    /// グラフ画面印刷フォーマットを読み込む
    /// </summary>
    /// <returns></returns>
    internal string[] LoadGraphPrintFormat()
    {
      // Column 0 of every data row in file order; a missing file gives an empty array.
      var ret = new List<string>();
      foreach(DataRow dr in ReadCSV(Tablepath() + TABLENAME_GRAPH_PRH).Rows) {
        ret.Add(dr[0].ToString());
      }
      return ret.ToArray();
    }

    /// <summary>
    /// スプレッド画面印刷フォーマットを読み込む
    /// </summary>
    /// <returns></returns>
    internal string[] LoadSpreadPrintFormat()
    {
      // Same reading as LoadGraphPrintFormat, from the spread print format file.
      var ret = new List<string>();
      foreach(DataRow dr in ReadCSV(Tablepath() + TABLENAME_SPREAD_PRH).Rows) {
        ret.Add(dr[0].ToString());
      }
      return ret.ToArray();
    }

    /// <summary>
    /// グラフ表示テーブルを読み込む
    /// </summary>
    /// <param name="unitAtr">指定アトリビュート</param>
    /// <returns>グラフ表示テーブル（ファイルが無い場合はnull）</returns>
    internal GraphDispTbl[] LoadGraphDispTable(UnitAttribute unitAtr)
    {
      // The graph file shares the master name of the monitor file, so it follows any generation
      // change GetMonFileName makes.
      var fileName = GetMonFileName(unitAtr);
      var path = Tablepath() + fileName.master + TABLE_EXTENSION_GRAPHDSP;
      // Null, not an empty array, signals a missing or unreadable file; callers must tell the two
      // cases apart.
      if(!File.Exists(path)) {
        return null;
      }
      DataTable dt;
      // Any exception while parsing is swallowed and reported as null.
      try {
        dt = ReadCSV(path);
      } catch {
        return null;
      }
      var ret = new List<GraphDispTbl>();
      foreach(DataRow dr in dt.Rows) {
        if(dr.ItemArray.Length >= 1) {
          var item = dr[0].ToString();
          // The last colon splits the title from the item number, so a title may contain colons of
          // its own; a colon at position 0 is skipped.
          var colonPos = item.LastIndexOf(':');
          if(colonPos > 0 && colonPos < item.Length) {
            // The character just before the colon is dropped: for "Temp" :12 the colon is at 7,
            // giving "Temp" after trimming and quote removal, and for "Temp":12 it gives "Temp
            // with a leading quote, also cleaned to Temp.
            var title = item.Substring(0, colonPos - 1).Trim();
            title = title.Trim('"');
            // Val reads the leading number after the colon, so 12 gives item 12 and non-numeric
            // text gives 0.
            var itemNo = (int) Conversion.Val(item.Substring(colonPos + 1).Trim());
            ret.Add(new GraphDispTbl(title, itemNo));
          }
        }
      }
      return ret.ToArray();
    }

    /// <summary>
    /// テーブルファイルを読み込みDataTableに格納する
    /// </summary>
    /// <param name="path">テーブルファイルパス</param>
    /// <returns>読み込んだテーブル</returns>
    private DataTable ReadCSV(string path)
    {
      // The table is named after the path, and its columns are created on demand as wider rows
      // appear.
      var dt = new DataTable(path);
      // A missing file returns an empty table with no rows or columns.
      if(File.Exists(path)) {
        using(var reader = new FCReader(path)) {
          var bStart = false;
          while(!reader.EndOfStream) {
            var tempLine = reader.ReadLine();
            // Rows start only after a line equal to one of the markers from tv.csr(), tv.css() or
            // tv.gvf(). For the unit-attribute list file the first line triggers the start, and
            // that first line itself is never stored.
            if(!bStart) {
              if(tempLine.Trim() == (string) tv.csr() || tempLine.Trim() == (string) tv.css() || tempLine.Trim() == (string) tv.gvf() || Path.GetFileName(path) == TABLENAME_UNITATR) {
                bStart = true;
              }
            } else {
              // Any of three end markers stops reading; rows after it are ignored.
              if(tempLine.Trim() == (string) tv.cst() || tempLine.Trim() == (string) tv.csu()) {
                break;
              }
              if(tempLine.Trim() == (string) tv.gvh()) {
                break;
              }
              // Everything from the first tv.ctw() on is removed, so a value cannot contain that
              // character.
              var commentPos = tempLine.IndexOf((string) tv.ctw());
              if(commentPos > -1) {
                tempLine = tempLine.Substring(0, commentPos);
              }
              // Blank or comment-only lines add no row.
              if(tempLine.Trim() != "") {
                // The terminator from tv.cua() is appended so the last field is matched like the
                // others, each match ending in one terminator character.
                tempLine += (string) tv.cua();
                var m = new Regex((string) tv.gvi(), RegexOptions.IgnoreCase).Match(tempLine);
                var items = new List<string>();
                for(;m.Success;m = m.NextMatch()) {
                  // Each field is the match minus its last character, with spaces trimmed.
                  var item = m.Groups[0].Value.Substring(0, m.Groups[0].Value.Length - 1).Trim();
                  // A field wrapped in a pair of tv.dji() characters loses them; a field that is
                  // just the pair becomes an empty string.
                  if(item.Length >= 2 && item.Substring(0, 1) == (string) tv.dji() && item.Substring(item.Length - 1, 1) == (string) tv.dji()) {
                    if(item.Length > 2) {
                      item = item.Substring(1, item.Length - 2);
                    } else {
                      item = "";
                    }
                  }
                  items.Add(item);
                  // A new column is added whenever this row is wider than any before, so earlier
                  // shorter rows hold DBNull in the new columns, which ToString turns into an
                  // empty string.
                  if(items.Count > dt.Columns.Count) {
                    dt.Columns.Add();
                  }
                }
                // A line that yields a single empty field adds no row.
                if(items.Count > 1 || items[0] != "") {
                  dt.Rows.Add(items.ToArray());
                }
              }
            }
          }
        }
      }
      return dt;
    }

    /// <summary>
    /// テーブル格納パスを取得する
    /// </summary>
    /// <returns></returns>
    private string Tablepath()
    {
      // The develop directory is never chosen here; the develop flag only changes which columns
      // are read. Develop tables are reached only through the TableDirectory overload.
      if(_us) {
        return BralefenCommon.ApplicationPath + DIRECTORY_US;
      }
      return BralefenCommon.ApplicationPath + DIRECTORY_DEFAULT;
    }

    /// <summary>
    /// 指定ディレクトリのテーブル格納パスを取得する
    /// </summary>
    /// <param name="tableDirectory">テーブル格納ディレクトリ</param>
    /// <returns></returns>
    private string Tablepath(TableDirectory tableDirectory)
    {
      // Independent of the constructor flags; Default and any unlisted value give the default
      // directory.
      switch (tableDirectory) {
        case TableDirectory.Develop:
          return BralefenCommon.ApplicationPath + DIRECTORY_DEVELOP;
        case TableDirectory.Us:
          return BralefenCommon.ApplicationPath + DIRECTORY_US;
        default:
          return BralefenCommon.ApplicationPath + DIRECTORY_DEFAULT;
      }
    }

    /// <summary>
    /// 変換テーブル類が存在するか
    /// </summary>
    /// <param name="unitAtr">指定アトリビュート</param>
    /// <returns>true:存在する、false:存在しない</returns>
    internal bool IsExistConvTables(UnitAttribute unitAtr)
    {
      // Uses the same attribute list that makes LoadConvTable load three tables, so the existence
      // check and the loader agree on those units.
      switch (unitAtr.AttributeCode) {
        case (int) AttributeCodes.OC:
        case (int) AttributeCodes.HB:
        case (int) AttributeCodes.OS:
        case (int) AttributeCodes.BC:
        case (int) AttributeCodes.HS:
        case (int) AttributeCodes.BS:
        case (int) AttributeCodes.OP:
        case (int) AttributeCodes.CC:
        case (int) AttributeCodes.CS:
        case (int) AttributeCodes.EC:
        case (int) AttributeCodes.LC:
          return IsExistOCConvTables(unitAtr);
        default:
          return IsExistOtherConvTables(unitAtr);
      }
    }

    private bool IsExistOCConvTables(UnitAttribute unitAtr)
    {
      // Tables 1 to 3 are looked up under the attribute prefix, while the pattern table is shared
      // and needs no prefix.
      if(!IsExistTable(TABLENAME_CONV1, unitAtr) || !IsExistTable(TABLENAME_CONV2, unitAtr) || !IsExistTable(TABLENAME_CONV3, unitAtr) || !IsExistTable(TABLENAME_PATTERN)) {
        return false;
      }
      // Units that support both lump monitoring and individual response identification need no
      // item-number table.
      if(unitAtr.CanUseLumpMonitor && unitAtr.CanIdentificationIndividualResponse) {
        return true;
      }
      // Generation-2 units also skip the item-number table; any other value, including 0 for an
      // unmatched unit, falls through.
      if(Get_UnitGeneration(unitAtr) == UNIT_GENERATION2) {
        return true;
      }
      // Remaining units need the per-attribute item-number table as well.
      return IsExistTable(TABLENAME_ITEMNO, unitAtr);
    }

    private bool IsExistOtherConvTables(UnitAttribute unitAtr)
    {
      // Lump-monitored units with individual response use table 2 plus the shared pattern table.
      if(unitAtr.CanUseLumpMonitor && unitAtr.CanIdentificationIndividualResponse) {
        return IsExistTable(TABLENAME_CONV2, unitAtr) && IsExistTable(TABLENAME_PATTERN);
      }
      // Other units need the item-number table and table 1 under their prefix, plus the shared
      // pattern table.
      return IsExistTable(TABLENAME_ITEMNO, unitAtr) && IsExistTable(TABLENAME_CONV1, unitAtr) && IsExistTable(TABLENAME_PATTERN);
    }

    /// <summary>
    /// テーブルファイルが存在するか
    /// </summary>
    /// <param name="tableName">テーブル名</param>
    /// <param name="unitAtr">指定アトリビュート（null:機種別でないテーブル）</param>
    /// <returns>true:存在する、false:存在しない</returns>
    private bool IsExistTable(string tableName, UnitAttribute unitAtr = null)
    {
      // With a unit the name is prefixed by GetTableAttributeName; without one the table is looked
      // up directly in the table directory.
      if(unitAtr != null) {
        return File.Exists(Tablepath() + GetTableAttributeName(unitAtr) + tableName);
      }
      return File.Exists(Tablepath() + tableName);
    }

    /// <summary>
    /// 操作モニタ可能なユニットか
    /// </summary>
    /// <param name="unitAtr">指定アトリビュート</param>
    /// <returns>true:可能、false:不可</returns>
    internal bool IsMonitorAvailable(UnitAttribute unitAtr)
    {
      // These units are refused before any file lookup, even though GetMonFileName gives them a
      // fixed name.
      if(unitAtr.IsKimukoh()) {
        return false;
      }
      if(unitAtr.AttributeCode == (int) AttributeCodes.OP) {
        return false;
      }
      // May lower the unit's monitor generation as a side effect.
      var fileName = GetMonFileName(unitAtr);
      // Only the three-file layout is checked; an empty master or a non-empty symbol returns true
      // without touching the file system.
      if(fileName.master != "" && fileName.symbol == "") {
        if(!File.Exists(Tablepath() + fileName.master + TABLE_EXTENSION_MONTX) ||
          !File.Exists(Tablepath() + fileName.master + TABLE_EXTENSION_MONRX) ||
          !File.Exists(Tablepath() + fileName.master + TABLE_EXTENSION_MONDSP)) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// 監視ファイル名取得(制御の制御名称をXからファイル名に変換(図番7275198-1))
    /// </summary>
    /// <param name="unitAtr">指定アトリビュート</param>
    /// <returns>監視ファイル名</returns>
    private OperationMonitorLibrary.FileName GetTableAttributeName2(UnitAttribute unitAtr)
    {
      // master comes from sffx1 and symbol from sffx2 unless a branch returns early.
      var ffx = new OperationMonitorLibrary.FileName();
      var sffx1 = "";
      var sffx2 = "";

      // Branches key on the attribute code; several use literal codes and others named constants,
      // and each sets the master part and sometimes the symbol part.
      switch (unitAtr.AttributeCode) {
        case (int) AttributeCodes.VA:
          // Kisyu 239 and 27 are tested before the 33 to 36 range; kisyu 27 uses the code-built
          // name in English mode.
          if(unitAtr.KisyuCode == 239) {
            sffx1 = (string) tv.gtr();
          } else if(unitAtr.KisyuCode == 27) {
            if(!_english) {
              sffx1 = (string) tv.gts();
            } else {
              sffx1 = GetTableTypeName(unitAtr);
            }
          } else if(unitAtr.KisyuCode >= 33 && unitAtr.KisyuCode <= 36) {
            // Japanese mode varies by kisyu, factory place and sub-version; English mode picks by
            // kisyu and, for 35, by factory place.
            if(!_english) {
              // Integer division by 100: a sub-version of 1050 gives 10, which with factory place
              // 2 selects the first name for kisyu 33 and 34, while 0950 gives 9 and the second.
              var subVer = (int) Conversion.Val(unitAtr.SubSoftwareVersion) / 100;
              switch (unitAtr.KisyuCode) {
                case 33:
                  sffx1 = (unitAtr.FactoryPlaceCode == 2 && subVer >= 10) ? (string) tv.gtt() : (string) tv.gtu();
                  break;
                case 34:
                  sffx1 = (unitAtr.FactoryPlaceCode == 2 && subVer >= 10) ? (string) tv.gtv() : (string) tv.gtw();
                  break;
                case 35:
                  // Kisyu 35 with this unit flag returns a fixed master name with an empty symbol
                  // at once, skipping the place suffix below.
                  if(unitAtr.IsUsePacSf16Mk) {
                    ffx.master = (string) tv.gtx();
                    ffx.symbol = "";
                    return ffx;
                  }
                  sffx1 = (string) tv.gty();
                  break;
                case 36:
                  sffx1 = unitAtr.FactoryPlaceCode == 2 ? (string) tv.gtz() : (string) tv.gua();
                  break;
              }
            } else {
              switch (unitAtr.KisyuCode) {
                case 33:
                  sffx1 = (string) tv.gtt();
                  break;
                case 34:
                  sffx1 = (string) tv.gtv();
                  break;
                case 35:
                  if(unitAtr.IsUsePacSf16Mk) {
                    ffx.master = (string) tv.gtx();
                    ffx.symbol = "";
                    return ffx;
                  }
                  if(unitAtr.FactoryPlaceCode == 3) {
                    sffx1 = (string) tv.gub();
                  } else {
                    sffx1 = (string) tv.guc();
                  }
                  break;
              }
            }
            //製造場所別の接尾辞
            var placeSuffix = "";
            // Factory places 2 and 3 add a suffix to whatever kisyu name was chosen; other places
            // add nothing.
            switch (unitAtr.FactoryPlaceCode) {
              case 2:
                placeSuffix = (string) tv.gud();
                break;
              case 3:
                placeSuffix = (string) tv.gue();
                break;
            }
            sffx1 += placeSuffix;
          } else if(unitAtr.TypeCode == 72) {
            sffx1 = (string) tv.guf();
          } else if(unitAtr.TypeCode == 73) {
            sffx1 = GetTableTypeName(unitAtr);
          } else {
            // Other VA units, after the kisyu tests and type codes 72 and 73, are named by the
            // text from tv.gug() followed by their MSpec number.
            sffx1 = (string) tv.gug() + unitAtr.MSpec.ToString();
          }
          break;
        case (int) AttributeCodes.VD:
          sffx1 = (string) tv.guh();
          break;
        // Attribute 130 chooses between two names by the first three characters of its unit type.
        case 130:
          if(Strings.Left(unitAtr.UnitType, 3) == (string) tv.edb()) {
            sffx1 = (string) tv.gui();
          } else {
            sffx1 = (string) tv.guj();
          }
          break;
        // OC units always get the code-built master name; only MSpec 3 adds a symbol part chosen
        // by unit type and software version.
        case (int) AttributeCodes.OC:
          sffx1 = GetTableTypeName(unitAtr);
          // Most symbol names are a fixed text plus the first four characters of the software
          // version, so each version reads its own SYM file.
          if(unitAtr.MSpec == 3) {
            var ver = unitAtr.SoftwareVersion;
            var unitType = unitAtr.UnitType.Trim();
            // The unit type is trimmed before comparison, so padding in the reported type does not
            // matter.
            if(unitType == (string) tv.egn()) {
              sffx2 = (string) tv.guk() + Strings.Left(ver, 4);
            } else if(unitType == (string) tv.ego()) {
              sffx2 = (string) tv.gul() + Strings.Left(ver, 4);
            } else if(unitType == (string) tv.egq()) {
              sffx2 = (string) tv.gum() + Strings.Left(ver, 4);
            } else if(unitType == (string) tv.egp()) {
              sffx2 = (string) tv.gun() + Strings.Left(ver, 4);
            } else if(unitType == (string) tv.egt() || unitType == (string) tv.gho()) {
              // Version text starting 35 gives 35, at least 33, and the fixed name; 28 gives the
              // fixed prefix plus the first four version characters. Substring(0, 2) and (0, 4)
              // throw on a shorter version string.
              if((int) Conversion.Val(ver.Substring(0, 2)) >= 33) {
                sffx2 = (string) tv.guo();
              } else {
                sffx2 = (string) tv.gup() + ver.Substring(0, 4);
              }
            } else if(unitType == (string) tv.egs()) {
              //制御のバージョンが33以上なら5x.xxに変換する
              if(Strings.Mid(unitAtr.SoftwareVersion, 5, 2) == (string) tv.eao() || Strings.Mid(unitAtr.SoftwareVersion, 5, 2) == (string) tv.cvx()) {
                // When characters 5 and 6 of the version equal tv.eao() or tv.cvx(), versions of
                // 60 and above share one symbol name and lower ones are named per version.
                if(ver.Length >= 2 && (int) Conversion.Val(ver.Substring(0, 2)) >= 60) {
                  sffx2 = (string) tv.guq();
                } else {
                  sffx2 = (string) tv.gur() + Strings.Left(unitAtr.SoftwareVersion, 4);
                }
              } else if((int) Conversion.Val(Strings.Left(ver, 2)) >= 48 && (int) Conversion.Val(Strings.Left(ver, 2)) <= 56) {
                // Otherwise a version from 48 to 56 and one of 57 or more each share a name; below
                // 48 the name carries the version.
                sffx2 = (string) tv.gus();
              } else if((int) Conversion.Val(Strings.Left(ver, 2)) >= 57) {
                sffx2 = (string) tv.gut();
              } else {
                sffx2 = (string) tv.guu() + Strings.Left(unitAtr.SoftwareVersion, 4);
              }
            } else if(unitType == (string) tv.ghr() || unitType == (string) tv.ghs()) {
              sffx2 = (string) tv.guv();
            } else if(unitType == (string) tv.ght()) {
              sffx2 = (string) tv.guw();
            }
          }
          break;
        // Attribute 132 uses the code-built name only with MSpec 4; any other MSpec gets a fixed
        // master and a version-specific symbol.
        case 132:
          sffx1 = "";
          if(unitAtr.MSpec == 4) {
            sffx1 = GetTableTypeName(unitAtr);
          }
          if(sffx1 == "") {
            sffx1 = (string) tv.gux();
            sffx2 = (string) tv.guy() + Strings.Left(unitAtr.SoftwareVersion, 4);
          }
          break;
        case 133:
          sffx1 = (string) tv.guz();
          break;
        case (int) AttributeCodes.VS:
          sffx1 = (string) tv.gva();
          break;
        // Attribute 145 uses the code-built name only for kisyu 131, and 146 only for type code
        // 17; the rest get fixed names.
        case 145:
          if(unitAtr.KisyuCode == 131) {
            sffx1 = GetTableTypeName(unitAtr);
          } else {
            sffx1 = (string) tv.gvb();
          }
          break;
        case 146:
          if(unitAtr.TypeCode == 17) {
            sffx1 = GetTableTypeName(unitAtr);
          } else {
            sffx1 = (string) tv.gvc();
          }
          break;
        case 147:
          sffx1 = (string) tv.gvd();
          break;
        case 152:
          sffx1 = (string) tv.gve();
          break;
        default:
          sffx1 = GetTableTypeName(unitAtr);
          break;
      }
      // Branches that set only sffx1 leave the symbol empty, which selects the three-file layout
      // elsewhere.
      ffx.master = sffx1;
      ffx.symbol = sffx2;
      return ffx;
    }

    /// <summary>
    /// ユニットの各コードからテーブル名を取得する
    /// </summary>
    /// <param name="unitAtr">指定ユニットアトリビュート</param>
    /// <returns>テーブル名</returns>
    private string GetTableTypeName(UnitAttribute unitAtr)
    {
      // Builds the name from the unit's codes, so two units with the same codes get the same name.
      string ffx = "";

      // Type codes up to 255 use the concatenated form; larger ones use the single format from
      // tv.fft() with the same fields.
      if(!(unitAtr.TypeCode > 255)) {

        ffx += unitAtr.AttributeCode.ToString((string)tv.csp());
        ffx += unitAtr.KisyuCode.ToString((string)tv.csp());
        // Only the low four bits of the factory place and MSpec are used: factory place 19
        // contributes 19 AND 15, which is 3.
        ffx += (unitAtr.FactoryPlaceCode & 0xF).ToString((string)tv.cso());
        ffx += (unitAtr.MSpec & 0xF).ToString((string)tv.cso());
        // OC units replace the numeric type code with the type text from GetOCTypeCode, based on
        // the reported unit type.
        if(unitAtr.AttributeCode == (int)AttributeCodes.OC) {
          ffx += GetOCTypeCode(unitAtr);
        } else {
          ffx += unitAtr.TypeCode.ToString((string)tv.csp());
        }

      } else {               //★★対応例外機種

        // Same five fields as the concatenated form, but laid out by the tv.fft() format, which
        // can handle a type code above 255.
        ffx = string.Format((string) tv.fft(), unitAtr.AttributeCode, unitAtr.KisyuCode, unitAtr.FactoryPlaceCode & 0xF, unitAtr.MSpec & 0xF, unitAtr.TypeCode);

      }
      return ffx;
    }

    /// <summary>
    /// OCユニットの型式コードより取得する
    /// </summary>
    /// <param name="unitAtr">指定ユニットアトリビュート</param>
    /// <returns>型式文字列</returns>
    private string GetOCTypeCode(UnitAttribute unitAtr)
    {
      // The type is trimmed before matching, so padding does not change the result.
      var unitType = unitAtr.UnitType.Trim();
      // Cases are tested top to bottom and the first matching guard wins; several unit types share
      // one result.
      switch (unitType) {
        case var t when t == (string)tv.ego(): return (string)tv.cuv();
        case var t when t == (string)tv.egq(): return (string)tv.cve();
        case var t when t == (string)tv.ghu(): return (string)tv.cvw();
        case var t when t == (string)tv.egz() || t == (string)tv.egx() || t == (string)tv.egi(): return (string)tv.cvx();
        case var t when t == (string)tv.eha() || t == (string)tv.ehb(): return (string)tv.cvy();
        case var t when t == (string)tv.ghq() || t == (string)tv.ect(): return (string)tv.dze();
        case var t when t == (string)tv.ehw(): return (string)tv.gtl();
        case var t when t == (string)tv.ehf(): return (string)tv.gku();
        case var t when t == (string)tv.egp(): return (string)tv.cut();
        case var t when t == (string)tv.ghp(): return (string)tv.edv();
        case var t when t == (string)tv.egt(): return (string)tv.cuw();
        case var t when t == (string)tv.egr(): return (string)tv.cvd();
        // This type has a variant only in English mode with MSpec 3 and a software version whose
        // first four characters equal tv.gtm().
        case var t when t == (string)tv.egn():
          if(_english && unitAtr.MSpec == 3 && Strings.Left(unitAtr.SoftwareVersion, 4) == (string) tv.gtm()) {
            return (string) tv.ecj();
          }
          return (string) tv.cuq();
        // A version whose first two characters read as 57 or more, such as 57, gives one code; 56
        // and below, or a non-numeric start read as 0, give the other.
        case var t when t == (string)tv.egs():
          if((int) Conversion.Val(Strings.Left(unitAtr.SoftwareVersion, 2)) >= 57) {
            return (string) tv.cud();
          }
          return (string) tv.cvc();
        case var t when t == (string)tv.ghr() || t == (string)tv.ghs(): return (string)tv.glo();
        case var t when t == (string)tv.ght(): return (string)tv.ewr();
        case var t when t == (string)tv.gho(): return (string)tv.cuw();
        case var t when t == (string)tv.ghv(): return (string)tv.gne();
        case var t when t == (string)tv.egj(): return (string)tv.gna();
        case var t when t == (string)tv.ehd(): return (string)tv.gnf();
        case var t when t == (string)tv.ehe(): return (string)tv.gnb();
        case var t when t == (string)tv.ehu(): return (string)tv.ecg();
        case var t when t == (string)tv.ehv(): return (string)tv.ech();
        case var t when t == (string)tv.ehg(): return (string)tv.ebz();
        case var t when t == (string)tv.ehh(): return (string)tv.cwa();
        case var t when t == (string)tv.ehi(): return (string)tv.cwc();
        case var t when t == (string)tv.ehj(): return (string)tv.cwd();
        case var t when t == (string)tv.ehl() || t == (string)tv.ehk(): return (string)tv.gmw();
        case var t when t == (string)tv.eid() || t == (string)tv.gth(): return (string)tv.eec();
        case var t when t == (string)tv.eho() || t == (string)tv.ehn(): return (string)tv.gmy();
        case var t when t == (string)tv.eif() || t == (string)tv.gti(): return (string)tv.eed();
        case var t when t == (string)tv.ejd(): return (string)tv.cux();
        case var t when t == (string)tv.ehq(): return (string)tv.gmv();
        case var t when t == (string)tv.ehr(): return (string)tv.gmx();
        case var t when t == (string)tv.ehs(): return (string)tv.gmz();
        case var t when t == (string)tv.eht(): return (string)tv.eao();
        case var t when t == (string)tv.ehm(): return (string)tv.gmw();
        case var t when t == (string)tv.ehp(): return (string)tv.gmy();
        case var t when t == (string)tv.ehz(): return (string)tv.dag();
        case var t when t == (string)tv.eia(): return (string)tv.edz();
        case var t when t == (string)tv.ehx(): return (string)tv.gtn();
        case var t when t == (string)tv.ehy(): return (string)tv.gto();
        case var t when t == (string)tv.gtj(): return (string)tv.cuv();
        case var t when t == (string)tv.gtk(): return (string)tv.cvx();
        case var t when t == (string)tv.eib(): return (string)tv.eea();
        case var t when t == (string)tv.eic(): return (string)tv.eeb();
        case var t when t == (string)tv.egk(): return (string)tv.eee();
        case var t when t == (string)tv.egl(): return (string)tv.eef();
        case var t when t == (string)tv.eij() || t == (string)tv.eik(): return (string)tv.eeg();
        case var t when t == (string)tv.eih() || t == (string)tv.eii(): return (string)tv.eag();
        case var t when t == (string)tv.eil(): return (string)tv.eah();
        case var t when t == (string)tv.eim(): return (string)tv.een();
        case var t when t == (string)tv.ein(): return (string)tv.gnv();
        case var t when t == (string)tv.eiq(): return (string)tv.ebt();
        case var t when t == (string)tv.egm(): return (string)tv.edq();
        case var t when t == (string)tv.eir(): return (string)tv.gtp();
        case var t when t == (string)tv.eis(): return (string)tv.eai();
        case var t when t == (string)tv.eit(): return (string)tv.gtq();
        case var t when t == (string)tv.eiu(): return (string)tv.gqh();
        case var t when t == (string)tv.eiv(): return (string)tv.eak();
        case var t when t == (string)tv.eiw(): return (string)tv.eeo();
        // An unknown unit type falls back to the numeric type code, formatted like the other
        // codes.
        default:
          return unitAtr.TypeCode.ToString((string)tv.csp());
      }
    }

  }

}
