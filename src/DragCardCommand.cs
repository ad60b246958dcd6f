/*
 * Turns a UI card into a drag source that drops a live object into the scene. On begin drag it
 * checks the player's cash, dims the card and clones the template prefab, and the clone then
 * follows the mouse. On end drag it consumes the card, hands the clone to the player and charges
 * the cost. A second EventTrigger on the scroll view watches for the pointer coming back over the
 * card area mid-drag. That starts OnMouse, which restores the card, destroys the clone and clears
 * usedItem so nothing is charged. All callbacks share the flags, dragGame and the coroutine
 * handle, so the order begin, enter/exit, end decides whether the card is spent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragCardCommand
{
    /// <summary>
    /// The UI card; its cardManager supplies cost, runic data and stars for every drag.
    /// </summary>
    public GameObject instance;
    /// <summary>
    /// World clone made at begin drag; it stays null until a drag succeeds, and OnMouse destroys it
    /// when it is dropped back over the scroll view.
    /// </summary>
    public GameObject dragGame;
    /// <summary>
    /// Template cloned once per drag.
    /// </summary>
    GameObject game;
    public GameObject scrollView;
    public float z;
    int index;
    /// <summary>
    /// Invoked at the start of every end drag, before the charge check, even for a drag refused for
    /// lack of cash.
    /// </summary>
    System.Action dragEnd = null;
    /// <summary>
    /// Cleared while the pointer is over the scroll view during a drag; together with actualUseable
    /// it decides whether end drag charges.
    /// </summary>
    bool usedItem = true;
    /// <summary>
    /// False only when begin drag refused the card for lack of cash.
    /// </summary>
    bool actualUseable = true;
    /// <summary>
    /// Handle of OnMouse running on IEnumeratorManager.instance, kept so pointer exit can stop it.
    /// </summary>
    Coroutine coroutine;

    // if can back, can execute back command,such as unequip equipment
    public DragCardCommand(GameObject image, GameObject _game, GameObject scrollview ,int _index, System.Action _dragEnd, bool addListener = true, bool canBack = false)
    {
        instance = image;
        game = _game;
        scrollView = scrollview;
        // Without listeners the card gets no drag handlers, but the scroll view triggers below are
        // still added.
        if (addListener)
        {
            AddListener();
        }
        z = 0.3f;
        dragEnd = _dragEnd;
        // canBack picks the enter handler: that variant also reacts to objects dragged normally
        // (isdragging), not only to clones fresh from a card.
        if (canBack)
        {
            AddCanBackEvent(this.scrollView.transform);
        }
        else
        {
            AddOneTimeEvent(this.scrollView.transform);
        }
    }
    private void AddListener()
    {
        // A new EventTrigger component is added on each call.
        EventTrigger trigger = instance.gameObject.AddComponent<EventTrigger>();

        EventTrigger.Entry entry_BeginDrag = new EventTrigger.Entry();
        entry_BeginDrag.eventID = EventTriggerType.BeginDrag;
        entry_BeginDrag.callback.AddListener((v) => {
            // some action to defender item can not be used as player money is not enough
            if (!GameObject.Find("implicitPlayer").GetComponent<playerManager>().canUseCash(instance.GetComponent<cardManager>().cost))
            {
                // Both flags false and no clone made, so the following drag and end-drag handlers
                // do nothing but call dragEnd.
                usedItem = false;
                actualUseable = false;
                return;
            }
            Image cardImage = instance.GetComponent<Image>();
            //关闭射线阻挡
            cardImage.raycastTarget = false;
            //设置半透明
            cardImage.color = new Color(1,1,1,0.5f);

            foreach(Image ig in instance.GetComponentsInChildren<Image>())
            {
                ig.color = new Color(1,1,1,0.5f);
            }
            //克隆pref
            string name = game.name;
            // The template takes the card's runic first, so the clone wakes (Awake) with its kinds
            // and skill, as the other places that clone it do.
            if (game.GetComponent<runic>() != null) game.GetComponent<runic>().runicID = instance.GetComponent<cardManager>().runicItemInfo.runicID;
            dragGame = GameObject.Instantiate(game);
            // forceDragging marks the clone as coming from a card; both scroll view enter handlers
            // test it.
            dragGame.GetComponent<placeableObject>().inShopOrLibrary = false;
            dragGame.GetComponent<placeableObject>().forceDragging = true;
            // Instantiate appends "(Clone)" to the name, so the template's name is restored.
            dragGame.name = name;
            ObjFollowMouse(dragGame);
            // in case the dragGame is runic
            runic g_runic = dragGame.GetComponent<runic>();
            if(g_runic != null)
            {
                // The clone also gets the card's star count, which the template never receives.
                g_runic.runicID = instance.GetComponent<cardManager>().runicItemInfo.runicID;
                g_runic.star = instance.GetComponent<cardManager>().stars;
            }
            // in case the dragGame is equipment
            abstractEquipment g_equipment = dragGame.GetComponent<abstractEquipment>();
            if(g_equipment != null)
            {
                g_equipment.applyEquipmentData(instance.GetComponent<equipmentItem>().itemInfo);
            }
            // in case the dragGame is a rune
            rune g_rune = dragGame.GetComponent<rune>();
            if(g_rune != null)
            {
                g_rune.runedata = instance.GetComponent<runeItem>().runeData;
            }
            // Reset here so a refused earlier drag does not block this one.
            usedItem = true;
            actualUseable = true;
        });
        // drag
        EventTrigger.Entry entry_Drag = new EventTrigger.Entry();
        entry_Drag.eventID = EventTriggerType.Drag;
        entry_Drag.callback.AddListener((v) => {
            // ObjFollowMouse ignores null, so after a refused begin the drag moves nothing.
            ObjFollowMouse(dragGame);
        });

        //up
        EventTrigger.Entry entry_EndDrag = new EventTrigger.Entry();
        entry_EndDrag.eventID = EventTriggerType.EndDrag;
        entry_EndDrag.callback.AddListener((v) => {
            dragEnd?.Invoke();
            // Example: the pointer enters the scroll view mid-drag, so usedItem becomes false and
            // the card stays uncharged and alive.
            if (usedItem && actualUseable)
            {
                // Destroy is deferred to the end of the frame, so instance can still be read for
                // the cost two lines below.
                instance.GetComponent<cardManager>().doneUsed();
                dragGame.GetComponent<placeableObject>().acquiredByPlayer();
                GameObject.Find("implicitPlayer").GetComponent<playerManager>().useCash(instance.GetComponent<cardManager>().cost);
            }
        });
        trigger.triggers.Add(entry_BeginDrag);
        trigger.triggers.Add(entry_Drag);
        trigger.triggers.Add(entry_EndDrag);
    }

    //物体跟随
    private void ObjFollowMouse(GameObject gameObject)
    {
        if (gameObject != null)
        {
            //需要扣除卡片本的z距离
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, 21.7f));
        }
    }

    public void AddCanBackEvent(Transform viewport)
    {
        EventTrigger trigger = viewport.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entry_PointerEnter = new EventTrigger.Entry();
        entry_PointerEnter.eventID = EventTriggerType.PointerEnter;
        entry_PointerEnter.callback.RemoveAllListeners();
        entry_PointerEnter.callback.AddListener((v) =>
        {
            if (dragGame != null)
            {
                placeableObject temp_placeableObject = dragGame.GetComponent<placeableObject>();
                if (temp_placeableObject.isdragging || temp_placeableObject.forceDragging)
                {
                    usedItem = false;
                    // forceDragging is passed as returning; when true, OnMouse destroys the clone
                    // without giving a rune back to the item panel.
                    coroutine = IEnumeratorManager.instance.StartCoroutine(OnMouse(index, temp_placeableObject.forceDragging));
                }
            }
        });
        EventTrigger.Entry entry_PointerExit = new EventTrigger.Entry();
        entry_PointerExit.eventID = EventTriggerType.PointerExit;
        entry_PointerExit.callback.RemoveAllListeners();
        entry_PointerExit.callback.AddListener((v) => {
            // After OnMouse has destroyed the clone, Unity's null comparison treats it as null, so
            // usedItem stays false and end drag charges nothing.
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
    /// Polls once per frame until the scroll view is active in the hierarchy. Then it restores the
    /// card's full opacity, destroys the clone and stops itself through the stored handle.
    /// </summary>
    private IEnumerator OnMouse(int index, bool returning = false)
    {
        placeableObject temp_placeableObject = dragGame.GetComponent<placeableObject>();
        while (true)
        {
            
            if (scrollView.activeInHierarchy)
            {
                usedItem = false;
                // if player dragged out rune
                if (instance != null)
                {
                    foreach (Image ig in instance.GetComponentsInChildren<Image>())
                    {
                        ig.color = new Color(1, 1, 1, 1);
                    }
                }

                if (dragGame != null)
                {
                    rune temp_rune = dragGame.GetComponent<rune>();
                    if(temp_rune != null && !returning)
                    {
                        // A rune dropped back from a card is returned as data to the itemPanel
                        // above the scroll view.
                        scrollView.GetComponentInParent<itemPanel>().getItem(temp_rune.runedata);
                    }
                    GameObject.Destroy(dragGame.gameObject);

                }
                // end the coroutine
                if (coroutine != null)
                {
                    IEnumeratorManager.instance.StopCoroutine(coroutine);
                }
            }
            // Waits one frame between checks.
            yield return 0;
        }
    }

    /// <summary>
    /// Only clones fresh from a card (forceDragging) trigger the return, and OnMouse runs with
    /// returning false.
    /// </summary>
    public void AddOneTimeEvent(Transform viewport)
    {
        EventTrigger trigger = viewport.gameObject.AddComponent<EventTrigger>();

        //完成拖拽 滑动区域内
        EventTrigger.Entry entry_PointerEnter = new EventTrigger.Entry();
        entry_PointerEnter.eventID = EventTriggerType.PointerEnter;
        entry_PointerEnter.callback.RemoveAllListeners();
        entry_PointerEnter.callback.AddListener((v) =>
        {
            if (dragGame != null && dragGame.GetComponent<placeableObject>().forceDragging)
            {
                usedItem = false;
                coroutine = IEnumeratorManager.instance.StartCoroutine(OnMouse(index));
            }
        });
        EventTrigger.Entry entry_PointerExit = new EventTrigger.Entry();
        entry_PointerExit.eventID = EventTriggerType.PointerExit;
        entry_PointerExit.callback.RemoveAllListeners();
        entry_PointerExit.callback.AddListener((v) => {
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
