using System;
using UIKit;
using Foundation;
using ObjCRuntime;

namespace GrabbaBinding
{
	// @protocol GRGrabbaButtonsDelegate <NSObject>
	[Model]
	[BaseType(typeof(NSObject))]
	interface GRGrabbaButtonsDelegate
	{
		// required -(void) ButtonsLeftDidChangeState:(BOOL)isPressed;
		[Abstract]
		[Export("ButtonsLeftDidChangeState:")]
		void ButtonsLeftDidChangeState(bool isPressed);

		// required -(void) ButtonsRightDidChangeState:(BOOL)isPressed;
		[Abstract]
		[Export("ButtonsRightDidChangeState:")]
		void ButtonsRightDidChangeState(bool isPressed);
	}
	
	// @protocol GRGrabbaDelegate <NSObject>
	[Model]
	[BaseType(typeof(NSObject))]
	interface GRGrabbaDelegate
	{
		// required -(void) GrabbaConnectionEvent;
		[Abstract]
		[Export("GrabbaConnectionEvent")]
		void GrabbaConnectionEvent();

		// required -(void) GrabbaConnectionDidFailWithError:(NSError *)error;
		[Abstract]
		[Export("GrabbaConnectionDidFailWithError:")]
		void GrabbaConnectionDidFailWithError(NSError error);
	}

	// @interface GRGrabba : NSObject
	[BaseType(typeof(NSObject))]
	interface GRGrabba
	{
		/// <summary>
		/// Static class members of the native sled API are grouped here. Its delegate is bound with
		/// Assign semantics, so the native side does not retain it. The caller must keep its own
		/// reference alive for as long as events should arrive.
		/// </summary>
		[Static]
		interface SharedGrabba
		{
			// +(void) close;
			[Static, Export("close")]
			void Close();

			// +(void) open;
			[Static, Export("open")]
			void Open();

			// +(BOOL) isConnected;
			[Static, Export("isConnected")]
			bool Connected { [Bind("isConnected")] get; }

			// +(NSString *) Model;
			[Static, Export("Model")]
			string Model { get; }

			// +(void) setDelegate:(id<GRGrabbaDelegate>)delegate;
			[Static]
			[Export("delegate", ArgumentSemantic.Assign)]
			GRGrabbaDelegate Delegate { set; }

			/// <summary>
			/// Proximity-card reads go to this delegate, not to the connection delegate. Trigger
			/// only starts a read. Data, trigger and failure arrive later through the delegate's
			/// callbacks.
			/// </summary>
			[Static]
			interface Proxcard
			{
				// + (void) trigger;
				[Static, Export ("trigger")]
				void Trigger ();

				// + (void) setDelegate:(id<GRGrabbaProxcardDelegate>)delegate;
				[Static]
				[Export ("delegate", ArgumentSemantic.Assign)]
				GRGrabbaProxcardDelegate Delegate { set; }
			}

			/// <summary>
			/// Left and right side-button presses and releases arrive here. Each side has its own
			/// callback. This delegate is write-only and assigned without retention, like the
			/// others.
			/// </summary>
			[Static]
			interface Buttons
			{
				// + (void) setDelegate:(id<GRGrabbaButtonsDelegate>)delegate;
				[Static]
				[Export ("delegate", ArgumentSemantic.Assign)]
				GRGrabbaButtonsDelegate Delegate { set; }
			}
		}
	}

	// @protocol GRGrabbaProxcardDelegate <NSObject>
	[Model]
	[BaseType(typeof(NSObject))]
	interface GRGrabbaProxcardDelegate
	{
		// required -(void) ProxcardDidReceiveData:(NSData *)serialNumber tagType:(int)tagType;
		[Abstract]
		[Export("ProxcardDidReceiveData:tagType:")]
		void ProxcardDidReceiveData(NSData serialNumber, int tagType);

		// required -(void) ProxcardDidTrigger;
		[Abstract]
		[Export("ProxcardDidTrigger")]
		void ProxcardDidTrigger();

		// required -(void) ProxcardDidFailTriggerWithError:(NSError *)error;
		[Abstract]
		[Export("ProxcardDidFailTriggerWithError:")]
		void ProxcardDidFailTriggerWithError(NSError error);
	}
}
