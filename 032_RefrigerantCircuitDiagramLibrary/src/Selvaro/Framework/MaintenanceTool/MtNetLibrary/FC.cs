/*
 * Reads a file made of length-prefixed records and turns each record back into text. First it
 * inverts every byte, then it decodes the result with an encoding named by ek.ali(). FCReader owns
 * the stream and reads records in sequence. ReadToEnd joins them with a separator until the end is
 * reached.
 */
namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    class FC
    {
        internal string Decode(byte[] data)
        {
            // The inversion happens before text decoding. Applying it twice gives back the
            // original bytes.
            byte[] b = Cyp(data);
            return System.Text.Encoding.GetEncoding((string)ek.ali()).GetString(b);
        }

        byte[] Cyp(byte[] value)
        {
            byte[] recv = new byte[value.Length];

            for (int i = 0; i < value.Length; ++i)
            {
                // This is a bitwise complement. For example, 0x9E becomes 0x61 and 0x00 becomes
                // 0xFF. The input array is left unchanged.
                recv[i] = (byte)~value[i];
            }

            return recv;
        }
    }

    class FCReader : System.IDisposable
    {
        /// <summary>
        /// The field is static, so every FCReader instance shares the stream opened most recently.
        /// Constructing a second reader replaces it for the first one too.
        /// </summary>
        static System.IO.FileStream s_stream;

        #region "Constructor/Destructor"

        internal FCReader(string path)
        {
            s_stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        }

        bool m_disposed = false;

        #endregion

        /// <summary>
        /// 1文単位にFileから読み込む
        /// </summary>
        /// <returns>読み込んだStringを返す</returns>
        internal string ReadLine()
        {
            byte[] _data = new byte[2];

            s_stream.Read(_data, 0, 2);

            // BitConverter uses the machine's byte order. On little-endian hardware, the bytes 05
            // 00 mean five data bytes follow.
            int _datasize = System.BitConverter.ToInt16(_data, 0);

            byte[] _char = new byte[_datasize];

            s_stream.Read(_char, 0, _datasize);

            FC _fc = new FC();

            return _fc.Decode(_char);
        }

        /// <summary>
        /// FileからStreamを読み込む
        /// </summary>
        /// <returns>読み込んだStringを返す</returns>
        internal string ReadToEnd()
        {
            System.Text.StringBuilder _lines = new System.Text.StringBuilder();

            while (!EndOfStream)
            {
                _lines.Append(ReadLine());

                if (!EndOfStream)
                {
                    // The separator goes only between records, so the result never ends with one.
                    _lines.Append((string)ek.aov());
                }
            }

            return _lines.ToString();
        }

        /// <summary>
        /// ファイルのEOFに来たかどうかを返す
        /// </summary>
        internal bool EndOfStream
        {
            get
            {
                // This compares the read position with the file length, so an empty file reads as
                // finished at once.
                if (s_stream.Position >= s_stream.Length)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Fileを閉じる
        /// </summary>
        internal void Close()
        {
            s_stream.Close();
        }

        public void Dispose()
        {
            //すでに破棄されているかどうか
            if (!m_disposed)
            {
                //管理されているリソースを解放する
                if (null != s_stream)
                {
                    // The m_disposed flag is per instance, so a repeated Dispose does nothing. The
                    // shared field still refers to the disposed stream afterwards.
                    s_stream.Dispose();
                }

                //すでに破棄した
                m_disposed = true;
            }
        }
    }
}
