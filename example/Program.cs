// The game's part: it starts ModIOManager and prints the mods whose name holds every phrase given.
// Usage: dotnet run --project example -- example/catalogue.json [phrase ...]
using System;
using System.Linq;
using Calviren.Platform;
using Calviren.Platform.ModIO;
using Game;
using ModIOBrowser;

var settings = new ModIOSettings { ServerURL = args[0], GameID = 1, GameKey = "example" };
using var manager = new ModIOManager(settings, new Browser(), new SteamPlatformManager(76561197960287930),
	new FileSystemManager(), new FileSystemSettings(), new LocalizationManager());
await manager.Initialize();
await manager.SetupForPrimaryUser();
foreach (var mod in await manager.SearchMods(args.Skip(1), null, SortOrder.Alphabetically, 100))
	Console.WriteLine($"{mod.Id}  {mod.Name} by {mod.CreatorName}  [{string.Join(", ", mod.Tags)}]");
