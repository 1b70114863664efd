/*
 * Drives a device over a serial line that uses an ENQ/ACK handshake and text frames bounded by STX
 * and ETX. The constructor sets up the port, Open opens it, and ping then does the handshake,
 * hooks the receive events and starts the framing thread. Received text is queued as raw chunks in
 * data_in, pre_data cuts those chunks into complete frames in rs232_data, and callers poll
 * Get_data for one frame at a time. Both lists are shared between threads under _datalock, and the
 * framing thread runs until the port is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;
using System.IO;
namespace Esc2_counter_remote
{
    class Esc2Serial
    {
        /// <summary>
        /// Any exception while setting up the port is only written to the console, so the object is
        /// still created.
        /// </summary>
        public Esc2Serial(string portName, cLogger loggerinstance)
        {
            logger = loggerinstance;
            try
            {
                this.serialPort = new SerialPort(portName, 9600);
                this.serialPort.DataBits = 7;
                this.serialPort.Parity = Parity.Odd;
                this.serialPort.StopBits = StopBits.One;
                this.serialPort.Handshake = Handshake.None;

                // Both timeouts are in milliseconds, so blocking reads and writes give up with a
                // TimeoutException after half a second.
                this.serialPort.ReadTimeout = 500;
                this.serialPort.WriteTimeout = 500;

            }
            catch (UnauthorizedAccessException e)
            {
                Console.WriteLine("Error opening serial port: Access denied");

            }
            catch (IOException e)
            {
                Console.WriteLine("Error opening serial port:" + e.Message);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error opening serial port:" + e.Message);

            }
        }


        /// <summary>
        /// Must succeed before ping, because ping does nothing on a closed port; on failure the
        /// error is logged and false is returned.
        /// </summary>
        public bool Open()
        {
            try
            {

                serialPort.Open();
                // Clearing both buffers right after opening keeps old bytes from being taken as
                // the device's ACK in ping.
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();

                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error opening serial port:" + e.Message);
                logger.Log("RS232:open failed" + e.Message, cLogger.LogLevel.INFO);
                return false;

            }
        }
        public void Close()
        {
            if (this.serialPort.IsOpen)
            {
                this.serialPort.Close();
            }
        }
        public bool IsOpen()
        {
            return this.serialPort.IsOpen;
        }
        /// <summary>
        /// esc2 connect and write ack
        /// </summary>
        public bool ping()
        {
            // Sends ENQ and succeeds only if some byte of the reply is ACK; it answers with its
            // own ACK and only then switches to event-driven receiving.
            if (this.serialPort.IsOpen)
            {
                Write(new byte[] { ENQ }, 0, 1);
                // The 50 ms pause gives the device time to answer; if nothing has arrived by then
                // the handshake counts as failed.
                Thread.Sleep(50);
                if (this.serialPort.BytesToRead == 0)
                {
                    return false;
                }
                else
                {
                    // Every byte already waiting is read, so an ACK anywhere in the reply is
                    // found.
                    byte[] result = Read(this.serialPort.BytesToRead);

                    foreach (var item in result)
                    {
                        if (item == ACK)
                        {
                            Thread.Sleep(100);
                            Write(new byte[] { ACK }, 0, 1);
                            // The handlers are attached only after the handshake bytes have been
                            // read, so those bytes never reach data_in.
                            this.serialPort.DataReceived += serialPort_DataReceived;
                            this.serialPort.ErrorReceived += serialPort_ErrorReceived;
                            logger.Log("RS232:connected", cLogger.LogLevel.INFO);

                            // The thread runs pre_data, which loops for as long as IsOpen is true.
                            dataThread = new Thread(pre_data);
                            dataThread.Start();
                            return true;
                        }
                    }
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public int BytetoRead()
        {
            return this.serialPort.BytesToRead;
        }
        public string Read()
        {
            return this.serialPort.ReadExisting();
        }
        public byte[] Read(int count)
        {
            byte[] buffer = new byte[count];
            this.serialPort.Read(buffer, 0, count);
            return buffer;
        }
        public void Write(string data)
        {
            if (this.serialPort.IsOpen)
            {
                this.serialPort.Write(data);
                // Only string writes are logged; the single-byte ENQ and ACK writes go through the
                // byte overload and are not.
                logger.Log("RS232:send data:" + data, cLogger.LogLevel.INFO);

            }
        }
        public void Write(byte[] data, int offset, int count)
        {
            this.serialPort.Write(data, offset, count);
        }

        /// <summary>
        /// Runs on a serial port worker thread (on Mono, on the framing thread), so data_in is
        /// shared with pre_data and guarded by _datalock.
        /// </summary>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Waiting before ReadExisting lets more of a frame arrive, so chunks tend to be
            // larger; a frame can still be split across chunks, and pre_data joins the pieces.
            Thread.Sleep(50);
            string tempData = Read();
            if (tempData.Length > 0)
            {
                // The lock pairs with pre_data, which takes chunks off the front of the same list
                // on another thread.
                lock (this._datalock)
                {
                    logger.Log("RS232:received data:" + tempData, cLogger.LogLevel.DEBUG);
                    this.data_in.Add(tempData);
                }
            }

        }
        private void serialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            Console.WriteLine("Error received:" + e.EventType.ToString());
        }


        /// <summary>
        /// Framing loop: takes raw chunks from data_in and moves each complete STX..ETX frame into
        /// rs232_data. framePending true means receiveData holds the start of a frame still waiting
        /// for its ETX. Runs until the port is closed.
        /// </summary>
        private void pre_data()
        {
            // These locals are reused across iterations; frameStart and frameEnd are reset before
            // each chunk is scanned.
            int frameStart = 0;
            int frameEnd = 0;
            int start_count = 0;
            int finish_count = 0;
            string chunk = null;
            while (IsOpen())
            {
                try
                {
                    // Mono never raises DataReceived, so there the loop reads the port itself.
                    if (Program.isMono && this.serialPort.BytesToRead > 0)
                    {
                        serialPort_DataReceived(this.serialPort, null);
                    }
                    // The count is checked outside the lock, and pre_data is the only code that
                    // removes from data_in.
                    if (data_in.Count > 0)
                    {
                        lock (this._datalock)
                        {
                            chunk = data_in[0];
                            data_in.RemoveAt(0);
                        }
                        if (this.framePending == false)
                        {
                            frameStart = 0;
                            frameEnd = 0;

                            // Example: the chunk "x<STX>AB<ETX><STX>C" has two STX and one ETX;
                            // the text before the first STX, "x", is cut away below.
                            start_count = chunk.Count(f => f == STX);
                            
                            // With no pending frame, a chunk that contains no STX is dropped, and so is
                            // the text before its first STX.
                            if (start_count > 0)
                            {
                                chunk = chunk.Substring(chunk.IndexOf(STX));
                                finish_count = chunk.Count(f => f == ETX);
                                if (finish_count == 0)
                                {
                                    // frameStart is still 0 here, so the whole chunk from its STX
                                    // on is kept as the start of a pending frame.
                                    this.receiveData = chunk.Substring(frameStart);
                                    this.framePending = true;
                                }
                                else
                                {
                                   
                                    // Each pass takes text from the next STX through the ETX after
                                    // it. In the example, frameStart 0 and frameEnd 3 give
                                    // "<STX>AB<ETX>", and frameStart then moves to 4.
                                    for (int i = 0; i < finish_count; i++)
                                    {
                                        frameStart = chunk.IndexOf(STX, frameStart);
                                        frameEnd = chunk.IndexOf(ETX, frameStart);
                                        this.receiveData = chunk.Substring(frameStart, frameEnd - frameStart + 1);
                                        lock (this._datalock)
                                        {
                                            this.rs232_data.Add(this.receiveData);
                                        }
                                        frameStart = frameEnd + 1;
                                    }
                                    // Equal counts mean every STX in the chunk was closed, so
                                    // nothing is left pending.
                                    if (finish_count == start_count)
                                    {
                                        this.framePending = false;
                                    }
                                    else
                                    {
                                      
                                        // In the example this keeps "<STX>C" as the pending start
                                        // of the next frame.
                                        this.receiveData = chunk.Substring(frameStart);
                                        this.framePending = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The search restarts from index 0 because the indexes now refer to
                            // the combined receiveData, not the chunk alone.
                            frameStart = 0;
                            frameEnd = 0;
                            // The new chunk is appended to the pending text, so a frame split
                            // across several reads is rebuilt.
                            this.receiveData += chunk;
                            // With no ETX yet, nothing is emitted and the text keeps growing until
                            // a later chunk brings one. Example: the pending "<STX>C" plus the
                            // chunk "D<ETX>" gives "<STX>CD<ETX>", which has one STX and one ETX.
                            finish_count = this.receiveData.Count(f => f == ETX);
                            if (finish_count > 0)
                            {
                                // STX is counted over the whole combined text, so the pending
                                // frame's opening STX is included in the comparison below.
                                start_count = this.receiveData.Count(f => f == STX);
                                for (int i = 0; i < finish_count; i++)
                                {
                                    frameStart = this.receiveData.IndexOf(STX, frameStart);
                                    frameEnd = this.receiveData.IndexOf(ETX, frameStart);
                                    string frame = this.receiveData.Substring(frameStart, frameEnd - frameStart + 1);
                                    lock (this._datalock)
                                    {
                                        this.rs232_data.Add(frame);
                                    }
                                    frameStart = frameEnd + 1;
                                }
                                if (finish_count == start_count)
                                {
                                    this.framePending = false;
                                }
                                else
                                {
                                    // Only the text after the last emitted frame is kept, which
                                    // holds the next frame's unfinished start.
                                    this.receiveData = this.receiveData.Substring(frameStart);
                                    this.framePending = true;
                                }

                            }

                        }

                    }
                }
                catch (Exception e)
                {
                    // An exception only ends the current iteration; the loop carries on while the
                    // port is open.
                    Console.WriteLine("Error in pre_data:" + e.Message);
                }

            }
            Console.WriteLine("exit data Thread !");
        }
        /// <summary>
        /// Closing the port also ends the pre_data loop, because that loop checks IsOpen on each
        /// pass.
        /// </summary>
        public void Dispose()
        {
            if (this.serialPort.IsOpen)
            {
                this.serialPort.Close();
            }
            this.serialPort.Dispose();
            logger.Log("RS232:disposed", cLogger.LogLevel.INFO);
        }

        public void DiscardInBuffer()
        {
            this.serialPort.DiscardInBuffer();
        }
        public void DiscardOutBuffer()
        {
            this.serialPort.DiscardOutBuffer();
        }

        public void SetReadTimeout(int timeout)
        {
            this.serialPort.ReadTimeout = timeout;
        }
        public void SetWriteTimeout(int timeout)
        {
            this.serialPort.WriteTimeout = timeout;
        }
        /// <summary>
        /// Returns the oldest complete frame, with its STX and ETX still on it, or an empty string
        /// when no frame is waiting.
        /// </summary>
        public string Get_data()
        {
            string result = "";
            lock (this._datalock)
            {
                if (this.rs232_data.Count > 0)
                {
                    result = this.rs232_data[0];
                    this.rs232_data.RemoveAt(0);
                }
            }
            return result;
        }
        private cLogger logger;
        /// <summary>
        /// framePending and receiveData are read and written only by pre_data, so they are not
        /// locked.
        /// </summary>
        private bool framePending;
        private SerialPort serialPort;
        private Thread dataThread;

        /// <summary>
        /// STX and ETX are chars because framing works on decoded text, while ENQ and ACK are bytes
        /// used by the byte-level handshake.
        /// </summary>
        private char STX = (char)0x02;
        private char ETX = (char)0x03;
        private byte ENQ = 0x05;
        private byte ACK = 0x06;
        private string receiveData = "";
        /// <summary>
        /// Complete frames in arrival order, filled by pre_data and emptied by Get_data.
        /// </summary>
        private List<string> rs232_data = new List<string>();
        /// <summary>
        /// Raw text chunks in arrival order, filled by serialPort_DataReceived and emptied by
        /// pre_data.
        /// </summary>
        private List<string> data_in = new List<string>();
        private readonly object _datalock = new object();



    }
}
