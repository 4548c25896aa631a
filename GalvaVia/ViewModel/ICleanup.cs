namespace GalvaVia.ViewModel
{
	/// <summary>
	/// 用户清理对象
	/// </summary>
	public interface ICleanup
	{
		/// <summary>
		/// 清理
		/// </summary>
		void Cleanup();
	}
}
