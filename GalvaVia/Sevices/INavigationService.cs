namespace GalvaVia.Sevices
{
	/// <summary>
	/// 导航服务，由VMLocator交给各ViewModel
	/// </summary>
	public interface INavigationService
	{
	}
}
