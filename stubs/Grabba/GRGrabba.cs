// Stand-in for the classes the binding generator makes from GrabbaBinding/src/ApiDefinition.cs (the Grabba sled and its delegates).
using System;
using System.Linq;
using Foundation;

namespace GrabbaBinding
{
	public abstract class GRGrabbaButtonsDelegate : NSObject
	{
		public abstract void ButtonsLeftDidChangeState(bool isPressed);
		public abstract void ButtonsRightDidChangeState(bool isPressed);
	}

	public abstract class GRGrabbaDelegate : NSObject
	{
		public abstract void GrabbaConnectionEvent();
		public abstract void GrabbaConnectionDidFailWithError(NSError error);
	}

	public abstract class GRGrabbaProxcardDelegate : NSObject
	{
		public abstract void ProxcardDidReceiveData(NSData serialNumber, int tagType);
		public abstract void ProxcardDidTrigger();
		public abstract void ProxcardDidFailTriggerWithError(NSError error);
	}

	/// <summary>
	/// Plain stand-in of the sled: none is attached until <see cref="SharedGrabba.Attach"/> is
	/// called while open; card reads and button presses are fed in the same way (the console's
	/// `scan TEXT` holds a card to it) and reach the delegates as the native library hands them on.
	/// </summary>
	public class GRGrabba : NSObject
	{
		public static class SharedGrabba
		{
			private static GRGrabbaDelegate s_delegate;
			private static bool s_open;

			/// <summary>
			/// The console's `scan TEXT` while the library is open: a card whose serial is TEXT (hex digits, else
			/// its characters' bytes) is held to the sled, which is attached if it is not, and its button pressed.
			/// </summary>
			static SharedGrabba()
			{
				UIKit.DeviceConsole.AddCommand("scan", text => {
					if (!s_open)
						return false;
					if (!Connected)
						Attach("Grabba");
					var hex = text.Replace(" ", "");
					var serial = hex.Length % 2 == 0 && hex.Length > 0 && System.Text.RegularExpressions.Regex.IsMatch(hex, "^[0-9A-Fa-f]+$")
						? Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray()
						: System.Text.Encoding.ASCII.GetBytes(text);
					Buttons.Press(true, true);
					Proxcard.Read(serial, 0);
					Buttons.Press(true, false);
					return true;
				});
			}

			public static void Open()
			{
				s_open = true;
			}

			public static void Close()
			{
				s_open = false;
				Detach();
			}

			public static bool Connected { get; private set; }

			public static string Model { get; private set; }

			public static GRGrabbaDelegate Delegate { set { s_delegate = value; } }

			/// <summary>A sled of the given model is attached; it connects once the library is open.</summary>
			public static void Attach(string model)
			{
				if (!s_open) {
					s_delegate?.GrabbaConnectionDidFailWithError(Error(GRGrabbaErrorCodes.kGRGrabbaErrorNotOpen));
					return;
				}
				Model = model;
				Connected = true;
				s_delegate?.GrabbaConnectionEvent();
			}

			/// <summary>The sled is taken off; the delegate is told of the change.</summary>
			public static void Detach()
			{
				if (!Connected)
					return;
				Connected = false;
				Model = null;
				s_delegate?.GrabbaConnectionEvent();
			}

			private static NSError Error(GRGrabbaErrorCodes code)
			{
				return new NSError(new NSString("GRGrabba"), (nint) (int) code);
			}

			public static class Proxcard
			{
				private static GRGrabbaProxcardDelegate s_delegate;
				private static bool s_triggered;

				public static GRGrabbaProxcardDelegate Delegate { set { s_delegate = value; } }

				/// <summary>Starts a read: the card's data arrives later through <see cref="Read"/>.</summary>
				public static void Trigger()
				{
					if (!Connected) {
						s_delegate?.ProxcardDidFailTriggerWithError(Error(s_open ? GRGrabbaErrorCodes.kGRGrabbaErrorNotConnected : GRGrabbaErrorCodes.kGRGrabbaErrorNotOpen));
						return;
					}
					s_triggered = true;
					s_delegate?.ProxcardDidTrigger();
				}

				/// <summary>A card is held to the triggered reader.</summary>
				public static void Read(byte[] serialNumber, int tagType)
				{
					if (!Connected || !s_triggered)
						return;
					s_triggered = false;
					s_delegate?.ProxcardDidReceiveData(NSData.FromArray(serialNumber), tagType);
				}
			}

			public static class Buttons
			{
				private static GRGrabbaButtonsDelegate s_delegate;

				public static GRGrabbaButtonsDelegate Delegate { set { s_delegate = value; } }

				/// <summary>A side button is pressed or released on the attached sled.</summary>
				public static void Press(bool left, bool isPressed)
				{
					if (!Connected)
						return;
					if (left)
						s_delegate?.ButtonsLeftDidChangeState(isPressed);
					else
						s_delegate?.ButtonsRightDidChangeState(isPressed);
				}
			}
		}
	}
}
