/*
 * Offers three random card prefabs in the shop and copies each one's image and first two texts
 * into a display slot. BuyCard charges 100 and adds the chosen prefab to the player's live deck,
 * and NotEnoughMoney briefly shows a warning that ShopDiscard also uses.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    private PlayerManager playerManager;
    [SerializeField] private GameObject cardSlot1;
    [SerializeField] private GameObject cardSlot2;
    [SerializeField] private GameObject cardSlot3;
    [SerializeField] private TextMeshProUGUI moneyText;
    [SerializeField] private GameObject[] loadedCards;
    /// <summary>
    /// Loaded prefabs are appended here and picked cards are removed. It only serves as the pool
    /// for choosing the three offers.
    /// </summary>
    [SerializeField] private List<GameObject> cards;
    [SerializeField] private GameObject noMoneyText;
    private GameObject card1;
    private GameObject card2;
    private GameObject card3;
    
    private int rand;
    


    void Start()
    {
        playerManager = PlayerManager.Instance;
        // Needs at least three prefabs in this folder; otherwise the later picks index an empty
        // list.
        loadedCards = Resources.LoadAll<GameObject>("Prefabs/Cards/HumaCards");

        foreach (GameObject card in loadedCards)
        {
            cards.Add(card);
        }

        // Random.Range with int arguments never returns the upper bound, so rand is always a valid
        // index. Removing each pick keeps card1, card2 and card3 distinct. For example, with 5
        // cards, the second pick draws from 4.
        rand = Random.Range(0,cards.Count);
        card1 = cards[rand];
        cards.Remove(cards[rand]);
        
        rand = Random.Range(0,cards.Count);
        card2 = cards[rand];
        cards.Remove(cards[rand]);
        
        rand = Random.Range(0,cards.Count);
        card3 = cards[rand];

        #region set text 1
        // overrideSprite shows the card's picture without changing the slot's own sprite.
        cardSlot1.GetComponent<Image>().overrideSprite = card1.GetComponent<Image>().sprite;
        // Texts are paired by child order, so each slot's first two TextMeshProUGUI children must
        // line up with those of the card prefabs.
        cardSlot1.GetComponentsInChildren<TextMeshProUGUI>()[0].text = card1.GetComponentsInChildren<TextMeshProUGUI>()[0].text;
        cardSlot1.GetComponentsInChildren<TextMeshProUGUI>()[0].color = card1.GetComponentsInChildren<TextMeshProUGUI>()[0].color;
        cardSlot1.GetComponentsInChildren<TextMeshProUGUI>()[0].fontSize = card1.GetComponentsInChildren<TextMeshProUGUI>()[0].fontSize;
        
        cardSlot1.GetComponentsInChildren<TextMeshProUGUI>()[1].text = card1.GetComponentsInChildren<TextMeshProUGUI>()[1].text;
        cardSlot1.GetComponentsInChildren<TextMeshProUGUI>()[1].color = card1.GetComponentsInChildren<TextMeshProUGUI>()[1].color;
        cardSlot1.GetComponentsInChildren<TextMeshProUGUI>()[1].fontSize = card1.GetComponentsInChildren<TextMeshProUGUI>()[1].fontSize;
        #endregion
        
        #region set text 2
        cardSlot2.GetComponent<Image>().overrideSprite = card2.GetComponent<Image>().sprite;
        cardSlot2.GetComponentsInChildren<TextMeshProUGUI>()[0].text = card2.GetComponentsInChildren<TextMeshProUGUI>()[0].text;
        cardSlot2.GetComponentsInChildren<TextMeshProUGUI>()[0].color = card2.GetComponentsInChildren<TextMeshProUGUI>()[0].color;
        cardSlot2.GetComponentsInChildren<TextMeshProUGUI>()[0].fontSize = card2.GetComponentsInChildren<TextMeshProUGUI>()[0].fontSize;
        
        cardSlot2.GetComponentsInChildren<TextMeshProUGUI>()[1].text = card2.GetComponentsInChildren<TextMeshProUGUI>()[1].text;
        cardSlot2.GetComponentsInChildren<TextMeshProUGUI>()[1].color = card2.GetComponentsInChildren<TextMeshProUGUI>()[1].color;
        cardSlot2.GetComponentsInChildren<TextMeshProUGUI>()[1].fontSize = card2.GetComponentsInChildren<TextMeshProUGUI>()[1].fontSize;
        #endregion

        #region set text 3
        cardSlot3.GetComponent<Image>().overrideSprite = card3.GetComponent<Image>().sprite;
        cardSlot3.GetComponentsInChildren<TextMeshProUGUI>()[0].text = card3.GetComponentsInChildren<TextMeshProUGUI>()[0].text;
        cardSlot3.GetComponentsInChildren<TextMeshProUGUI>()[0].color = card3.GetComponentsInChildren<TextMeshProUGUI>()[0].color;
        cardSlot3.GetComponentsInChildren<TextMeshProUGUI>()[0].fontSize = card3.GetComponentsInChildren<TextMeshProUGUI>()[0].fontSize;
        
        cardSlot3.GetComponentsInChildren<TextMeshProUGUI>()[1].text = card3.GetComponentsInChildren<TextMeshProUGUI>()[1].text;
        cardSlot3.GetComponentsInChildren<TextMeshProUGUI>()[1].color = card3.GetComponentsInChildren<TextMeshProUGUI>()[1].color;
        cardSlot3.GetComponentsInChildren<TextMeshProUGUI>()[1].fontSize = card3.GetComponentsInChildren<TextMeshProUGUI>()[1].fontSize;
        #endregion
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void BuyCard(int num)
    {
        // The 100 is deducted for any num, but only 1, 2 or 3 add a card.
        playerManager.SetMoney(playerManager.GetMoney() - 100);
        moneyText.text = "Money: " + playerManager.GetMoney();
        if(num == 1)
        {
            // The prefab goes straight into the list returned by GetDeck, so the player's deck
            // changes immediately.
            playerManager.GetDeck().Add(card1);
        }
        if(num == 2)
        {
            playerManager.GetDeck().Add(card2);
        }
        if(num == 3)
        {
            playerManager.GetDeck().Add(card3);
        }
    }

    /// <summary>
    /// Has to run through StartCoroutine. Called directly, it does nothing. It shows the message
    /// for one second and then hides it.
    /// </summary>
    public IEnumerator NotEnoughMoney()
    {
        noMoneyText.SetActive(true);
        yield return new WaitForSeconds(1f);
        noMoneyText.SetActive(false);
    }
}
