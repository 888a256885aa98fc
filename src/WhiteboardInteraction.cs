/*
 * Runs the whiteboard layer of a module page: it switches between the mouse, the drawing tools,
 * the magnifier zoom and the notepad, and it snapshots or restores each page's drawings. Tool
 * buttons set the brush on the shared Drawable2 and open at most one secondary panel, tracked in
 * LastPanelOpened. They also toggle raycast targets so that clicks reach either the drawing
 * surfaces or the zoom box. Zoom steps through zoomSteps with zoomStepCounter, and
 * isZoomCoroutineRunning stops two animations from overlapping. Saving walks the children of the
 * scrollable, static and notepad containers into a PageDrawing stored in myXMLManager.bookData
 * under the scene build index, passing non-empty textures to SaveTEMPImage. Loading copies a saved
 * folder into TempSave, reads the PNGs back from there and rebuilds those children.
 */
using FreeDraw;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using UnityEngine.EventSystems;
using Extensions;
using TMPro;

public class WhiteboardInteraction : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Set by MagnifierIconPressed and cleared by MouseIconPressed and ResetZoomBoxButtonPressed.
    /// ScrollZoom ignores the mouse wheel while it is false.
    /// </summary>
    public bool isZoomMode;
    public GameMaster gameMaster;
    /// <summary>
    /// The object that zoom scales and moves. FindZoomPanel_Coroutine fills it with the descendant
    /// named "ZoomBox" under Game_canvas, and MagnifierIconPressed replaces it with the first
    /// grandchild of GameMaster's GameCanvas.
    /// </summary>
    public GameObject ZoomBox;
    public WhiteboardControls whiteBoardControls;
    public Drawable2 myDrawable;
    /// <summary>
    /// Index into zoomSteps, where 0 means scale 1. ZoomIN and ZoomOut keep it between 0 and
    /// zoomSteps.Length - 1. NotePadButtonPressed reads it to decide whether page scrolling may
    /// come back.
    /// </summary>
    public int zoomStepCounter;
    /// <summary>
    /// True while ScaleImage is animating. ZoomIN and ZoomOut refuse to change the step while it is
    /// set, so a burst of wheel ticks cannot start overlapping scale animations.
    /// </summary>
    public bool isZoomCoroutineRunning;
    public float clickTime;
    public ChangeTheCursorWhenExitingTheWhiteboardPanel changeTheCursorWhenExitingTheWhiteboardPanel;
    /// <summary>
    /// The one secondary panel shown at the moment, or null. DrawButtonPressed, OpenPanel and
    /// CloseLastOpenPanel update it whenever they open or close a panel, so pressing the same tool
    /// again can tell that its panel is already open.
    /// </summary>
    public TogglePanel LastPanelOpened;
    /// <summary>
    /// Indexed by tool number minus one in DrawButtonPressed (0 pen, 1 marker, 3 eraser).
    /// MagnifierIconPressed opens index 4, and UpdateTheWebAddressInWindow writes into the input
    /// field of index 6.
    /// </summary>
    public List<TogglePanel> SecondaryPanels;
    public WWWDrawButton SelectedWebButton;
    public GameObject SelectedTextPanel;
    public GameObject SelectedHidePanel;
    public GameObject SelectedPeekPanel;

    /// <summary>
    /// Scale for each zoom step. With seven entries the counter runs from 0 to 6, and the literal
    /// checks for 6 in ZoomIN and for 5 in ZoomOut rely on that length.
    /// </summary>
    public float[] zoomSteps = { 1f, 1.2f, 1.5f, 2f, 3f, 4.5f, 5f };
    /// <summary>
    /// Rect used by ScaleImage to turn the mouse position into local coordinates. ResetZoomPanel
    /// puts it back to scale 1 at the origin.
    /// </summary>
    public RectTransform zoomPanel;
    /// <summary>
    /// Seconds for each scale and move tween. MoveImageBackToZero multiplies it by the step count.
    /// </summary>
    public float duration = 0.2f;
    /// <summary>
    /// When false, ZoomIN and ZoomOut set the scale at once instead of animating it, and no
    /// position tween runs for the step.
    /// </summary>
    public bool isSmoothZoom = true;

    public GameObject zoomArea;
    public float ClickPeriode = 0.2f;
    public Vector3 zoomAreaStartingPoint;
    public Vector3 zoomAreaEndPoint = Vector3.zero;
    public Vector2 canvasZoomAreaStartingPoint;
    public Vector2 canvasZoomAreaEndPoint = Vector2.zero;
    public bool isZoomAreaOriginSelected = false;

    IEnumerator ResizeZoomAreaCoroutine;
    /// <summary>
    /// Holds the last scaling coroutine started by ZoomIN or ZoomPanelAction. ZoomOut starts its
    /// own without storing it here.
    /// </summary>
    IEnumerator ScaleImage_Coroutine;

    /// <summary>
    /// The mouse position from the previous ImageDragsCanvas call. The difference between it and
    /// the current position is the drag step.
    /// </summary>
    public Vector3 oldInput = Vector3.zero;
    private Vector3 newInput = Vector3.zero;
    private Vector3 lastImagePanelPosition = Vector3.zero;

    public Texture2D cursorZoomIn;
    public Texture2D cursorZoomDrag;
    public Vector2 hotSpot = Vector2.zero;

    public WhiteboardCursors whiteboardCursor;

    public GameObject zoomBoxPrefab;
    public GameObject currentZoomboxArea;

    public Vector2[] cursorOffset = new Vector2[10];
    /// <summary>
    /// Indexed by the integer value of whiteboardCursor, so the order of WhiteboardCursors must
    /// match these slots. Slot 0 is the mouse button that DeselectTheMouseButton clears.
    /// </summary>
    public WhiteBoardButton[] whiteBoardButtons = new WhiteBoardButton[10];

    public Image zoomInButton;
    public Image zoomOutButton;


    public List<HighlightSquare> HighlightSquare = new List<HighlightSquare>();

    public ButtonSelected NotePadButton;
    public Canvas NotePadCanvas;
    public NotePadManager notePadManager;

    public XMLManager myXMLManager;
    public DrawTextController drawTextController;
    public NotesIndicator notesIndicator;
    /// <summary>
    /// Set true at the end of DisplayCurrentPageDrawings, whether or not the page had saved data.
    /// </summary>
    public bool DrawingFileLoaded;
    public string loadedFileName;

    public SaveLoadDrawingManager saveLoadDrawingManager;

    /// <summary>
    /// White at half alpha. Paired with raycastTarget = false, it marks the zoom, undo and redo
    /// buttons as disabled.
    /// </summary>
    Color opaqueWhite = new Color(1f, 1f, 1f, 0.5f);

    /// <summary>
    /// Made a raycast target when MouseIconPressed hands input back to the module.
    /// </summary>
    public Image MagnifierImage;


    /// <summary>
    /// Empties TempSave at startup by deleting it recursively if present and creating it again. A
    /// session therefore starts with no page PNGs left from an earlier run. Load clears the same
    /// folder again before copying a saved book into it.
    /// </summary>
    public void Awake()
    {
        if (Directory.Exists(Application.persistentDataPath + "/TempSave/"))
        {
            Directory.Delete(Application.persistentDataPath + "/TempSave/", true);
        }

        Directory.CreateDirectory(Application.persistentDataPath + "/TempSave/");
    }


    /// <summary>
    /// Leaves every tool, zoom and notepad mode and hands input back to the module. It finishes by
    /// starting StorePageToXML, which records the current page in bookData over several frames.
    /// </summary>
    public void MouseIconPressed()
    {
        isZoomMode = false;
        gameMaster.PaintingPanelBlockerPartA.SetActive(false);
        gameMaster.PaintingPanelBlockerPartB.SetActive(false);
        // The zoom box is reset only on this path, when some panel was open at the time.
        if (LastPanelOpened != null)
        {
            LastPanelOpened.CloseMyPanel();
            ResetZoomBoxButtonPressed();
        }

        // Cleared before StorePageToXML starts. That coroutine sets it back to true after its last
        // yield, so other code can wait until the page snapshot is complete.
        gameMaster.LoadingPageComplete = false;

        // While the notepad is shown, its current page and on-screen items have to be moved into
        // their containers before it closes. Otherwise that page's edits would be missing from the
        // store that follows. It closes before the window goes back to Module, since closing it
        // sets Painting.
        if (NotePadCanvas.enabled)
        {
            notePadManager.StoreExistingPage();
            notePadManager.MoveAllChildrenToContainer(notePadManager.pageIndex);
            NotepadExitButtonSelected();
        }
        gameMaster.VisibleWindow = VisibleWindows.Module;
        // Raycasts now go to the magnifier image, and both drawing surfaces stop taking them, so
        // clicks no longer paint.
        MagnifierImage.raycastTarget = true;
        myDrawable.scrollableRawImage.raycastTarget = false;
        myDrawable.staticRawImage.raycastTarget = false;
        CursorControllerStatic.CursorToDefault();
        whiteboardCursor = WhiteboardCursors.mouse;
        // Text, hide and peek panels on the page drop their editing controls before the tool is
        // set to None.
        DeactivateAllTextBoxAssistants();
        myDrawable.SelectedDrawTool = DrawTools.None;
        myDrawable.current_brush = null;
        whiteboardCursor = WhiteboardCursors.mouse;

        StartCoroutine(StorePageToXML());
    }

    /// <summary>
    /// Calls Deactivate on each text panel and on each hide or peek panel directly under the
    /// scrollable surface. On the static surface only text panels are handled. Because the checks
    /// use else-if, a child carrying both components gets only the text-panel call.
    /// </summary>
    public void DeactivateAllTextBoxAssistants()
    {

        Transform tempScrollableDrawing = gameMaster.pageManager.DrawAreaScrolable.transform;
        DeactivateTextPanelContols deActivateText;
        for (int i = 0; i < tempScrollableDrawing.childCount; i++)
        {
            if (tempScrollableDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                deActivateText =
                tempScrollableDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>();
                deActivateText.Deactivate();
            }
            else if (tempScrollableDrawing.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                tempScrollableDrawing.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().Deactivate();
            }

        }

        Transform tempStaticDrawing = gameMaster.pageManager.DrawAreaStatic.transform;
        for (int i = 0; i < tempStaticDrawing.childCount; i++)
        {
            if (tempStaticDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                deActivateText =
                tempStaticDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>();
                deActivateText.Deactivate();
            }
        }
    }

    /// <summary>
    /// The counterpart of DeactivateAllTextBoxAssistants for text panels only: it calls Activate on
    /// each text panel directly under either surface. Hide and peek panels are not touched here.
    /// </summary>
    public void RestorePanelsToDrawMode()
    {
        Transform tempScrollableDrawing = gameMaster.pageManager.DrawAreaScrolable.transform;
        DeactivateTextPanelContols deActivateText;
        for (int i = 0; i < tempScrollableDrawing.childCount; i++)
        {
            if (tempScrollableDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                deActivateText =
                tempScrollableDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>();
                deActivateText.Activate();
            }
        }

        Transform tempStaticDrawing = gameMaster.pageManager.DrawAreaStatic.transform;
        for (int i = 0; i < tempStaticDrawing.childCount; i++)
        {
            if (tempStaticDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                deActivateText =
                tempStaticDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>();
                deActivateText.Activate();
            }
        }

    }

    /// <summary>
    /// Calls DeSelect on text, hide and peek panels in four places: the scrollable surface, the
    /// static surface (text panels only), the notepad raw image, and the item container of the
    /// current notepad page. Here the two checks are separate ifs, so a child with both components
    /// is deselected by both.
    /// </summary>
    public void DeselectAll()
    {
        Transform tempScrollableDrawing = gameMaster.pageManager.DrawAreaScrolable.transform;
        DeactivateTextPanelContols deActivateText;
        for (int i = 0; i < tempScrollableDrawing.childCount; i++)
        {
            if (tempScrollableDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                deActivateText =
                tempScrollableDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>();
                deActivateText.DeSelect();
            }
            if (tempScrollableDrawing.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                tempScrollableDrawing.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
            }
        }

        Transform tempStaticDrawing = gameMaster.pageManager.DrawAreaStatic.transform;
        for (int i = 0; i < tempStaticDrawing.childCount; i++)
        {
            if (tempStaticDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                deActivateText =
                tempStaticDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>();
                deActivateText.DeSelect();
            }
        }

        Transform tempNotePad = notePadManager.notePadRawImage.transform;
        for (int i = 0; i < tempNotePad.childCount; i++)
        {
            if (tempNotePad.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                deActivateText =
                tempNotePad.GetChild(i).GetComponent<DeactivateTextPanelContols>();
                deActivateText.DeSelect();
            }
            if (tempNotePad.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                tempNotePad.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
            }
        }

        // pageIndex counts from 1 (DisplayCurrentPageDrawings sets it to 1 and loads texture 0),
        // so the container index is pageIndex - 1. This needs pageIndex between 1 and the number
        // of containers.
        Transform tempNotePageContainer = notePadManager.ListOfItemContainers[notePadManager.pageIndex - 1].transform;
        for (int i = 0; i < tempNotePageContainer.childCount; i++)
        {
            if (tempNotePageContainer.GetChild(i).GetComponent<DeactivateTextPanelContols>())
            {
                deActivateText =
                tempNotePageContainer.GetChild(i).GetComponent<DeactivateTextPanelContols>();
                deActivateText.DeSelect();
            }
            if (tempNotePageContainer.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                tempNotePageContainer.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
            }
        }
    }

    /// <summary>
    /// Same sweep as DeselectAll, but the text panel passed in stays selected. Hide and peek panels
    /// are deselected whatever is passed, since that check ignores gameObjectText.
    /// </summary>
    public void DeselectAllButText(GameObject gameObjectText)
    {
        Transform tempScrollableDrawing = gameMaster.pageManager.DrawAreaScrolable.transform;
        DeactivateTextPanelContols deActivateText;
        for (int i = 0; i < tempScrollableDrawing.childCount; i++)
        {
            if (tempScrollableDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>() && tempScrollableDrawing.GetChild(i).gameObject != gameObjectText)
            {
                deActivateText =
                tempScrollableDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>();
                deActivateText.DeSelect();
            }
            if (tempScrollableDrawing.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                tempScrollableDrawing.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
            }
        }

        Transform tempStaticDrawing = gameMaster.pageManager.DrawAreaStatic.transform;
        for (int i = 0; i < tempStaticDrawing.childCount; i++)
        {
            if (tempStaticDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>() && tempStaticDrawing.GetChild(i).gameObject != gameObjectText)
            {
                deActivateText =
                tempStaticDrawing.GetChild(i).GetComponent<DeactivateTextPanelContols>();
                deActivateText.DeSelect();
            }
        }

        Transform tempNotePad = notePadManager.notePadRawImage.transform;
        for (int i = 0; i < tempNotePad.childCount; i++)
        {
            if (tempNotePad.GetChild(i).GetComponent<DeactivateTextPanelContols>() && tempNotePad.GetChild(i).gameObject != gameObjectText)
            {
                deActivateText =
                tempNotePad.GetChild(i).GetComponent<DeactivateTextPanelContols>();
                deActivateText.DeSelect();
            }
            if (tempNotePad.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                tempNotePad.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
            }
        }

        Transform tempNotePageContainer = notePadManager.ListOfItemContainers[notePadManager.pageIndex - 1].transform;
        for (int i = 0; i < tempNotePageContainer.childCount; i++)
        {
            if (tempNotePageContainer.GetChild(i).GetComponent<DeactivateTextPanelContols>() && tempNotePageContainer.GetChild(i).gameObject != gameObjectText)
            {
                deActivateText =
                tempNotePageContainer.GetChild(i).GetComponent<DeactivateTextPanelContols>();
                deActivateText.DeSelect();
            }
            if (tempNotePageContainer.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>())
            {
                tempNotePageContainer.GetChild(i).GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
            }
        }

    }
    /// <summary>
    /// Enters zoom mode. It closes any open panel and then opens panel 4; since LastPanelOpened is
    /// null after the close, OpenPanel always opens it here. The painting blockers go up, both
    /// drawing surfaces stop taking raycasts, and the zoom graphic under GameCanvas starts taking
    /// them. The page ScrollRect and its scrollbar are switched off so that dragging moves the zoom
    /// box instead of scrolling. ResetZoomBoxButtonPressed reverses these steps.
    /// </summary>
    public void MagnifierIconPressed()
    {
        CursorControllerStatic.SetToMagnifier();
        CloseLastOpenPanel();
        gameMaster.PaintingPanelBlockerPartA.SetActive(true);
        gameMaster.PaintingPanelBlockerPartB.SetActive(true);
        DeactivateTheDrawingAreas();
        OpenPanel(4, true);
        isZoomMode = true;
        whiteboardCursor = WhiteboardCursors.magnifier;
        gameMaster.GameCanvas.transform.GetChild(0).GetChild(0).GetComponent<NonDrawingGraphic>().raycastTarget = true;
        gameMaster.pageManager.ScrollAreaRect.transform.GetChild(0).GetComponent<ScrollRect>().enabled = false;
        gameMaster.pageManager.GameCanvasScrollBar.SetActive(false);
        // ZoomBox becomes the object whose NonDrawingGraphic was just made clickable, replacing
        // whatever FindZoomPanel_Coroutine found.
        ZoomBox = gameMaster.GameCanvas.transform.GetChild(0).GetChild(0).gameObject;

        gameMaster.VisibleWindow = VisibleWindows.Painting;
    }

    public void DissableWhiteboardBlockersAB()
    {
        gameMaster.PaintingPanelBlockerPartA.SetActive(false);
        gameMaster.PaintingPanelBlockerPartB.SetActive(false);
    }

    /// <summary>
    /// Sets NotePadButton to unselected and swaps its image first, so that NotePadButtonPressed
    /// takes its closing branch.
    /// </summary>
    public void NotepadExitButtonSelected()
    {
        NotePadButton.isSelected = false;
        NotePadButton.SwitchImage();
        NotePadButtonPressed();
    }

    /// <summary>
    /// Shows or hides the notepad canvas according to NotePadButton.isSelected, which must already
    /// hold the new state. When opening, undo and redo follow the current notepad page and page
    /// scrolling is switched off. When closing, they follow the main counters, and scrolling comes
    /// back only if the page is unzoomed. In both cases the tool button is cleared, the cursor is
    /// reset and the drawing surfaces stop taking raycasts.
    /// </summary>
    public void NotePadButtonPressed()
    {
        myDrawable.SetBrushToNothing();

        if (NotePadButton.isSelected)
        {
            // Notepad blocks are indexed from 0 and pageIndex from 1, hence the minus one.
            DecideTheFateOfDoUndoButtons(notePadManager.pageIndex - 1);
            NotePadCanvas.enabled = true;
            gameMaster.pageManager.ScrollAreaRect.transform.GetChild(0).GetComponent<ScrollRect>().enabled = false;
            gameMaster.pageManager.GameCanvasScrollBar.SetActive(false);
        }
        else
        {

            // undoCounter_main counts the steps already undone. Undo stays available while fewer
            // steps have been undone than were taken, and redo while at least one has been undone.
            // For example, 3 steps taken and 1 undone enables both buttons; 2 taken and 2 undone
            // enables only redo.
            if (myDrawable.undoCounter_main < myDrawable.stepsTaken_main)
            {
                myDrawable.undoButton.raycastTarget = true;
                myDrawable.undoButton.color = Color.white;
            }
            else
            {
                myDrawable.undoButton.raycastTarget = false;
                myDrawable.undoButton.color = opaqueWhite;
            }
            if (myDrawable.undoCounter_main > 0)
            {
                myDrawable.redoButton.raycastTarget = true;
                myDrawable.redoButton.color = Color.white;
            }
            else
            {
                myDrawable.redoButton.raycastTarget = false;
                myDrawable.redoButton.color = opaqueWhite;
            }
            NotePadCanvas.enabled = false;
            CloseLastOpenPanel();
            // Scrolling comes back only at zoom step 0, read from the WhiteboardInteraction on
            // gameMaster's object, so a zoomed page keeps the scroll bar hidden.
            if (gameMaster.GetComponent<WhiteboardInteraction>().zoomStepCounter == 0)
            {
                gameMaster.pageManager.ScrollAreaRect.transform.GetChild(0).GetComponent<ScrollRect>().enabled = true;
                gameMaster.pageManager.GameCanvasScrollBar.SetActive(true);
            }

        }
        // Runs while whiteboardCursor still holds the last tool, so it clears that tool's button
        // before the cursor is set to mouse.
        DeselectTheLastButtonSelection();
        whiteboardCursor = WhiteboardCursors.mouse;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        whiteboardCursor = WhiteboardCursors.mouse;
        // The drawing surfaces stay unclickable after either branch until DrawButtonPressed turns
        // them on again for a tool.
        DeactivateTheDrawingAreas();
        gameMaster.VisibleWindow = VisibleWindows.Painting;

    }

    /// <summary>
    /// Applies the rule used for the main undo and redo buttons to notepadBlocks[Page], with Page
    /// counted from 0. Undo is on while undoCounter &lt; stepsTaken, and redo is on while
    /// undoCounter &gt; 0.
    /// </summary>
    public void DecideTheFateOfDoUndoButtons(int Page)
    {
        if (myDrawable.notepadBlocks[Page].undoCounter < myDrawable.notepadBlocks[Page].stepsTaken)
        {
            myDrawable.undoButton.raycastTarget = true;
            myDrawable.undoButton.color = Color.white;
        }
        else
        {
            myDrawable.undoButton.raycastTarget = false;
            myDrawable.undoButton.color = opaqueWhite;
        }
        if (myDrawable.notepadBlocks[Page].undoCounter > 0)
        {
            myDrawable.redoButton.raycastTarget = true;
            myDrawable.redoButton.color = Color.white;
        }
        else
        {
            myDrawable.redoButton.raycastTarget = false;
            myDrawable.redoButton.color = opaqueWhite;
        }
    }

    public void ZoomINButtonPressed()
    {
        ZoomIN();
    }

    public void ZoomOutButtonPressed()
    {
        ZoomOut();
    }


    /// <summary>
    /// Selects a tool by number: 1 pen, 2 marker, 3 text, 4 eraser, 6 hide panel, 7 peek panel, 8
    /// web link, 9 erase all. Any other number only updates the cursor, the window and the
    /// selection state. For pen, marker and eraser, pressing the tool whose panel is open closes
    /// that panel; pressing another closes the old panel instantly and opens
    /// SecondaryPanels[drawType - 1]. Afterwards the number is cast to WhiteboardCursors, so the
    /// enum values must follow this numbering.
    /// </summary>
    public void DrawButtonPressed(int drawType)
    {
        CursorControllerStatic.SetToWhiteBoardCursor(drawType);
        gameMaster.VisibleWindow = VisibleWindows.Painting;
        // The main surfaces take no raycasts while the notepad canvas is enabled, and they take
        // them again once it is hidden.
        if (NotePadCanvas.enabled)
        {
            DeactivateTheDrawingAreas();
        }
        else
        {
            ActivateTheDrawingAreas();
        }
        switch (drawType)
        {
            case 1:
                myDrawable.SetPenBrush();
                if (LastPanelOpened)
                {
                    // Pressing pen while its own panel is open closes that panel and leaves none
                    // open.
                    if (LastPanelOpened == SecondaryPanels[drawType - 1])
                    {
                        LastPanelOpened.CloseMyPanel();
                        LastPanelOpened = null;

                    }
                    else
                    {
                        // Closing with true switches straight to the other tool's panel without
                        // waiting for the old one.
                        LastPanelOpened.CloseMyPanel(true);
                        SecondaryPanels[drawType - 1].OpenMyPanel();
                        LastPanelOpened = SecondaryPanels[drawType - 1];
                    }
                }
                else
                {
                    SecondaryPanels[drawType - 1].OpenMyPanel();
                    LastPanelOpened = SecondaryPanels[drawType - 1];
                }
                break;
            case 2:
                myDrawable.SetMarker();
                if (LastPanelOpened)
                {
                    if (LastPanelOpened == SecondaryPanels[drawType - 1])
                    {
                        LastPanelOpened.CloseMyPanel();
                        LastPanelOpened = null;

                    }
                    else
                    {
                        LastPanelOpened.CloseMyPanel(true);
                        SecondaryPanels[drawType - 1].OpenMyPanel();
                        LastPanelOpened = SecondaryPanels[drawType - 1];
                    }
                }
                else
                {
                    SecondaryPanels[drawType - 1].OpenMyPanel();
                    LastPanelOpened = SecondaryPanels[drawType - 1];
                }
                break;
            case 3:
                myDrawable.SetTextPanel();
                break;
            case 4:
                myDrawable.SetErasor();
                if (LastPanelOpened)
                {
                    if (LastPanelOpened == SecondaryPanels[drawType - 1])
                    {
                        LastPanelOpened.CloseMyPanel();
                        LastPanelOpened = null;

                    }
                    else
                    {
                        LastPanelOpened.CloseMyPanel(true);
                        SecondaryPanels[drawType - 1].OpenMyPanel();
                        LastPanelOpened = SecondaryPanels[drawType - 1];
                    }
                }
                else
                {
                    SecondaryPanels[drawType - 1].OpenMyPanel();
                    LastPanelOpened = SecondaryPanels[drawType - 1];
                }
                break;
            case 6:
                myDrawable.SetHidePanel();
                break;
            // A selected peek panel is destroyed before a new one is placed. The save code keeps
            // only one peekPanel per surface, taking the last it finds.
            case 7:
                if (SelectedPeekPanel != null)
                {
                    Destroy(SelectedPeekPanel);
                }
                myDrawable.SetPeekPanel();
                break;
            // Erase-all works on whichever surface is shown: the notepad when its canvas is
            // enabled, the main page otherwise.
            case 9:
                if (NotePadCanvas.enabled)
                {
                    myDrawable.EraseAllNotePad();
                }
                else
                {
                    myDrawable.EraseAllMain();
                }
                break;
            case 8:
                myDrawable.SetWWWLink();
                break;
            default:
                break;
        }
        // Stores the tool number as the cursor state. ChangeTheCursor and
        // DeselectTheLastButtonSelection read it back as an integer.
        whiteboardCursor = (WhiteboardCursors)drawType;
        // Any selected text panel, web link, hide panel or peek panel is released so that it does
        // not stay in editing mode under the new tool. The selection fields themselves are not
        // cleared here.
        if (SelectedTextPanel)
        {
            SelectedTextPanel.GetComponent<DeactivateTextPanelContols>().DeSelect();
        }
        if (SelectedWebButton)
        {
            SelectedWebButton.DeActivate();
        }
        if (SelectedHidePanel)
        {
            SelectedHidePanel.GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
        }
        if (SelectedPeekPanel)
        {
            SelectedPeekPanel.GetComponent<DeactivatePeekANDHidePanels>().DeSelect();
        }

    }

    /// <summary>
    /// Connects Drawable2 to the current page: it passes the scrollable and static raw images, the
    /// scroll area and the page scrollbar (the scroll bar object's third child), then starts
    /// CalculateDimentions. ExecuteTasksForNewScene waits on CalculatingDimentions before using the
    /// textures. Both DrawSurface2 components are pointed at the same Drawable2.
    /// </summary>
    private void ExecuteFirstRoundCalculations()
    {
        myDrawable.scrollableRawImage = gameMaster.pageManager.DrawAreaScrolable.GetComponent<RawImage>();
        myDrawable.staticRawImage = gameMaster.pageManager.DrawAreaStatic.GetComponent<RawImage>();
        #region CalculateDataForDrawSurface2
        myDrawable.ScrollAreaRect = gameMaster.pageManager.ScrollAreaRect;
        myDrawable.ScrollBar1 = gameMaster.pageManager.GameCanvasScrollBar.transform.GetChild(2).GetComponent<Scrollbar>();
        StartCoroutine(myDrawable.CalculateDimentions());
        #endregion
        gameMaster.pageManager.DrawAreaScrolable.GetComponent<DrawSurface2>().drawable2 = myDrawable;
        gameMaster.pageManager.DrawAreaStatic.GetComponent<DrawSurface2>().drawable2 = myDrawable;
    }

    /// <summary>
    /// Switches off raycasts on both drawing surfaces, so strokes cannot start on them.
    /// </summary>
    public void DeactivateTheDrawingAreas()
    {
        gameMaster.pageManager.DrawAreaScrolable.GetComponent<RawImage>().raycastTarget = false;
        gameMaster.pageManager.DrawAreaStatic.GetComponent<RawImage>().raycastTarget = false;
    }

    /// <summary>
    /// Lets both drawing surfaces receive pointer input again.
    /// </summary>
    public void ActivateTheDrawingAreas()
    {
        gameMaster.pageManager.DrawAreaScrolable.GetComponent<RawImage>().raycastTarget = true;
        gameMaster.pageManager.DrawAreaStatic.GetComponent<RawImage>().raycastTarget = true;
    }

    /// <summary>
    /// Does nothing when no panel is open. The instantly flag goes straight to CloseMyPanel, and
    /// the reference is cleared so the next open does not treat the old panel as current.
    /// </summary>
    public void CloseLastOpenPanel(bool instantly = false)
    {
        if (LastPanelOpened)
        {
            LastPanelOpened.CloseMyPanel(instantly);
            LastPanelOpened = null;
        }
    }

    public void PrinterButtonPressed()
    {
        // Starts the screenshot-then-print coroutine, which runs over several frames.
        StartCoroutine(PrintTheScreen());
    }

    /// <summary>
    /// Instantiates the zoom-area prefab under ZoomBox at the mouse position and keeps it in
    /// currentZoomboxArea. Its RectTransform is returned to the caller.
    /// </summary>
    public RectTransform CreateZoomBoxArea()
    {
        currentZoomboxArea = Instantiate(zoomBoxPrefab, ZoomBox.transform);
        currentZoomboxArea.transform.position = Input.mousePosition;
        return currentZoomboxArea.GetComponent<RectTransform>();
    }


    /// <summary>
    /// Scales ZoomBox evenly and changes its edge offsets by the same amounts on both sides.
    /// offsetMin (-x, y) and offsetMax (x, -y) widen the box by 2x and shorten it by 2y around a
    /// fixed center. For example, a movement of (10, 5) makes it 20 wider and 10 shorter.
    /// </summary>
    public void ZoonInFromArea(float desiredScale, Vector2 requiredMovement)
    {
        ZoomBox.transform.localScale = Vector3.one * desiredScale;
        ZoomBox.GetComponent<RectTransform>().offsetMin = new Vector2(-requiredMovement.x, requiredMovement.y);
        ZoomBox.GetComponent<RectTransform>().offsetMax = new Vector2(requiredMovement.x, -requiredMovement.y);
    }

    void ScaleUp(float value)
    {
        ZoomBox.transform.localScale = Vector3.one * value;
    }

    /// <summary>
    /// Takes the zoom UI back to its closed state, then looks for the ZoomBox of the loaded module
    /// after a short delay.
    /// </summary>
    public void WhiteBoardToolBarTasks()
    {
        ResetZoomUI();
        StartCoroutine(FindZoomPanel_Coroutine());
    }

    /// <summary>
    /// Writes the drawing texture through SaveTemp only when Drawable2 marks that it changed.
    /// </summary>
    private void TempSaveDrawingCanvas()
    {
        if (myDrawable.weNeedToSaveTempCanvas)
        {
            SaveTemp();
        }
    }


    public void Start()
    {
        // Zoom begins at step 0, scale 1.
        zoomStepCounter = 0;
    }
    /// <summary>
    /// Waits 0.2 s, then goes through the root objects of the scene at
    /// BookNavigation.LoadedModulePath, yielding one frame before each check. At the first root
    /// named "Game_canvas" it takes the descendant named "ZoomBox" and stops. If no root matches,
    /// ZoomBox keeps its previous value.
    /// </summary>
    public IEnumerator FindZoomPanel_Coroutine()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject[] listObj = SceneManager.GetSceneByPath(BookNavigation.LoadedModulePath).GetRootGameObjects();
        for (int i = 0; i < listObj.Length; i++)
        {
            yield return null;
            if (listObj[i].name == "Game_canvas")
            {
                ZoomBox = MyGameUtilities.ReturnDecendantOfParent(listObj[i], "ZoomBox");
                break;
            }
        }
    }

    /// <summary>
    /// Moves ZoomBox by how far the mouse has travelled since the last call, and only while zoomed
    /// in. For example, old (100, 100) and new (130, 90) move the box by (30, -10). oldInput should
    /// hold the mouse position when the drag begins; otherwise the first call jumps by the gap from
    /// whatever oldInput held.
    /// </summary>
    public void ImageDragsCanvas()
    {
        if (zoomStepCounter > 0)
        {
            newInput = Input.mousePosition;

            if (oldInput != newInput)
            {
                ZoomBox.transform.position += newInput - oldInput;
            }
            oldInput = newInput;
        }

    }

    /// <summary>
    /// Reads the mouse wheel axis while zoom mode is on. A positive reading steps one zoom level
    /// in, and ZoomIN itself stops at the last step.
    /// </summary>
    public void ScrollZoom()
    {
        if (isZoomMode)
        {
            float scroll = Input.GetAxis("Mouse ScrollWheel");
            if (scroll > 0)
            {
                //Zoom in
                if (zoomStepCounter >= 0)
                {
                    ZoomIN();
                }
            }
            else
            {
                if (zoomStepCounter > 0)
                {
                    ZoomOut();
                }
            }
        }
    }


    /// <summary>
    /// Takes the zoom back to step 0 with animation: the position eases back to the origin and the
    /// scale goes from the current step's value to zoomSteps[0]. For example, at step 3 the scale
    /// runs from 2 to 1 over duration, and the move runs on a 0.6 s time base when duration is 0.2.
    /// </summary>
    public void ZoomPanelAction()
    {
        if (zoomStepCounter != 0)
        {
            // Starts before the counter is zeroed, because MoveImageBackToZero derives its move
            // time from the counter before its first yield.
            StartCoroutine(MoveImageBackToZero());
            if (zoomStepCounter > 0)
            {
                ScaleImage_Coroutine = ScaleImage(zoomSteps[zoomStepCounter], zoomSteps[0]);
                StartCoroutine(ScaleImage_Coroutine);

                // The counter and the zoom buttons are reset right after the coroutines are
                // started, not when they finish.
                zoomStepCounter = 0;
                ActivateZoomInButton();
                DeactivateZoomOutButton();
            }

        }

    }

    #region Zoom Buttons
    /// <summary>
    /// Moves one step in when no scale animation is running and the last step is not yet reached.
    /// Going from step 0 to 1 enables the zoom-out button. Reaching step 6 disables zoom in. For
    /// example, from step 2 the counter becomes 3 and the scale animates from 1.5 to 2.
    /// </summary>
    public void ZoomIN()
    {
        if (!isZoomCoroutineRunning && zoomStepCounter < zoomSteps.Length - 1)
        {
            zoomStepCounter++;
            if (zoomStepCounter == 1)
            {
                ActivateZoomOutButton();
            }
            if (isSmoothZoom)
            {
                ScaleImage_Coroutine = ScaleImage(zoomSteps[zoomStepCounter - 1], zoomSteps[zoomStepCounter]);
                // StartCoroutine runs ScaleImage up to its first yield at once, so
                // isZoomCoroutineRunning is already true when this returns. A second wheel tick in
                // the same frame is therefore refused.
                StartCoroutine(ScaleImage_Coroutine);
            }
            else
            {
                // Without smooth zoom the scale jumps straight to the new step. No position tween
                // runs, so the box stays where it is.
                ZoomBox.transform.localScale = Vector3.one * zoomSteps[zoomStepCounter];
            }
            if (zoomStepCounter == 6)
            {
                DeactivateZoomInButton();
            }

        }
    }

    /// <summary>
    /// Full white and clickable mark the zoom-out button as usable.
    /// </summary>
    void ActivateZoomOutButton()
    {
        zoomOutButton.color = Color.white;
        zoomOutButton.raycastTarget = true;
    }

    void DeactivateZoomInButton()
    {
        zoomInButton.color = opaqueWhite;
        zoomInButton.raycastTarget = false;
    }



    /// <summary>
    /// Moves one step out when no scale animation is running and the step is above 0. Dropping to
    /// step 5 enables zoom in again. Reaching step 0 tweens the box back to the origin and disables
    /// zoom out. For example, from step 4 the scale animates from 3 to 2.
    /// </summary>
    public void ZoomOut()
    {

        if (!isZoomCoroutineRunning && zoomStepCounter > 0)
        {
            zoomStepCounter--;
            if (zoomStepCounter == 5)
            {
                ActivateZoomInButton();
            }
            if (isSmoothZoom)
            {
                StartCoroutine(ScaleImage(zoomSteps[zoomStepCounter + 1], zoomSteps[zoomStepCounter]));
            }
            else
            {
                ZoomBox.transform.localScale = Vector3.one * zoomSteps[zoomStepCounter];
            }
            if (zoomStepCounter == 0)
            {
                LeanTween.moveLocal(ZoomBox, Vector3.zero, duration);
                DeactivateZoomOutButton();
            }
        }
    }
    void DeactivateZoomOutButton()
    {
        zoomOutButton.color = opaqueWhite;
        zoomOutButton.raycastTarget = false;
    }

    void ActivateZoomInButton()
    {
        zoomInButton.color = Color.white;
        zoomInButton.raycastTarget = true;
    }
    #endregion

    /// <summary>
    /// Animates ZoomBox's uniform scale from currentValue to targetValue over duration and tweens
    /// its position at the same time. The mouse is converted into zoomPanel's local space with a
    /// null camera, which is what Unity expects for a Screen Space - Overlay canvas. SmoothStep
    /// clamps t to 0..1, so once duration has passed the scale equals targetValue exactly and the
    /// loop ends. For example, from 1.5 to 2 with duration 0.2, the scale at 0.1 s is 1.75.
    /// </summary>
    IEnumerator ScaleImage(float currentValue, float targetValue)
    {
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(zoomPanel, Input.mousePosition, null, out localPoint);

        // Moves the box so the point under the cursor stays roughly in place as it grows. For
        // example, a cursor at local (100, 50) with target scale 2 tweens the box to (-200, -100).
        // Back at scale 1 it returns to the origin.
        LeanTween.moveLocal(ZoomBox, targetValue == zoomSteps[0] ? Vector2.zero : -localPoint * targetValue, duration);

        // Set before the first yield, so ZoomIN and ZoomOut see the flag as soon as StartCoroutine
        // returns.
        isZoomCoroutineRunning = true;
        float startTime = Time.time;


        while (ZoomBox.transform.localScale.x != targetValue)
        {
            float t = (Time.time - startTime) / duration;
            float newScale = Mathf.SmoothStep(currentValue, targetValue, t);
            ZoomBox.transform.localScale = Vector3.one * newScale;
            yield return null;
        }
        isZoomCoroutineRunning = false;
    }

    IEnumerator RepositionImage()
    {
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(zoomPanel, Input.mousePosition, null, out localPoint);

        yield return null;
    }


    /// <summary>
    /// Moves ZoomBox back to the origin by slerping from its present position toward zero each
    /// frame, with t rising over moveTime. Each frame starts from the position already moved, so
    /// the box closes in faster than a plain linear move. Slerp clamps t at 1, which lands the box
    /// exactly on zero and ends the loop; Vector3 inequality is approximate. It is only started
    /// when the counter is not zero, which keeps moveTime above zero.
    /// </summary>
    IEnumerator MoveImageBackToZero()
    {
        float startTime = Time.time;
        // The time base grows with the step counter. For example, duration 0.2 at step 3 gives
        // 0.6 s. The caller sets zoomStepCounter to 0 right after starting this, so the count is
        // read before the first yield.
        float moveTime = duration * zoomStepCounter;
        while (ZoomBox.transform.localPosition != Vector3.zero)
        {
            float t = (Time.time - startTime) / moveTime;
            Vector3 newPosition = Vector3.Slerp(ZoomBox.transform.localPosition, Vector3.zero, t);
            ZoomBox.transform.localPosition = newPosition;
            yield return null;
        }
    }

    /// <summary>
    /// When the zoom panel is up, the counter is reset and the panel is slid down by its own rect
    /// height, then marked hidden. When it is already hidden, only the zoom button on
    /// WhiteboardControls is enabled.
    /// </summary>
    public void ResetZoomUI()
    {

        if (whiteBoardControls.isZoomPanelVisable)
        {
            zoomStepCounter = 0;

            whiteBoardControls.ZoomPanel.transform.position -= Vector3.up * whiteBoardControls.ZoomPanel.GetComponent<RectTransform>().rect.height;
            whiteBoardControls.isZoomPanelVisable = false;


        }
        else
        {
            whiteBoardControls.EnableZoomButton(true);
        }

    }


    /// <summary>
    /// Meets IPointerClickHandler; clicks on this object have no effect.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
    }
    /// <summary>
    /// Puts zoomPanel (not ZoomBox) back to scale 1 at the origin. It also sets the counter to 0,
    /// clears the animation flag, and sets the zoom buttons to their step-0 state: zoom in on, zoom
    /// out off.
    /// </summary>
    public void ResetZoomPanel()
    {
        zoomPanel.localScale = Vector3.one;
        zoomPanel.anchoredPosition = Vector2.zero;
        CursorControllerStatic.CursorToDefault();
        zoomStepCounter = 0;

        isZoomCoroutineRunning = false;
        DeactivateZoomOutButton();
        ActivateZoomInButton();

    }

    /// <summary>
    /// Leaves magnifier mode and undoes what MagnifierIconPressed set. The zoom graphic stops
    /// taking raycasts, page scrolling and its scrollbar come back, and any open panel closes
    /// instantly. DeselectTheLastButtonSelection runs while whiteboardCursor still names the
    /// magnifier, so that button is cleared before the cursor goes back to mouse.
    /// </summary>
    public void ResetZoomBoxButtonPressed()
    {
        isZoomMode = false;
        ResetZoomBox();
        DeselectTheLastButtonSelection();
        whiteboardCursor = WhiteboardCursors.mouse;
        gameMaster.GameCanvas.transform.GetChild(0).GetChild(0).GetComponent<NonDrawingGraphic>().raycastTarget = false;
        gameMaster.pageManager.ScrollAreaRect.transform.GetChild(0).GetComponent<ScrollRect>().enabled = true;
        gameMaster.pageManager.GameCanvasScrollBar.SetActive(true);
        CloseLastOpenPanel(true);
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        whiteboardCursor = WhiteboardCursors.mouse;
        CursorControllerStatic.RestoreAwesomeFromTempDisableCursor();
    }

    /// <summary>
    /// Returns ZoomBox to its unzoomed layout: scale 1, anchored position zero, and offsets zero to
    /// undo ZoonInFromArea. The counter and the animation flag are reset whether or not ZoomBox is
    /// set.
    /// </summary>
    public void ResetZoomBox()
    {
        if (ZoomBox != null)
        {
            ZoomBox.transform.localScale = Vector3.one;
            ZoomBox.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            ZoomBox.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            ZoomBox.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        }
        zoomStepCounter = 0;
        isZoomCoroutineRunning = false;

        // The parent of the scrollable drawing area is moved back to zero only when its y is
        // positive; a negative y is left as it is.
        if (gameMaster.pageManager.DrawAreaScrolable.transform.parent.GetComponent<RectTransform>().anchoredPosition.y > 0)
        {
            gameMaster.pageManager.DrawAreaScrolable.transform.parent.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

        // The painting blockers raised by MagnifierIconPressed come down.
        gameMaster.PaintingPanelBlockerPartA.SetActive(false);
        gameMaster.PaintingPanelBlockerPartB.SetActive(false);

    }

    /// <summary>
    /// Deletes the previous screenshot and waits until it is gone, then requests a new one.
    /// ScreenCapture.CaptureScreenshot writes the file at the end of the frame, not during the
    /// call, so the coroutine waits for the file to exist before sending it to the printer. The
    /// first wait keeps the old file from being taken for the new one.
    /// </summary>
    public IEnumerator PrintTheScreen()
    {
        if (File.Exists(Application.persistentDataPath + "/LastPrintScreen.png"))
        {
            File.Delete(Application.persistentDataPath + "/LastPrintScreen.png");
        }
        yield return new WaitUntil(() => { return !File.Exists(Application.persistentDataPath + "/LastPrintScreen.png"); });
        CaptureScreen();
        yield return new WaitUntil(() => { return File.Exists(Application.persistentDataPath + "/LastPrintScreen.png"); });
        PrintFiles();
    }

    /// <summary>
    /// The path argument is replaced by the fixed screenshot path before use, so any value a caller
    /// passes has no effect.
    /// </summary>
    public void PrintFiles(string path= null)
    {
        path = Application.persistentDataPath + "/LastPrintScreen.png";
        // Starts the shell's "print" verb on the PNG. This needs UseShellExecute and a file
        // association that offers printing. The process object is released when this ends.
        using Process printing = new Process
        {
            StartInfo = new ProcessStartInfo
            {
                CreateNoWindow = false,
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = true,
                FileName = path,
                Verb = "print"
            }
        };
        printing.Start();
    }



    /// <summary>
    /// Requests a screenshot of the whole screen into LastPrintScreen.png under persistentDataPath.
    /// PrintTheScreen polls for that file.
    /// </summary>
    public void CaptureScreen()
    {
        ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/LastPrintScreen.png");
    }

    /// <summary>
    /// Clears the brush and the cursor state before handing control to
    /// saveLoadDrawingManager.LoadRequest.
    /// </summary>
    public void LoadButtonPressed()
    {
        myDrawable.SetBrushToNothing();
        whiteboardCursor = WhiteboardCursors.mouse;
        saveLoadDrawingManager.LoadRequest();
    }

    /// <summary>
    /// Loads a saved book in a fixed order. First it records the name and has myXMLManager load the
    /// book data, then it empties TempSave and copies the saved folder into it. Only then does it
    /// start ExecuteTasksForNewScene, whose last step reads PNGs from TempSave. For example, the
    /// name "Lesson1" copies from persistentDataPath/Saved Files/Lesson1/ into
    /// persistentDataPath/TempSave/.
    /// </summary>
    public void Load(string LoadedFileName)
    {
        loadedFileName = LoadedFileName;
        myXMLManager.LoadBookDrawings(loadedFileName);
        //Clear the master folder
        if (Directory.Exists(Application.persistentDataPath + "/TempSave/"))
        {
            Directory.Delete(Application.persistentDataPath + "/TempSave/", true);
        }
        //Copy the target files to the master folder from the directory where the book is stored
        MyGameUtilities.Copy(Application.persistentDataPath + "/Saved Files/" + LoadedFileName + "/", Application.persistentDataPath + "/TempSave/");
        // Restoring the drawings happens only for task scenes with toolbars shown;
        // ExecuteTasksForNewScene checks both flags.
        StartCoroutine(ExecuteTasksForNewScene(gameMaster.isSceneATask, gameMaster.pageManager.ShowToolBars));

    }

    /// <summary>
    /// Rebuilds the current page from bookData. listOfPageBuildID and listOfPageDrawing are
    /// parallel lists, so the position of this scene's build index in the first picks its
    /// PageDrawing from the second. The scrollable surface gets its texture, web links, hide
    /// panels, one optional peek panel and text panels. The static surface gets its texture, hide
    /// panels, text panels and web links. Notepad pages are rebuilt as textures plus per-page item
    /// containers. When the build index is not listed, only the notes indicator is set to show no
    /// notes.
    /// </summary>
    public void DisplayCurrentPageDrawings()
    {
        int buildindex = gameMaster.pageManager.gameObject.scene.buildIndex;
        if (myXMLManager.bookData.listOfPageBuildID.IndexOf(buildindex) != -1)
        {
            // The main surface is erased before the loaded texture and items are added.
            myDrawable.EraseAllMain();
            PageDrawing currentPageDrawData = myXMLManager.bookData.listOfPageDrawing[myXMLManager.bookData.listOfPageBuildID.IndexOf(buildindex)];
            //Scrollable Data
            if (currentPageDrawData.scrollableDrawing.hasTexture)
            {
                // Uses the same name StorePageToXML saves under, for example "5-Scrollable.png"
                // for build index 5. Slot 0 of the undo history is set to the loaded pixels, so
                // undoing cannot go back past the loaded image.
                ApplyTextureFromPath(0, buildindex + "-Scrollable.png");
                myDrawable.scrollableRawImage.texture = myDrawable.scrollableTexture;
                myDrawable.undoStepsScrollable[0] = myDrawable.scrollableTexture.GetPixels32();
            }
            for (int i = 0; i < currentPageDrawData.scrollableDrawing.listOfWebLinks.Count; i++)
            {
                GameObject tempWebLink = Instantiate(myDrawable.WWWLinkPrefab, myDrawable.scrollableRawImage.transform);
                tempWebLink.GetComponent<RectTransform>().anchoredPosition = currentPageDrawData.scrollableDrawing.listOfWebLinks[i].anchoredPosition;
                tempWebLink.GetComponent<WWWDrawButton>().WebAddress = currentPageDrawData.scrollableDrawing.listOfWebLinks[i].webAddress;
            }
            for (int i = 0; i < currentPageDrawData.scrollableDrawing.listOfHidePanels.Count; i++)
            {
                // A 200 by 100 panel, for example, has its child 3 placed at (200, -100), the
                // panel's lower-right offset. That child is then hidden so it only shows when the
                // panel is selected.
                GameObject tempHideePanel = Instantiate(myDrawable.HidePanelPrefab, myDrawable.scrollableRawImage.transform);
                tempHideePanel.GetComponent<RectTransform>().anchoredPosition = currentPageDrawData.scrollableDrawing.listOfHidePanels[i].anchoredPosition;
                tempHideePanel.GetComponent<RectTransform>().sizeDelta = currentPageDrawData.scrollableDrawing.listOfHidePanels[i].sizeDelta;
                tempHideePanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(currentPageDrawData.scrollableDrawing.listOfHidePanels[i].sizeDelta.x, -currentPageDrawData.scrollableDrawing.listOfHidePanels[i].sizeDelta.y);
                tempHideePanel.transform.GetChild(3).gameObject.SetActive(false);
            }
            // A peek panel comes back deactivated with a clear image, and CoverNonPeekArea is
            // called on it.
            if (currentPageDrawData.scrollableDrawing.peekPanel != null)
            {
                GameObject tempPeekPanel = Instantiate(myDrawable.PeekPanelPrefab, myDrawable.scrollableRawImage.transform);
                tempPeekPanel.GetComponent<RectTransform>().anchoredPosition = currentPageDrawData.scrollableDrawing.peekPanel.anchoredPosition;
                tempPeekPanel.GetComponent<RectTransform>().sizeDelta = currentPageDrawData.scrollableDrawing.peekPanel.sizeDelta;
                tempPeekPanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(currentPageDrawData.scrollableDrawing.peekPanel.sizeDelta.x, -currentPageDrawData.scrollableDrawing.peekPanel.sizeDelta.y);
                tempPeekPanel.GetComponent<DeactivatePeekANDHidePanels>().Deactivate();
                tempPeekPanel.GetComponent<PeekCoverScreen>().CoverNonPeekArea();
                tempPeekPanel.GetComponent<UnityEngine.UI.Image>().color = Color.clear;
            }
            for (int i = 0; i < currentPageDrawData.scrollableDrawing.listOfTextPanels.Count; i++)
            {
                // Text panel children used here: 0 is the display text, 1 is the input field, and
                // 2 to 4 are further controls that are hidden along with 1, so only the display
                // text shows. The input's text-area grandchild 1 is emptied, and grandchild 2 gets
                // the same text and style as child 0, because the save code reads the style back
                // from grandchild 2.
                GameObject tempTextPanel = Instantiate(myDrawable.TextPanelPrefab, myDrawable.scrollableRawImage.transform);
                tempTextPanel.transform.GetChild(1).GetComponent<TMP_InputField>().text = currentPageDrawData.scrollableDrawing.listOfTextPanels[i].text;
                tempTextPanel.GetComponent<RectTransform>().anchoredPosition = currentPageDrawData.scrollableDrawing.listOfTextPanels[i].anchoredPosition;
                tempTextPanel.GetComponent<RectTransform>().sizeDelta = currentPageDrawData.scrollableDrawing.listOfTextPanels[i].sizeDelta;
                tempTextPanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(currentPageDrawData.scrollableDrawing.listOfTextPanels[i].sizeDelta.x, -currentPageDrawData.scrollableDrawing.listOfTextPanels[i].sizeDelta.y);
                tempTextPanel.transform.GetChild(3).gameObject.SetActive(false);
                tempTextPanel.transform.GetChild(1).gameObject.SetActive(false);
                tempTextPanel.transform.GetChild(2).gameObject.SetActive(false);
                tempTextPanel.transform.GetChild(4).gameObject.SetActive(false);
                tempTextPanel.GetComponent<UnityEngine.UI.Image>().color = currentPageDrawData.scrollableDrawing.listOfTextPanels[i].BackGroundColor;
                tempTextPanel.transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<TMP_Text>().text = string.Empty;
                var tempText = tempTextPanel.transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();
                tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().text = currentPageDrawData.scrollableDrawing.listOfTextPanels[i].text;
                tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().color = currentPageDrawData.scrollableDrawing.listOfTextPanels[i].FontColor;
                tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().fontSize = currentPageDrawData.scrollableDrawing.listOfTextPanels[i].fontsize;
                tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().fontStyle = currentPageDrawData.scrollableDrawing.listOfTextPanels[i].fontStyle;
                // fontUsed indexes drawTextController.Fonts; the save code only ever writes 1 or 2
                // there, or leaves the TextPanel default.
                tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().font = drawTextController.Fonts[currentPageDrawData.scrollableDrawing.listOfTextPanels[i].fontUsed];
                tempText.text = currentPageDrawData.scrollableDrawing.listOfTextPanels[i].text;
                tempText.color = currentPageDrawData.scrollableDrawing.listOfTextPanels[i].FontColor;
                tempText.fontSize = currentPageDrawData.scrollableDrawing.listOfTextPanels[i].fontsize;
                tempText.fontStyle = currentPageDrawData.scrollableDrawing.listOfTextPanels[i].fontStyle;
                tempText.font = drawTextController.Fonts[currentPageDrawData.scrollableDrawing.listOfTextPanels[i].fontUsed];
            }

            //Static Data
            if (currentPageDrawData.staticDrawing.hasTexture)
            {

                // Saved as "<buildIndex>-Static.png", with slot 0 of the static undo history
                // seeded the same way as the scrollable one.
                ApplyTextureFromPath(1, buildindex + "-Static.png");
                myDrawable.staticRawImage.texture = myDrawable.staticTexture;
                myDrawable.undoStepsStatic[0] = myDrawable.staticTexture.GetPixels32();
            }
            // The static surface has no peek panel, matching the save code, which records only
            // links, text and hide panels there.
            for (int i = 0; i < currentPageDrawData.staticDrawing.listOfHidePanels.Count; i++)
            {
                GameObject tempHidePanel = Instantiate(myDrawable.HidePanelPrefab, myDrawable.staticRawImage.transform);
                tempHidePanel.GetComponent<RectTransform>().anchoredPosition = currentPageDrawData.staticDrawing.listOfHidePanels[i].anchoredPosition;
                tempHidePanel.GetComponent<RectTransform>().sizeDelta = currentPageDrawData.staticDrawing.listOfHidePanels[i].sizeDelta;
                tempHidePanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(currentPageDrawData.staticDrawing.listOfHidePanels[i].sizeDelta.x, -currentPageDrawData.staticDrawing.listOfHidePanels[i].sizeDelta.y);
                tempHidePanel.transform.GetChild(3).gameObject.SetActive(false);
            }
            for (int i = 0; i < currentPageDrawData.staticDrawing.listOfTextPanels.Count; i++)
            {
                GameObject tempTextPanel = Instantiate(myDrawable.TextPanelPrefab, myDrawable.staticRawImage.transform);
                tempTextPanel.transform.GetChild(1).GetComponent<TMP_InputField>().text = currentPageDrawData.staticDrawing.listOfTextPanels[i].text;
                tempTextPanel.GetComponent<RectTransform>().anchoredPosition = currentPageDrawData.staticDrawing.listOfTextPanels[i].anchoredPosition;
                tempTextPanel.GetComponent<RectTransform>().sizeDelta = currentPageDrawData.staticDrawing.listOfTextPanels[i].sizeDelta;
                tempTextPanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(currentPageDrawData.staticDrawing.listOfTextPanels[i].sizeDelta.x, -currentPageDrawData.staticDrawing.listOfTextPanels[i].sizeDelta.y);
                tempTextPanel.transform.GetChild(3).gameObject.SetActive(false);
                tempTextPanel.transform.GetChild(1).gameObject.SetActive(false);
                tempTextPanel.transform.GetChild(2).gameObject.SetActive(false);
                tempTextPanel.transform.GetChild(4).gameObject.SetActive(false);
                tempTextPanel.GetComponent<UnityEngine.UI.Image>().color = currentPageDrawData.staticDrawing.listOfTextPanels[i].BackGroundColor;
                tempTextPanel.transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<TMP_Text>().text = string.Empty;
                var tempText = tempTextPanel.transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();
                tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().text = currentPageDrawData.staticDrawing.listOfTextPanels[i].text;
                tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().color = currentPageDrawData.staticDrawing.listOfTextPanels[i].FontColor;
                tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().fontSize = currentPageDrawData.staticDrawing.listOfTextPanels[i].fontsize;
                tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().fontStyle = currentPageDrawData.staticDrawing.listOfTextPanels[i].fontStyle;
                tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().font = drawTextController.Fonts[currentPageDrawData.staticDrawing.listOfTextPanels[i].fontUsed];
                tempText.text = currentPageDrawData.staticDrawing.listOfTextPanels[i].text;
                tempText.color = currentPageDrawData.staticDrawing.listOfTextPanels[i].FontColor;
                tempText.fontSize = currentPageDrawData.staticDrawing.listOfTextPanels[i].fontsize;
                tempText.fontStyle = currentPageDrawData.staticDrawing.listOfTextPanels[i].fontStyle;
                tempText.font = drawTextController.Fonts[currentPageDrawData.staticDrawing.listOfTextPanels[i].fontUsed];
            }
            for (int i = 0; i < currentPageDrawData.staticDrawing.listOfWebLinks.Count; i++)
            {
                GameObject tempWebLink = Instantiate(myDrawable.WWWLinkPrefab, myDrawable.staticRawImage.transform);
                tempWebLink.GetComponent<RectTransform>().anchoredPosition = currentPageDrawData.staticDrawing.listOfWebLinks[i].anchoredPosition;
                tempWebLink.GetComponent<WWWDrawButton>().WebAddress = currentPageDrawData.staticDrawing.listOfWebLinks[i].webAddress;

            }
            //Notepad pages
            if (currentPageDrawData.notePadDrawing.listOfNotePadPages.Count > 0)
            {

                notePadManager.DeleteTheFirstEntry();
            }
            for (int j = 0; j < currentPageDrawData.notePadDrawing.listOfNotePadPages.Count; j++)
            {
                var TempNotePad = currentPageDrawData.notePadDrawing.listOfNotePadPages[j];
                if (TempNotePad.hasTexture)
                {
                    // Page j is read from "<buildIndex>-np-<j>.png", counting from 0, for example
                    // "5-np-2.png". The notepad raw image's pixels are then copied into a new
                    // texture added to notePadPages, so each page owns its own pixel data.
                    ApplyTextureFromPath(2, buildindex + "-np-" + j + ".png");
                    Texture2D tempTexture = new Texture2D(notePadManager.notePadRawImage.texture.width, notePadManager.notePadRawImage.texture.height, TextureFormat.ARGB32, false);
                    tempTexture.name = notePadManager.pageIndex.ToString();
                    tempTexture.SetPixels32(((Texture2D)notePadManager.notePadRawImage.texture).GetPixels32());
                    tempTexture.Apply();
                    notePadManager.notePadPages.Add(tempTexture);
                }
                else
                {
                    // A page saved without a drawing becomes a fully transparent texture the size
                    // of the notepad raw image.
                    Texture2D tempTexture = new Texture2D(notePadManager.notePadRawImage.texture.width, notePadManager.notePadRawImage.texture.height, TextureFormat.ARGB32, false);
                    tempTexture.name = notePadManager.pageIndex.ToString();
                    Color32[] resetColorArray = new Color32[notePadManager.notePadRawImage.texture.width * notePadManager.notePadRawImage.texture.height];
                    resetColorArray.Fill(new Color32(0, 0, 0, 0));
                    tempTexture.SetPixels32(resetColorArray);
                    tempTexture.Apply();
                    notePadManager.notePadPages.Add(tempTexture);


                }

                // Items for page j are parented to ListOfItemContainers[j], so the container
                // created here must end up at index j.
                notePadManager.CreateNewItemsContainer(true);

                for (int i = 0; i < TempNotePad.listOfWebLinks.Count; i++)
                {
                    GameObject tempWebLink = Instantiate(myDrawable.WWWLinkPrefab, notePadManager.ListOfItemContainers[j]);
                    tempWebLink.GetComponent<RectTransform>().anchoredPosition = TempNotePad.listOfWebLinks[i].anchoredPosition;
                    tempWebLink.GetComponent<WWWDrawButton>().WebAddress = TempNotePad.listOfWebLinks[i].webAddress;

                }
                for (int i = 0; i < TempNotePad.listOfHidePanels.Count; i++)
                {
                    GameObject tempHidePanel = Instantiate(myDrawable.HidePanelPrefab, notePadManager.ListOfItemContainers[j]);
                    tempHidePanel.GetComponent<RectTransform>().anchoredPosition = TempNotePad.listOfHidePanels[i].anchoredPosition;
                    tempHidePanel.GetComponent<RectTransform>().sizeDelta = TempNotePad.listOfHidePanels[i].sizeDelta;
                    tempHidePanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(TempNotePad.listOfHidePanels[i].sizeDelta.x, -TempNotePad.listOfHidePanels[i].sizeDelta.y);
                    tempHidePanel.transform.GetChild(3).gameObject.SetActive(false);
                }
                if (TempNotePad.peekPanel != null)
                {
                    GameObject tempPeekPanel = Instantiate(myDrawable.PeekPanelPrefab, notePadManager.ListOfItemContainers[j]);
                    tempPeekPanel.GetComponent<RectTransform>().anchoredPosition = TempNotePad.peekPanel.anchoredPosition;
                    tempPeekPanel.GetComponent<RectTransform>().sizeDelta = TempNotePad.peekPanel.sizeDelta;
                    tempPeekPanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(TempNotePad.peekPanel.sizeDelta.x, -TempNotePad.peekPanel.sizeDelta.y);
                    tempPeekPanel.GetComponent<DeactivatePeekANDHidePanels>().Deactivate();
                    tempPeekPanel.GetComponent<UnityEngine.UI.Image>().color = Color.clear;
                    tempPeekPanel.GetComponent<PeekCoverScreen>().CoverNonPeekArea();
                }
                for (int i = 0; i < TempNotePad.listOfTextPanels.Count; i++)
                {
                    GameObject tempTextPanel = Instantiate(myDrawable.TextPanelPrefab, notePadManager.ListOfItemContainers[j]);
                    tempTextPanel.transform.GetChild(1).GetComponent<TMP_InputField>().text = TempNotePad.listOfTextPanels[i].text;
                    tempTextPanel.GetComponent<RectTransform>().anchoredPosition = TempNotePad.listOfTextPanels[i].anchoredPosition;
                    tempTextPanel.GetComponent<RectTransform>().sizeDelta = TempNotePad.listOfTextPanels[i].sizeDelta;
                    tempTextPanel.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(TempNotePad.listOfTextPanels[i].sizeDelta.x, -TempNotePad.listOfTextPanels[i].sizeDelta.y);
                    tempTextPanel.transform.GetChild(1).gameObject.SetActive(false);
                    tempTextPanel.transform.GetChild(2).gameObject.SetActive(false);
                    tempTextPanel.transform.GetChild(3).gameObject.SetActive(false);
                    tempTextPanel.transform.GetChild(4).gameObject.SetActive(false);
                    tempTextPanel.GetComponent<UnityEngine.UI.Image>().color = TempNotePad.listOfTextPanels[i].BackGroundColor;
                    tempTextPanel.transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<TMP_Text>().text = string.Empty;
                    tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().text = TempNotePad.listOfTextPanels[i].text;
                    tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().color = TempNotePad.listOfTextPanels[i].FontColor;
                    tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().fontSize = TempNotePad.listOfTextPanels[i].fontsize;
                    tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().fontStyle = TempNotePad.listOfTextPanels[i].fontStyle;
                    tempTextPanel.transform.GetChild(0).GetComponent<TMP_Text>().font = drawTextController.Fonts[TempNotePad.listOfTextPanels[i].fontUsed];
                    var tempText = tempTextPanel.transform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();
                    tempText.text = TempNotePad.listOfTextPanels[i].text;
                    tempText.color = TempNotePad.listOfTextPanels[i].FontColor;
                    tempText.fontSize = TempNotePad.listOfTextPanels[i].fontsize;
                    tempText.fontStyle = TempNotePad.listOfTextPanels[i].fontStyle;
                    tempText.font = drawTextController.Fonts[TempNotePad.listOfTextPanels[i].fontUsed];

                }
            }
            // Shows page 1 again: pageIndex counts from 1 while the texture list counts from 0,
            // hence LoadPageTexture(0).
            notePadManager.pageIndex = 1;
            notePadManager.UpdatePageCounterString();
            notePadManager.LoadPageTexture(0);

            notePadManager.DesideTheMovementButtons();
            notePadManager.DecideToOpenTheDeleteButton();
            // Only the first page's items stay visible; the containers of the other pages are
            // switched off until their pages are shown.
            notePadManager.DissableAllAllItemContainersExceptTheFirst();

            notesIndicator.NotesAvailable();
        }
        else
        {
            // The page has no entry in bookData, so nothing is rebuilt and the indicator shows no
            // notes.
            notesIndicator.NoNotes();
        }
        DrawingFileLoaded = true;
    }

    public void SaveButtonPressed()
    {
        // Clears the brush and the cursor state before handing control to
        // saveLoadDrawingManager.SaveRequest.
        myDrawable.SetBrushToNothing();
        whiteboardCursor = WhiteboardCursors.mouse;
        saveLoadDrawingManager.SaveRequest();
    }

    /// <summary>
    /// Lights the notes indicator when the current build index has an entry in the book data.
    /// </summary>
    public void LightUpIndicatorIfTheCurrentPageIsSaved()
    {
        int buildindex = gameMaster.pageManager.gameObject.scene.buildIndex;
        if (myXMLManager.bookData.listOfPageBuildID.IndexOf(buildindex) != -1)
        {
            notesIndicator.NotesAvailable();
        }
    }
    #region Store Page Elements to XML SaveFile
    /// <summary>
    /// Builds a PageDrawing for the current build index in three parts: scrollable, static and
    /// notepad. It yields after each part and after each notepad page to spread the work over
    /// frames. The record replaces this build index's entry in bookData or is appended. No file is
    /// written here; StorePageToXMLAndThenSave can also call SaveBookDrawings. LoadingPageComplete
    /// turns true only after the final yield.
    /// </summary>
    public IEnumerator StorePageToXML()
    {
        int buildindex = gameMaster.pageManager.gameObject.scene.buildIndex;
        PageDrawing pageDrawing = new PageDrawing();
        ScrollableDrawing scrollableDrawing = new ScrollableDrawing();

        // When the scrollable texture holds a drawing it is saved as
        // "<buildIndex>-Scrollable.png". Otherwise that name is passed to AttemptToDeleteImage
        // instead.
        scrollableDrawing.hasTexture = myDrawable.DoesImageHaveTexture(myDrawable.scrollableTexture);
        if (scrollableDrawing.hasTexture)
        {
            myXMLManager.SaveTEMPImage(myDrawable.scrollableTexture, buildindex + "-Scrollable.png");
        }
        else
        {
            myXMLManager.AttemptToDeleteImage(buildindex + "-Scrollable.png");
        }

        // Sorts each child of the scrollable surface: a WWWDrawButton is a web link and a
        // DraggableDrawingText is a text panel. Anything else must carry
        // DeactivatePeekANDHidePanels and becomes a hide panel when isHideComponent is set,
        // otherwise the peek panel. Each peek panel found overwrites the previous one, so the last
        // one wins.
        for (int i = 0; i < myDrawable.scrollableRawImage.transform.childCount; i++)
        {
            Transform tempTransform = myDrawable.scrollableRawImage.transform.GetChild(i);
            if (tempTransform.GetComponent<WWWDrawButton>())
            {
                WebLink tempWebLink = new WebLink();
                tempWebLink.anchoredPosition = tempTransform.GetComponent<RectTransform>().anchoredPosition;
                tempWebLink.webAddress = tempTransform.GetComponent<WWWDrawButton>().WebAddress;
                scrollableDrawing.listOfWebLinks.Add(tempWebLink);
            }
            else if (tempTransform.GetComponent<DraggableDrawingText>())
            {
                //Scrollable TextPanel Addition
                RectTransform tempTextPanelRectTransform = tempTransform.GetComponent<RectTransform>();
                TextPanel tempTextPanel = new TextPanel();
                tempTextPanel.anchoredPosition = tempTextPanelRectTransform.anchoredPosition;
                tempTextPanel.sizeDelta = tempTextPanelRectTransform.sizeDelta;
                tempTextPanel.BackGroundColor = tempTextPanelRectTransform.GetComponent<Image>().color;
                // Style and text come from the input's grandchild 2, the same object
                // DisplayCurrentPageDrawings fills on load.
                var tempTMProEditText = tempTextPanelRectTransform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();
                tempTextPanel.FontColor = tempTMProEditText.color;
                // Font size is truncated to an int, so 24.7 is stored as 24.
                tempTextPanel.fontsize = ((int)tempTMProEditText.fontSize);
                tempTextPanel.fontStyle = tempTMProEditText.fontStyle;
                tempTextPanel.text = tempTMProEditText.text;
                // Only fonts 1 and 2 are matched. Any other font leaves fontUsed at whatever new
                // TextPanel() gives it.
                if (tempTMProEditText.font == drawTextController.Fonts[1])
                {
                    tempTextPanel.fontUsed = 1;
                }
                else if (tempTMProEditText.font == drawTextController.Fonts[2])
                {
                    tempTextPanel.fontUsed = 2;
                }

                scrollableDrawing.listOfTextPanels.Add(tempTextPanel);
                //Scrollable TextPanel Addition

            }
            else
            {
                if (tempTransform.GetComponent<DeactivatePeekANDHidePanels>().isHideComponent)
                {
                    HidePanel tempHidePanelElement = new HidePanel();
                    tempHidePanelElement.anchoredPosition = tempTransform.GetComponent<RectTransform>().anchoredPosition;
                    tempHidePanelElement.sizeDelta = tempTransform.GetComponent<RectTransform>().sizeDelta;
                    scrollableDrawing.listOfHidePanels.Add(tempHidePanelElement);
                }
                else
                {
                    PeekPanel tempHidePanelElement = new PeekPanel();
                    tempHidePanelElement.anchoredPosition = tempTransform.GetComponent<RectTransform>().anchoredPosition;
                    tempHidePanelElement.sizeDelta = tempTransform.GetComponent<RectTransform>().sizeDelta;
                    scrollableDrawing.peekPanel = tempHidePanelElement;
                }

            }

        }
        pageDrawing.scrollableDrawing = scrollableDrawing;
        yield return null;

        StaticDrawing staticDrawing = new StaticDrawing();
        // The static texture is saved as "<buildIndex>-Static.png" only when it holds a drawing,
        // and hasTexture is set in the same case.
        bool tempBool = myDrawable.DoesImageHaveTexture(myDrawable.staticTexture);
        if (tempBool)
        {
            staticDrawing.hasTexture = tempBool;
            myXMLManager.SaveTEMPImage(myDrawable.staticTexture, buildindex + "-Static.png");
        }

        for (int i = 0; i < myDrawable.staticRawImage.transform.childCount; i++)
        {
            Transform tempTransform = myDrawable.staticRawImage.transform.GetChild(i);
            if (tempTransform.GetComponent<WWWDrawButton>())
            {
                WebLink tempWebLink = new WebLink();
                tempWebLink.anchoredPosition = myDrawable.staticRawImage.transform.GetChild(i).GetComponent<RectTransform>().anchoredPosition;
                tempWebLink.webAddress = myDrawable.staticRawImage.transform.GetChild(i).GetComponent<WWWDrawButton>().WebAddress;
                staticDrawing.listOfWebLinks.Add(tempWebLink);
            }
            else if (tempTransform.GetComponent<DraggableDrawingText>())
            {
                //Static TextPanel Addition
                var tempTextPanelRectTransform = tempTransform.GetComponent<RectTransform>();
                TextPanel tempTextPanel = new TextPanel();
                tempTextPanel.anchoredPosition = tempTextPanelRectTransform.anchoredPosition;
                tempTextPanel.sizeDelta = tempTextPanelRectTransform.sizeDelta;
                tempTextPanel.BackGroundColor = tempTextPanelRectTransform.GetComponent<Image>().color;
                var tempTMProEditText = tempTextPanelRectTransform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();
                tempTextPanel.FontColor = tempTMProEditText.color;
                tempTextPanel.fontsize = ((int)tempTMProEditText.fontSize);
                tempTextPanel.fontStyle = tempTMProEditText.fontStyle;
                tempTextPanel.text = tempTMProEditText.text;
                if (tempTMProEditText.font == drawTextController.Fonts[1])
                {
                    tempTextPanel.fontUsed = 1;
                }
                else if (tempTMProEditText.font == drawTextController.Fonts[2])
                {
                    tempTextPanel.fontUsed = 2;
                }
                staticDrawing.listOfTextPanels.Add(tempTextPanel);
                //Static TextPanel Addition

            }
            else if (tempTransform.GetComponent<DeactivatePeekANDHidePanels>().isHideComponent)
            {
                HidePanel tempHidePanelElement = new HidePanel();
                tempHidePanelElement.anchoredPosition = myDrawable.staticRawImage.transform.GetChild(i).GetComponent<RectTransform>().anchoredPosition;
                tempHidePanelElement.sizeDelta = myDrawable.staticRawImage.transform.GetChild(i).GetComponent<RectTransform>().sizeDelta;
                staticDrawing.listOfHidePanels.Add(tempHidePanelElement);
            }
        }
        pageDrawing.staticDrawing = staticDrawing;
        yield return null;

        NotePadDrawing notePadDrawing = new NotePadDrawing();
        // The current notepad page's texture and on-screen items are put away into their stores
        // first, as in MouseIconPressed, so the loop below also sees that page's latest edits.
        notePadManager.StoreExistingPage();
        notePadManager.MoveAllChildrenToContainer(notePadManager.pageIndex);
        // Loops over the item containers and reads notePadPages[i] for the same i, so the two
        // lists must stay the same length. Page i's texture goes to "<buildIndex>-np-<i>.png".
        for (int i = 0; i < notePadManager.ListOfItemContainers.Count; i++)
        {
            NotePadPage tempNotePad = new NotePadPage();
            tempBool = myDrawable.DoesImageHaveTexture(notePadManager.notePadPages[i]);
            if (tempBool)
            {
                tempNotePad.hasTexture = tempBool;
                myXMLManager.SaveTEMPImage(notePadManager.notePadPages[i], buildindex + "-np-" + i + ".png");
            }

            for (int j = 0; j < notePadManager.ListOfItemContainers[i].childCount; j++)
            {
                Transform tempTransform = notePadManager.ListOfItemContainers[i].GetChild(j);
                if (tempTransform.GetComponent<WWWDrawButton>())
                {
                    WebLink tempWebLink = new WebLink();
                    tempWebLink.anchoredPosition = tempTransform.GetComponent<RectTransform>().anchoredPosition;
                    tempWebLink.webAddress = tempTransform.GetComponent<WWWDrawButton>().WebAddress;
                    tempNotePad.listOfWebLinks.Add(tempWebLink);
                }
                else if (tempTransform.GetComponent<DraggableDrawingText>())
                {
                    //Notepad TextPanel Addition

                    RectTransform tempTextPanelRectTransform = tempTransform.GetComponent<RectTransform>();
                    TextPanel tempTextPanel = new TextPanel();
                    tempTextPanel.anchoredPosition = tempTextPanelRectTransform.anchoredPosition;
                    tempTextPanel.sizeDelta = tempTextPanelRectTransform.sizeDelta;
                    tempTextPanel.BackGroundColor = tempTextPanelRectTransform.GetComponent<Image>().color;
                    var tempTMProEditText = tempTextPanelRectTransform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();
                    tempTextPanel.FontColor = tempTMProEditText.color;
                    tempTextPanel.fontsize = ((int)tempTMProEditText.fontSize);
                    tempTextPanel.fontStyle = tempTMProEditText.fontStyle;
                    tempTextPanel.text = tempTMProEditText.text;
                    if (tempTMProEditText.font == drawTextController.Fonts[1])
                    {
                        tempTextPanel.fontUsed = 1;
                    }
                    else if (tempTMProEditText.font == drawTextController.Fonts[2])
                    {
                        tempTextPanel.fontUsed = 2;
                    }
                    tempNotePad.listOfTextPanels.Add(tempTextPanel);
                    //Notepad TextPanel Addition

                }
                else
                {
                    if (tempTransform.GetComponent<DeactivatePeekANDHidePanels>().isHideComponent)
                    {
                        HidePanel tempHidePanelElement = new HidePanel();
                        tempHidePanelElement.anchoredPosition = tempTransform.GetComponent<RectTransform>().anchoredPosition;
                        tempHidePanelElement.sizeDelta = tempTransform.GetComponent<RectTransform>().sizeDelta;
                        tempNotePad.listOfHidePanels.Add(tempHidePanelElement);
                    }
                    else
                    {
                        PeekPanel tempHidePanelElement = new PeekPanel();
                        tempHidePanelElement.anchoredPosition = tempTransform.GetComponent<RectTransform>().anchoredPosition;
                        tempHidePanelElement.sizeDelta = tempTransform.GetComponent<RectTransform>().sizeDelta;
                        tempNotePad.peekPanel = tempHidePanelElement;
                    }

                }
            }
            notePadDrawing.listOfNotePadPages.Add(tempNotePad);
            yield return null;
        }
        pageDrawing.notePadDrawing = notePadDrawing;
        // A new build index is appended to both parallel lists together, which keeps positions
        // aligned for the lookup in DisplayCurrentPageDrawings. A known index has its PageDrawing
        // replaced in place.
        int forLoopNumberBuildIDList = myXMLManager.bookData.listOfPageBuildID.IndexOf(buildindex);
        if (forLoopNumberBuildIDList == -1)
        {

            myXMLManager.bookData.listOfPageBuildID.Add(buildindex);
            myXMLManager.bookData.listOfPageDrawing.Add(pageDrawing);
        }
        else
        {
            myXMLManager.bookData.listOfPageDrawing[forLoopNumberBuildIDList] = pageDrawing;
        }
        yield return null;
        // Marks the snapshot as finished for code that waits on LoadingPageComplete.
        gameMaster.LoadingPageComplete = true;


    }
    #endregion


    /// <summary>
    /// Builds the same PageDrawing snapshot as StorePageToXML and yields at the same points. When
    /// the scrollable texture is empty it only leaves hasTexture false and does not delete a file.
    /// After updating bookData, if SaveToFileAfter is set, it writes the book under FileName
    /// through SaveBookDrawings and lights the indicator, which now finds the page.
    /// LoadingPageComplete is set at the very end either way.
    /// </summary>
    public IEnumerator StorePageToXMLAndThenSave(bool SaveToFileAfter, string FileName)
    {
        int buildindex = gameMaster.pageManager.gameObject.scene.buildIndex;
        PageDrawing pageDrawing = new PageDrawing();
        ScrollableDrawing scrollableDrawing = new ScrollableDrawing();

        // hasTexture is only ever set to true here; for an empty texture it keeps its default.
        bool tempBool = myDrawable.DoesImageHaveTexture(myDrawable.scrollableTexture);
        if (tempBool)
        {
            scrollableDrawing.hasTexture = tempBool;
            myXMLManager.SaveTEMPImage(myDrawable.scrollableTexture, buildindex + "-Scrollable.png");
        }

        for (int i = 0; i < myDrawable.scrollableRawImage.transform.childCount; i++)
        {
            Transform tempTransform = myDrawable.scrollableRawImage.transform.GetChild(i);
            if (tempTransform.GetComponent<WWWDrawButton>())
            {
                WebLink tempWebLink = new WebLink();
                tempWebLink.anchoredPosition = tempTransform.GetComponent<RectTransform>().anchoredPosition;
                tempWebLink.webAddress = tempTransform.GetComponent<WWWDrawButton>().WebAddress;
                scrollableDrawing.listOfWebLinks.Add(tempWebLink);
            }
            else if (tempTransform.GetComponent<DraggableDrawingText>())
            {
                //Scrollable TextPanel Addition
                RectTransform tempTextPanelRectTransform = tempTransform.GetComponent<RectTransform>();
                TextPanel tempTextPanel = new TextPanel();
                tempTextPanel.anchoredPosition = tempTextPanelRectTransform.anchoredPosition;
                tempTextPanel.sizeDelta = tempTextPanelRectTransform.sizeDelta;
                tempTextPanel.BackGroundColor = tempTextPanelRectTransform.GetComponent<Image>().color;
                var tempTMProEditText = tempTextPanelRectTransform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();
                tempTextPanel.FontColor = tempTMProEditText.color;
                tempTextPanel.fontsize = ((int)tempTMProEditText.fontSize);
                tempTextPanel.fontStyle = tempTMProEditText.fontStyle;
                tempTextPanel.text = tempTMProEditText.text;
                if (tempTMProEditText.font == drawTextController.Fonts[1])
                {
                    tempTextPanel.fontUsed = 1;
                }
                else if (tempTMProEditText.font == drawTextController.Fonts[2])
                {
                    tempTextPanel.fontUsed = 2;
                }

                scrollableDrawing.listOfTextPanels.Add(tempTextPanel);
                //Scrollable TextPanel Addition

            }
            else
            {
                // As in StorePageToXML, any child that is not a link or a text panel must carry
                // DeactivatePeekANDHidePanels.
                if (tempTransform.GetComponent<DeactivatePeekANDHidePanels>().isHideComponent)
                {
                    HidePanel tempHidePanelElement = new HidePanel();
                    tempHidePanelElement.anchoredPosition = tempTransform.GetComponent<RectTransform>().anchoredPosition;
                    tempHidePanelElement.sizeDelta = tempTransform.GetComponent<RectTransform>().sizeDelta;
                    scrollableDrawing.listOfHidePanels.Add(tempHidePanelElement);
                }
                else
                {
                    PeekPanel tempHidePanelElement = new PeekPanel();
                    tempHidePanelElement.anchoredPosition = tempTransform.GetComponent<RectTransform>().anchoredPosition;
                    tempHidePanelElement.sizeDelta = tempTransform.GetComponent<RectTransform>().sizeDelta;
                    scrollableDrawing.peekPanel = tempHidePanelElement;
                }
            }
        }
        pageDrawing.scrollableDrawing = scrollableDrawing;
        yield return null;

        StaticDrawing staticDrawing = new StaticDrawing();

        tempBool = myDrawable.DoesImageHaveTexture(myDrawable.staticTexture);
        if (tempBool)
        {
            staticDrawing.hasTexture = tempBool;
            myXMLManager.SaveTEMPImage(myDrawable.staticTexture, buildindex + "-Static.png");
        }

        for (int i = 0; i < myDrawable.staticRawImage.transform.childCount; i++)
        {
            Transform tempTransform = myDrawable.staticRawImage.transform.GetChild(i);
            if (tempTransform.GetComponent<WWWDrawButton>())
            {
                WebLink tempWebLink = new WebLink();
                tempWebLink.anchoredPosition = myDrawable.staticRawImage.transform.GetChild(i).GetComponent<RectTransform>().anchoredPosition;
                tempWebLink.webAddress = myDrawable.staticRawImage.transform.GetChild(i).GetComponent<WWWDrawButton>().WebAddress;
                staticDrawing.listOfWebLinks.Add(tempWebLink);
            }
            else if (tempTransform.GetComponent<DraggableDrawingText>())
            {
                //Static TextPanel Addition
                var tempTextPanelRectTransform = tempTransform.GetComponent<RectTransform>();
                TextPanel tempTextPanel = new TextPanel();
                tempTextPanel.anchoredPosition = tempTextPanelRectTransform.anchoredPosition;
                tempTextPanel.sizeDelta = tempTextPanelRectTransform.sizeDelta;
                tempTextPanel.BackGroundColor = tempTextPanelRectTransform.GetComponent<Image>().color;
                var tempTMProEditText = tempTextPanelRectTransform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();
                tempTextPanel.FontColor = tempTMProEditText.color;
                tempTextPanel.fontsize = ((int)tempTMProEditText.fontSize);
                tempTextPanel.fontStyle = tempTMProEditText.fontStyle;
                tempTextPanel.text = tempTMProEditText.text;
                if (tempTMProEditText.font == drawTextController.Fonts[1])
                {
                    tempTextPanel.fontUsed = 1;
                }
                else if (tempTMProEditText.font == drawTextController.Fonts[2])
                {
                    tempTextPanel.fontUsed = 2;
                }

                staticDrawing.listOfTextPanels.Add(tempTextPanel);
                //Static TextPanel Addition

            }
            else if (tempTransform.GetComponent<DeactivatePeekANDHidePanels>().isHideComponent)
            {
                HidePanel tempHidePanelElement = new HidePanel();
                tempHidePanelElement.anchoredPosition = myDrawable.staticRawImage.transform.GetChild(i).GetComponent<RectTransform>().anchoredPosition;
                tempHidePanelElement.sizeDelta = myDrawable.staticRawImage.transform.GetChild(i).GetComponent<RectTransform>().sizeDelta;
                staticDrawing.listOfHidePanels.Add(tempHidePanelElement);
            }

        }
        pageDrawing.staticDrawing = staticDrawing;
        yield return null;

        NotePadDrawing notePadDrawing = new NotePadDrawing();
        // The current notepad page is put away before its container is read, so the saved data
        // includes edits made on that page.
        notePadManager.StoreExistingPage();
        notePadManager.MoveAllChildrenToContainer(notePadManager.pageIndex);
        for (int i = 0; i < notePadManager.ListOfItemContainers.Count; i++)
        {
            NotePadPage tempNotePad = new NotePadPage();
            tempBool = myDrawable.DoesImageHaveTexture(notePadManager.notePadPages[i]);
            if (tempBool)
            {
                tempNotePad.hasTexture = tempBool;
                myXMLManager.SaveTEMPImage(notePadManager.notePadPages[i], buildindex + "-np-" + i + ".png");
            }
            for (int j = 0; j < notePadManager.ListOfItemContainers[i].childCount; j++)
            {
                Transform tempTransform = notePadManager.ListOfItemContainers[i].GetChild(j);
                if (tempTransform.GetComponent<WWWDrawButton>())
                {
                    WebLink tempWebLink = new WebLink();
                    tempWebLink.anchoredPosition = tempTransform.GetComponent<RectTransform>().anchoredPosition;
                    tempWebLink.webAddress = tempTransform.GetComponent<WWWDrawButton>().WebAddress;
                    tempNotePad.listOfWebLinks.Add(tempWebLink);
                }
                else if (tempTransform.GetComponent<DraggableDrawingText>())
                {
                    //Notepad TextPanel Addition

                    RectTransform tempTextPanelRectTransform = tempTransform.GetComponent<RectTransform>();
                    TextPanel tempTextPanel = new TextPanel();
                    tempTextPanel.anchoredPosition = tempTextPanelRectTransform.anchoredPosition;
                    tempTextPanel.sizeDelta = tempTextPanelRectTransform.sizeDelta;
                    tempTextPanel.BackGroundColor = tempTextPanelRectTransform.GetComponent<Image>().color;
                    var tempTMProEditText = tempTextPanelRectTransform.GetChild(1).GetChild(0).GetChild(2).GetComponent<TMP_Text>();
                    tempTextPanel.FontColor = tempTMProEditText.color;
                    tempTextPanel.fontsize = ((int)tempTMProEditText.fontSize);
                    tempTextPanel.fontStyle = tempTMProEditText.fontStyle;
                    tempTextPanel.text = tempTMProEditText.text;
                    if (tempTMProEditText.font == drawTextController.Fonts[1])
                    {
                        tempTextPanel.fontUsed = 1;
                    }
                    else if (tempTMProEditText.font == drawTextController.Fonts[2])
                    {
                        tempTextPanel.fontUsed = 2;
                    }

                    tempNotePad.listOfTextPanels.Add(tempTextPanel);
                    //Notepad TextPanel Addition

                }
                else
                {
                    if (tempTransform.GetComponent<DeactivatePeekANDHidePanels>().isHideComponent)
                    {
                        HidePanel tempHidePanelElement = new HidePanel();
                        tempHidePanelElement.anchoredPosition = tempTransform.GetComponent<RectTransform>().anchoredPosition;
                        tempHidePanelElement.sizeDelta = tempTransform.GetComponent<RectTransform>().sizeDelta;
                        tempNotePad.listOfHidePanels.Add(tempHidePanelElement);
                    }
                    else
                    {
                        PeekPanel tempHidePanelElement = new PeekPanel();
                        tempHidePanelElement.anchoredPosition = tempTransform.GetComponent<RectTransform>().anchoredPosition;
                        tempHidePanelElement.sizeDelta = tempTransform.GetComponent<RectTransform>().sizeDelta;
                        tempNotePad.peekPanel = tempHidePanelElement;
                    }

                }

            }
            notePadDrawing.listOfNotePadPages.Add(tempNotePad);
            yield return null;
        }
        pageDrawing.notePadDrawing = notePadDrawing;
        int forLoopNumberBuildIDList = myXMLManager.bookData.listOfPageBuildID.IndexOf(buildindex);
        if (forLoopNumberBuildIDList == -1)
        {

            myXMLManager.bookData.listOfPageBuildID.Add(buildindex);
            myXMLManager.bookData.listOfPageDrawing.Add(pageDrawing);
        }
        else
        {
            myXMLManager.bookData.listOfPageDrawing[forLoopNumberBuildIDList] = pageDrawing;
        }
        yield return null;
        // The book is written only after bookData holds this page, so the file includes the
        // snapshot just taken.
        if (SaveToFileAfter)
        {
            myXMLManager.SaveBookDrawings(FileName);
            LightUpIndicatorIfTheCurrentPageIsSaved();
        }
        gameMaster.LoadingPageComplete = true;

    }

    /// <summary>
    /// Encodes drawable_texture as PNG and writes it to TempDrawings/&lt;buildIndex&gt;.png under
    /// persistentDataPath, creating the folder if needed. For example, build index 3 writes
    /// TempDrawings/3.png.
    /// </summary>
    public void SaveTemp()

    {
        byte[] bytes = myDrawable.drawable_texture.EncodeToPNG();

        string DirPath = Application.persistentDataPath + "/TempDrawings";
        if (!Directory.Exists(DirPath))
        {
            Directory.CreateDirectory(DirPath);
        }
        File.WriteAllBytes(Application.persistentDataPath +
            "/TempDrawings/" + gameMaster.pageManager.gameObject.scene.buildIndex + ".png"
            , bytes);
    }

    /// <summary>
    /// Prepares a freshly loaded scene. Undo and redo start disabled. Only when the scene is a task
    /// and toolbars are shown does it connect Drawable2 and reset the main step counters. It then
    /// waits frame by frame until CalculatingDimentions is false, creates the notepad and passes
    /// the textures to the raw images, and last calls DisplayCurrentPageDrawings. The restore comes
    /// last because it loads PNGs into those same textures.
    /// </summary>
    public IEnumerator ExecuteTasksForNewScene(bool isTask, bool showToolbar)
    {
        myDrawable.undoButton.raycastTarget = false;
        myDrawable.undoButton.color = opaqueWhite;
        myDrawable.redoButton.raycastTarget = false;
        myDrawable.redoButton.color = opaqueWhite;
        // Bitwise & on two bools evaluates both and gives the same result as &&.
        if (isTask & showToolbar)
        {
            ExecuteFirstRoundCalculations();

            myDrawable.stepsTaken_main = 0;
            myDrawable.undoCounter_main = 0;

            while (myDrawable.CalculatingDimentions)
            {
                yield return null;
            }
            notePadManager.InstantiateNotePad();
            myDrawable.PassTheTexturesToRawImages();

            DisplayCurrentPageDrawings();
        }
    }




    /// <summary>
    /// Needs a selected web link. It stores the typed address, closes the panel, puts the link's
    /// sprite back to normal and clears the selection.
    /// </summary>
    public void AssignWebAddressToSelectedWebLink(TMP_Text inputText)
    {
        SelectedWebButton.WebAddress = inputText.text;
        CloseLastOpenPanel();
        SelectedWebButton.GetComponent<Image>().sprite = SelectedWebButton.normal;
        SelectedWebButton = null;
    }

    /// <summary>
    /// Stores the typed address on the selected link and opens it with Application.OpenURL. The
    /// link stays selected and the panel stays open.
    /// </summary>
    public void GoButtonPressedForWebLink(TMP_Text inputText)
    {
        SelectedWebButton.WebAddress = inputText.text;
        Application.OpenURL(inputText.text);

    }
    /// <summary>
    /// Needs a selected web link. The panel is closed before the link object is destroyed and the
    /// reference cleared.
    /// </summary>
    public void DeleteSelectedWebLink()
    {
        CloseLastOpenPanel();
        Destroy(SelectedWebButton.gameObject);
        SelectedWebButton = null;
    }

    /// <summary>
    /// Fills the input field that is child 0 of secondary panel 6 with the given address.
    /// </summary>
    public void UpdateTheWebAddressInWindow(string webAddress)
    {
        SecondaryPanels[6].transform.GetChild(0).GetComponent<TMP_InputField>().text = webAddress;
    }

    /// <summary>
    /// The previously selected link goes back to its normal sprite before the new one takes its
    /// place. Passing the link that is already selected resets its own sprite.
    /// </summary>
    public void NewSelectedWebButton(WWWDrawButton newWebButton)
    {
        if (SelectedWebButton != null)
        {
            SelectedWebButton.GetComponent<Image>().sprite = SelectedWebButton.normal;
        }
        SelectedWebButton = newWebButton;
    }

    /// <summary>
    /// The previous text panel is deselected, then drawTextController is pointed at the new panel's
    /// display text (child 0) and input field (child 1). Later styling affects the new panel only.
    /// </summary>
    public void NewSelectedTextPanel(GameObject newTextPanel)
    {
        if (SelectedTextPanel != null)
        {
            SelectedTextPanel.GetComponent<DeactivateTextPanelContols>().DeSelect();
        }
        myDrawable.drawTextController.myText = newTextPanel.transform.GetChild(0).GetComponent<TMP_Text>();
        myDrawable.drawTextController.myInput = newTextPanel.transform.GetChild(1).GetComponent<TMP_InputField>();
        SelectedTextPanel = newTextPanel;

    }
    /// <summary>
    /// Toggles a secondary panel. If the same panel is open, it closes unless
    /// IfAlreadyOpenLeaveItAlone is true. For example, with panel 4 open, OpenPanel(4, true) leaves
    /// it and OpenPanel(4, false) closes it. If another panel is open, it closes with animation
    /// before the requested one opens.
    /// </summary>
    public void OpenPanel(int SecondaryPanelId, bool IfAlreadyOpenLeaveItAlone)
    {
        if (LastPanelOpened)
        {
            if (LastPanelOpened == SecondaryPanels[SecondaryPanelId])
            {
                if (IfAlreadyOpenLeaveItAlone == false)
                {
                    LastPanelOpened.CloseMyPanel();
                    LastPanelOpened = null;
                }

            }
            else
            {
                LastPanelOpened.CloseMyPanel();
                SecondaryPanels[SecondaryPanelId].OpenMyPanel();
                LastPanelOpened = SecondaryPanels[SecondaryPanelId];
            }
        }
        else
        {
            SecondaryPanels[SecondaryPanelId].OpenMyPanel();
            LastPanelOpened = SecondaryPanels[SecondaryPanelId];
        }
    }
    /// <summary>
    /// Value 0, the mouse, restores the default cursor. Any other value is passed as the tool
    /// number, which matches DrawButtonPressed's numbering because whiteboardCursor is cast from
    /// drawType.
    /// </summary>
    public void ChangeTheCursor()
    {
        int tempPos = (int)whiteboardCursor;
        switch (tempPos)
        {
            case 0:
                CursorControllerStatic.CursorToDefault();
                break;
            default:
                CursorControllerStatic.SetToWhiteBoardCursor(tempPos);
                break;
        }
    }

    /// <summary>
    /// Clears the button stored at the current cursor's index and skips empty slots. The cursor
    /// value must stay below the array length of 10.
    /// </summary>
    public void DeselectTheLastButtonSelection()
    {
        if (whiteBoardButtons[(int)whiteboardCursor] != null)
        {
            whiteBoardButtons[(int)whiteboardCursor].ButtonDeselected();
        }
    }

    /// <summary>
    /// Clears slot 0, the mouse button, whatever tool is active.
    /// </summary>
    public void DeselectTheMouseButton()
    {
        whiteBoardButtons[0].ButtonDeselected();
    }

    /// <summary>
    /// Loads a PNG from TempSave into a Drawable2 texture picked by panelID: 0 is scrollable, 1 is
    /// static, 2 is notepad. A missing file or any other panelID leaves every texture as it was.
    /// LoadImage replaces the texture's size and pixels with the PNG's, and Apply uploads the
    /// result.
    /// </summary>
    public void ApplyTextureFromPath(int panelID, string secondPartOfName)//0 = scrollable,1 = static,2 = notepad
    {
        if (panelID == 0)
        {
            string path = Application.persistentDataPath + "/TempSave/" + secondPartOfName;
            if (File.Exists(path))
            {
                byte[] bytes;
                bytes = File.ReadAllBytes(path);
                myDrawable.scrollableTexture.LoadImage(bytes);
                myDrawable.scrollableTexture.Apply();
                return;
            }
        }
        else if (panelID == 1)
        {
            string path = Application.persistentDataPath + "/TempSave/" + secondPartOfName;
            if (File.Exists(path))
            {

                byte[] bytes;
                bytes = File.ReadAllBytes(path);
                myDrawable.staticTexture.LoadImage(bytes);
                myDrawable.staticTexture.Apply();
                return;
            }

        }
        else if (panelID == 2)
        {
            string path = Application.persistentDataPath + "/TempSave/" + secondPartOfName;
            if (File.Exists(path))
            {

                byte[] bytes;
                bytes = File.ReadAllBytes(path);
                myDrawable.notePadTexture.LoadImage(bytes);
                myDrawable.notePadTexture.Apply();
            }

        }
    }
}
