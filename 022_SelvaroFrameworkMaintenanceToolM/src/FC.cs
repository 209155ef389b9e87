/*
 * Encodes text with the encoding named by MtnetData.BigEndian_ShiftJIS and then flips every bit of
 * each byte. Read applies the same flip before decoding, and because flipping twice restores a
 * byte, Read undoes Write.
 */
using System.Text;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Common;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
	internal class FC
	{
		internal byte[] Write(string writeStrings){
			byte[] myWriteStrings=Encoding.GetEncoding(MtnetData.BigEndian_ShiftJIS).GetBytes(writeStrings);
			return InvertBits(myWriteStrings);
		}

		internal string Read(byte[] readBytes){
			byte[] myReadBytes=InvertBits(readBytes);
			return Encoding.GetEncoding(MtnetData.BigEndian_ShiftJIS).GetString(myReadBytes);
		}

		private byte[] InvertBits(byte[] bytes){
			byte[] encodedBytes=new byte[bytes.Length];
			for(int i=0;i<bytes.Length;i++){
				// Example: 0x41 becomes 0xBE, and 0xBE becomes 0x41 again.
				encodedBytes[i]=(byte)~bytes[i];
			}
			return encodedBytes;
		}
	}
}
