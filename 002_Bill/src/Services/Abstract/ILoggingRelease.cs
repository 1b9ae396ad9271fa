namespace Bill.Services.Abstract
{
	public interface ILoggingRelease
	{
		void Log(string message);
	}
}
