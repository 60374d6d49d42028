// Stand-in for the host's COM stream: the System.Runtime.InteropServices.ComTypes.IStream that
// the host client hands to LoadPicture and GetPicture, here over a System.IO.Stream (a file or a
// memory stream). Only Read and Write, the members the form calls, do work.
using System;
using System.IO;
using Marshal = System.Runtime.InteropServices.Marshal;
using System.Runtime.InteropServices.ComTypes;

namespace HostStubs
{
    /// <summary>
    /// COM stream over a .NET stream.
    /// </summary>
    public class ComStream : IStream
    {
        private readonly Stream _stream;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="stream">Stream that is read and written</param>
        public ComStream(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Reads up to cb bytes into pv and reports the count through the 4-byte pointer pcbRead.
        /// </summary>
        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            int bytesRead = _stream.Read(pv, 0, cb);
            if (pcbRead != IntPtr.Zero) Marshal.WriteInt32(pcbRead, bytesRead);
        }

        /// <summary>
        /// Writes cb bytes of pv and reports the count through the 4-byte pointer pcbWritten.
        /// </summary>
        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            _stream.Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero) Marshal.WriteInt32(pcbWritten, cb);
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            throw new NotImplementedException();
        }

        public void SetSize(long libNewSize)
        {
            throw new NotImplementedException();
        }

        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            throw new NotImplementedException();
        }

        public void Commit(int grfCommitFlags)
        {
            throw new NotImplementedException();
        }

        public void Revert()
        {
            throw new NotImplementedException();
        }

        public void LockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotImplementedException();
        }

        public void UnlockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotImplementedException();
        }

        public void Stat(out STATSTG pstatstg, int grfStatFlag)
        {
            throw new NotImplementedException();
        }

        public void Clone(out IStream ppstm)
        {
            throw new NotImplementedException();
        }
    }
}
