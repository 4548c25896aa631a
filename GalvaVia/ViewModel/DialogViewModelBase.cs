/*
 * Tracks whether a dialog is open. Open and Close act only when the state actually changes: each
 * sets IsOpen, which raises a property change that a DialogBase listens to, then calls the Opened
 * or Closed hook. Open first sends the view model's ToString() text through Messenger.Default.
 */
using GalvaVia.Messaging;
using System.Windows;
using System.Windows.Threading;
using GalvaVia.Sevices;

namespace GalvaVia.ViewModel
{
	public abstract class DialogViewModelBase : ViewModelBase
	{
		/// <summary>
		/// 弹出框是否打开
		/// </summary>
		private bool _isOpen;

		public DialogViewModelBase() : base(null)
		{

		}

		public DialogViewModelBase(INavigationService service) : base(service)
		{

		}

		/// <summary>
		/// 弹出框是否打开
		/// </summary>
		public bool IsOpen
		{
			get { return _isOpen; }
			private set
			{
				_isOpen = value;
				RaisePropertyChanged(() => IsOpen);
			}
		}

		/// <summary>
		/// 弹出窗口打开后执行
		/// </summary>
		public virtual void Opened()
		{

		}

		/// <summary>
		/// 弹出窗口关闭后执行
		/// </summary>
		public virtual void Closed()
		{

		}

		/// <summary>
		/// 打开弹出窗口
		/// </summary>
		public void Open()
		{
			// Because of this guard, calling Open again while already open sends nothing and runs
			// no hooks.
			if (!IsOpen)
			{
				Messenger.Default.Send(ToString());
				IsOpen = true;
				Opened();
			}
		}

		/// <summary>
		/// 关闭弹出窗口
		/// </summary>
		public void Close()
		{
			if (IsOpen)
			{
				IsOpen = false;
				Closed();
			}
		}
	}

	public delegate void AsyncCompleted();
}
