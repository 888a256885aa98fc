/*
 * Slides this UI button in on Awake and, on pointer down, has the GameMaster-tagged object load
 * the Starter scene by asset path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(HandCursorUI2))]
public class BackToStarterButton : MonoBehaviour, IPointerDownHandler
{
    public bool moveToCorner = true;
    public float StartX = -38;
    public float EndX = 638;
    public float animationtime = 1.4f;
    private GameMaster master;
    public float delayTime;
    private void Awake()
    {
        if(moveToCorner)
        {
            (this.transform as RectTransform).anchoredPosition += Vector2.right * EndX;

            LeanTween.moveX((this.transform as RectTransform), StartX, animationtime).setEaseOutCirc().setDelay(delayTime);
        }
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        master = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        master.LoadSceneByPath("Assets/Scenes/JA/Starter.unity");
    }
}
