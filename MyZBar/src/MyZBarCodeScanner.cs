using System;
using ObjCRuntime;
using UIKit;
using System.Diagnostics;
namespace MyZBar
{
    /// <summary>
    /// Event data passed with ScanSucc.
    /// </summary>
    public class MyZBarCodeScannerScanSuccEventArgs : EventArgs
    {
        public string Text { get; set; }

        public MyZBarCodeScannerScanSuccEventArgs() : base() { }
    }
    /// <summary>
    /// Plain stand-in of the camera scanner: ShowScanner presents a reader screen on the
    /// controller (or a screen embeds <see cref="View"/>); a code fed in by <see cref="Decode"/>
    /// (the console's `scan TEXT`) or a <see cref="Cancel"/> closes it and raises ScanSucc or Cancelled.
    /// </summary>
    public class MyZBarCodeScanner
    {
        /// <summary>
        /// DebuggerBrowsableState.Never keeps this backing field out of the debugger's variable
        /// windows, so only the public event is listed there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        EventHandler cancelled;
        public event EventHandler Cancelled
        {
            add { cancelled += value; }
            remove { cancelled -= value; }
        }
        /// <summary>
        /// 扫描成功后的Section委托
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        EventHandler<MyZBarCodeScannerScanSuccEventArgs> scanSucc;
        public event EventHandler<MyZBarCodeScannerScanSuccEventArgs> ScanSucc
        {
            add { scanSucc += value; }
            remove { scanSucc -= value; }
        }

        private UIViewController m_reader;
        private UIView m_view;

        public MyZBarCodeScanner() { }

        /// <summary>
        /// The console's `scan TEXT` is the code the camera reads while a reader is on screen.
        /// </summary>
        static MyZBarCodeScanner()
        {
            DeviceConsole.AddCommand("scan", text => {
                var reader = Showing;
                reader?.Decode(text);
                return reader != null;
            });
        }

        /// <summary>
        /// The reader's camera view, to embed in a screen; made on first access.
        /// </summary>
        public UIView View
        {
            get { return m_view ?? (m_view = new UIView()); }
        }

        /// <summary>
        /// While false, codes the camera reads are dropped.
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Sets the controller.
        /// </summary>
        /// <value>The controller.</value>
        public object Controller
        {
            get; set;
        }

        /// <summary>
        /// Shows the scanner.
        /// </summary>
        public void ShowScanner()
        {
            m_reader = new UIViewController { Title = "Scan barcode" };
            Showing = this;
            (Controller as UIViewController)?.PresentViewController(m_reader, true, null);
        }

        private int m_length;
        private string m_pattern;

        /// <summary>
        /// Shows the reader for codes of this length (0: any) matching this pattern (null: any).
        /// </summary>
        public void Scan(int length, string pattern)
        {
            m_length = length;
            m_pattern = pattern;
            ShowScanner();
        }

        /// <summary>
        /// The camera reads a code: the reader closes and ScanSucc is raised. A code of another
        /// length or pattern than Scan asked for is passed over and the reader stays open.
        /// </summary>
        public void Decode(string text)
        {
            if (!Enabled)
                return;
            if ((m_length > 0 && text.Length != m_length)
                || (!string.IsNullOrEmpty(m_pattern) && !System.Text.RegularExpressions.Regex.IsMatch(text, m_pattern)))
                return;
            CloseReader();
            scanSucc?.Invoke(this, new MyZBarCodeScannerScanSuccEventArgs { Text = text });
        }

        /// <summary>
        /// The user cancels the reader.
        /// </summary>
        public void Cancel()
        {
            CloseReader();
            cancelled?.Invoke(this, EventArgs.Empty);
        }

        private void CloseReader()
        {
            m_reader?.DismissViewController(true, null);
            m_reader = null;
            if (Showing == this)
                Showing = null;
        }

        /// <summary>
        /// The scanner whose reader is on screen, which a code the camera reads reaches; null when
        /// no reader is shown.
        /// </summary>
        public static MyZBarCodeScanner Showing { get; private set; }


        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public void Dispose() { }
    }
}
