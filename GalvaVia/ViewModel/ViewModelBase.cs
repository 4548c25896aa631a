using System;
using System.ComponentModel;
using System.Linq.Expressions;
using GalvaVia.Sevices;

namespace GalvaVia.ViewModel
{
	/// <summary>
	/// ViewModel基类：属性变更通知
	/// </summary>
	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		/// <summary>
		/// The service may be null, as DialogViewModelBase passes.
		/// </summary>
		public ViewModelBase(INavigationService navigationService)
		{
			NavigationService = navigationService;
		}

		/// <summary>
		/// 导航服务
		/// </summary>
		protected INavigationService NavigationService { get; private set; }

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged with the name of the property that the expression reads, as in
		/// RaisePropertyChanged(() => IsOpen).
		/// </summary>
		protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(((MemberExpression)propertyExpression.Body).Member.Name));
			}
		}
	}
}
