/*
 * Wallet pass contract with availability checks, a view that shows a pass built from bytes, and a
 * close event.
 */
using System;

namespace Bill.Business.Services.Abstract
{
	public interface IPassKitService
	{
		bool IsPasskitAvailable();
		bool IsAlreadyAdded();

		void ShowPasskitView(byte[] data);

		event EventHandler ViewDidClose;
	}
}
