/*
 * Reads files made by FCWriter as a sequence of records, each a two-byte length followed by that
 * many bit-inverted bytes, which FC decodes. ReadLine returns one record. ReadLineAll joins all
 * remaining records with MtnetData.ENTER between them but not after the last, and gives an empty
 * string for an empty file.
 */
using System;
using System.Text;
using System.IO;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	internal class FCReader : IDisposable
	{
		private FileStream _fs;

		private bool _disposed;

		internal FCReader(string fileName){
			_fs=new FileStream(fileName,System.IO.FileMode.Open,FileAccess.Read);
		}

		internal string ReadLine(){
			byte[] readLength = new Byte[2];
			_fs.Read(readLength,0,2);
			// The length uses BitConverter's platform byte order, the same order that
			// FCWriter.WriteLine writes.
			int i=(int)BitConverter.ToInt16(readLength,0);
			byte[] readBytes=new byte[i];
			_fs.Read(readBytes,0,i);

			FC fc=new FC();
			return fc.Read(readBytes);
		}

		internal string ReadLineAll(){
			StringBuilder sb=new StringBuilder();

			while(!EndOfStream){
				sb.Append(ReadLine());
				if(!EndOfStream){
					sb.Append(MtnetData.ENTER);
				}
			}
			return sb.ToString();	
		}

		internal bool EndOfStream{
			get{
				if(_fs.Position >= _fs.Length){
					return true;
				}else{
					return false;
				}
			}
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
