/*
 * Writes text as records that FCReader can read back: for each line, a two-byte length of its
 * encoded bytes, then those bytes with every bit inverted by FC. The single-argument constructor
 * appends to the file, creating it if it doesn't exist.
 */
using System;
using System.Text;
using System.IO;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	internal class FCWriter : IDisposable
	{
		private FileStream _fs;

		private bool _disposed;
		
		internal FCWriter(string fileName){
			_fs=new FileStream(fileName,System.IO.FileMode.Append,System.IO.FileAccess.Write);
		}

		internal FCWriter(string fileName, FileMode fileMode, FileAccess fileAccess){
			_fs=new FileStream(fileName,fileMode,fileAccess);
		}

		internal void WriteLines(string writeLines){
			// ENTER is first replaced with ENTER_0X0A, then the text is split on '\n', so each
			// line becomes one record, and text ending in a line break yields a final empty
			// record.
			string[] writeLinesList=writeLines.Replace(MtnetData.ENTER,MtnetData.ENTER_0X0A).Split(new char[] {'\n'});
			for(int i=0;i<writeLinesList.Length;i++){
				WriteLine(writeLinesList[i]);
			}
		}

		internal void WriteLine(string writeLine){
			// The length is cast to short, so a line must encode to at most 32767 bytes; bit
			// inversion leaves the length unchanged.
			byte[] writeFixLength=BitConverter.GetBytes((short)Encoding.GetEncoding(MtnetData.BigEndian_ShiftJIS).GetBytes(writeLine).Length);
			byte[] writeBytes=new FC().Write(writeLine);
			_fs.Write(writeFixLength,0,writeFixLength.Length);
			_fs.Write(writeBytes,0,writeBytes.Length);
		}


		internal void Close(){
			_fs.Close();
		}

		#region IDisposable

		public void Dispose(){
			if(!_disposed){
				if(_fs != null){
					_fs.Dispose();
				}
				_disposed=true;
			}
		}

		#endregion
	}
}
