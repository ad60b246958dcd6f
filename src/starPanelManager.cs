/*
 * Shows a star rating by switching each Image in stars between a full and an empty sprite.
 */
using UnityEngine;

using UnityEngine.UI;

public class starPanelManager : MonoBehaviour
{
    public Image[] stars;
    public Sprite emptyStar;
    public Sprite fullStar;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void updateStars(int amount) { 
    
        int finalstar;
        // Clamped to 0 through stars.Length: with five stars, 3 fills the first three and 7 fills
        // all of them.
        if (amount < 0) {
            finalstar = 0;
        }
        else
        {
            if (amount > stars.Length) {
                finalstar = stars.Length;
            }
            else {
                finalstar = amount;
            }
        }

        // Every star is set on each call, so a lower rating clears stars filled earlier.
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < finalstar)
            {
                stars[i].sprite = fullStar;

            }
            else {
                stars[i].sprite = emptyStar;

            }



        }

        

    }


    
}
