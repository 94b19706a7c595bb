using UnityEngine;
using TMPro;

public class Health : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI healthText;

    // Shows the player's health out of the maximum
    public void UpdateHealth()
    {
        healthText.text = PlayerManager.Instance.GetPlayerHealth() + "/" + PlayerManager.Instance.GetPlayerMaxHealth();
    }
}
