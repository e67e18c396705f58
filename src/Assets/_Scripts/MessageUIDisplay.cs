/*
 * Shows a player's message as a row of coloured symbol images: the current one is raised 5 units
 * and scaled by 1.25, and each finished one is lowered back, reset to normal scale and greyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MessageUIDisplay : MonoBehaviour
{
    [SerializeField]
    List<Image> SymbolUI;
    int CurrentIndex;
    SymbolWardrobe SW;

    void Start()
    {
        SW = FindObjectOfType<SymbolWardrobe>();
        SelectSymbol(CurrentIndex);
    }

    public void SetUISymbol(int index, SymbolWardrobe.Symbols symbolID)
    {
        // PlayerScript.Awake can call this before this Start runs, so the wardrobe may still need
        // finding here.
        if (SW == null)
            SW = FindObjectOfType<SymbolWardrobe>();

        SymbolUI[index].color = SW.GetSymbolMaterial(symbolID).color;
    }

    void DecaySymbol(int index)
    {
        SymbolUI[index].gameObject.transform.localPosition -= (Vector3.up * 5);
        SymbolUI[index].color = Color.grey;
        SymbolUI[index].gameObject.transform.localScale = Vector3.one;
    }

    void SelectSymbol(int index)
    {
        SymbolUI[index].gameObject.transform.localPosition += (Vector3.up * 5);
        SymbolUI[index].gameObject.transform.localScale = Vector3.one * 1.25f;
    }

    public void NextIndex()
    {
        DecaySymbol(CurrentIndex);
        ++CurrentIndex;
        // After the last symbol no image is selected.
        if (CurrentIndex < SymbolUI.Count)
            SelectSymbol(CurrentIndex);
    }
}
