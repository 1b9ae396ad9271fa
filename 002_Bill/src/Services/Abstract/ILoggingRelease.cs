/*
 * Single-method logging contract that takes a plain message string.
 */
namespace Bill.Business.Services.Abstract
{
	public interface ILoggingRelease
	{
		void Log(string message);
	}
}
