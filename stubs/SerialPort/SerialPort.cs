// Stand-in for System.IO.Ports.SerialPort off Windows, where Mono's port never raises DataReceived
// and can't open a pseudo-terminal. PortName is a path (a FIFO, a pseudo-terminal or a plain file);
// after Open a background thread reads what arrives and raises DataReceived for each chunk.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace System.IO.Ports
{
    internal delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);

    internal class SerialDataReceivedEventArgs : EventArgs
    {
    }

    internal class SerialPort
    {
        readonly Queue<byte> m_arrReceived = new Queue<byte>();
        FileStream m_fsPort;

        public event SerialDataReceivedEventHandler DataReceived;

        public int BaudRate { get; set; }

        public string PortName { get; set; }

        public int BytesToRead
        {
            get { lock (m_arrReceived) return m_arrReceived.Count; }
        }

        public static string[] GetPortNames()
        {
            return new[] { "ttyS*", "ttyUSB*", "ttyACM*" }.SelectMany(strPattern => Directory.GetFiles("/dev", strPattern)).ToArray();
        }

        public void Open()
        {
            var fsPort = new FileStream(PortName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            m_fsPort = fsPort;
            new Thread(() => ReadPort(fsPort)) { IsBackground = true }.Start();
        }

        public void Close()
        {
            if (m_fsPort != null)
            {
                m_fsPort.Dispose();
                m_fsPort = null;
            }
            lock (m_arrReceived) m_arrReceived.Clear();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (m_arrReceived)
            {
                int nRead = Math.Min(count, m_arrReceived.Count);
                for (int i = 0; i < nRead; i++)
                {
                    buffer[offset + i] = m_arrReceived.Dequeue();
                }
                return nRead;
            }
        }

        /// <summary>
        /// Reads the port until it is closed; a plain file is waited on at its end, as a quiet port
        /// </summary>
        void ReadPort(FileStream fsPort)
        {
            var arrChunk = new byte[1024];
            try
            {
                while (m_fsPort == fsPort)
                {
                    int nRead = fsPort.Read(arrChunk, 0, arrChunk.Length);
                    if (nRead == 0)
                    {
                        Thread.Sleep(100);
                        continue;
                    }

                    lock (m_arrReceived)
                    {
                        foreach (byte data in arrChunk.Take(nRead))
                        {
                            m_arrReceived.Enqueue(data);
                        }
                    }
                    DataReceived?.Invoke(this, new SerialDataReceivedEventArgs());
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (IOException)
            {
            }
        }
    }
}
