using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class bubble : MonoBehaviour
{
    public Image bubbleImage;
    public TextMeshProUGUI bubbleText;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void setImageColor(Color c){
        bubbleImage.color = c;
    }
    public void setBubbleText(string s){
        bubbleText.text = s;
    }
}
