/*
 * Plain data for one word: its English text, its Greek text and an image path.
 */
using UnityEngine;

public class WordListData
{
    public string EnglishText;
    public string GreekText;
    public string ImagePath;
}
