/*
 * Offers three random card rewards after a battle. Start loads the card prefabs, draws three
 * different ones and copies each one's sprite and first two texts into the three prebuilt slots.
 * AddCard, reached from a slot's AddThisCard, adds the chosen prefab to the player's deck and then
 * closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CardPanel : MonoBehaviour
{
    private PlayerManager playerManager;
    [SerializeField] private RewardManager rewardManager;
    [SerializeField] private GameObject cardSlot1;
    [SerializeField] private GameObject cardSlot2;
    [SerializeField] private GameObject cardSlot3;
    [SerializeField] private GameObject[] loadedCards;
    /// <summary>
    /// Working pool filled from the loaded prefabs; each pick is removed from it before the next
    /// draw.
    /// </summary>
    [SerializeField] private List<GameObject> cards;
    private GameObject card1;
    private GameObject card2;
    private GameObject card3;
    private int rand;
    // Start is called before the first frame update
    void Start()
    {
        playerManager = PlayerManager.Instance;
        rewardManager = GameObject.Find("RewardManager").GetComponent<RewardManager>();
        loadedCards = Resources.LoadAll<GameObject>("Prefabs/Cards/HumaCards");
        foreach (GameObject card in loadedCards)
        {
            cards.Add(card);
        }

        // Removing each pick before the next draw keeps the three offers distinct; this needs at
        // least three loaded cards.
        rand = Random.Range(0, cards.Count);
        card1 = cards[rand];
        cards.Remove(cards[rand]);
        rand = Random.Range(0, cards.Count);
        card2 = cards[rand];
        cards.Remove(cards[rand]);
        rand = Random.Range(0, cards.Count);
        card3 = cards[rand];
        
        // Assign cards to prebuilt slots
        cardSlot1.GetComponent<Image>().overrideSprite = card1.GetComponent<Image>().sprite;
        // Text indices 0 and 1 follow GetComponentsInChildren order, so the slot and the card
        // prefabs must order their text children the same way.
        cardSlot1.GetComponentsInChildren<TextMeshProUGUI>()[0].text = card1.GetComponentsInChildren<TextMeshProUGUI>()[0].text;
        cardSlot1.GetComponentsInChildren<TextMeshProUGUI>()[1].text = card1.GetComponentsInChildren<TextMeshProUGUI>()[1].text;
        cardSlot2.GetComponent<Image>().overrideSprite = card2.GetComponent<Image>().sprite;
        cardSlot2.GetComponentsInChildren<TextMeshProUGUI>()[0].text = card2.GetComponentsInChildren<TextMeshProUGUI>()[0].text;
        cardSlot2.GetComponentsInChildren<TextMeshProUGUI>()[1].text = card2.GetComponentsInChildren<TextMeshProUGUI>()[1].text;
        cardSlot3.GetComponent<Image>().overrideSprite = card3.GetComponent<Image>().sprite;
        cardSlot3.GetComponentsInChildren<TextMeshProUGUI>()[0].text = card3.GetComponentsInChildren<TextMeshProUGUI>()[0].text;
        cardSlot3.GetComponentsInChildren<TextMeshProUGUI>()[1].text = card3.GetComponentsInChildren<TextMeshProUGUI>()[1].text;
    }

    // Update is called once per frame
    void Update()
    {
    }
    
    /// <summary>
    /// Values 1 to 3 pick the matching offer; any other value adds nothing but still hides the
    /// selection and destroys the panel.
    /// </summary>
    public void AddCard(int num)
    {
        if (num == 1)
        {
            playerManager.GetDeck().Add(card1);
        }
        if (num == 2)
        {
            playerManager.GetDeck().Add(card2);
        }
        if (num == 3)
        {
            playerManager.GetDeck().Add(card3);
        }

        rewardManager.HideCardSelection();
        Destroy(gameObject);
    }
}
