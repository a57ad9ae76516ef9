// Stand-in for the mod.io browser UI's input: its navigation mode and the inputs it got.
using System.Collections.Generic;
using System.Globalization;

namespace ModIOBrowser
{
	public static class InputReceiver
	{
		public static bool ControllerNavigation { get; private set; }

		// The name of each input got, in order; a scroll with its value.
		public static readonly List<string> Received = new();

		public static void OnSetToControllerNavigation() => ControllerNavigation = true;
		public static void OnSetToMouseNavigation() => ControllerNavigation = false;

		public static void OnControllerScroll(float value) =>
			Received.Add($"{nameof(OnControllerScroll)} {value.ToString(CultureInfo.InvariantCulture)}");

		public static void OnAlternate() => Received.Add(nameof(OnAlternate));
		public static void OnOptions() => Received.Add(nameof(OnOptions));
		public static void OnTabRight() => Received.Add(nameof(OnTabRight));
		public static void OnTabLeft() => Received.Add(nameof(OnTabLeft));
		public static void OnMenu() => Received.Add(nameof(OnMenu));
		public static void OnCancel() => Received.Add(nameof(OnCancel));
		public static void OnSearch() => Received.Add(nameof(OnSearch));
	}
}
