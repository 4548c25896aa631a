/*
 * Implements INavigationService around the phone app's root frame, which is handed in once at
 * construction.
 */
using Microsoft.Phone.Controls;

namespace GalvaVia.Sevices
{
	/// <summary>
	/// 基于应用程序根框架的导航服务
	/// </summary>
	public class ApplicationFrameNavigationService : INavigationService
	{
		private readonly PhoneApplicationFrame _frame;

		public ApplicationFrameNavigationService(PhoneApplicationFrame frame)
		{
			_frame = frame;
		}
	}
}
