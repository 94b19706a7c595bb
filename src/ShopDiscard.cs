/*
 * Sells a card removal for 50 money. It opens a discard panel or shows the shop's not-enough-money
 * message.
 */
using TMPro;
using UnityEngine;

public class ShopDiscard : MonoBehaviour
{
    private PlayerManager playerManager;
    [SerializeField] private GameObject discardPanel;
    [SerializeField] private Canvas canvas;
    [SerializeField] private TextMeshProUGUI moneyText;
    [SerializeField] private ShopManager shopManager;

    void Start()
    {
        playerManager = PlayerManager.Instance;
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// With 50 or more money, it deducts 50, refreshes the text, spawns the panel under the canvas
    /// and disables this object so the same offer cannot be bought again.
    /// </summary>
    public void BuyRemove()
    {
        if(playerManager.GetMoney() < 50)
        {
            StartCoroutine(shopManager.NotEnoughMoney());
        }
        else
        {
            playerManager.SetMoney(playerManager.GetMoney() - 50);
            moneyText.text = "Money: " + playerManager.GetMoney();
            Instantiate(discardPanel, canvas.transform);
            this.gameObject.SetActive(false);
        }
    }
}
