namespace Bill.Services.Abstract
{
	public interface IMediaService
	{
		void Initialize();
	}
}
