/*
 * Turns a bag icon into a drag source and makes its scroll view a drop zone that can take the
 * dragged copy back. The constructor installs EventTrigger entries on the icon for begin-drag,
 * drag and end-drag, and on the scroll view for pointer enter and exit. Begin-drag clones a world
 * template, copies the icon's item data into the clone and makes it follow the mouse. The handlers
 * share dragGame, usedItem and coroutine. Entering the scroll view with the copy starts OnMouse on
 * the IEnumeratorManager singleton, which destroys the copy and restores the icon. End-drag
 * consumes the icon only if the copy was not dropped back and its placeableObject reports a
 * successful drag-out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Toggle = UnityEngine.UI.Toggle;

public class DragGameCommand
{
    public GameObject instance;
    public GameObject dragGame;
    GameObject game;
    public GameObject scrollView;
    private int index;
    public float z;
    Action dragEnd;
    Coroutine coroutine;

    /// <summary>
    /// Cleared while the cursor is over the bag, so a drop there never consumes the icon; reset to
    /// true on begin-drag, and on pointer exit while the dragged copy still exists.
    /// </summary>
    bool usedItem = true;
    public DragGameCommand(GameObject image, GameObject _game, int _index, Action _dragEnd, bool addListener = true, bool canBack = false)
    {
        instance = image;
        game = _game;
        // The icon is expected to sit under Scroll View/Viewport/Content, so its great-grandparent
        // is the scroll view that acts as the drop zone.
        scrollView = image.transform.parent.parent.parent.gameObject;
        // With addListener false the icon cannot be dragged, but the drop zone below is still
        // installed.
        if (addListener)
        {
            AddListener();
        }
        z = 0.3f;
        dragEnd = _dragEnd;
        // canBack accepts copies that are dragged normally or force-dragged; otherwise only
        // force-dragged copies are taken back.
        if (canBack)
        {
            AddCanBackEvent(scrollView.transform);
        }
        else
        {
            AddOneTimeEvent(scrollView.transform);
        }
    }
    /// <summary>
    /// 实现拖拽游戏物体的方法
    /// </summary>
    private void AddListener()
    {
        // Every call adds a new EventTrigger, so the icon needs no trigger of its own beforehand.
        EventTrigger trigger = instance.gameObject.AddComponent<EventTrigger>();//获取EventTrigger组件
        #region begin
        EventTrigger.Entry entry_BeginDrag = new EventTrigger.Entry();
        entry_BeginDrag.eventID = EventTriggerType.BeginDrag;
        entry_BeginDrag.callback.AddListener((v) =>
        {
            Image icon = instance.GetComponent<Image>();
            // The icon stops catching raycasts so pointer events reach what lies under it, and it
            // is faded to half alpha while its copy is out.
            icon.raycastTarget = false;
            icon.color = new Color(1f, 1f, 1f, 0.5f);
            // The name is saved first because Instantiate appends "(Clone)"; it is restored on the
            // copy below.
            string name = game.name;
            // The template takes the item's runic first, so the clone wakes (Awake) with its kinds
            // and skill, as the other places that clone it do.
            if (game.GetComponent<runic>() != null) game.GetComponent<runic>().runicID = instance.GetComponent<runicItem>().itemInfo.runicID;
            dragGame = GameObject.Instantiate(game);
            // forceDragging lets the copy move without being clicked, and it is the flag the
            // one-time drop zone checks.
            dragGame.GetComponent<placeableObject>().inShopOrLibrary = false;
            dragGame.GetComponent<placeableObject>().forceDragging = true;
            dragGame.name = name;
            // Placing the copy at once avoids showing it for a frame at the template's position.
            ObjFollowMouse(dragGame);
            // Each data copy assumes the icon carries the matching item component: runicItem for a
            // runic, equipmentItem for equipment, runeItem for a rune. Without it GetComponent
            // returns null and the access throws.
            runic r = dragGame.GetComponent<runic>();
            if (r != null)
            {
                r.runicID = instance.GetComponent<runicItem>().itemInfo.runicID;
            }
            abstractEquipment e = dragGame.GetComponent<abstractEquipment>();
            if (e != null)
            {
                e.applyEquipmentData(instance.GetComponent<equipmentItem>().itemInfo);
            }
            rune rune = dragGame.GetComponent<rune>();
            if (rune != null)
            {
                rune.runedata = instance.GetComponent<runeItem>().runeData;
            }
            usedItem = true;
        });
        #endregion
        #region draing
        EventTrigger.Entry entry_Drag = new EventTrigger.Entry();
        entry_Drag.eventID = EventTriggerType.Drag;
        entry_Drag.callback.AddListener((v) =>
        {
            ObjFollowMouse(dragGame);//不断刷新对象
        });
        #endregion
        #region endDrag
        EventTrigger.Entry entry_EndDrag = new EventTrigger.Entry();
        entry_EndDrag.eventID = EventTriggerType.EndDrag;
        entry_EndDrag.callback.AddListener((v) =>
        {
            // dragEnd runs on every drop, whatever the outcome.
            dragEnd?.Invoke();
            // usedItem is checked first so that a copy already destroyed over the bag is never
            // queried. A drop back therefore leaves the icon in place.
            if (usedItem && dragGame.GetComponent<placeableObject>().draggedOutSuccessful)
            {
                GameObject.Destroy(instance.gameObject);
                dragGame.GetComponent<placeableObject>().acquiredByPlayer();
            }
        });
        #endregion

        trigger.triggers.Add(entry_BeginDrag);
        trigger.triggers.Add(entry_Drag);
        trigger.triggers.Add(entry_EndDrag);
    }

    private void ObjFollowMouse(GameObject gameObject)
    {
        if (gameObject != null)
        {
            // The z of a screen point is its distance from the camera, so the copy moves on a
            // plane 21.7 world units in front of the main camera.
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0f, 0f, 21.7f));
        }
    }
    public void AddCanBackEvent(Transform viewport)
    {

        EventTrigger trigger = viewport.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entry_PointerEnter = new EventTrigger.Entry();
        entry_PointerEnter.eventID = EventTriggerType.PointerEnter;
        entry_PointerEnter.callback.RemoveAllListeners();
        // Each command's handlers act only on its own dragGame, even though every icon in the view
        // adds a trigger to the same scroll view.
        entry_PointerEnter.callback.AddListener((v) =>
        {
            if (dragGame != null)
            {
                placeableObject placeableObject = dragGame.GetComponent<placeableObject>();
                if (placeableObject.isdragging || placeableObject.forceDragging)//容许接入从符文界面带回的装备，以及锚定
                {
                    usedItem = false;
                    // This class is not a MonoBehaviour, so the coroutine runs on the
                    // IEnumeratorManager singleton. That singleton's instance is set only in its
                    // Start.
                    coroutine = IEnumeratorManager.instance.StartCoroutine(OnMouse(index, placeableObject.forceDragging));
                }
            }
        });

        EventTrigger.Entry entry_PointerExit = new EventTrigger.Entry();
        entry_PointerExit.eventID = EventTriggerType.PointerExit;
        entry_PointerExit.callback.RemoveAllListeners();
        entry_PointerExit.callback.AddListener((v) =>
        {
            // Leaving the bag re-arms consumption if the copy still exists, and stops a pending
            // take-back.
            usedItem = dragGame != null;
            if (coroutine != null)
            {
                IEnumeratorManager.instance.StopCoroutine(coroutine);
            }
        });

        trigger.triggers.Add(entry_PointerEnter);
        trigger.triggers.Add(entry_PointerExit);
    }



    /// <summary>
    /// Each frame this waits until the scroll view is active in the hierarchy, then restores the
    /// icon's full alpha, destroys the copy and stops itself. A rune that is not returning is first
    /// re-added to the enclosing itemPanel as a new draggable rune icon.
    /// </summary>
    private IEnumerator OnMouse(int index, bool returning = false)
    {
        placeableObject placeableObject = dragGame.GetComponent<placeableObject>();
        while (true)
        {
            if (scrollView.activeInHierarchy)
            {
                usedItem = false;
                if (instance != null)
                {
                    instance.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                }
                if (dragGame != null)
                {
                    rune r = dragGame.GetComponent<rune>();
                    if (r != null && !returning)
                    {
                        scrollView.GetComponentInParent<itemPanel>().getItem(r.runedata, true);
                    }
                    GameObject.Destroy(dragGame.gameObject);
                }
                if (coroutine != null)
                {
                    IEnumeratorManager.instance.StopCoroutine(coroutine);
                }
            }
            yield return 0;
        }
    }
    /// <summary>
    /// Works like the returnable variant, except that only force-dragged copies are accepted and
    /// OnMouse always runs with returning false.
    /// </summary>
    public void AddOneTimeEvent(Transform viewport)
    {

        EventTrigger trigger = viewport.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entry_PointerEnter = new EventTrigger.Entry();
        entry_PointerEnter.eventID = EventTriggerType.PointerEnter;
        entry_PointerEnter.callback.RemoveAllListeners();
        entry_PointerEnter.callback.AddListener((v) =>
        {
            if (dragGame != null)
            {
                placeableObject placeableObject = dragGame.GetComponent<placeableObject>();
                gameManager.authorizePrint(placeableObject.forceDragging.ToString());
                if (placeableObject.forceDragging)//容许接入从符文界面带回的装备，以及锚定
                {
                    usedItem = false;
                    coroutine = IEnumeratorManager.instance.StartCoroutine(OnMouse(index));
                }
            }
        });

        EventTrigger.Entry entry_PointerExit = new EventTrigger.Entry();
        entry_PointerExit.eventID = EventTriggerType.PointerExit;
        entry_PointerExit.callback.RemoveAllListeners();
        entry_PointerExit.callback.AddListener((v) =>
        {
            usedItem = dragGame != null;
            if (coroutine != null)
            {
                IEnumeratorManager.instance.StopCoroutine(coroutine);
            }
        });

        trigger.triggers.Add(entry_PointerEnter);
        trigger.triggers.Add(entry_PointerExit);
    }
}
