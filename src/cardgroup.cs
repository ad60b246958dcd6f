using UnityEngine;

/// <summary>
/// Typed group of carddata.
/// </summary>
public class cardgroup : group<carddata>
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
