global using System;
global using System.Collections.Generic;
global using System.IO;
global using System.Linq;
global using System.Threading;
global using System.Threading.Tasks;
global using Calviren.Platform;
global using Calviren.Platform.ModIO;
global using Calviren.Platform.ModIO.Interface;
global using Calviren.Platform.Steam;
global using Game;
global using ModIOBrowser;
global using ModIOBrowser.Implementation;
global using UnityEngine.InputSystem;
global using UnityEngine.InputSystem.Users;
global using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
