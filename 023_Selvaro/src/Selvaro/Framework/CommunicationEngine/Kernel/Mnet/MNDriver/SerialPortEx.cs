using System;
using System.IO;
using System.IO.Ports;
using System.Linq;

namespace Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver
{
    /// <summary>
    /// 複数プロセスで共有したシリアルポートが、Dispose処理時に例外として捉えられないことを防ぐ措置
    /// A measure to prevent serial ports shared by multiple processes from being caught as an exception during Dispose processing
    /// </summary>
    public class SerialPortEx:SerialPort
    {
        /// <summary>
        /// オープンしているかどうか
        /// </summary>
        private bool isOpen_;
        
        /// <summary>
        /// シリアルポートのストリーム情報
        /// stream information of serial port
        /// </summary>
        private Stream myStream_;

        /// <summary>
        /// コンストラクタ
        /// constructor
        /// </summary>
        public SerialPortEx(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits) :
            base(portName, baudRate, parity, dataBits, stopBits)
        {

        }

        /// <summary>
        /// オープン
        /// </summary>
        public new void Open()
        {
            // Because this is declared with new, a call made through a SerialPort reference runs
            // base Open and skips the bookkeeping below.
            base.Open();

            isOpen_ = true;

            // ストリーム情報だけ控えておく
            // only the stream information
            myStream_ = this.BaseStream;
        }

        /// <summary>
        /// This runs only for a port opened through this class that now reports closed. The saved
        /// stream is closed directly and UnauthorizedAccessException is ignored; base.Dispose
        /// always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // オープンしていたかつ、シリアルポートが開いていなかったならば。
            // If it was open and the serial port was not open.
            if ((isOpen_ == true)
            && (IsOpen == false))
            {

                // 複数MNconvert設定でポートを共有した場合、閉じたポートのストリームを２重に閉じようとして例外が発生するのを回避する
                // When multiple MNconvert settings share a port, avoid the exception raised by closing the stream of a closed port twice

                try
                {
                    // The flag is cleared first so a second Dispose skips this block.
                    isOpen_ = false;
                    // Dispose managed resources.
                    if (disposing)
                    {
                        myStream_.Close();
                    }
                }
                catch (UnauthorizedAccessException)
                { }
            }
            // Call base class implementation.
            base.Dispose(disposing);
        }

    }
}
