/*
 * One item in the item lanes. SetType records the type and shows the child object that matches it,
 * SetDepth orders its sprites, and OnRemove hands the item back through Finish.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class GameItem : MonoBehaviour
{
    public System.Action<GameItem> Finish;

    public ItemSeed.TYPE type { get; set; }
    public GameObject goNormal;
    public GameObject goCritical;
    public GameObject goSleep;
    public GameObject goPoison;
    public GameObject goGem;
    public GameObject goPosion;

    public List<UISprite> bgList = new List<UISprite>();
    public List<UISprite> iconList = new List<UISprite>();

    public void SetType(ItemSeed.TYPE type)
    {
        this.type = type;

        // POISON and POSION are separate types with separate objects. A type that matches none of
        // the six objects leaves all of them hidden.
        goNormal.SetActive(type == ItemSeed.TYPE.NORMAL);
        goCritical.SetActive(type == ItemSeed.TYPE.CRITICAL);
        goSleep.SetActive(type == ItemSeed.TYPE.SLEEP);
        goPoison.SetActive(type == ItemSeed.TYPE.POISON);
        goGem.SetActive(type == ItemSeed.TYPE.GEM);
        goPosion.SetActive(type == ItemSeed.TYPE.POSION);
    }

    public void SetDepth(int depth)
    {
        for (int i = 0; i < bgList.Count; i++)
        {
            // Each depth step spans 10 draw layers, with icons one layer above their background;
            // depth 3 gives 30 and 31.
            bgList[i].depth = (depth * 10);
        }

        for (int i = 0; i < iconList.Count; i++)
        {
            iconList[i].depth = (depth * 10) + 1;
        }
    }

    public void OnRemove()
    {
        if (Finish != null)
        {
            Finish(this);
        }
    }
}
