/*
 * An in-memory first-in, first-out byte stream. Write appends a copy of the bytes to a shared list
 * and releases a semaphore once. Read waits on that semaphore until the list holds the requested
 * count, then removes and returns up to that many bytes from the front. A lock guards the list
 * while bytes are copied in and out. The async overrides run synchronously: they store the
 * caller's token in CancelToken and return completed tasks. Seeking, length and position throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;


namespace PrideRia.Services
{
    /// <summary>
    /// A Stream Endpoint that works as furthest output.
    /// </summary>
    public class FifoStream : Stream
    {
        #region Members
        private readonly object _sync = new object();

        //we will fifo out read waiting for write data in..

        private CancellationToken _ct;
        private List<byte> _fifoData = new List<byte>();
        /// <summary>
        /// Starts at zero and gains one count per Write, so a waiting reader wakes once per write
        /// and checks the byte count again.
        /// </summary>
        private SemaphoreSlim _streamInputWaiting = new SemaphoreSlim(0);
        #endregion

        #region Public Methods


        public FifoStream()
        {

        }

        public CancellationToken CancelToken { get => _ct; set => _ct = value; }
        public override void Write(byte[] buffer, int offset, int count)
        {
            lock (_sync)
            {
                //copy to fifo.
                byte[] data = new byte[count];
                Array.Copy(buffer, offset, data, 0, count);
                // The copy lets the caller reuse buffer once Write returns. Example: Write(buf, 2,
                // 3) appends buf[2], buf[3] and buf[4] to the end of the fifo.
                _fifoData.AddRange(data);

                //notify
                _streamInputWaiting.Release(1);
            }
        }

        public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken ct)
        {
            CancelToken = ct;
            Write(buffer, offset, count);
            return Task.CompletedTask;
        }

        public override int Read(byte[] buffer, int offset, int bytesToRead)
        {
            return Read(buffer, offset, bytesToRead, CancelToken);
        }

        /// <summary>
        /// Example: with 3 bytes queued and bytesToRead 5, the call waits; after a 4-byte write, 7
        /// bytes are queued, 5 are returned and 2 remain. If the stored token is already cancelled,
        /// the wait is skipped and whatever is queued, possibly nothing, is returned. Cancelling ct
        /// during the wait makes SemaphoreSlim.Wait throw OperationCanceledException.
        /// </summary>
        public int Read(byte[] buffer, int offset, int bytesToRead, CancellationToken ct)
        {
            int toRead = 0;

            //Wait until there is enough bytes available
            while (_fifoData.Count < bytesToRead && !CancelToken.IsCancellationRequested)
                _streamInputWaiting.Wait(ct);

            lock (_sync)
            {
                //Check if we have enough Bytes available
                toRead = Math.Min(bytesToRead, _fifoData.Count);

                //copy from fifo to user read buffer
                _fifoData.CopyTo(0, buffer, offset, toRead);

                //Take current data from fifo buffer
                _fifoData.RemoveRange(0, toRead);
            }

            return toRead;
        }

        public override Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken ct)
        {
            // Storing ct makes it the token that later plain Read calls use as well. The task is
            // already complete because the read blocked on this thread.
            CancelToken = ct;
            int toRead = Read(buffer, offset, count);
            return Task.FromResult(toRead);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Once the semaphore is disposed, later Write calls or waiting Read calls throw
            // ObjectDisposedException.
            _streamInputWaiting.Dispose();
            base.Dispose(disposing);
        }
        #region Stream Interface Implementation

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Flush()
        {
            //do nothing
            return;
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion
    }
}
