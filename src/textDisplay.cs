using UnityEngine;
using TMPro;

public class textDisplay : displayManager
{

    public TextMeshProUGUI title;
    public TextMeshProUGUI description;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sets the title and body text of a plain card.
    /// </summary>
    public override void updateDisplay(string title, string content)
    {
        this.title.text = title;
        this.description.text = content;
    }


}
