// Stand-in for the Pomelo .NET client's package layer (PackageType, Transporter), written from what
// the project's PomeloClient.cs calls. It speaks Pomelo's package framing for real: a 4-byte header
// (type: 1 byte; body length: 3 bytes, big-endian) then the body. Types: 1 handshake,
// 2 handshake ack, 3 heartbeat, 4 data, 5 kick.
// The Transporter reads whole packages on a background thread and writes them under a lock (the
// game thread and the heartbeat timer both send). A send on a dead connection is dropped; the
// receive thread reports the end of the connection.
using System;
using System.Net.Sockets;
using System.Threading;

namespace Pomelo.DotNetClient
{
    public enum PackageType
    {
        PKG_HANDSHAKE = 1,
        PKG_HANDSHAKE_ACK = 2,
        PKG_HEARTBEAT = 3,
        PKG_DATA = 4,
        PKG_KICK = 5
    }

    internal class Transporter
    {
        public const int HeadLength = 4;

        private readonly Socket socket;
        private readonly Action<PackageType, byte[]> onPackage;
        private readonly Action onClosedByPeer;
        private readonly object sendLock = new object();
        private volatile bool closed;

        /// <param name="onPackage">called on the receive thread for each whole package</param>
        /// <param name="onClosedByPeer">called once when the connection ends without close()</param>
        public Transporter(Socket socket, Action<PackageType, byte[]> onPackage, Action onClosedByPeer)
        {
            this.socket = socket;
            this.onPackage = onPackage;
            this.onClosedByPeer = onClosedByPeer;
        }

        public void start()
        {
            Thread thread = new Thread(ReceiveLoop);
            thread.IsBackground = true;
            thread.Name = "Pomelo receive";
            thread.Start();
        }

        public void send(PackageType type, byte[] body)
        {
            if (closed) return;
            int length = body == null ? 0 : body.Length;
            if (length > 0xFFFFFF) throw new ArgumentException("package body over 16 MB");
            byte[] package = new byte[HeadLength + length];
            package[0] = (byte)type;
            package[1] = (byte)(length >> 16);
            package[2] = (byte)(length >> 8);
            package[3] = (byte)length;
            if (length > 0) Buffer.BlockCopy(body, 0, package, HeadLength, length);
            try
            {
                lock (sendLock)
                {
                    int sent = 0;
                    while (sent < package.Length) sent += socket.Send(package, sent, package.Length - sent, SocketFlags.None);
                }
            }
            catch (SocketException) { }        // a dead connection: the receive thread reports it
            catch (ObjectDisposedException) { }
        }

        /// <summary>Stops reading and sending; the socket itself is closed by its owner.</summary>
        public void close()
        {
            closed = true;
        }

        private void ReceiveLoop()
        {
            byte[] head = new byte[HeadLength];
            try
            {
                while (!closed)
                {
                    if (!ReadFully(head)) break;
                    int length = (head[1] << 16) | (head[2] << 8) | head[3];
                    byte[] body = new byte[length];
                    if (!ReadFully(body)) break;
                    if (closed) return;
                    onPackage((PackageType)head[0], body);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            if (!closed)
            {
                closed = true;
                onClosedByPeer();
            }
        }

        /// <summary>False when the connection ended first.</summary>
        private bool ReadFully(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = socket.Receive(buffer, read, buffer.Length - read, SocketFlags.None);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }
    }
}
