using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FreeDraw
{
    /// <summary>
    /// The page's drawing: the textures of the scrollable and static areas and of the notepad, the
    /// brushes, the undo and redo steps, and the prefabs it places. Its behaviour comes with the
    /// whiteboard work; here it holds what WhiteboardInteraction reads and sets.
    /// </summary>
    public class Drawable2 : MonoBehaviour
    {
        public RawImage scrollableRawImage;
        public RawImage staticRawImage;
        public RectTransform ScrollAreaRect;
        public Scrollbar ScrollBar1;
        public bool CalculatingDimentions;
        public DrawTools SelectedDrawTool;
        public System.Action<Vector2> current_brush;
        public Image undoButton;
        public Image redoButton;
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
        public Texture2D drawable_texture;
        public List<Color32[]> undoStepsScrollable = new List<Color32[]>();
        public List<Color32[]> undoStepsStatic = new List<Color32[]>();
        public DrawTextController drawTextController;
        public bool weNeedToSaveTempCanvas;

        public IEnumerator CalculateDimentions() { yield break; }
        public void SetBrushToNothing() { }
        public void SetPenBrush() { }
        public void SetMarker() { }
        public void SetTextPanel() { }
        public void SetErasor() { }
        public void SetHidePanel() { }
        public void SetPeekPanel() { }
        public void SetWWWLink() { }
        public void EraseAllNotePad() { }
        public void EraseAllMain() { }
        public bool DoesImageHaveTexture(Texture2D texture) { return false; }
        public void PassTheTexturesToRawImages() { }
    }
}
