using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Selvaro.Framework.CommunicationEngine.Mnet;

using static Selvaro.Framework.CommunicationEngine.Mnet.tv;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
  /// <summary>
  /// CSV読み込みクラス
  /// </summary>
  /// <create>2015/11/04</create>
  /// <update>YYYY/MM/DD</update>	
  public class CsvReader : IDisposable
  {
    /// <summary>区切り文字</summary>
    private char _separator;

    /// <summary>ファイルストリーム</summary>
    private FileStream _fs;
    
    /// <summary>ストリームリーダー</summary>
    private StreamReader _sr;

    /// <summary>Disposeの整合性確認フラグ</summary>
    private bool _disposed;


    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="path">ファイルパス</param>
    /// <param name="separator">区切り文字</param>
    /// <create>2015/11/04</create>
    /// <update>YYYY/MM/DD</update>	
    public CsvReader( string path, char separator )
    {
      // The file is opened read-only; a missing file throws here.
      _fs = new FileStream( path, FileMode.Open, FileAccess.Read );
      _sr = new StreamReader( _fs, Encoding.GetEncoding( COMMUNICATION_CODE_PAGE ) );
      _separator = separator;
    }

    /// <summary>
    /// CSVファイルデータ取得
    /// </summary>
    /// <returns>データ行のリスト</returns>
    /// <create>2015/11/04</create>
    /// <update>YYYY/MM/DD</update>
    public List<string[]> Read()
    {
      List<string[]> retList = new List<string[]>();
      string[] stringArray;

      // CRLF is turned into LF first so a stray CR does not remain at the end of each field.
      stringArray = _sr.ReadToEnd().Replace( COMMUNICATION_CR_LF, COMMUNICATION_LF ).Split( '\n' );

      // The empty piece after a final newline is dropped, so "a\nb\n" and "a\nb" both give two rows.
      var lineCount = stringArray[stringArray.Length - 1].Length == 0 ? stringArray.Length - 1 : stringArray.Length;
      for( var indexNum = 0; indexNum < lineCount; indexNum++ )
      {
        // The split ignores quoting, so a separator inside a quoted field splits that field.
        retList.Add( stringArray[indexNum].Split( _separator ) );
      }

      return retList;
    }

    /// <summary>
    /// リソース解放
    /// </summary>
    /// <create>2015/11/04</create>
    /// <update>YYYY/MM/DD</update>	
    public void Close()
    {
      _sr.Close();
      _fs.Close();
    }

    /// <summary>
    /// リソース解放
    /// </summary>
    /// <create>2015/11/04</create>
    /// <update>YYYY/MM/DD</update>	
    public void Dispose()
    {
      // Safe to call more than once; Close followed by Dispose is also allowed.
      if( !_disposed )
      {
        _sr?.Dispose();
        _fs?.Dispose();
      }

      _disposed = true;
    }
  }

  /// <summary>
  /// CSV書き出しクラス
  /// </summary>
  /// <create>2015/11/04</create>
  /// <update>YYYY/MM/DD</update>	
  public class CsvWriter : IDisposable
  {
    /// <summary>区切り文字</summary>
    private char _separator;

    /// <summary>ファイルストリーム</summary>
    private FileStream _fs;
    
    /// <summary>ストリームライター</summary>
    private StreamWriter _sw;

    /// <summary>Disposeの整合性確認フラグ</summary>
    private bool _disposed;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="path">ファイルパス</param>
    /// <param name="separator">区切り文字</param>
    /// <create>2015/11/04</create>
    /// <update>YYYY/MM/DD</update>
    public CsvWriter( string path, char separator )
    {
      // FileMode.Create truncates any existing file.
      _fs = new FileStream( path, FileMode.Create, FileAccess.Write );
      _sw = new StreamWriter( _fs, Encoding.GetEncoding( COMMUNICATION_CODE_PAGE ) );
      _separator = separator;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="path">ファイルパス</param>
    /// <param name="mode">ファイルオープンモード</param>
    /// <param name="separator">区切り文字</param>
    /// <create>2015/12/08</create>
    /// <update>YYYY/MM/DD</update>
    public CsvWriter( string path, FileMode mode, char separator )
    {
      _fs = new FileStream( path, mode, FileAccess.Write );
      _sw = new StreamWriter( _fs, Encoding.GetEncoding( COMMUNICATION_CODE_PAGE ) );
      _separator = separator;
    }
    
    /// <summary>
    /// 文字列を文字コードに従ってCSVファイルに出力
    /// （改行無し）
    /// </summary>
    /// <param name="csvData">文字列</param>
    /// <create>2015/11/04</create>
    /// <update>YYYY/MM/DD</update>
    public void Write( string csvData )
    {
      // Writes the text as given, with no separator or newline added.
      _sw.Write( csvData );
    }

    /// <summary>
    /// 文字列を文字コードに従ってCSVファイルに出力
    /// </summary>
    /// <param name="csvData">文字列のコレクション</param>
    /// <create>2015/12/07</create>
    /// <update>YYYY/MM/DD</update>
    public void Write( IEnumerable<IEnumerable<object>> csvData )
    {
      foreach( var line in csvData )
      {
        WriteLine( line );
      }
    }

    /// <summary>
    /// 文字列を文字コードに従ってCSVファイルに出力
    /// （改行あり）
    /// </summary>
    /// <param name="csvData">文字列の１行単位のコレクション</param>
    /// <create>2015/12/07</create>
    /// <update>YYYY/MM/DD</update>
    public void WriteLine( IEnumerable<object> lineData )
    {
      StringBuilder temp = new StringBuilder();
      foreach( var data in lineData )
      {
        // A null item becomes an empty field, so the column count stays the same.
        if( data != null )
        {
          temp.Append( data.ToString() );
        }
        temp.Append( _separator );
      }

      // Removes the trailing separator; an empty line gives an empty row, not a lone separator.
      if( temp.Length > 0 )
      {
        temp.Remove( temp.Length - 1, 1 );
      }
      _sw.WriteLine( temp.ToString() );
    }

    /// <summary>
    /// 空白行を出力
    /// </summary>
    /// <create>2015/12/07</create>
    /// <update>YYYY/MM/DD</update>
    public void WriteBlankLine()
    {
      _sw.WriteLine();
    }

    /// <summary>
    /// リソース解放
    /// </summary>
    /// <create>2015/11/04</create>
    /// <update>YYYY/MM/DD</update>
    public void Close()
    {
      _sw.Close();
      _fs.Close();
    }

    /// <summary>
    /// リソース解放
    /// </summary>
    /// <create>2015/11/04</create>
    /// <update>YYYY/MM/DD</update>	
    public void Dispose()
    {
      if( !_disposed )
      {
        _sw?.Dispose();
        _fs?.Dispose();
      }

      _disposed = true;
    }
  }
}
