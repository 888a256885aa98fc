// Starts the program as Unity would, then opens a lesson page, goes on to the next page and back home, printing each page it loaded.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// Only log lines starting with "Exception" or "Error" are printed, indented, so the output holds
// just the page reports and any failures.
Debug.logger = line => { if (line.StartsWith("Exception") || line.StartsWith("Error")) Console.WriteLine("  " + line); };
var gameMaster = Host.Start();
void Loaded(string what)
{
    // Waits for the page first, so the fields read below belong to the page just loaded; a null
    // page manager is reported, not read.
    Host.WaitForPage(gameMaster);
    var page = gameMaster.pageManager;
    string kind = page == null ? "no page manager" : (page.IsTask ? "task page" : "index page") + ", module " + gameMaster.moduleLogic.ReturnModuleType();
    Console.WriteLine($"{what}: loaded '{BookNavigation.LoadedModulePath}' ({kind}); toolbar {(gameMaster.isUIVisible ? "shown" : "hidden")}");
}
Loaded("Start");
Host.OpenLesson1();
Loaded("Tent entered and lesson 1 pressed");
Host.Press(GameObject.Find("Page 4 link"));
Loaded("Page 4 link pressed");
Host.Click(gameMaster.playButton, gameMaster.PlayButtonPressed);
Host.Run(2);
// F1 prints the track time to one decimal; P0 prints the slider value as a whole percentage, so
// 0.25 shows as 25 %.
Console.WriteLine($"Play pressed: main track at {gameMaster.soundManager.audioSource.time:F1}s, progress bar at {gameMaster.audioProgressBar.GetComponent<AudioProgressBar>().slider.value:P0}");
Host.Click(gameMaster.nextButton, gameMaster.LoadNextScene);
Loaded("Next pressed");
Host.Click(gameMaster.homeButton, gameMaster.NavigateHome);
Loaded("Home pressed");
Host.MouseDown("Starter sign");
Loaded("Starter sign pressed");
var controller = Object.FindObjectOfType<StarterAudioController>();
Host.Press(controller.starterScripts[0].gameObject);
Host.Run(0.5f);
Console.WriteLine($"Letter Aa pressed: '{controller.audioSource.clip.name}' playing: {controller.audioSource.isPlaying}, glow on: {controller.starterScripts[0].glow.activeSelf}");
// The exit code is 0 only when no exception was recorded during the run, otherwise 1.
return Debug.exceptions.Count == 0 ? 0 : 1;
