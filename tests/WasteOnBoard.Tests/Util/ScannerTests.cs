using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Util.BarcodeScanner;
using GrabbaBinding;
using MyScanApiHelperBinding;
using MyZBar;
using UIKit;
using Xunit;

namespace WasteOnBoard.Tests.Util
{
	public class ScannerTests
	{
		[Fact]
		public void SocketMobileScannerConnectsAndDeliversWhatTheScannerReads()
		{
			var scanner = new SocketMobileScanner();
			var seen = new List<string>();
			scanner.DeviceConnected += (sender, args) => seen.Add("connected " + scanner.DeviceName);
			scanner.ScanSucceed += (sender, args) => seen.Add(args.BarCode);
			scanner.ErrorOccured += (sender, args) => seen.Add(args.Error);
			try {
				scanner.Scan();
				MyScanApiHelper.Current.DeviceArrived("S700");
				MyScanApiHelper.Current.DecodedData("BIN-0042");
				Assert.True(scanner.Connected);
				Assert.Equal(new[] { "No scanner connected", "connected S700", "BIN-0042" }, seen);
			} finally {
				scanner.Dispose();
			}
			Assert.Null(MyScanApiHelper.Current);
		}

		[Fact]
		public void GrabbaScannerReadsACardWhenASideButtonIsPressed()
		{
			var scanner = new GrabbaScanner { RemoveSpace = true };
			var seen = new List<string>();
			scanner.DeviceConnected += (sender, args) => seen.Add("connected " + scanner.DeviceName);
			scanner.ScanSucceed += (sender, args) => seen.Add(args.BarCode);
			scanner.DeviceDisconnected += (sender, args) => seen.Add("disconnected");
			try {
				GRGrabba.SharedGrabba.Proxcard.Read(new byte[] { 1 }, 0);
				GRGrabba.SharedGrabba.Attach("Sled");
				GRGrabba.SharedGrabba.Buttons.Press(left: false, isPressed: true);
				GRGrabba.SharedGrabba.Proxcard.Read(new byte[] { 0x04, 0xA2, 0x1F }, 1);
			} finally {
				scanner.Dispose();
			}
			Assert.Equal(new[] { "connected Sled", "04A21F", "disconnected" }, seen);
		}

		[Fact]
		public void CameraScannerShowsTheReaderAndDeliversTheCodeItReads()
		{
			var scanner = new CameraZBarScanner { ViewController = new UIViewController() };
			var seen = new List<string>();
			scanner.ScanSucceed += (sender, args) => seen.Add(args.BarCode);
			scanner.ScanCancelled += (sender, args) => seen.Add("cancelled");
			scanner.Scan();
			MyZBarCodeScanner.Showing.Cancel();
			scanner.Scan();
			MyZBarCodeScanner.Showing.Decode("B123");
			Assert.Null(MyZBarCodeScanner.Showing);
			Assert.Equal(new[] { "cancelled", "B123" }, seen);
			scanner.Dispose();
		}
	}
}
