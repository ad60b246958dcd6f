/*
 * Builds the card query panel. Each card-pack pool entry goes to the owned panel if its index is
 * in player.cardsBonuses, otherwise to the unowned panel. The scroll content is then sized, and
 * the panels and header are placed from their row counts. initialized makes later calls no-ops
 * unless force is set, which clears both panels and rebuilds.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class cardQueryManager : MonoBehaviour
{
	public cardPanelManager owned, unowned;
	public playerManager player;
	public int cols = 5;
	/// <summary>
	/// Only updated when a card is added to that panel, so a panel with no cards keeps its prior
	/// value.
	/// </summary>
	public int n1 = 1, n2 = 1; //rows of owned cards, rows of unowned cards
	bool initialized = false;
	public GameObject content;
	public TextMeshProUGUI ownedText;
	public TextMeshProUGUI unownedText;
	private void Start()
	{

	}

	private void Update()
	{
	}
	public void initCardQuery(bool force = false)
	{
		if (force && initialized)
		{
			initialized = false;
			owned.clearCards();
			unowned.clearCards();
		}
		if (!initialized)
		{
			ownedText.text = runicsAtlas.UITextAtlas[20];
			unownedText.text = runicsAtlas.UITextAtlas[21];
			// Copied into a list so Contains can test pool indices against owned card numbers.
			List<int> cardList = new List<int>(player.cardsBonuses);
			for (int i = 0; i < player.atlas.cardPackBonusPool.Count; i++)
			{
				if (cardList.Contains(i))
				{
					owned.generateCard(player.atlas.cardPackBonusPool[i], 1.5f);
					// Five cards per row; for example, 7 cards give (6 / 5) + 1 = 2 rows.
					n1 = ((owned.getItemCount() - 1) / 5) + 1; //total rows of owned cards
				}
				else
				{
					unowned.generateCard(player.atlas.cardPackBonusPool[i], 1.5f);
					n2 = ((unowned.getItemCount() - 1) / 5) + 1; //total rows of unowned cards
				}
			}
			// 110 per row plus 70 for headings and gaps; n1 = 2 and n2 = 3 give 620.
			float height = 110 * n1 + 110 * n2 + 70;
			content.GetComponent<RectTransform>().sizeDelta = new Vector2(100, height);
			// Shifts content by (300 - height) / 2; a height of 620 gives -160.
			content.gameObject.transform.localPosition = new Vector3(content.gameObject.transform.localPosition.x, (300 - height) / 2, content.gameObject.transform.localPosition.z);
			owned.gameObject.transform.localPosition = new Vector3(owned.gameObject.transform.localPosition.x, -30 - 55 * n1, owned.gameObject.transform.localPosition.z);
			// The unowned panel sits below all owned rows plus a 60 gap, centred at half its own
			// height.
			unowned.gameObject.transform.localPosition = new Vector3(unowned.gameObject.transform.localPosition.x, -60 - 110 * n1 - 55 * n2, unowned.gameObject.transform.localPosition.z);
			unownedText.gameObject.transform.localPosition = new Vector3(unownedText.gameObject.transform.localPosition.x, -45 - 110 * n1, unownedText.gameObject.transform.localPosition.z);
			owned.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 110 * n1);
			unowned.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 110 * n2); //set the size of the query card
			initialized = true;
		}
	}
}
