using System.Runtime.InteropServices;
using System;

namespace Dalvaria.WasteOnBoard.Util
{
    /// <summary>
    /// Device model and screen helpers built on the system sysctl call.
    /// </summary>
    public static class DeviceHelper
    {
        /// <summary>
        /// Acquire hardware architecture identifier by its string
        /// </summary>
        [DllImport("/usr/lib/libSystem.dylib", EntryPoint = "sysctlbyname")]
        internal extern static int sysctlbyname([MarshalAs(UnmanagedType.LPStr)] string property, 
                                                      IntPtr output, 
                                                      IntPtr oldLen, 
                                                      IntPtr newp, 
                                                      uint   newlen);

        #region Constants

        /// <summary>
        /// Values used when the hardware string does not name a real device.
        /// </summary>
        public enum NotSpecifiedHardWareVersion
        {
            Unknown = 0,
            iPhoneSimulator,
            iPhone4Simulator,
            iPadSimulator
        }

        /// <summary>
        /// Empty until it is filled from the hardware property.
        /// </summary>
        public static String Model = String.Empty;
        /// <summary>
        /// Screen heights in pixels, for example 1136 for a tall screen against 960 for a normal
        /// one.
        /// </summary>
        public enum DeviceHeight : int
        {
            Normal = 960,
            Tall = 1136
        }

        /// <summary>
        /// sysctl key that returns the machine identifier string.
        /// </summary>
        private const string HardwareProperty = "hw.machine";
        #endregion

        #region Properties

        /// <summary>
        /// True when the screen height matches Tall.
        /// </summary>
        public static bool IsTall
        {
            get;
            private set;
        }

        #endregion

    }

    /// <summary>
    /// Read-only, forward-only stream that returns the given streams one after another.
    /// </summary>
    public class ConcatStream : System.IO.Stream
    {
        #region Fields

        private System.Collections.Generic.List<System.IO.Stream> _streams;
        /// <summary>
        /// Index of the stream now being read; it only moves forward.
        /// </summary>
        private int _offset;

        #endregion

        #region Constructor

        public ConcatStream(System.Collections.Generic.List<System.IO.Stream> streams)
        {
            // The list is kept as given, not copied; a null list makes every Read return 0.
            _streams = streams;
        }
        #endregion

        #region CONCAT INFRASTRUCTURE

        #region Public Flush

        public override void Flush()
        {
        }

        #endregion

        #region Public Read

        public override int Read(byte[] buffer, int offset, int count)
        {
            int total = 0;
            if (_streams == null)
            {
                return total;
            }

            // Fills as much of the request as possible across stream boundaries. Example: a
            // 10-byte request with 4 bytes left in the current stream takes 4 from it and 6 from
            // the next.
            while (count > 0 && _offset < _streams.Count)
            {
                int read = _streams[_offset].Read(buffer, offset, count);
                // A read of zero or less means the stream is exhausted, so move on to the next one
                // without counting anything.
                if (read <= 0)
                {
                    _offset++;
                    continue;
                }

                total += read;
                offset += read;
                count -= read;
            }

            // A result below count happens only when all streams are used up; 0 means the end of
            // the whole stream.
            return total;
        }

        #endregion

        #region Unrealized Setters/Getter

        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
        }

        #endregion

        #region Unrealized Setters/Setters

        public override void Write(byte[] buffer, int offset, int count)
        {
        }

        #endregion
        
        #region Properties

        public override bool CanRead
        {
            get { return true; }
        }

        /// <summary>
        /// No seeking, because the total length is unknown.
        /// </summary>
        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
        #endregion

        #endregion
    }
}
