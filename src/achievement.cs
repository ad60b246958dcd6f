/*
 * Represents one achievement keyed by id: it fetches its description from runicsAtlas, builds its
 * UI icon and sprites from Resources, and orders achievements by the digits in the id.
 */
using System;
using System.Linq;
using UnityEngine;

public class achievement: visible, IComparable<achievement> {
	
	public description achievementDescription;
	public string id;
	public achievement(string id){
		this.id = id;
		reloadDescription();
	}
	public void reloadDescription(){
		// Called from the constructor, and can be called again to pick up a changed atlas entry.
		achievementDescription = (description)runicsAtlas.achievementsTextAtlas[id];
	}

	public GameObject getIcon(Vector3 targetPosition,Transform parent){
		GameObject icon = gameManager.authorizeInstantiate(Resources.Load("UIResources/icon") as GameObject,targetPosition,Quaternion.identity,parent);
		icon.GetComponent<iconManager>().setIconInfo(this,true);
		return icon;
	}
	
	public Sprite getBonusImage(){
		return Resources.Load("achievementImages/"+id, typeof(Sprite)) as Sprite;
	}
	/// <summary>
	/// Locked achievements share one sprite instead of their id-specific image.
	/// </summary>
	public Sprite getBonusImage(bool completed){
		if(completed){
			return Resources.Load("achievementImages/"+id, typeof(Sprite)) as Sprite;
		}
		return Resources.Load("achievementImages/locked", typeof(Sprite)) as Sprite;
	}
    public int CompareTo(achievement other)
    {
        // 从 id 中提取数字并转换为整数后比较
        int thisNumber = ExtractNumber(this.id);
        int otherNumber = ExtractNumber(other.id);

        return thisNumber.CompareTo(otherNumber);
    }

    public int ExtractNumber(string input)
    {
        // 提取数字并处理可能的解析错误
        if (int.TryParse(new string(input.Where(char.IsDigit).ToArray()), out int number))
        {
            return number;
        }
        else
        {
            // 如果没有找到数字，或者解析失败，返回一个默认值
            return int.MaxValue;
        }
    }
	public int getNumericalID(){
		return ExtractNumber(this.id);
	}
}
