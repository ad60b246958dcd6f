/*
 * A plain data holder that pairs an id with a color, an icon sprite and optional info text.
 */
using UnityEngine;

public class gridIconInfomation
{
    public string id;
    public Color color;
    public Sprite iconSprite;
    public string info;

    public gridIconInfomation(string id, Color color , Sprite iconSprite , string info = "")
    {
        this.id = id;
        this.color = color;
        this.iconSprite = iconSprite;
        this.info = info;
    }
}
