namespace SigRESTHost
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Queues the bytes written by POST /TabletEvents/{value} until GET /TabletEvents reads them,
    /// in order. A read with nothing queued returns 0, which ends the response body. WCF disposes
    /// the stream after each response, so disposing leaves the one shared instance working.
    /// </summary>
    public class TabletEventStream : Stream
    {
        private readonly Queue<byte> Bytes = new Queue<byte>();

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (Bytes)
            {
                int i;
                for (i = 0; i < count && Bytes.Count > 0; i++)
                {
                    buffer[offset + i] = Bytes.Dequeue();
                }
                return i;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            lock (Bytes)
            {
                for (int i = 0; i < count; i++)
                {
                    Bytes.Enqueue(buffer[offset + i]);
                }
            }
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
        }
    }
}
