// The host's part of a start, as Unity does it at launch: it takes the persistent-data folder
// from the first argument, creates scene 01_Init's objects (the root context view and InitView
// with its boot camera), runs a few simulated seconds of frames and ends the application. The
// game's log goes to standard output.
using System;
using System.IO;
using UnityEngine;

string dataFolder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "player-data");
Engine.Reset(dataFolder);

new GameObject("Context").AddComponent<GameContextView>();
var init = new GameObject("Init").AddComponent<InitView>();
init.cameraObject = new GameObject("Boot Camera");

Engine.Run(3f);
Engine.Quit();
Console.WriteLine("[Player] Saved profile: " + PlayerPrefs.GetString("user_state"));
