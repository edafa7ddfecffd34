using System;
using ObjCRuntime;
using System.Diagnostics;
namespace MyZBar
{
    /// <summary>
    /// Event data passed with ScanSucc.
    /// </summary>
    public class MyZBarCodeScannerScanSuccEventArgs : EventArgs
    {
        public string Text { set { } }

        public MyZBarCodeScannerScanSuccEventArgs() : base() { }
    }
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
            add { }
            remove { }
        }
        /// <summary>
        /// 扫描成功后的Section委托
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        EventHandler<MyZBarCodeScannerScanSuccEventArgs> scanSucc;
        public event EventHandler<MyZBarCodeScannerScanSuccEventArgs> ScanSucc
        {
            add { }
            remove { }
        }

        public MyZBarCodeScanner() { }

        /// <summary>
        /// Sets the controller.
        /// </summary>
        /// <value>The controller.</value>
        public object Controller
        {
            set { }
        }

        /// <summary>
        /// Shows the scanner.
        /// </summary>
        public void ShowScanner() { }


        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public void Dispose() { }
    }
}
