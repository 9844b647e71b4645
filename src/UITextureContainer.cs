/*
 * Keeps the sticker items added to it and relays each item's touch, move and two-finger events to
 * one set of container delegates, so a caller wires its handlers once instead of per item.
 */
using UnityEngine;
using System.Collections.Generic;
using TORVILOR;
using DG.Tweening;

/// <summary>
/// 纹理实时存储容器
/// </summary>
public class UITextureContainer : MonoBehaviour
{

    protected List<TextureItem> texList = new List<TextureItem>();

    public TextureItem.EventNormal OnItemTouchBegin;
    public TextureItem.EventMove OnItemMoveEnd;
    public TextureItem.EventNormal OnItemTouchEnd;


    public TextureItem.EventNormal OnItemDoubleBegin;
    public TextureItem.EventFloat OnItemDoubleMoving;
    public TextureItem.EventNormal OnItemDoubleEnd;

    public void AddTextureItem(TextureItem go)
    {
        texList.Add(go);
        // Each relay reads the container delegate when the event fires, so handlers may be set
        // after items are added; adding the same item twice makes each event reach the handler
        // twice.
        go.OnTouchBegin += (TextureItem item) =>
        {
            if (OnItemTouchBegin != null)
                OnItemTouchBegin(item);
        };

        go.OnTouchEnd += delegate (TextureItem item)
        {
            if (OnItemTouchEnd != null)
                OnItemTouchEnd(item);
        };
        go.OnMoveEnd += delegate (TextureItem item, Vector3 delta)
        {
            if (OnItemMoveEnd != null)
                OnItemMoveEnd(item, delta);
        };

        go.OnDoubleBegin += delegate (TextureItem item)
        {
            if (this.OnItemDoubleBegin != null)
            {
                OnItemDoubleBegin(item);
            }
        };

        go.OnDoubleMoving += delegate (TextureItem item, float sim)
        {
            if (OnItemDoubleMoving != null)
            {
                OnItemDoubleMoving(item, sim);
            }
        };

        go.OnDoubleEnd += delegate (TextureItem item)
        {
            if (OnItemDoubleEnd != null)
            {
                OnItemDoubleEnd(item);
            }
        };
    }
}
