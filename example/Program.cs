// Starts the program as Unity would, delivers a few presses and prints what the scripts did.
using System;
using UnityEngine;
using UnityEngine.UI;

Debug.logger = line => Console.WriteLine("  log: " + line);
Host.Start();
Console.WriteLine("Started: build index 0 loaded (" + UnityEngine.SceneManagement.SceneManager.GetSceneByBuildIndex(0).path + ")");
var controller = UnityEngine.Object.FindObjectOfType<StarterAudioController>();

void Report(string what)
{
    var source = controller.audioSource;
    string playing = source.isPlaying ? $"'{source.clip.name}' playing at {source.time:F1}s" : "nothing playing";
    string glows = "";
    foreach (var letter in controller.starterScripts) if (letter.glow.activeSelf) glows += " " + letter.name;
    if (controller.prologueScript.glow.activeSelf) glows += " Prologue";
    Console.WriteLine($"{what}: {playing}; glowing:{(glows == "" ? " none" : glows)}");
}

var a = controller.starterScripts[0].gameObject; var b = controller.starterScripts[1].gameObject;
Host.Press(a); Host.Run(0.5f); Report("Pressed Letter Aa");
Host.Run(3); Report("Waited 3 s");
Host.Press(a); Host.Run(0.5f); Report("Pressed Letter Aa");
Host.Press(b); Host.Run(0.5f); Report("Pressed Letter Bb");
Host.Press(b); Host.Run(0.2f); Report("Pressed Letter Bb again");
Host.Press(controller.prologueScript.gameObject); Host.Run(1); Report("Pressed Prologue");
Host.Press(a); Host.Run(0.5f); Report("Pressed Letter Aa");
Host.Run(3); Report("Waited 3 s");
return 0;
