/*
 * Writes the selected indices of both dropdowns into the label when the button handler runs, or
 * shows an error if the placeholder dropdown's value is -1 or lower.
 */
using UnityEngine;
using TMPro;

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI text;

    [SerializeField]
    TMP_Dropdown dropdownWithoutPlaceholder;

    [SerializeField]
    TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick ()
    {
        text.text = dropdownWithPlaceholder.value > -1 ?
            "Selected values:\n" + dropdownWithoutPlaceholder.value
                + " - " + dropdownWithPlaceholder.value
            : "Error: Please make a selection";
    }
}
