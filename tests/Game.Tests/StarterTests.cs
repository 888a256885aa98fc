using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StarterTests
{
    [Fact]
    public void LetterPressesPlayStopAndSwitchClipsAndThePrologueGivesWayToALetter()
    {
        var gameMaster = Host.Start();
        Host.WaitForPage(gameMaster);
        Host.MouseDown("Starter sign");
        Host.WaitForPage(gameMaster);
        var controller = Object.FindObjectOfType<StarterAudioController>();
        var source = controller.audioSource;
        var a = controller.starterScripts[0];
        var b = controller.starterScripts[1];

        Host.Press(a.gameObject);
        Host.Run(0.5f);
        Assert.True(source.isPlaying);
        Assert.Same(a.audioClip, source.clip);
        Assert.True(a.glow.activeSelf);
        Assert.Same(a.stop, a.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite);

        Host.Run(1.0f); // past the first trigger time: the letter grows
        Assert.True(a.ScalableTexts[0].transform.localScale.x > 1.01f);
        Assert.False(a.glow.activeSelf);

        Host.Run(1.5f); // the clip has ended: back to normal
        Assert.False(source.isPlaying);
        Assert.Null(controller.letterDisplayCoroutine);
        Assert.Equal(-1, controller.lastSelectedIndex);
        Assert.Same(a.play, a.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite);

        Host.Press(a.gameObject);
        Host.Run(0.5f);
        Host.Press(b.gameObject); // another letter stops the first and plays the second
        Host.Run(0.5f);
        Assert.Same(b.audioClip, source.clip);
        Assert.True(source.isPlaying);
        Assert.False(a.glow.activeSelf);
        Assert.True(b.glow.activeSelf);

        Host.Press(b.gameObject); // the same letter again stops it
        Assert.False(source.isPlaying);
        Assert.False(b.glow.activeSelf);
        Assert.Null(controller.letterDisplayCoroutine);

        var prologue = controller.prologueScript;
        Host.Press(prologue.gameObject);
        Host.Run(1);
        Assert.Same(prologue.audioClip, source.clip);
        Assert.True(prologue.glow.activeSelf);

        Host.Press(a.gameObject); // a letter stops the prologue
        Assert.False(prologue.glow.activeSelf);
        Assert.Null(controller.prologueDisplayCoroutine);
        Assert.Same(a.audioClip, source.clip);
        Host.Run(3);
        Assert.False(source.isPlaying);
        Assert.Empty(Debug.exceptions);
    }
}
