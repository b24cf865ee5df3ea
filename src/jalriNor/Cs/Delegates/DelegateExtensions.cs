/*
 * Removes all handlers of a named event from an object that stores its handlers in an
 * EventHandlerList, reached through a non-public Events property.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace jalriNor.Cs.Delegates
{
	public class DelegateExtensions
	{
		public static void RemoveEvent<T>(T t, string eventName) {
			if (t == null) {
				return;
			}
			
			Delegate[] delegates = GetObjectEventList(t, eventName);
			
			if (delegates == null) {
				return;
			}
			
			foreach (Delegate d in delegates) {
				typeof(T).GetEvent(eventName).RemoveEventHandler(t, d);
			}
		}
		
		/// <summary>
		/// The list key is read from a static non-public field on T named eventName. Null is
		/// returned when the property, list, key field or entry is missing.
		/// </summary>
		public static Delegate[] GetObjectEventList<T>(T t, string eventName)
		{
			PropertyInfo propertyInfo = t.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
			if(propertyInfo != null) {
				
				var events = propertyInfo.GetValue(t, null);
				if(events != null && events is EventHandlerList) {
					EventHandlerList list = (EventHandlerList) events;
					
					FieldInfo fieldInfo = typeof(T).GetField(eventName, BindingFlags.Static | BindingFlags.NonPublic);
					
					if (fieldInfo == null) {
						return null;
					}
					
					Delegate delegates = list[fieldInfo.GetValue(t)];
					
					if (delegates == null) {
						return null;
					}
					
					return delegates.GetInvocationList();
				}
			}
			return null;
		}
	}
}
