using UnityEngine;
using TMPro;

public class Mana : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI manaText;

    // Shows the player's mana out of the maximum
    public void UpdateMana()
    {
        manaText.text = PlayerManager.Instance.GetPlayerMana() + "/" + PlayerManager.Instance.GetPlayerMaxMana();
    }
}
