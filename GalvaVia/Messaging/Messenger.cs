/*
 * Routes messages by the generic type they are sent as: Register files a handler under
 * typeof(TMessage), and Send calls the handlers filed under that same type one after another in
 * registration order, on the sending thread. A message sent as a base type reaches only the
 * handlers registered for that base type.
 */
using System;
using System.Collections.Generic;

namespace GalvaVia.Messaging
{
	/// <summary>
	/// 消息中心：Send把消息交给为该消息类型注册的所有处理方法
	/// </summary>
	public class Messenger
	{
		private static readonly Messenger _default = new Messenger();

		/// <summary>
		/// Keyed by the generic argument, not by the runtime type of the message. Locking this
		/// dictionary also guards every list stored in it.
		/// </summary>
		private readonly Dictionary<Type, List<Delegate>> _actions = new Dictionary<Type, List<Delegate>>();

		/// <summary>
		/// 默认实例
		/// </summary>
		public static Messenger Default
		{
			get { return _default; }
		}

		/// <summary>
		/// 注册TMessage类型消息的处理方法
		/// </summary>
		public void Register<TMessage>(Action<TMessage> action)
		{
			lock (_actions)
			{
				List<Delegate> actions;
				if (!_actions.TryGetValue(typeof(TMessage), out actions))
				{
					actions = new List<Delegate>();
					_actions.Add(typeof(TMessage), actions);
				}
				actions.Add(action);
			}
		}

		/// <summary>
		/// 发送消息；处理方法在返回前依次执行
		/// </summary>
		public void Send<TMessage>(TMessage message)
		{
			List<Delegate> actions;
			lock (_actions)
			{
				if (!_actions.TryGetValue(typeof(TMessage), out actions))
					return;
				// The copy is made under the lock, so a handler that registers another handler
				// during Send doesn't change the list being walked; the new handler runs from the
				// next Send on.
				actions = new List<Delegate>(actions);
			}
			foreach (Action<TMessage> action in actions)
			{
				action(message);
			}
		}
	}
}
