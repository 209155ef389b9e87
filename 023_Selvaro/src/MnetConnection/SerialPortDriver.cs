/*
 * Wraps one serial port for line-based command traffic, adding a minimum gap between sends and
 * batching received lines into OnCommPortReceived events. Incoming data reaches
 * SerialPort_DataReceived from two sources: the port's DataReceived event and a periodic timer. A
 * lock shared by every instance lets only one reader touch a port at a time. The constructor
 * builds the port and starts the timer, PortOpen opens it, and PortRefresh rebuilds it from the
 * settings kept in the fields. Dispose detaches the handler, stops the timer and closes the port.
 */
using System;
using System.Reflection;
using Selvaro.Framework;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet;
using Selvaro.Framework.CommunicationEngine.Kernel.Mnet.MNDriver;

namespace MnetConnection
{
    internal class DirectSerialPort : ISerial, IDisposable
    {
        /// <summary>
        /// Milliseconds; used as the ReadTimeout, so ReadLine blocks at most this long, and as each
        /// of the two pauses in PortRefresh.
        /// </summary>
        private int portWaitTime => 1000;
        /// <summary>
        /// Scaled at each use: times 10 gives the 500 ms poll period, and divided by 10 gives the 5
        /// ms pause after each write.
        /// </summary>
        private int pollInterval => 50;
        /// <summary>
        /// Milliseconds that must pass between the start of one SendCommand and the next.
        /// </summary>
        private int minSendInterval => 195;
        /// <summary>
        /// Static, so readers in every instance share it, even instances on different ports.
        /// </summary>
        private static object receiveLock = new object();

        private SerialPortEx serialPort = null;
        private ILogOutput logOutput = null;
        private int lastSendTick = 0;

        private System.Timers.Timer pollTimer = null;
        /// <summary>
        /// Starts true so the first empty read is logged. After that, only the first empty read
        /// following received data is logged.
        /// </summary>
        private bool receiveLogPending = true;

        /// <summary>
        /// The port settings are kept so PortRefresh can rebuild an identical port.
        /// </summary>
        private int comPortNo = 0;
        private int baudRate = 0;
        private System.IO.Ports.Parity parity;
        private int dataBits = 0;
        private System.IO.Ports.StopBits stopBits;
        private string delimiter = "";
        
        public event CommPortReceivedHandler OnCommPortReceived;

        private bool disposed = false;

        public DirectSerialPort(int comPortNo, int baudRate, System.IO.Ports.Parity parity, int dataBits, System.IO.Ports.StopBits stopBits, string delimiter)
        {
            ResetDisposed();
            this.logOutput = LogManager.GetLogOutputInstance(LogType.FILE);

            try
            {
                // The port name is a fixed text prefix followed by the port number.
                string portName = ResourceStrings.DecodeText2902Len6() + comPortNo.ToString();

                this.serialPort = new SerialPortEx(portName, baudRate, parity, dataBits, stopBits);
                this.serialPort.NewLine = delimiter;
                this.serialPort.ReadTimeout = portWaitTime;
                this.serialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(SerialPort_DataReceived);

                // The timer runs from construction onward, even before PortOpen. Reads attempted
                // while the port is closed only produce a logged failure.
                this.pollTimer = new System.Timers.Timer(this.pollInterval * 10d);
                this.pollTimer.Elapsed += new System.Timers.ElapsedEventHandler(PollTimer_Elapsed);
                this.pollTimer.Enabled = true;

                // Seeding the send tick here makes the first SendCommand wait until
                // minSendInterval has passed since construction.
                this.lastSendTick = MnetCommon.GetTickTime();

                this.comPortNo = comPortNo;
                this.baudRate = baudRate;
                this.parity = parity;
                this.dataBits = dataBits;
                this.stopBits = stopBits;
                this.delimiter = delimiter;
            }
            catch (Exception ex)
            {
                throw new MnetException(ResourceStrings.DecodeText3672Len68(), ex);
            }
        }

        /// <summary>
        /// Closes first if the port is already open, so calling this again reopens the port instead
        /// of failing.
        /// </summary>
        public void PortOpen()
        {
            try
            {
                if (this.serialPort.IsOpen)
                {
                    this.serialPort.Close();
                }
                this.serialPort.Open();
            }
            catch (Exception ex)
            {
                throw new SerialCommException(ResourceStrings.DecodeText2294Len58(), ex);
            }
        }

        /// <summary>
        /// Disposes serialPort, so this instance cannot be opened again until PortRefresh builds a
        /// new port.
        /// </summary>
        public void PortClose()
        {
            try
            {
                if (this.serialPort.IsOpen)
                {
                    this.serialPort.Close();
                }
                this.serialPort.Dispose();
            }
            catch (Exception ex)
            {
                throw new SerialCommException(ResourceStrings.DecodeText336Len60(), ex);
            }
        }

        public void PortRefresh()
        {
            try
            {
                this.logOutput.OutputLog(string.Format(ResourceStrings.DecodeText2788Len62(), MethodBase.GetCurrentMethod().Name));

                // Polling stops first so the timer cannot read the port while serialPort is being
                // replaced.
                this.pollTimer.Enabled = false;

                if (this.serialPort.IsOpen)
                {
                    this.serialPort.Close();
                }

                this.serialPort = null;
                // One pause after closing and another before reopening, each one portWaitTime, so
                // a refresh takes at least two seconds.
                System.Threading.Thread.Sleep(this.portWaitTime);

                string portName = ResourceStrings.DecodeText2902Len6() + this.comPortNo.ToString();

                this.serialPort = new SerialPortEx(portName, this.baudRate, this.parity, this.dataBits, this.stopBits);
                this.serialPort.NewLine = this.delimiter;
                this.serialPort.ReadTimeout = this.portWaitTime;
                this.serialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(SerialPort_DataReceived);

                System.Threading.Thread.Sleep(this.portWaitTime);
                this.serialPort.Open();

                this.pollTimer.Enabled = true;
                this.logOutput.OutputLog(string.Format(ResourceStrings.DecodeText7466Len62(), MethodBase.GetCurrentMethod().Name));
            }
            catch (Exception ex)
            {
                throw new SerialCommException(ResourceStrings.DecodeText6076Len64(), ex);
            }
        }

        public bool IsOpen()
        {
            return this.serialPort.IsOpen;
        }

        /// <summary>
        /// Removes every subscriber at once. Batches received afterward are dropped because of the
        /// null check before each raise.
        /// </summary>
        public void ClearReceiveEvent()
        {
            this.OnCommPortReceived = null;
        }

        /// <summary>
        /// Failures are logged and not rethrown, so the caller gets no sign that the write failed.
        /// </summary>
        public void SendCommand(string command)
        {
            try
            {
                // Polls in 1 ms sleeps until minSendInterval has elapsed since lastSendTick. For
                // example, a send 50 ms after the previous one waits about 145 ms.
                while(MnetCommon.GetTickDifference(this.lastSendTick) < this.minSendInterval)
                {
                    System.Threading.Thread.Sleep(1);
                    continue;
                }

                this.lastSendTick = MnetCommon.GetTickTime();

                // WriteLine appends NewLine, which is the delimiter passed to the constructor.
                this.serialPort.WriteLine(command);
                System.Threading.Thread.Sleep(this.pollInterval / 10);

                this.logOutput.OutputLog(string.Format(ResourceStrings.DecodeText4590Len54(), command.Replace(this.serialPort.NewLine, ""), MethodBase.GetCurrentMethod().Name));
            }
            catch(Exception ex)
            {
                this.logOutput.OutputLog(string.Format(ResourceStrings.DecodeText3500Len34(), ex.Message, ResourceStrings.DecodeText138Len22()));
            }
        }

        /// <summary>
        /// Lets the poll reuse the receive path. The handler ignores both arguments, so nulls are
        /// acceptable.
        /// </summary>
        private void PollTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.SerialPort_DataReceived(null, null);
        }

        /// <summary>
        /// The loop repeats until no full line is available: on a timeout, on a read failure, or
        /// when BytesToRead is zero. While another caller holds receiveLock, TryEnter fails and the
        /// loop retries instead of returning.
        /// </summary>
        private void SerialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            var dataReceivedList = new System.Collections.Generic.List<string>();
            while (true)
            {
                if (System.Threading.Monitor.TryEnter(receiveLock))
                {
                    bool lineRead = false;
                    try
                    {
                        int bytesRead = 0;
                        try
                        {
                            // If this throws, bytesRead stays 0, which leads to the empty-read
                            // path below.
                            bytesRead = this.serialPort.BytesToRead;
                        }
                        catch (Exception ex)
                        {
                            this.logOutput.OutputLog(string.Format(ResourceStrings.DecodeText2972Len36(), ex.Message, ResourceStrings.DecodeText1050Len42()));
                        }

                        if (bytesRead > 0)
                        {
                            this.logOutput.OutputLog(string.Format(ResourceStrings.DecodeText6014Len62(), bytesRead.ToString(), ResourceStrings.DecodeText1050Len42()));
                            this.receiveLogPending = true;

                            try
                            {
                                // Blocks until the delimiter arrives, for up to portWaitTime. A
                                // break out of the timeout handler still runs the finally block,
                                // so the lock is released.
                                string data = this.serialPort.ReadLine();

                                data = data.Replace(ResourceStrings.DecodeText7528Len2(), "");
                                this.logOutput.OutputLog(string.Format(ResourceStrings.DecodeText4410Len54(), data.Replace(ResourceStrings.DecodeText6268Len4(), ""), MethodBase.GetCurrentMethod().Name));
                                dataReceivedList.Add(data);
                                lineRead = true;
                            }
                            catch (TimeoutException)
                            {
                                break;
                            }
                            catch (Exception ex)
                            {
                                this.logOutput.OutputLog(string.Format(ResourceStrings.DecodeText7590Len82(), ex.Message, MethodBase.GetCurrentMethod().Name));
                                break;
                            }
                        }

                        if (!lineRead && this.receiveLogPending)
                        {
                            this.logOutput.OutputLog(string.Format(ResourceStrings.DecodeText6014Len62(), bytesRead.ToString(), ResourceStrings.DecodeText1050Len42()));
                            this.receiveLogPending = false;
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(receiveLock);
                    }

                    if (!lineRead)
                    {
                        break;
                    }
                }

                if (dataReceivedList.Count > 0)
                {
                    // A batch is raised once its newest line is shorter than 8 characters or does
                    // not begin with the two-character prefix. A line of 8 or more characters
                    // starting with that prefix keeps the batch open. For example, a 10-character
                    // line with that prefix is held until the next line arrives, and then both are
                    // raised together.
                    if (dataReceivedList[dataReceivedList.Count - 1].Length < 8 || (dataReceivedList[dataReceivedList.Count - 1].Length >= 8 && dataReceivedList[dataReceivedList.Count - 1].Substring(0, 2) != ResourceStrings.DecodeText56Len4()))
                    {
                        string receiveDateTime = System.DateTime.Now.ToString(ResourceStrings.DecodeText5798Len46());

                        if (this.OnCommPortReceived != null)
                        {
                            this.OnCommPortReceived(this, new CommPortReceivedArgs(dataReceivedList, receiveDateTime));
                        }

                        dataReceivedList.Clear();
                    }
                }
            }

            // Anything still held when reading stops is raised here. A batch whose last line would
            // normally keep it open is therefore still delivered.
            System.Threading.Thread.Sleep(1);

            if (dataReceivedList.Count > 0)
            {
                string lastReceiveDateTime = System.DateTime.Now.ToString(ResourceStrings.DecodeText5798Len46());

                if (this.OnCommPortReceived != null)
                {
                    this.OnCommPortReceived(this, new CommPortReceivedArgs(dataReceivedList, lastReceiveDateTime));
                }
            }

            dataReceivedList = null;
        }

        #region IDisposable Members
        private void ResetDisposed()
        {
            this.disposed = false;
        }

        /// <summary>
        /// Once the first call sets disposed, any later call returns at once. The finalizer path,
        /// where disposing is false, does nothing beyond setting that flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed) { return; }
            this.disposed = true;

            if (disposing)
            {
                this.serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(SerialPort_DataReceived);
                this.pollTimer.Enabled = false;

                // The port is only closed and disposed when it is open. A port that is already
                // closed is left as it is.
                if (this.serialPort.IsOpen)
                {
                    this.serialPort.Close();
                    this.serialPort.Dispose();
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~DirectSerialPort()
        {
            Dispose(false);
        }
        #endregion
    }
}
