using System;
using System.Collections.Generic;

/// <summary>
/// Listeners by event name. ExecuteEvent calls every listener registered under the name; a name
/// that nothing registered does nothing.
/// </summary>
public class EventManager : Singleton<EventManager>
{
	private Dictionary<string, Action> events = new Dictionary<string, Action> ();

	public void RegisterEvent (string _name, Action _listener)
	{
		events.TryGetValue (_name, out Action listeners);
		events [_name] = listeners + _listener;
	}

	public void UnRegisterEvent (string _name, Action _listener)
	{
		if (events.TryGetValue (_name, out Action listeners)) {
			events [_name] = listeners - _listener;
		}
	}

	public void ExecuteEvent (string _name)
	{
		if (events.TryGetValue (_name, out Action listeners) && listeners != null) {
			listeners ();
		}
	}
}
