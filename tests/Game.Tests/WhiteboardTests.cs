using System;
using System.IO;
using System.Linq;
using FreeDraw;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class WhiteboardTests
{
    /// <summary>Each test keeps its files in a folder of its own.</summary>
    static string NewDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "whiteboard-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
        return folder;
    }

    static (GameMaster, WhiteboardInteraction, Drawable2) OnPage4()
    {
        var gm = Pages.StartOn(Host.Page4);
        return (gm, gm.GetComponent<WhiteboardInteraction>(), gm.GetComponent<WhiteboardInteraction>().myDrawable);
    }

    /// <summary>A press at a point of the area (in its own space), a drag to another, and the release.</summary>
    static void Drag(GameObject area, Vector2 from, Vector2 to)
    {
        Input.mousePosition = area.transform.TransformPoint(from);
        Pointer.Down(area);
        for (int i = 1; i <= 5; i++)
        {
            Input.mousePosition = area.transform.TransformPoint(Vector2.Lerp(from, to, i / 5f));
            Engine.Step(Host.Frame);
        }
        Pointer.Up(area);
    }

    /// <summary>The pixel under a point of a 1600 by 1200 drawing area.</summary>
    static Color32 Pixel(Texture2D texture, float x, float y) => texture.GetPixel((int)x + texture.width / 2, (int)y + texture.height / 2);

    [Fact]
    public void PenMarkerAndEraserDrawOnThePageWithUndoRedoAndEraseAll()
    {
        NewDataFolder();
        var (gm, wi, drawable) = OnPage4();
        var area = gm.pageManager.DrawAreaScrolable;
        Assert.Equal(1600, drawable.scrollableTexture.width);
        Assert.Same(drawable.scrollableTexture, area.GetComponent<RawImage>().texture);

        wi.DrawButtonPressed(1);
        Assert.True(wi.SecondaryPanels[0].gameObject.activeSelf); // the pen's options
        Assert.Equal(VisibleWindows.Painting, gm.VisibleWindow);
        Drag(area, new Vector2(-100, 0), new Vector2(100, 0));
        Assert.Equal(new Color32(0, 0, 0, 255), Pixel(drawable.scrollableTexture, 0, 0));
        Assert.Equal(0, Pixel(drawable.scrollableTexture, 0, 50).a);
        Assert.Equal(1, drawable.stepsTaken_main);
        Assert.True(drawable.undoButton.raycastTarget);

        wi.DrawButtonPressed(2); // the marker: wider and see-through
        Drag(area, new Vector2(0, -100), new Vector2(0, 100));
        Color32 marked = Pixel(drawable.scrollableTexture, 4, 50);
        Assert.True(marked.a > 100 && marked.a < 200 && marked.r > 200);

        drawable.Undo();
        Assert.Equal(0, Pixel(drawable.scrollableTexture, 4, 50).a);
        Assert.Equal(255, Pixel(drawable.scrollableTexture, 0, 0).a);
        Assert.True(drawable.redoButton.raycastTarget);
        drawable.Redo();
        Assert.Equal(marked, Pixel(drawable.scrollableTexture, 4, 50));
        Assert.False(drawable.redoButton.raycastTarget);

        wi.DrawButtonPressed(4); // the eraser
        Drag(area, new Vector2(-60, 0), new Vector2(-40, 0));
        Assert.Equal(0, Pixel(drawable.scrollableTexture, -50, 0).a);
        Assert.Equal(255, Pixel(drawable.scrollableTexture, -90, 0).a);
        Assert.Equal(3, drawable.stepsTaken_main);

        wi.DrawButtonPressed(9); // erase all
        Assert.False(drawable.DoesImageHaveTexture(drawable.scrollableTexture));
        Assert.False(drawable.undoButton.raycastTarget);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void TextHideAndPeekPanelsAndWebLinksArePlacedAndEdited()
    {
        NewDataFolder();
        var (gm, wi, drawable) = OnPage4();
        var area = gm.pageManager.DrawAreaScrolable;

        wi.DrawButtonPressed(3);
        Input.mousePosition = area.transform.TransformPoint(new Vector2(-300, 200));
        Pointer.Down(area);
        var panel = wi.SelectedTextPanel;
        Assert.Same(area.transform, panel.transform.parent);
        Assert.Equal(new Vector3(-300, 200, 0), panel.transform.localPosition);
        Assert.True(panel.transform.GetChild(1).gameObject.activeSelf); // being edited
        panel.transform.GetChild(1).GetComponent<TMP_InputField>().text = "Hello";
        var controller = wi.drawTextController;
        controller.SetFont(2); controller.SetFontSize(48); controller.SetColour(Color.red); controller.ToggleStyle((int)FontStyles.Bold);
        wi.DrawButtonPressed(1); // another tool deselects it
        var shown = panel.transform.GetChild(0).GetComponent<TMP_Text>();
        Assert.True(shown.gameObject.activeSelf);
        Assert.False(panel.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("Hello", shown.text);
        Assert.Equal(48, shown.fontSize);
        Assert.Equal(Color.red, shown.color);
        Assert.Equal(FontStyles.Bold, shown.fontStyle);
        Assert.Same(controller.Fonts[2], shown.font);

        wi.DrawButtonPressed(6);
        Input.mousePosition = area.transform.TransformPoint(new Vector2(0, 0));
        Pointer.Down(area);
        Assert.True(wi.SelectedHidePanel.GetComponent<DeactivatePeekANDHidePanels>().isHideComponent);
        Assert.True(wi.SelectedHidePanel.transform.GetChild(3).gameObject.activeSelf);

        wi.DrawButtonPressed(7);
        Input.mousePosition = area.transform.TransformPoint(new Vector2(100, 100));
        Pointer.Down(area);
        var peek = wi.SelectedPeekPanel;
        var covers = peek.transform.GetChild(0);
        var left = (RectTransform)covers.GetChild(0);
        Assert.Equal(900, left.sizeDelta.x, 2); // from the area's left edge (-800) to the panel (100)
        Assert.Equal(1200, left.sizeDelta.y, 2);
        var below = (RectTransform)covers.GetChild(3);
        Assert.Equal(new Vector2(200, 600 + 100 - 100), below.sizeDelta); // from the area's bottom (-600) to the panel's (0)
        wi.DrawButtonPressed(7); // a new peek panel replaces the old one
        Engine.Step(Host.Frame);
        Assert.True(peek == null);
        Pointer.Down(area);
        peek = wi.SelectedPeekPanel;
        peek.GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
        Pointer.Down(peek.transform.GetChild(0).GetChild(1).gameObject); // a press on its cover selects it again
        Assert.True(peek.transform.GetChild(3).gameObject.activeSelf);

        wi.DrawButtonPressed(8);
        Input.mousePosition = area.transform.TransformPoint(new Vector2(-500, -300));
        Pointer.Down(area);
        var link = wi.SelectedWebButton;
        Assert.True(wi.SecondaryPanels[6].gameObject.activeSelf);
        var address = wi.SecondaryPanels[6].transform.GetChild(0).GetComponent<TMP_InputField>();
        address.text = "https://example.org/lesson-1";
        wi.AssignWebAddressToSelectedWebLink(address.textComponent);
        Assert.Equal("https://example.org/lesson-1", link.WebAddress);
        Assert.Same(link.normal, link.GetComponent<Image>().sprite);
        Host.Run(0.5f);
        Pointer.Down(link.gameObject);
        Assert.Equal("https://example.org/lesson-1", address.text);
        wi.GoButtonPressedForWebLink(address.textComponent);
        Assert.Equal("https://example.org/lesson-1", Application.openedURLs.Last());
        wi.DeleteSelectedWebLink();
        Engine.Step(Host.Frame);
        Assert.True(link == null);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void TheNotepadOpensDrawsTurnsAddsAndDeletesPages()
    {
        NewDataFolder();
        var (gm, wi, drawable) = OnPage4();
        var notepad = wi.notePadManager;
        Host.Click(wi.NotePadButton.gameObject, wi.NotePadButtonPressed);
        Assert.True(wi.NotePadCanvas.enabled);
        Assert.Equal("1/1", notepad.pageCounterText.text);
        Assert.False(notepad.deletePageButton.activeSelf);

        wi.DrawButtonPressed(1);
        Assert.False(gm.pageManager.DrawAreaScrolable.GetComponent<RawImage>().raycastTarget); // strokes go to the notepad
        var page = notepad.notePadRawImage.gameObject;
        Drag(page, new Vector2(-100, 0), new Vector2(100, 0));
        Assert.Equal(255, Pixel(drawable.notePadTexture, 0, 0).a);
        Assert.False(drawable.DoesImageHaveTexture(drawable.scrollableTexture));
        Assert.True(drawable.undoButton.raycastTarget);

        notepad.AddPage();
        Assert.Equal("2/2", notepad.pageCounterText.text);
        Assert.False(drawable.DoesImageHaveTexture(drawable.notePadTexture));
        Assert.False(drawable.undoButton.raycastTarget); // page 2 has no history yet
        Drag(page, new Vector2(0, -100), new Vector2(0, 100));
        notepad.PreviousPage();
        Assert.Equal("1/2", notepad.pageCounterText.text);
        Assert.Equal(0, Pixel(drawable.notePadTexture, 0, 50).a);
        Assert.Equal(255, Pixel(drawable.notePadTexture, 50, 0).a);
        notepad.NextPage();
        Assert.Equal(255, Pixel(drawable.notePadTexture, 0, 50).a);
        drawable.Undo();
        Assert.Equal(0, Pixel(drawable.notePadTexture, 0, 50).a);
        Assert.True(notepad.deletePageButton.activeSelf);
        notepad.DeletePage();
        Assert.Equal("1/1", notepad.pageCounterText.text);
        Assert.Equal(255, Pixel(drawable.notePadTexture, 50, 0).a);

        Pointer.Enter(Host.Find("Notepad edge"));
        Assert.Same(Host.Find("Cursor canvas").GetComponent<CursorControllerUI>().handCursor, Host.Find("Arrow").GetComponent<Image>().sprite);
        Assert.True(wi.SecondaryPanels[0].gameObject.activeSelf);
        Pointer.Down(Host.Find("Notepad edge")); // the edge closes the open option panel
        Assert.False(wi.SecondaryPanels[0].gameObject.activeSelf);
        Host.Click(wi.NotePadButton.gameObject, wi.NotePadButtonPressed);
        Assert.False(wi.NotePadCanvas.enabled);
        Assert.True(gm.pageManager.GameCanvasScrollBar.activeSelf);
        Assert.Empty(Debug.exceptions);
    }
}
