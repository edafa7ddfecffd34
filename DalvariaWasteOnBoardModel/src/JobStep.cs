/*
 * A numbered step of a job with its description. The payment-and-sign step adds the amount,
 * method, cheque number and signature captured for it.
 */
using System;
using Dalvaria.WasteOnBoard.Model.WasteDisposal;

namespace Dalvaria.WasteOnBoard.Model
{
	public class JobStep
	{
		public int Index;

		public string Description;

		public JobStep(string desc)
		{
			Description = desc;
		}
	}

	public class JobStepPaymentSign : JobStep
	{
		public enum PayMethod{ Cash, Cheque}

		public JobStepPaymentSign(string desc)
			: base(desc)
		{
		}

		public string CurrencySign
		{
			// Read from the device each time, so it follows the device's current currency.
			get { return Device.Currency.Symbol; }
		}

		public bool IsPaymentEditable;

		public float Amount;

		public PayMethod Method;

		public string ChequeNum;

		public string Signature;

	}
}
