/*
 * Reads and writes line records in a FileStream where each record is a two-byte length in machine
 * byte order followed by that many text bytes with every bit inverted. ReadLine undoes what
 * WriteLine does, and Split breaks a line into comma-separated cells.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using DataAnalysisSupport.Forms;
using DataAnalysisSupport.Databases;

namespace DataAnalysisSupport.Managers
{
	public class FileManager : FileStream
	{
		const char SEPARATOR = ',';

		public bool EndOfStream { get { return Position >= Length; } }
		
		public FileManager(string filePath ,FileMode fileMode, FileAccess fileAccess) : base (filePath,fileMode,fileAccess){}

		public string ReadLine()
		{
			if (!EndOfStream)
			{
				var read = new byte[2];
				this.Read(read, 0, 2);
				int length = BitConverter.ToInt16(read, 0);

				var data = new byte[length];
				this.Read(data, 0, length);

				for (int i = 0;i < data.Length;i++)
				{
					// Inverting each byte again restores the bytes that WriteLine inverted.
					data[i] = (byte)~data[i];
				}

				string line = Encoding.GetEncoding(cs.aix()).GetString(data);
				return line;
			}
			return null;
		}

		/// <summary>
		/// Returns null for a line whose cells are all blank, e.g. " , ," yields null while "a,,"
		/// yields three cells.
		/// </summary>
		public static string[] Split(string line)
		{
			var cells = line.Trim().Split(SEPARATOR);

			bool isEmptyLine = true;
			foreach (var cell in cells)
			{
				if (!string.IsNullOrEmpty(cell.Trim()))
				{
					isEmptyLine = false;
					break;
				}
			}

			return isEmptyLine ? null : cells;
		}

		public void WriteEnumNames(Type enumType)
		{
			WriteArray(Enum.GetNames(enumType));
		}

		public void WriteArray(params string[] data)
		{
			WriteLine(string.Join(SEPARATOR.ToString(), data));
		}

		public void WriteLine(string line)
		{
			byte[] data;
			data = Encoding.GetEncoding(cs.aix()).GetBytes(line);

			for (int i = 0; i < data.Length; i++)
			{
				data[i] = (byte)~data[i];
			}

			this.Write(BitConverter.GetBytes((short)(data.Length)), 0, 2);
			this.Write(data, 0, data.Length);
		}
	}
}
