/*
 * Rotates the map images through five slots when the player drags sideways. Start records each
 * image's starting position, scale and color as slot data. Update turns a press and release into a
 * step of -1 or +1. SettingState moves each image's State.IndexState by that step, applies the
 * slot's scale and color, and tweens the image to the slot's position. New steps are ignored until
 * a tween finishes.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mapcontrol : MonoBehaviour {

    public static mapcontrol Ins;
    public List<GameObject> LsMap;
    public List<Vector3> LsMapPosition;
    public List<Vector3> LsMapScale;
    public List<Color> LsColor;
    bool isMove;
    Vector3 vDefault;
    private void Awake()
    {
        Ins = this;
    }
    // Use this for initialization
    void Start () {
        // The slot lists must start empty so that entry i describes the slot of LsMap[i].
        isMove = true;
        for (int i = 0; i < LsMap.Count; i++)
        {
            Vector3 vPos= LsMap[i].transform.position;
            Vector3 vScale= LsMap[i].transform.localScale;
            LsMapPosition.Add(vPos);
            LsMapScale.Add(vScale);
            LsColor.Add(LsMap[i].GetComponent<Image>().color);
        }
    }
    public void SettingState(int value)
    {
        if (isMove==true) {
            isMove = false;
            foreach (GameObject map in LsMap)
            {
                int index = map.GetComponent<State>().IndexState;
                index = index + value; 
                // Wraps through slots 0 to 4, so 4 + 1 gives 0 and 0 - 1 gives 4.
                if (index > 4)
                    index = 0;
                if (index < 0)
                    index = 4;
                map.GetComponent<State>().IndexState=index;
                map.transform.localScale = LsMapScale[index];
                map.GetComponent<Image>().color = LsColor[index];
                map.transform.DOMove(LsMapPosition[index], 0.3f).OnComplete(setMove); 
            }
        }
        
    }
    public void setMove()
    {
        isMove = true;
    }
    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            vDefault = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // Releasing left of the press point steps -1; anything else, a tap included, steps +1.
            if (vDefault.x > mousePos.x)
            {
                print("dich chuyen sang phai");
                Ins.SettingState(-1);
            }
            else
            {
                print("dich chuyen sang trai");
                Ins.SettingState(1);
            }
        }
    }
}
