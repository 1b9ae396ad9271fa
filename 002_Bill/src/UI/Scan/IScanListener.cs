/*
 * Listener handed a ScanResult through a single callback.
 */
using Bill.ViewModels.Scan;

namespace Bill.UI.Scan
{
	public interface IScanListener
	{
		void GotScanResult(ScanResult result);
	}
}
