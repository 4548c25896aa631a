/*
 * A user control that turns itself into a full-frame overlay driven by a dialog view model. On
 * construction it binds to the view model, wraps itself in a new Grid overlay added to the first
 * Panel under the application's root frame, starts collapsed and listens for IsOpen changes. When
 * IsOpen turns true it hides the page's application bar and shows itself. When IsOpen turns false
 * it restores the bar's earlier visibility, removes the overlay, collapses and stops listening.
 * Subclasses extend the OnOpening, OnOpened, OnClosing and OnClosed hooks.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Phone.Controls;
using GalvaVia.Messaging;
using GalvaVia.ViewModel;

namespace GalvaVia.UserControls
{
	/// <summary>
	/// 弹出框基類
	/// </summary>
	public class DialogBase : UserControl
	{
		/// <summary>
		/// ViewModel
		/// </summary>
		private DialogViewModelBase vm;

		/// <summary>
		/// 當前活動page
		/// </summary>
		private PhoneApplicationPage _page;
		
		private Frame _rootVisual;

		/// <summary>
		/// poppanel容器
		/// </summary>
		private Panel _popupContainer;
		
		/// <summary>
		/// 背景遮罩
		/// </summary>
		private Panel _overlay;

        /// <summary>
        /// Holds the application bar's visibility from before opening; null means nothing was
        /// saved, so OnClosing leaves the bar untouched.
        /// </summary>
        private bool? isAppbarVisible = null;

        public DialogBase(DialogViewModelBase viewModel)
		{
			vm = viewModel;
			InitialPopup();
		}

		/// <summary>
		/// 獲取當前應用page
		/// </summary>
		internal PhoneApplicationPage Page
		{
			// Looked up on first use and then cached for the lifetime of this control.
			get { return _page ?? (_page = RootVisual.GetVisualDescendants().OfType<PhoneApplicationPage>().FirstOrDefault()); }
		}

		/// <summary>
		/// rootvisual
		/// </summary>
		internal Frame RootVisual
		{
			get { return _rootVisual ?? (_rootVisual = Application.Current.RootVisual as Frame); }
		}

		public FrameworkElement Child { get; set; }

		internal Panel PopupContainer
		{
			get
			{
				if (_popupContainer == null)
				{
					// Takes the first Panel among the root frame's visual descendants; First
					// throws if the frame contains none.
					_popupContainer = RootVisual.GetVisualDescendants().OfType<Panel>().First();
				}
				return _popupContainer;
			}
		}

		private void InitialPopup()
		{
			//绑定VM
			DataContext = vm;

			//初始化弹出框
			AddPopup();

			// Subscribing after AddPopup matters, because AddPopup detaches this same handler; in
			// this order the handler ends up attached exactly once.
			if (vm != null)
			{
				vm.PropertyChanged += vm_PropertyChanged;
			}

			this.Visibility = Visibility.Collapsed;
		}
		
		/// <summary>
		/// 添加
		/// </summary>
		private void AddPopup()
		{
			//title及content放到遮盖Grid中
			Child = this;
			
			//遮盖Grid
			_overlay = new Grid { Name = Guid.NewGuid().ToString() };

			if (Child != null)
			{
				// An element can have only one visual parent, so it is taken out of any current
				// panel before being added to the overlay.
				var curParent = VisualTreeHelper.GetParent(Child) as Panel;
				if (curParent != null)
				{
					curParent.Children.Remove(Child);
				}
				_overlay.Children.Add(Child);
			}

			_overlay.Margin = new Thickness(0, 0, 0, 0);
			
			if (PopupContainer != null)
			{
				var curParent = VisualTreeHelper.GetParent(_overlay) as Panel;
				if (curParent != null)
				{
					curParent.Children.Remove(_overlay);
				}
				PopupContainer.Children.Add(_overlay);
			}

			//注销vm_PropertyChanged事件
			if (vm != null)
			{
				vm.PropertyChanged -= vm_PropertyChanged;
			}
		}
		
		/// <summary>
		/// 删除
		/// </summary>
		private void DeletePopup()
		{
			if (PopupContainer != null && _overlay != null)
			{
				var currentParent = VisualTreeHelper.GetParent(_overlay) as Panel;
				if (currentParent != null)
				{
					currentParent.Children.Remove(_overlay);
				}
			}
		}

		/// <summary>
		/// vm属性变更通知
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only IsOpen is acted on; each state change runs its two hooks in order, the "-ing"
			// hook first.
			if (e.PropertyName.Equals("IsOpen"))
			{
				if (vm.IsOpen)
				{
					OnOpening();
					OnOpened();
				}
				else
				{
					OnClosing();
					OnClosed();

					if (vm != null)
					{
						// After a close this control no longer follows the view model, so later
						// IsOpen changes do not reach it.
						vm.PropertyChanged -= vm_PropertyChanged;
					}
				}
			}
		}

		/// <summary>
		/// 開始開啟對話框
		/// </summary>
		protected virtual void OnOpening()
		{
			if (Page != null && Page.ApplicationBar != null)
			{
                // The current visibility is saved before hiding, so closing can restore it rather
                // than forcing the bar on.
                isAppbarVisible = Page.ApplicationBar.IsVisible;
				Page.ApplicationBar.IsVisible = false;
			}

            this.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// 開始關閉對話框
		/// </summary>
		protected virtual void OnClosing()
		{
			// The bar is restored only when a value was saved on opening, and the saved value is
			// then cleared.
			if (Page != null && Page.ApplicationBar != null && isAppbarVisible != null)
			{
				Page.ApplicationBar.IsVisible = isAppbarVisible.Value;
				isAppbarVisible = null;
			}

			DeletePopup();

            this.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// 對話框关閉后
		/// </summary>
		protected virtual void OnClosed()
		{
			
		}

		/// <summary>
		/// 開啟對話框后
		/// </summary>
		protected virtual void OnOpened()
		{
			
		}
	}
}
