// Stand-in for TextMeshPro (TMPro: TMP_Text, TextMeshProUGUI, TMP_InputField, TMP_FontAsset, FontStyles, TMP_TextInfo, TMP_LinkInfo,
// TMP_TextUtilities). Nothing is rendered: links come from the <link=ID> tags of the text, and FindIntersectingLink lays the visible
// characters out on a plain fixed-width grid inside the text's rectangle.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64 }

    public class TMP_FontAsset : UnityEngine.Object { }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public float fontSize = 36;
        public FontStyles fontStyle;
        public TMP_FontAsset font;
        public float alpha { get => color.a; set { Color c = color; c.a = value; color = c; } }
        public TMP_TextInfo textInfo => new TMP_TextInfo(m_text);

        /// <summary>Width of one character cell and height of one line on the layout grid.</summary>
        internal float CellWidth => fontSize * 0.5f;
        internal float LineHeight => fontSize * 1.2f;
    }

    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>A typed text: what is typed shows in its text component.</summary>
    public class TMP_InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public TMP_Text textComponent;
        public string text { get => m_Text; set { m_Text = value ?? ""; if (textComponent != null) textComponent.text = m_Text; } }
    }

    public struct TMP_LinkInfo
    {
        internal string id, linkText;
        public int linkTextfirstCharacterIndex;
        public int linkTextLength;
        public string GetLinkID() => id;
        public string GetLinkText() => linkText;
    }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo;
        /// <summary>The text as shown, without its rich-text tags.</summary>
        public readonly string visibleText;

        static readonly Regex Tag = new Regex("<(/?)([a-zA-Z]+)(?:=\"?([^\">]*)\"?)?[^>]*>");

        internal TMP_TextInfo(string text)
        {
            var visible = new StringBuilder();
            var links = new List<TMP_LinkInfo>();
            var open = new Stack<(string id, int start)>();
            int pos = 0;
            foreach (Match m in Tag.Matches(text))
            {
                visible.Append(text, pos, m.Index - pos);
                pos = m.Index + m.Length;
                if (!m.Groups[2].Value.Equals("link", StringComparison.OrdinalIgnoreCase)) continue;
                if (m.Groups[1].Value == "") open.Push((m.Groups[3].Value, visible.Length));
                else if (open.Count > 0)
                {
                    var (id, start) = open.Pop();
                    links.Add(new TMP_LinkInfo { id = id, linkTextfirstCharacterIndex = start, linkTextLength = visible.Length - start, linkText = visible.ToString(start, visible.Length - start) });
                }
            }
            visible.Append(text, pos, text.Length - pos);
            links.Sort((a, b) => a.linkTextfirstCharacterIndex.CompareTo(b.linkTextfirstCharacterIndex));
            linkInfo = links.ToArray();
            visibleText = visible.ToString();
        }
    }

    public static class TMP_TextUtilities
    {
        /// <summary>The index in textInfo.linkInfo of the link under the screen position, or -1.</summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            int index = FindCharacterAt(text, position);
            if (index < 0) return -1;
            var links = text.textInfo.linkInfo;
            for (int i = 0; i < links.Length; i++)
                if (index >= links[i].linkTextfirstCharacterIndex && index < links[i].linkTextfirstCharacterIndex + links[i].linkTextLength) return i;
            return -1;
        }

        /// <summary>Lays the visible characters out in rows of the rectangle's width, breaking at new lines, and finds the one at the point.</summary>
        static int FindCharacterAt(TMP_Text text, Vector3 position)
        {
            RectTransform rt = text.rectTransform;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, position, null, out Vector2 p);
            Rect r = rt.rect;
            if (!r.Contains(p)) return -1;
            int columns = Math.Max(1, (int)(r.width / text.CellWidth));
            int row = (int)((r.yMax - p.y) / text.LineHeight), column = (int)((p.x - r.xMin) / text.CellWidth);
            string visible = text.textInfo.visibleText;
            int line = 0, col = 0;
            for (int i = 0; i < visible.Length; i++)
            {
                if (visible[i] == '\n') { line++; col = 0; continue; }
                if (col == columns) { line++; col = 0; }
                if (line == row && col == column) return i;
                col++;
            }
            return -1;
        }
    }
}
