// Stand-in for the mod.io browser UI: hands each mod management event on to its listeners.
using System;
using ModIO;

namespace ModIOBrowser
{
	public static class Mods
	{
		public static event Action<ModManagementEventType, ModId, Result> OnModManagementEvent;

		public static void ModManagementEvent(ModManagementEventType eventType, ModId modId, Result eventResult) =>
			OnModManagementEvent?.Invoke(eventType, modId, eventResult);
	}
}
