using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows.Controls
{
	/// <summary>
	/// 可视化树的扩展方法
	/// </summary>
	public static class VisualTreeExtensions
	{
		/// <summary>
		/// Every element below this one in the visual tree, level by level, so that the ones
		/// nearest the root come first.
		/// </summary>
		public static IEnumerable<DependencyObject> GetVisualDescendants(this DependencyObject element)
		{
			var pending = new Queue<DependencyObject>();
			pending.Enqueue(element);
			while (pending.Count > 0)
			{
				DependencyObject parent = pending.Dequeue();
				int count = VisualTreeHelper.GetChildrenCount(parent);
				for (int i = 0; i < count; i++)
				{
					DependencyObject child = VisualTreeHelper.GetChild(parent, i);
					yield return child;
					pending.Enqueue(child);
				}
			}
		}
	}
}
