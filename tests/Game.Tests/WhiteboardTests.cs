/*
 * Tests the whiteboard on a task page: pen, marker and eraser strokes with undo and redo, text,
 * hide and peek panels, web links, the notepad and its pages, the magnifier, saving and loading
 * drawings, and printing. Each test sets UNITY_PERSISTENT_DATA_PATH to a fresh temporary folder so
 * that files written by one test cannot be seen by another, then starts page 4 and takes the
 * WhiteboardInteraction component and its Drawable2 from the game master. Drag turns a stroke into
 * a press, five interpolated moves each followed by a frame step, and a release; Pixel reads the
 * texture back in coordinates centred on the drawing area. Every test except printing ends by
 * requiring that no exception was logged, and the printing test expects exactly one.
 */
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
        // The "N" format gives 32 hex digits with no hyphens, so each call names a new folder; the
        // folder is only named here, not created.
        string folder = Path.Combine(Path.GetTempPath(), "whiteboard-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
        return folder;
    }

    static (GameMaster, WhiteboardInteraction, Drawable2) OnPage4()
    {
        var gm = Pages.StartOn(Host.Page4);
        // Both calls reach the same component; the tuple hands back the game master, the
        // whiteboard component and its drawable.
        return (gm, gm.GetComponent<WhiteboardInteraction>(), gm.GetComponent<WhiteboardInteraction>().myDrawable);
    }

    /// <summary>A press at a point of the area (in its own space), a drag to another, and the release.</summary>
    static void Drag(GameObject area, Vector2 from, Vector2 to)
    {
        // The cursor is placed on the start point before the press so the stroke begins exactly
        // there.
        Input.mousePosition = area.transform.TransformPoint(from);
        Pointer.Down(area);
        // Five moves at i / 5 put the last one exactly on the end point; for a stroke from x =
        // −100 to 100 they land at −60, −20, 20, 60 and 100, and each frame step lets the drawing
        // read that position.
        for (int i = 1; i <= 5; i++)
        {
            Input.mousePosition = area.transform.TransformPoint(Vector2.Lerp(from, to, i / 5f));
            Engine.Step(Host.Frame);
        }
        Pointer.Up(area);
    }

    /// <summary>
    /// A 0.01 distance tolerance absorbs float error from TransformPoint.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, got {actual}");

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

        // DrawButtonPressed takes a tool index; these tests use 1 for the pen, 2 the marker, 3
        // text, 4 the eraser, 6 hide panels, 7 peek panels, 8 web links and 9 erase all.
        wi.DrawButtonPressed(1);
        Assert.True(wi.SecondaryPanels[0].gameObject.activeSelf); // the pen's options
        Assert.Equal(VisibleWindows.Painting, gm.VisibleWindow);
        Pointer.Click(wi.SecondaryPanels[0].transform.GetChild(1).gameObject); // its swatches black, red, blue, then sizes 3, 6, 12
        // The second swatch is red, which the pixel check below confirms.
        Pointer.Click(GameObject.Find("Size 12"));
        Drag(area, new Vector2(-100, 0), new Vector2(100, 0));
        Assert.Equal(new Color32(255, 0, 0, 255), Pixel(drawable.scrollableTexture, 0, 0));
        // Half of 12 is 6, so y = 5 lies inside the stroke and y = 50 outside it.
        Assert.Equal(255, Pixel(drawable.scrollableTexture, 0, 5).a); // 12 wide
        Assert.Equal(0, Pixel(drawable.scrollableTexture, 0, 50).a);
        // One stroke is one step of the main history, and it turns the undo button on.
        Assert.Equal(1, drawable.stepsTaken_main);
        Assert.True(drawable.undoButton.raycastTarget);

        wi.DrawButtonPressed(2); // the marker: wider and see-through
        Drag(area, new Vector2(0, -100), new Vector2(0, 100));
        // The point (4, 50) lies on the marker's vertical stroke; an alpha between 100 and 200
        // shows the marker is translucent, and red shows the colour carried over from the pen.
        Color32 marked = Pixel(drawable.scrollableTexture, 4, 50);
        Assert.True(marked.a > 100 && marked.a < 200 && marked.r > 200);

        // Undo removes only the marker stroke; the pen stroke at the centre stays.
        drawable.Undo();
        Assert.Equal(0, Pixel(drawable.scrollableTexture, 4, 50).a);
        Assert.Equal(255, Pixel(drawable.scrollableTexture, 0, 0).a);
        Assert.True(drawable.redoButton.raycastTarget);
        // Redo restores the same pixel, and with nothing left to redo its button goes off.
        drawable.Redo();
        Assert.Equal(marked, Pixel(drawable.scrollableTexture, 4, 50));
        Assert.False(drawable.redoButton.raycastTarget);

        wi.DrawButtonPressed(4); // the eraser
        // The eraser stroke from −60 to −40 clears −50 but not −90, and makes a third history step
        // after the pen and the marker.
        Drag(area, new Vector2(-60, 0), new Vector2(-40, 0));
        Assert.Equal(0, Pixel(drawable.scrollableTexture, -50, 0).a);
        Assert.Equal(255, Pixel(drawable.scrollableTexture, -90, 0).a);
        Assert.Equal(3, drawable.stepsTaken_main);

        // Erasing everything clears the texture and turns undo off.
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
        // A press with the text tool places a panel at the press point and opens it for editing:
        // child 1 is the input field, child 0 the text shown once editing ends.
        var panel = wi.SelectedTextPanel;
        Assert.Same(area.transform, panel.transform.parent);
        Assert.Equal(new Vector3(-300, 200, 0), panel.transform.localPosition);
        Assert.True(panel.transform.GetChild(1).gameObject.activeSelf); // being edited
        panel.transform.GetChild(1).GetComponent<TMP_InputField>().text = "Hello";
        var controller = wi.drawTextController;
        // The font is picked by index, so the check below compares against Fonts[2].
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
        // The panel made by the hide tool is marked as a hide component, and its child 3 is active
        // while it is selected.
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
        // The left cover spans x −800 to 100, so its centre is at x = −350; it spans the full 1200
        // height, centred at y = 0.
        Near(area.transform.TransformPoint(new Vector3(-350, 0)), left.position);
        var below = (RectTransform)covers.GetChild(3);
        Assert.Equal(new Vector2(200, 600 + 100 - 100), below.sizeDelta); // from the area's bottom (-600) to the panel's (0)
        // The cover below spans x 100 to 300 and y −600 to 0, so its centre is (200, −300).
        Near(area.transform.TransformPoint(new Vector3(200, -300)), below.position);
        wi.DrawButtonPressed(7); // a new peek panel replaces the old one
        Engine.Step(Host.Frame);
        // Destroy takes effect at the end of a frame, hence the step; afterwards Unity's == treats
        // the destroyed object as null.
        Assert.True(peek == null);
        // The cursor is still at (100, 100), so the new peek panel goes where the old one was.
        Pointer.Down(area);
        peek = wi.SelectedPeekPanel;
        peek.GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
        wi.MouseIconPressed();
        // Leaving painting stores the page, so the test waits for the page before pressing again.
        Host.WaitForPage(gm);
        Pointer.Down(peek.transform.GetChild(0).GetChild(1).gameObject); // a press on its cover selects it again and starts painting
        Assert.True(peek.transform.GetChild(3).gameObject.activeSelf);
        Assert.Equal(VisibleWindows.Painting, gm.VisibleWindow);

        wi.DrawButtonPressed(8);
        Input.mousePosition = area.transform.TransformPoint(new Vector2(-500, -300));
        Pointer.Down(area);
        var link = wi.SelectedWebButton;
        // The web link tool opens secondary panel 6, whose first child holds the address field.
        Assert.True(wi.SecondaryPanels[6].gameObject.activeSelf);
        var address = wi.SecondaryPanels[6].transform.GetChild(0).GetComponent<TMP_InputField>();
        address.text = "https://example.org/lesson-1";
        // The address is read from the field's text component.
        wi.AssignWebAddressToSelectedWebLink(address.textComponent);
        Assert.Equal("https://example.org/lesson-1", link.WebAddress);
        Assert.Same(link.normal, link.GetComponent<Image>().sprite);
        Host.Run(0.5f);
        // Pressing an existing link loads its address back into the field.
        Pointer.Down(link.gameObject);
        Assert.Equal("https://example.org/lesson-1", address.text);
        wi.GoButtonPressedForWebLink(address.textComponent);
        // The test double records opened URLs; Last is the most recent one.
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
        // With a single page the counter reads 1/1 and the delete button is hidden.
        Assert.Equal("1/1", notepad.pageCounterText.text);
        Assert.False(notepad.deletePageButton.activeSelf);

        wi.DrawButtonPressed(1);
        Assert.False(gm.pageManager.DrawAreaScrolable.GetComponent<RawImage>().raycastTarget); // strokes go to the notepad
        var page = notepad.notePadRawImage.gameObject;
        Drag(page, new Vector2(-100, 0), new Vector2(100, 0));
        Assert.Equal(255, Pixel(drawable.notePadTexture, 0, 0).a);
        // The notepad stroke leaves the page's own texture blank.
        Assert.False(drawable.DoesImageHaveTexture(drawable.scrollableTexture));
        Assert.True(drawable.undoButton.raycastTarget);

        notepad.AddPage();
        Assert.Equal("2/2", notepad.pageCounterText.text);
        Assert.False(drawable.DoesImageHaveTexture(drawable.notePadTexture));
        Assert.False(drawable.undoButton.raycastTarget); // page 2 has no history yet
        Drag(page, new Vector2(0, -100), new Vector2(0, 100));
        // Page 1 shows only its horizontal stroke: (50, 0) is painted and (0, 50) is not.
        notepad.PreviousPage();
        Assert.Equal("1/2", notepad.pageCounterText.text);
        Assert.Equal(0, Pixel(drawable.notePadTexture, 0, 50).a);
        Assert.Equal(255, Pixel(drawable.notePadTexture, 50, 0).a);
        notepad.NextPage();
        Assert.Equal(255, Pixel(drawable.notePadTexture, 0, 50).a);
        // Undo acts on the history of the page being shown, here page 2.
        drawable.Undo();
        Assert.Equal(0, Pixel(drawable.notePadTexture, 0, 50).a);
        // The delete button shows while there are two pages.
        Assert.True(notepad.deletePageButton.activeSelf);
        notepad.DeletePage();
        // Deleting page 2 returns to page 1 and its stroke.
        Assert.Equal("1/1", notepad.pageCounterText.text);
        Assert.Equal(255, Pixel(drawable.notePadTexture, 50, 0).a);

        Pointer.Enter(GameObject.Find("Notepad edge"));
        // Hovering the notepad edge switches the cursor image from the arrow to the hand.
        Assert.Same(GameObject.Find("Cursor canvas").GetComponent<CursorControllerUI>().handCursor, GameObject.Find("Arrow").GetComponent<Image>().sprite);
        // The pen's option panel is still open from choosing the pen earlier.
        Assert.True(wi.SecondaryPanels[0].gameObject.activeSelf);
        Pointer.Down(GameObject.Find("Notepad edge")); // the edge closes the open option panel
        Assert.False(wi.SecondaryPanels[0].gameObject.activeSelf);
        Host.Click(wi.NotePadButton.gameObject, wi.NotePadButtonPressed);
        Assert.False(wi.NotePadCanvas.enabled);
        // Closing the notepad brings the page's scroll bar back.
        Assert.True(gm.pageManager.GameCanvasScrollBar.activeSelf);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void TheMagnifierZoomsByStepsAndWheelPansZoomsToAnAreaAndResets()
    {
        NewDataFolder();
        var (gm, wi, drawable) = OnPage4();
        var box = gm.GameCanvas.transform.GetChild(0).GetChild(0).gameObject;
        // The magnifier opens secondary panel 4 and hides the page's scroll bar.
        wi.MagnifierIconPressed();
        Assert.Same(box, wi.ZoomBox);
        Assert.True(wi.SecondaryPanels[4].gameObject.activeSelf);
        Assert.False(gm.pageManager.GameCanvasScrollBar.activeSelf);
        // The cursor position decides which point the zoom steps keep in view.
        Input.mousePosition = wi.zoomPanel.TransformPoint(new Vector3(100, 50));

        wi.ZoomINButtonPressed();
        wi.ZoomINButtonPressed(); // refused while the first step runs
        Host.Run(0.5f);
        Assert.Equal(1.2f, box.transform.localScale.x, 3);
        // The expected position (−120, −60) is the cursor point (100, 50) scaled by 1.2 and
        // negated.
        Near(new Vector3(-120, -60, 0), box.transform.localPosition); // the point under the cursor stays in view
        Assert.True(wi.zoomOutButton.raycastTarget);
        // The wheel needs both the input axis and the scroll event: +0.1 zooms in from 1.2 to 1.5,
        // and −0.1 zooms back to 1.2.
        Input.axes["Mouse ScrollWheel"] = 0.1f;
        Pointer.Scroll(box, Vector2.up);
        Host.Run(0.5f);
        Assert.Equal(1.5f, box.transform.localScale.x, 3);
        Input.axes["Mouse ScrollWheel"] = -0.1f;
        Pointer.Scroll(box, Vector2.down);
        Host.Run(0.5f);
        Assert.Equal(1.2f, box.transform.localScale.x, 3);

        Vector3 before = box.transform.position;
        Input.mousePosition = new Vector3(500, 500);
        Pointer.Down(box);
        Input.mousePosition = new Vector3(560, 470);
        Host.Run(0.2f);
        Pointer.Up(box);
        // Above level 0 a drag pans the box by the mouse's movement: (560 − 500, 470 − 500) = (60,
        // −30).
        Near(before + new Vector3(60, -30, 0), box.transform.position);

        wi.ZoomPanelAction(); // back to level 0 at the origin
        Host.Run(1);
        Assert.Equal(1, box.transform.localScale.x, 3);
        Near(Vector3.zero, box.transform.localPosition);
        Assert.Equal(0, wi.zoomStepCounter);
        // Back at level 0 the zoom-out button stops taking input.
        Assert.False(wi.zoomOutButton.raycastTarget); // the buttons follow the reset

        var view = ((RectTransform)box.transform).rect;
        Input.mousePosition = box.transform.TransformPoint(new Vector3(100, 100));
        // At level 0 a drag marks an area instead of panning; here it is 200 by 100, from (100,
        // 100) to (300, 200).
        Pointer.Down(box); // a dragged area at level 0
        Input.mousePosition = box.transform.TransformPoint(new Vector3(300, 200));
        Host.Run(0.2f);
        Pointer.Up(box);
        Engine.Step(Host.Frame);
        // The box scales to fit the marked area and moves its centre (200, 150) to the origin; for
        // example, a 1600 by 1200 view gives min(8, 12) = 8 and a position of (−1600, −1200).
        float scale = Mathf.Min(view.width / 200, view.height / 100);
        Assert.Equal(scale, box.transform.localScale.x, 3);
        Near(new Vector3(-200 * scale, -150 * scale, 0), box.transform.localPosition);
        Assert.DoesNotContain(box.transform.Cast<Transform>(), t => t.name.StartsWith("Zoom area")); // the marked area is gone

        // Reset leaves zoom mode entirely, unlike ZoomPanelAction, which only returns to level 0.
        wi.ResetZoomBoxButtonPressed();
        Assert.Equal(1, box.transform.localScale.x, 3);
        Assert.False(wi.isZoomMode);
        Assert.True(gm.pageManager.GameCanvasScrollBar.activeSelf);
        Assert.False(wi.SecondaryPanels[4].gameObject.activeSelf);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void DrawingsAreKeptAcrossPagesSavedUnderANameAndLoadedInANewRun()
    {
        string folder = NewDataFolder();
        var (gm, wi, drawable) = OnPage4();
        // The page's build index names its stored images and marks it in the book data.
        int page4 = gm.pageManager.gameObject.scene.buildIndex;
        var area = gm.pageManager.DrawAreaScrolable;
        wi.DrawButtonPressed(1);
        Drag(area, new Vector2(-100, 0), new Vector2(100, 0));
        wi.DrawButtonPressed(3);
        Input.mousePosition = area.transform.TransformPoint(new Vector2(-300, 200));
        Pointer.Down(area);
        wi.SelectedTextPanel.transform.GetChild(1).GetComponent<TMP_InputField>().text = "Homework";
        Host.Click(wi.NotePadButton.gameObject, wi.NotePadButtonPressed);
        wi.DrawButtonPressed(1);
        Drag(wi.notePadManager.notePadRawImage.gameObject, new Vector2(0, -100), new Vector2(0, 100));
        wi.DrawButtonPressed(3);
        Pointer.Down(wi.notePadManager.notePadRawImage.gameObject);
        wi.SelectedTextPanel.transform.GetChild(1).GetComponent<TMP_InputField>().text = "Feed at noon"; // still being typed

        wi.MouseIconPressed(); // the page is stored
        Host.WaitForPage(gm);
        // Text still being typed is captured when the page is stored: the first page drawing, the
        // first notepad page, the first text panel.
        Assert.Equal("Feed at noon", wi.myXMLManager.bookData.listOfPageDrawing[0].notePadDrawing.listOfNotePadPages[0].listOfTextPanels[0].text);
        Assert.False(wi.NotePadCanvas.enabled);
        Assert.Equal(VisibleWindows.Module, gm.VisibleWindow);
        // The main drawing is stored as "<index>-Scrollable.png" and notepad page 0 as
        // "<index>-np-0.png".
        Assert.True(File.Exists(Path.Combine(folder, "TempSave", page4 + "-Scrollable.png")));
        Assert.True(File.Exists(Path.Combine(folder, "TempSave", page4 + "-np-0.png")));
        Assert.Contains(page4, wi.myXMLManager.bookData.listOfPageBuildID);

        gm.LoadNextScene();
        Host.WaitForPage(gm);
        // The next page starts blank, and its notes light is off.
        Assert.False(drawable.DoesImageHaveTexture(drawable.scrollableTexture));
        Assert.False(wi.notesIndicator.notesLight.activeSelf);
        gm.LoadPreviousScene(); // back on page 4, its drawing and text come back
        Host.WaitForPage(gm);
        Assert.Equal(255, Pixel(drawable.scrollableTexture, 0, 0).a);
        Assert.Equal("Homework", gm.pageManager.DrawAreaScrolable.GetComponentInChildren<DraggableDrawingText>().transform.GetChild(0).GetComponent<TMP_Text>().text);
        // The notes light comes back with page 4's notepad.
        Assert.True(wi.notesIndicator.notesLight.activeSelf);
        Assert.Equal(255, Pixel(drawable.notePadTexture, 0, 50).a);

        wi.DrawButtonPressed(3);
        Input.mousePosition = area.transform.TransformPoint(new Vector2(300, 200));
        Pointer.Down(gm.pageManager.DrawAreaScrolable);
        wi.SelectedTextPanel.transform.GetChild(1).GetComponent<TMP_InputField>().text = "Giraffes"; // still being typed
        // Saving opens a dialog; once a name is confirmed, the page and its in-edit text go under
        // Saved Files in a folder named after the save.
        wi.SaveButtonPressed();
        var files = wi.saveLoadDrawingManager;
        Assert.True(files.saveDialog.activeSelf);
        files.fileNameInput.text = "Class A";
        files.SaveConfirmed();
        Host.WaitForPage(gm);
        Assert.Contains(">Giraffes<", File.ReadAllText(Path.Combine(folder, "Saved Files", "Class A", "Class A.xml")));
        files.SaveRequest();
        files.fileNameInput.text = "";
        files.SaveConfirmed(); // no name: nothing is saved, and nothing is lost
        Host.Run(1);
        Assert.True(files.saveDialog.activeSelf);
        Assert.True(File.Exists(Path.Combine(folder, "Saved Files", "Class A", "Class A.xml")));
        // The page's drawing image is saved next to the XML.
        Assert.True(File.Exists(Path.Combine(folder, "Saved Files", "Class A", page4 + "-Scrollable.png")));
        Assert.True(wi.notesIndicator.notesLight.activeSelf);

        gm = Pages.StartOn(Host.Page4); // a new run of the program: the session's drawings are gone
        wi = gm.GetComponent<WhiteboardInteraction>();
        drawable = wi.myDrawable;
        // TempSave is emptied when the program starts.
        Assert.False(Directory.EnumerateFiles(Path.Combine(folder, "TempSave")).Any());
        Assert.False(drawable.DoesImageHaveTexture(drawable.scrollableTexture));
        wi.LoadButtonPressed();
        Assert.Equal("Class A", wi.saveLoadDrawingManager.savedFilesText.text);
        // Index 0 picks the first listed save; loading brings back the stroke, both text panels
        // ("Homework" and "Giraffes") and the notepad drawing.
        wi.saveLoadDrawingManager.LoadConfirmed(0);
        Host.Run(1);
        Assert.Equal(255, Pixel(drawable.scrollableTexture, 0, 0).a);
        Assert.Equal(2, gm.pageManager.DrawAreaScrolable.GetComponentsInChildren<DraggableDrawingText>().Length);
        Assert.Equal(255, Pixel(drawable.notePadTexture, 0, 50).a);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void PrintingCapturesTheScreenAndHandsItToThePrintCommand()
    {
        string folder = NewDataFolder();
        var (gm, wi, drawable) = OnPage4();
        wi.PrinterButtonPressed();
        Host.Run(1);
        // The 1 by 1 texture is only a target; LoadImage resizes it to the image it decodes and
        // returns false if decoding fails.
        var capture = new Texture2D(1, 1);
        Assert.True(capture.LoadImage(File.ReadAllBytes(Path.Combine(folder, "LastPrintScreen.png"))));
        // The capture is as wide as the screen.
        Assert.Equal(Screen.width, capture.width);
        // The shell's "print" verb has no handler on Linux: .NET refuses it (no association, error 1155).
        var refused = Assert.IsType<System.ComponentModel.Win32Exception>(Assert.Single(Debug.exceptions));
        Assert.Equal(1155, refused.NativeErrorCode);
    }
}
