/*
 * Reads a unit controller configuration text file into a UnitControlConfigInfo. Load stores the
 * rows and the file path, and Analysis must follow it. Analysis strips '#' comments, splits each
 * row on whitespace and dispatches on the upper-cased first column to set DeltaT, add parameter
 * entries with DLL paths, set their addresses or add their items.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Selvaro.Framework.CommunicationEngine.Mnet;
using System;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.UnitController
{
  /// <summary>
  /// コンフィグファイルのクラス
  /// </summary>
  public class UnitControlConfig
  {
    /// <summary>
    /// These are the item keys that UnitControlConfigParam.ChangeAddress keeps in step with the
    /// address.
    /// </summary>
    public static string SWU_NAME = tv.gau();
    public static string MNETADR_NAME = tv.gav();

    public IEnumerable<string> FileRows;

    private UnitControlConfigInfo _info = new UnitControlConfigInfo();
    public UnitControlConfigInfo Info
    {
      get { return _info; }
    }

    private string _confilePath;

    /// <summary>
    /// ファイル読み出しを行います
    /// </summary>
    /// <param name="filePath">CSV or TXT</param>
    public void Load(string filePath)
    {
      _confilePath = filePath;
      // Both overloads record the path, so relative DLL paths in Analysis resolve against it.
      Load(filePath, Encoding.GetEncoding(tv.czy()));
    }

    /// <summary>
    /// ファイル読み出しを行います
    /// </summary>
    /// <param name="filePath">CSV or TXT</param>
    /// <param name="encode">エンコード形式</param>
    public void Load(string filePath, Encoding encode)
    {
      _confilePath = filePath;
      using (var reader = new StreamReader(filePath, encode))
      {
        // Splits on CRLF, CR or LF, so any common line ending yields one row per line.
        FileRows = reader.ReadToEnd().Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
      }
    }

    /// <summary>
    /// ファイル解析を行います
    /// </summary>
    /// <returns>コンフィグ情報</returns>
    public UnitControlConfigInfo Analysis()
    {
      _info = new UnitControlConfigInfo();
      var now = "";
      try
      {
        foreach (var row in RemoveComments(FileRows))
        {
          // With an empty separator array the split is on whitespace. Rows with fewer than two
          // columns, such as blank or comment-only rows, are skipped.
          var columns = (now = row).Split(new char[] { }, StringSplitOptions.RemoveEmptyEntries);

          if (columns.Length >= 2)
          {
            var key = columns[0].ToUpper();
            if (key == tv.gaw())
            {
              _info.DeltaT = int.Parse(columns[1]);
            }
            else if (key == tv.gax())
            {
              // For this key, columns[1] is the DLL path and columns[3] the alias. A relative path
              // is resolved against the folder of the loaded file.
              var path = columns[1];
              if (!Path.IsPathRooted(path))
              {
                path = Path.Combine(Path.GetDirectoryName(_confilePath), path);
              }
              _info.Params.Add(columns[3], new UnitControlConfigParam { DllPath = path });
            }
            else if (key == tv.fav())
            {
              // The alias must have been added by an earlier row, or the lookup throws.
              _info.Params[columns[2]].Address = int.Parse(columns[1]);
            }
            else if (key == tv.gay())
            {
              _info.Params[columns[1]].Items.Add(columns[2], columns[4]);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // A missing column, a bad number, or a duplicate or unknown alias surfaces here as
        // FileLoadException, prefixed with the text of the failing row.
        throw new System.IO.FileLoadException(now + ex.Message);
      }

      return _info;
    }

    private IEnumerable<string> RemoveComments(IEnumerable<string> lines)
    {
      return from string line in lines select RemoveComment(line);
    }

    /// <summary>
    /// Cuts from the first '#' and trims, so "  A 1 # note" becomes "A 1".
    /// </summary>
    private static string RemoveComment(string line)
    {
      var comment_start_idx = line.IndexOf('#');
      if (comment_start_idx != -1)
      {
        line = line.Remove(comment_start_idx);
      }
      return line.Trim();
    }
  }
}
