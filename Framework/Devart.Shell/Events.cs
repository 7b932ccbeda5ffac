using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace Devart.Shell
{
	/// <summary>
	/// Where a subscriber's handler runs.
	/// </summary>
	public enum ThreadOption
	{
		PublisherThread,
		UserInterface,
		BackgroundThread
	}

	/// <summary>
	/// Hands out one event object per event type; publishers and subscribers meet there without knowing each other.
	/// </summary>
	public interface IEventAggregator
	{
		TEvent GetEvent<TEvent>() where TEvent : EventBase, new();
	}

	public class EventAggregator : IEventAggregator
	{
		private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

		public TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
		{
			lock (events)
			{
				EventBase existing;
				if (!events.TryGetValue(typeof(TEvent), out existing))
					events[typeof(TEvent)] = existing = new TEvent();
				return (TEvent)existing;
			}
		}
	}

	/// <summary>
	/// An event of the aggregator: a list of subscriptions, each a handler with a filter and the thread it runs on.
	/// </summary>
	public abstract class EventBase
	{
		private class Subscription
		{
			public Delegate Handler;
			public Func<object, object, bool> Filter;
			public Action<object, object> Invoke;
			public ThreadOption ThreadOption;
			public SynchronizationContext Context;
		}

		private readonly List<Subscription> subscriptions = new List<Subscription>();

		protected void Add(Delegate handler, Action<object, object> invoke, Func<object, object, bool> filter, ThreadOption threadOption)
		{
			Guard.ArgumentNotNull(handler, "handler");
			lock (subscriptions)
				subscriptions.Add(new Subscription { Handler = handler, Invoke = invoke, Filter = filter, ThreadOption = threadOption, Context = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext() });
		}

		protected void Remove(Delegate handler)
		{
			lock (subscriptions)
				subscriptions.RemoveAll(s => Equals(s.Handler, handler));
		}

		public bool Contains(Delegate handler)
		{
			lock (subscriptions)
				return subscriptions.Exists(s => Equals(s.Handler, handler));
		}

		/// <summary>
		/// Calls every subscriber whose filter accepts the payload, on the thread it asked for.
		/// </summary>
		protected void PublishCore(object sender, object payload)
		{
			Subscription[] current;
			lock (subscriptions)
				current = subscriptions.ToArray();
			foreach (Subscription subscription in current)
			{
				if (subscription.Filter != null && !subscription.Filter(sender, payload))
					continue;
				Subscription target = subscription;
				switch (target.ThreadOption)
				{
					case ThreadOption.UserInterface:
						if (SynchronizationContext.Current == target.Context)
							target.Invoke(sender, payload);
						else
							target.Context.Post(state => target.Invoke(sender, payload), null);
						break;
					case ThreadOption.BackgroundThread:
						ThreadPool.QueueUserWorkItem(state => target.Invoke(sender, payload));
						break;
					default:
						target.Invoke(sender, payload);
						break;
				}
			}
		}
	}

	/// <summary>
	/// An event that carries a payload of type <typeparamref name="TPayload"/>.
	/// </summary>
	public class CompositePresentationEvent<TPayload> : EventBase
	{
		public void Publish(TPayload payload)
		{
			PublishCore(null, payload);
		}

		public void Subscribe(Action<TPayload> action)
		{
			Subscribe(action, ThreadOption.PublisherThread, false, null);
		}

		public void Subscribe(Action<TPayload> action, Predicate<TPayload> filter)
		{
			Subscribe(action, ThreadOption.PublisherThread, false, filter);
		}

		public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
		{
			Add(action, (sender, payload) => action((TPayload)payload), filter == null ? null : (Func<object, object, bool>)((sender, payload) => filter((TPayload)payload)), threadOption);
		}

		public void Unsubscribe(Action<TPayload> action)
		{
			Remove(action);
		}
	}

	/// <summary>
	/// An event that carries its sender with a payload of type <typeparamref name="TPayload"/>; handlers get the
	/// payload, filters get the sender too (so that a view can ignore what other views published).
	/// </summary>
	public class CompositePresentationEventWithSender<TPayload> : EventBase
	{
		public void Publish(object sender, TPayload payload)
		{
			PublishCore(sender, payload);
		}

		public void Subscribe(Action<TPayload> action)
		{
			Subscribe(action, ThreadOption.PublisherThread, false, null);
		}

		public void Subscribe(Action<TPayload> action, Func<object, TPayload, bool> filter)
		{
			Subscribe(action, ThreadOption.PublisherThread, false, filter);
		}

		public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Func<object, TPayload, bool> filter)
		{
			Add(action, (sender, payload) => action((TPayload)payload), filter == null ? null : (Func<object, object, bool>)((sender, payload) => filter(sender, (TPayload)payload)), threadOption);
		}

		public void Unsubscribe(Action<TPayload> action)
		{
			Remove(action);
		}
	}
}
