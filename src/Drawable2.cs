/*
 * Keeps three drawable textures (the scrollable area, the static area and the notepad) and routes
 * DrawSurface2's pointer events to them. A press either places a prefab item at the pointer or
 * starts a stroke by setting strokeImage, drawable_texture and the brush's colour and width; each
 * drag then stamps a line segment through current_brush. Release turns the stroke into a history
 * snapshot, either for the main page or for the open notepad page's block. Undo and redo copy a
 * stored snapshot back into the textures. CalculateDimentions must finish and
 * PassTheTexturesToRawImages must run before drawing, because strokes read the texture from the
 * RawImage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FreeDraw
{
    /// <summary>
    /// The page's drawing: one texture for the scrollable area, one for the static area and one for
    /// the notepad. The selected tool draws a stroke (pen, marker, eraser) on the texture under the
    /// pointer, or places an item (text panel, hide or peek panel, web link) there. Every finished
    /// stroke is an undo step; the main page keeps its steps here, each notepad page in its block.
    /// </summary>
    public class Drawable2 : MonoBehaviour
    {
        public RawImage scrollableRawImage;
        public RawImage staticRawImage;
        public RectTransform ScrollAreaRect;
        public Scrollbar ScrollBar1;
        /// <summary>
        /// True only while CalculateDimentions is running, from its start until the frame after,
        /// when the textures are rebuilt.
        /// </summary>
        public bool CalculatingDimentions;
        public DrawTools SelectedDrawTool;
        /// <summary>Draws at a screen point; null while no brush is chosen.</summary>
        public Action<Vector2> current_brush;
        public Image undoButton;
        public Image redoButton;
        /// <summary>
        /// The snapshot shown is at stepsTaken_main - undoCounter_main: stepsTaken_main is the
        /// newest snapshot's index and undoCounter_main is how many steps have been undone; for
        /// example, 3 strokes then 1 undo gives 3 and 1, showing index 2.
        /// </summary>
        public int undoCounter_main;
        public int stepsTaken_main;
        public List<NotepadBlock> notepadBlocks = new List<NotepadBlock>();
        public GameObject WWWLinkPrefab;
        public GameObject HidePanelPrefab;
        public GameObject PeekPanelPrefab;
        public GameObject TextPanelPrefab;
        public Texture2D scrollableTexture;
        public Texture2D staticTexture;
        public Texture2D notePadTexture;
        /// <summary>The texture drawn on last.</summary>
        public Texture2D drawable_texture;
        /// <summary>
        /// Index 0 holds the blank page; the two lists are trimmed, added to and reset together, so
        /// one index names the whole main page.
        /// </summary>
        public List<Color32[]> undoStepsScrollable = new List<Color32[]>();
        public List<Color32[]> undoStepsStatic = new List<Color32[]>();
        public DrawTextController drawTextController;
        public bool weNeedToSaveTempCanvas;
        public NotePadManager notePadManager;
        public WhiteboardInteraction whiteboardInteraction;
        public Color penColour = Color.black;
        public int penWidth = 3;
        public Color markerColour = new Color(1, 0.92f, 0.016f, 0.5f);
        public int markerWidth = 12;
        public int eraserWidth = 24;
        // The option panels' buttons: a swatch gives its colour (the marker keeps its see-through alpha), a size button its width.
        public void SetPenColour(Image swatch) { penColour = swatch.color; }
        public void SetMarkerColour(Image swatch) { markerColour = new Color(swatch.color.r, swatch.color.g, swatch.color.b, markerColour.a); }
        public void SetPenWidth(int width) { penWidth = width; }
        public void SetMarkerWidth(int width) { markerWidth = width; }
        public void SetEraserWidth(int width) { eraserWidth = width; }

        /// <summary>
        /// strokeImage is non-null only between a press that starts a stroke and its release;
        /// lastPixel is the previous stamp's centre in texture pixels.
        /// </summary>
        private RawImage strokeImage;
        private Vector2 lastPixel;
        private Color32 brushColour;
        private int brushWidth;

        /// <summary>Makes the textures the size of their areas, a frame after the page's layout is done.</summary>
        public IEnumerator CalculateDimentions()
        {
            CalculatingDimentions = true;
            // Waiting one frame lets the layout give the RawImages their real sizes before the
            // textures are sized from them.
            yield return null;
            scrollableTexture = Blank(scrollableRawImage);
            staticTexture = Blank(staticRawImage);
            notePadTexture = Blank(notePadManager.notePadRawImage);
            // The histories restart from the new textures; the notepad blocks' histories are left
            // as they are.
            undoStepsScrollable = new List<Color32[]> { scrollableTexture.GetPixels32() };
            undoStepsStatic = new List<Color32[]> { staticTexture.GetPixels32() };
            CalculatingDimentions = false;
        }

        private static Texture2D Blank(RawImage area)
        {
            Rect rect = area.rectTransform.rect;
            // Sizes are truncated, so 399.7 becomes 399, and are kept at least 1 so a zero-size
            // area still gets a 1x1 texture.
            return new Texture2D(Mathf.Max(1, (int)rect.width), Mathf.Max(1, (int)rect.height), TextureFormat.ARGB32, false);
        }

        public void PassTheTexturesToRawImages()
        {
            scrollableRawImage.texture = scrollableTexture;
            staticRawImage.texture = staticTexture;
            notePadManager.notePadRawImage.texture = notePadTexture;
        }

        public void SetBrushToNothing() { Select(DrawTools.None, null); }
        public void SetPenBrush() { Select(DrawTools.Pen, Stroke); }
        public void SetMarker() { Select(DrawTools.Marker, Stroke); }
        public void SetErasor() { Select(DrawTools.Eraser, Stroke); }
        public void SetTextPanel() { Select(DrawTools.TextPanel, null); }
        public void SetHidePanel() { Select(DrawTools.HidePanel, null); }
        public void SetPeekPanel() { Select(DrawTools.PeekPanel, null); }
        public void SetWWWLink() { Select(DrawTools.WWWLink, null); }

        private void Select(DrawTools tool, Action<Vector2> brush)
        {
            SelectedDrawTool = tool;
            current_brush = brush;
        }

        /// <summary>A press on a drawing area: a stroke begins, or the selected item is placed there.</summary>
        public void PointerPressed(RawImage area, Vector2 screenPoint)
        {
            // The null camera suits an overlay canvas; the local point is relative to the area's
            // pivot, which is where a placed item is put.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(area.rectTransform, screenPoint, null, out Vector2 local);
            // Only the four item tools have a prefab; every other tool gives null and is handled
            // as a possible stroke.
            GameObject prefab = SelectedDrawTool == DrawTools.TextPanel ? TextPanelPrefab : SelectedDrawTool == DrawTools.HidePanel ? HidePanelPrefab
                : SelectedDrawTool == DrawTools.PeekPanel ? PeekPanelPrefab : SelectedDrawTool == DrawTools.WWWLink ? WWWLinkPrefab : null;
            if (prefab != null)
            {
                // The item is parented to the area, so it moves with that area and RemoveItems
                // deletes it.
                GameObject item = Instantiate(prefab, area.transform);
                item.transform.localPosition = local;
                if (item.GetComponent<DeactivateTextPanelContols>()) { item.GetComponent<DeactivateTextPanelContols>().Select(); }
                if (item.GetComponent<DeactivatePeekANDHidePanels>()) { item.GetComponent<DeactivatePeekANDHidePanels>().SelectedItem(); }
                if (item.GetComponent<WWWDrawButton>()) { item.GetComponent<WWWDrawButton>().Select(); }
                if (SelectedDrawTool == DrawTools.PeekPanel) { item.GetComponent<PeekCoverScreen>().CoverNonPeekArea(); }
                // Placing an item leaves strokeImage null, so the drags and release of this press
                // draw nothing and add no undo step.
                return;
            }
            // None and the item tools have no brush, so a press with None does nothing.
            if (current_brush == null) { return; }
            strokeImage = area;
            // This cast needs PassTheTexturesToRawImages to have run. ToPixel reads strokeImage
            // and drawable_texture, so both are set before it is called.
            drawable_texture = (Texture2D)area.texture;
            // Any brush tool other than Pen or Marker, which in practice is Eraser, paints fully
            // transparent pixels at the eraser width.
            brushColour = SelectedDrawTool == DrawTools.Pen ? penColour : SelectedDrawTool == DrawTools.Marker ? markerColour : (Color32)Color.clear;
            brushWidth = SelectedDrawTool == DrawTools.Pen ? penWidth : SelectedDrawTool == DrawTools.Marker ? markerWidth : eraserWidth;
            // Starting lastPixel at the press point makes the first Stroke call stamp just a dot,
            // because the distance is 0, steps is 1, and both stamps land on the same centre.
            lastPixel = ToPixel(screenPoint);
            current_brush(screenPoint);
        }

        public void PointerDragged(Vector2 screenPoint)
        {
            if (strokeImage != null && current_brush != null) { current_brush(screenPoint); }
        }

        /// <summary>The stroke ends and becomes an undo step of its surface.</summary>
        public void PointerReleased()
        {
            if (strokeImage == null) { return; }
            // Either main area records a main-page step; any other area counts as the notepad,
            // whose block is found from pageIndex, which is 1-based.
            if (strokeImage == scrollableRawImage || strokeImage == staticRawImage)
            {
                AddStep(undoStepsScrollable, undoStepsStatic, ref stepsTaken_main, ref undoCounter_main);
            }
            else
            {
                NotepadBlock block = notepadBlocks[notePadManager.pageIndex - 1];
                AddStep(block.steps, null, ref block.stepsTaken, ref block.undoCounter);
            }
            // Clearing strokeImage stops further drags from drawing, and a second release adds no
            // step.
            strokeImage = null;
            weNeedToSaveTempCanvas = true;
            RefreshUndoButtons();
        }

        private void AddStep(List<Color32[]> first, List<Color32[]> second, ref int stepsTaken, ref int undoCounter)
        {
            int current = stepsTaken - undoCounter;
            // Snapshots after the shown one, the redo states, are dropped; for example, with
            // stepsTaken 3 and undoCounter 1, current is 2 and index 3 of the four entries is
            // removed before the new one is added.
            first.RemoveRange(current + 1, first.Count - current - 1);
            if (second == null) { first.Add(notePadTexture.GetPixels32()); }
            else
            {
                second.RemoveRange(current + 1, second.Count - current - 1);
                // Both main textures are stored even though only one was drawn on, which keeps the
                // lists in step.
                first.Add(scrollableTexture.GetPixels32());
                second.Add(staticTexture.GetPixels32());
            }
            stepsTaken = current + 1;
            // The new snapshot becomes the newest one, and a zero undoCounter turns redo off.
            undoCounter = 0;
        }

        /// <summary>Draws a line of the brush's width and colour from the last point to this one.</summary>
        private void Stroke(Vector2 screenPoint)
        {
            Vector2 pixel = ToPixel(screenPoint);
            Texture2D texture = drawable_texture;
            // The whole texture is read once, stamped in memory and written back with a single
            // upload.
            Color32[] pixels = texture.GetPixels32();
            float distance = Vector2.Distance(lastPixel, pixel);
            // The number of stamps follows the pixel distance, so stamps are at most one pixel
            // apart; for example, going from (10,10) to (13,14) is a distance of 5, which gives 5
            // steps and six stamps including both ends.
            int steps = Mathf.Max(1, Mathf.CeilToInt(distance));
            // Integer halving: width 3 gives radius 1, 12 gives 6 and 1 gives 0, which is a
            // single-pixel dot.
            int radius = brushWidth / 2;
            for (int s = 0; s <= steps; s++)
            {
                Vector2 centre = Vector2.Lerp(lastPixel, pixel, (float)s / steps);
                for (int x = (int)centre.x - radius; x <= (int)centre.x + radius; x++)
                    for (int y = (int)centre.y - radius; y <= (int)centre.y + radius; y++)
                        if (x >= 0 && y >= 0 && x < texture.width && y < texture.height && (x - centre.x) * (x - centre.x) + (y - centre.y) * (y - centre.y) <= radius * radius + 0.5f)
                            pixels[y * texture.width + x] = brushColour;
            }
            texture.SetPixels32(pixels);
            texture.Apply();
            lastPixel = pixel;
        }

        private Vector2 ToPixel(Vector2 screenPoint)
        {
            RectTransform rectTransform = strokeImage.rectTransform;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, null, out Vector2 local);
            Rect rect = rectTransform.rect;
            // The point is measured from the rect's lower-left corner and scaled to the texture;
            // for example, with a 400x200 centre-pivot rect and a 400x200 texture, the local point
            // (0,0) maps to pixel (200,100).
            return new Vector2((local.x - rect.x) / rect.width * drawable_texture.width, (local.y - rect.y) / rect.height * drawable_texture.height);
        }

        /// <summary>Goes back one step on the surface in use: the notepad page while it is open, else the main page.</summary>
        public void Undo() { Step(1); }
        public void Redo() { Step(-1); }

        private void Step(int direction)
        {
            // Undo and redo choose the notepad by whether its canvas is enabled, while
            // PointerReleased chooses by which area was drawn on.
            if (whiteboardInteraction.NotePadCanvas.enabled)
            {
                NotepadBlock block = notepadBlocks[notePadManager.pageIndex - 1];
                if (!Move(ref block.undoCounter, block.stepsTaken, direction)) { return; }
                // With stepsTaken 2, an undo from 0 raises undoCounter to 1 and restores index 1.
                notePadTexture.SetPixels32(block.steps[block.stepsTaken - block.undoCounter]);
                notePadTexture.Apply();
            }
            else
            {
                if (!Move(ref undoCounter_main, stepsTaken_main, direction)) { return; }
                scrollableTexture.SetPixels32(undoStepsScrollable[stepsTaken_main - undoCounter_main]);
                staticTexture.SetPixels32(undoStepsStatic[stepsTaken_main - undoCounter_main]);
                scrollableTexture.Apply();
                staticTexture.Apply();
            }
            RefreshUndoButtons();
        }

        private static bool Move(ref int undoCounter, int stepsTaken, int direction)
        {
            int next = undoCounter + direction;
            // undoCounter is kept between 0 and stepsTaken, so redo at 0 and undo at the blank
            // page are both refused and nothing is redrawn.
            if (next < 0 || next > stepsTaken) { return false; }
            undoCounter = next;
            return true;
        }

        private void RefreshUndoButtons()
        {
            if (whiteboardInteraction.NotePadCanvas.enabled)
            {
                // WhiteboardInteraction sets the notepad's buttons from that page's block.
                whiteboardInteraction.DecideTheFateOfDoUndoButtons(notePadManager.pageIndex - 1);
                return;
            }
            // Undo is available while any snapshot lies before the shown one, and redo while any
            // step has been undone.
            SetButton(undoButton, undoCounter_main < stepsTaken_main);
            SetButton(redoButton, undoCounter_main > 0);
        }

        private static void SetButton(Image button, bool active)
        {
            // Turning off raycastTarget makes the button ignore clicks, and the half alpha dims
            // it.
            button.raycastTarget = active;
            button.color = active ? Color.white : new Color(1f, 1f, 1f, 0.5f);
        }

        /// <summary>Clears the main page's strokes and items; its history starts again from the blank page.</summary>
        public void EraseAllMain()
        {
            Clear(scrollableTexture);
            Clear(staticTexture);
            RemoveItems(scrollableRawImage.transform);
            RemoveItems(staticRawImage.transform);
            // Erasing cannot be undone, because the history restarts from the cleared page.
            undoStepsScrollable = new List<Color32[]> { scrollableTexture.GetPixels32() };
            undoStepsStatic = new List<Color32[]> { staticTexture.GetPixels32() };
            stepsTaken_main = undoCounter_main = 0;
            RefreshUndoButtons();
        }

        /// <summary>Clears the open notepad page's strokes and items.</summary>
        public void EraseAllNotePad()
        {
            Clear(notePadTexture);
            RemoveItems(notePadManager.notePadRawImage.transform);
            NotepadBlock block = notepadBlocks[notePadManager.pageIndex - 1];
            block.steps = new List<Color32[]> { notePadTexture.GetPixels32() };
            block.stepsTaken = block.undoCounter = 0;
            RefreshUndoButtons();
        }

        private static void Clear(Texture2D texture)
        {
            // A default Color32 has every channel at zero, so the cleared pixels are transparent
            // and DoesImageHaveTexture counts them as undrawn.
            texture.SetPixels32(new Color32[texture.width * texture.height]);
            texture.Apply();
        }

        private static void RemoveItems(Transform area)
        {
            // Destroy only takes effect at the end of the frame, so each child is detached first;
            // this empties the area's child list at once.
            for (int i = area.childCount - 1; i >= 0; i--)
            {
                GameObject item = area.GetChild(i).gameObject;
                item.transform.SetParent(null);
                Destroy(item);
            }
        }

        /// <summary>True if any pixel of the texture is drawn.</summary>
        public bool DoesImageHaveTexture(Texture2D texture)
        {
            foreach (Color32 pixel in texture.GetPixels32())
            {
                // Any non-zero alpha counts as drawn, so pixels erased to clear do not count.
                if (pixel.a != 0) { return true; }
            }
            return false;
        }
    }
}
