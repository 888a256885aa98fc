/*
 * Pairs a button's GameObject with a title string, as plain data.
 */
using UnityEngine;

public class BasicButtonClass
{
    public GameObject Buttongameobject;
    public string Title;
}
