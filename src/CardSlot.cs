using System.Collections.Generic;
using UnityEngine;

public class CardSlot : MonoBehaviour
{
    [SerializeField] private DiscardPanel discardPanel;
    [SerializeField] private CardPanel cardPanel;
    [SerializeField] private ShopManager shopManager;
    [SerializeField] private int cardNum;
    [SerializeField] private PlayerManager playerManager;

    // Start is called before the first frame update
    void Start()
    {
        playerManager = PlayerManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Card Panel (end of battle) functions
    public void AddThisCard()
    {
        cardPanel.AddCard(cardNum);
    }

    public void SetCardNum(int newNum)
    {
        cardNum = newNum;
    }

    // Discard Panel (dojo) function
    public void RemoveThisCard()
    {
        // Removal is passed on by this slot's card index.
        discardPanel.Remove(cardNum);
    }

    // Shop functions
    public void BuyThisCard()
    {
        // Every card costs 100. The bought slot destroys itself so it cannot be bought twice.
        if (playerManager.GetMoney() >= 100)
        {
            shopManager.BuyCard(cardNum);
            Destroy(gameObject);
        }
        else
        {
            StartCoroutine(shopManager.NotEnoughMoney());
        }
    }
}
