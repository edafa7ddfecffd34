/*
 * Integer error codes for Grabba operations, numbered from zero in declaration order.
 */
using UIKit;
using Foundation;
using ObjCRuntime;

namespace GrabbaBinding
{
	public enum GRGrabbaErrorCodes : int
	{
		/// <summary>
		/// Zero; inserting or reordering members shifts every later code.
		/// </summary>
		kGRGrabbaErrorNotOpen,
		kGRGrabbaErrorNotConnected,
		kGRGrabbaErrorFunctionNotSupported,
		kGRGrabbaErrorBusy,
		kGRGrabbaErrorTimeout
	}
}
