/*
 * Backpack slot for a rune. setItem links the rune data back to this item and draws its icon.
 * Pointer enter and exit track hovering, and a right-mouse release while hovered toggles selection
 * through the UI manager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


using DG.Tweening;
using UnityEngine.EventSystems;

public class runeItem : spoilItem, IPointerEnterHandler, IPointerExitHandler
{
    public runeData runeData;
    public Sprite runeItemImage = null;
    public uiManager ui;

    public bool selected;
    public bool hovered;


    // Start is called before the first frame update
    void Start()
    {
        if(ui == null){
            // Falls back to the uiManager on the gameManager object when none was assigned.
            ui = GameObject.Find("gameManager").GetComponent<uiManager>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame; the right button counts only while the pointer is over this item.
        if(Input.GetMouseButtonUp(1) && hovered){
            selectOrUnselect();
        }
    }

    public void collect(){
        
    }
    public Sprite getSpoilSprite(){
        return runeData.getRuneSprite();
    }

    public override void setItem(runeData data){
        this.runeData = data;
        // Gives the rune data a reference back to this item before the icon is drawn.
        this.runeData.ownerItem = this;
        resetItemInfo();
    }

    public override void resetItemInfo(){
        holder.generateIcon(runeData);
    }


    public void OnPointerEnter(PointerEventData eventData)
    {
        hovered = true;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        hovered = false;
    }

    public void selectOrUnselect(){
        // The selected flag flips together with the matching UI call, so each select is paired
        // with an unselect.
        if(selected){
            selected = false;
            ui.unselectRuneData(runeData);
        } else {
            selected = true;
            ui.selectRuneData(runeData);
        }
    }
}
