/*
 * Media service contract with one parameterless initialization method.
 */
namespace Bill.Business.Services.Abstract
{
	public interface IMediaService
	{
		void Initialize();
	}
}
