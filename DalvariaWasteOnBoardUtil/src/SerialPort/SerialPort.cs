using System;

namespace Dalvaria.WasteOnBoard.Util.SerialPort
{
    /// <summary>
    /// Serial port abstraction so a cable and a WiFi bridge can be used the same way.
    /// </summary>
    public interface ISerialPort
    {
        string ReadableName
        {
            get;
        }

        string PortName
        {
            get;
            set;
        }

        int BaudRate
        {
            get;
            set;
        }

        int DataBits
        {
            get;
            set;
        }

        StopBits StopBits
        {
            get;
            set;
        }

        Parity Parity
        {
            get;
            set;
        }

        bool IsOpen
        {
            get;
        }

        /// <summary>
        /// Number of received bytes that can be read without waiting.
        /// </summary>
        int BytesToRead
        {
            get;
        }

        void Open();
        void Close();

        /// <summary>
        /// Reads up to bytesToRead bytes into buff starting at index offset; returns the count read.
        /// </summary>
        int Read(byte[] buff, int offset, int bytesToRead);

        SerialPortStatus Status
        {
            get;
        }

        string LastStatusMessage
        {
            get;
        }

        /// <summary>
        /// Current state of the CTS control line.
        /// </summary>
        bool CtsHolding
        {
            get;
        }

        /// <summary>
        /// Current state of the DSR control line.
        /// </summary>
        bool DsrHolding
        {
            get;
        }

        /// <summary>
        /// Current state of the carrier detect line.
        /// </summary>
        bool CDHolding
        {
            get;
        }

        /// <summary>
        /// Sends count bytes of data starting at offset.
        /// </summary>
        void Send(byte[] data, int offset, int count);

        /// <summary>
        /// Bytes arrived; they are read with Read.
        /// </summary>
        event EventHandler DataReceived;

        event EventHandler<SerialErrorReceivedEventArgs> ErrorReceived;

        event EventHandler<SerialPortStatusChangedEventArgs> StatusChanged;

        /// <summary>
        /// A modem control line changed.
        /// </summary>
        event EventHandler<SerialPinChangedEventArgs> PinChanged;
    }

    /// <summary>
    /// Physical links supported for a serial connection.
    /// </summary>
    public enum SerialConnectionTypes
    {
        BeltetecSerialCable,
        USR_WIFI232_6XX
    }

    public class SerialPinChangedEventArgs : EventArgs
    {
        public SerialPinChangedEventArgs()
        {
        }

        public SerialPinChangedEventArgs(bool ctsHolding, bool dsrHolding, bool cdHolding)
        {
            CtsHolding = ctsHolding;
            DsrHolding = dsrHolding;
            CDHolding = cdHolding;
        }

        public bool CtsHolding { get; }

        public bool DsrHolding { get; }

        public bool CDHolding { get; }

        public SerialPinChange EventType
        {
            get;
            // Only code in this assembly sets which pin changed.
            internal set;
        }
    }

    public class SerialErrorReceivedEventArgs : EventArgs
    {
        public SerialErrorReceivedEventArgs()
        {
        }
    }

    public class SerialPortStatusChangedEventArgs : EventArgs
    {
        public SerialPortStatusChangedEventArgs(SerialPortStatus status, string message)
        {
            Status = status;
            Message = message;
        }

        public SerialPortStatus Status { get; }

        public string Message { get; }
    }

    public class SerialDataReceivedEventArgs : EventArgs
    {
        public SerialDataReceivedEventArgs(byte[] data)
        {
        }
    }

    /// <summary>
    /// Stop bits setting; None is one of the values.
    /// </summary>
    public enum StopBits
    {
        None,
        One,
        Two,
        OnePointFive
    }

    public enum Parity
    {
        None,
        Odd,
        Even,
        Mark,
        Space
    }

    /// <summary>
    /// Status of the port; ErrorOccured comes with LastStatusMessage.
    /// </summary>
    public enum SerialPortStatus
    {
        Unknown,
        Opening,
        Opened,
        Closed,
        ErrorOccured
    }


    public enum SerialPinChange
    {
        None,
        CDChanged,
        DsrChanged,
        CtsChanged
    }
}
