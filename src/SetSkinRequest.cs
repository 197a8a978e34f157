/// <summary>
/// Serializable request body that holds the index of the skin to select.
/// </summary>
[System.Serializable]
public class SetSkinRequest
{
    public int SelectedSkin;
}
