using UnityEngine;

/// <summary>
/// One guest look, edited in the inspector inside Guest.availableCharacters.
/// </summary>
[System.Serializable]
public class GuestData
{
    public string characterName;
    public Sprite characterSprite;
}
