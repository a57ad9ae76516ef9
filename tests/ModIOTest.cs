namespace Tests
{
	// ModIOManager joined as the game joins it, on a copy of the example's catalogue. The stand-ins hold
	// static state, as Unity and the plugin do, so the tests run one at a time.
	public abstract class ModIOTest : IDisposable
	{
		protected readonly string Folder = Directory.CreateTempSubdirectory().FullName;
		protected readonly SteamPlatformManager Platform = new(76561198000000001);
		protected readonly LocalizationManager Localization = new();
		protected readonly ModIOSettings Settings = new() { GameID = 7, GameKey = "key" };
		protected readonly ModIOManager Manager;
		protected readonly StringWriter Out = new();
		protected readonly StringWriter Error = new();

		protected ModIOTest()
		{
			foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "catalogue")))
				File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
			Settings.ServerURL = Path.Combine(Folder, "catalogue.json");
			Manager = new ModIOManager(Settings, new Browser(), Platform, new FileSystemManager(), new FileSystemSettings(),
				Localization);
			Logger.LogLevel = LogLevel.Debug;
			Console.SetOut(Out);
			Console.SetError(Error);
		}

		protected async Task Start()
		{
			await Manager.Initialize();
			await Manager.SetupForPrimaryUser();
		}

		protected async Task SignIn()
		{
			await Start();
			await Browser.LogInWithSteam();
		}

		// Installs the mod and gives the statuses it went through.
		protected static async Task<ModStatus[]> Install(IModReference mod)
		{
			var finished = new TaskCompletionSource<ModStatus[]>();
			var statuses = new List<ModStatus>();
			mod.OnStatusChanged = status =>
			{
				statuses.Add(status);
				if (status is ModStatus.Installed or ModStatus.DownloadFailed)
					finished.SetResult(statuses.ToArray());
			};
			await mod.Install();
			return await finished.Task.WaitAsync(TimeSpan.FromSeconds(10));
		}

		protected static async Task<bool> Until(Func<bool> condition)
		{
			for (var i = 0; i < 500 && !condition(); i++)
				await Task.Delay(10);
			return condition();
		}

		public void Dispose()
		{
			if (Manager.Initialized)
				Manager.Dispose();
			Directory.Delete(Folder, true);
		}
	}
}
