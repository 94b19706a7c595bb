using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DiscardPanel : MonoBehaviour
{
    // Inactive template that each card of the deck is shown in
    [SerializeField] private GameObject cardSlot;
    private PlayerManager playerManager;

    void Start()
    {
        playerManager = PlayerManager.Instance;
        List<GameObject> deck = playerManager.GetDeck();
        for (int i = 0; i < deck.Count; i++)
        {
            GameObject slot = Instantiate(cardSlot, transform);
            slot.SetActive(true);
            slot.transform.localPosition = new Vector3(-540 + 216 * (i % 6), 200 - 300 * (i / 6), 0);
            slot.GetComponent<Image>().overrideSprite = deck[i].GetComponent<Image>().sprite;
            slot.GetComponentsInChildren<TextMeshProUGUI>()[0].text = deck[i].GetComponentsInChildren<TextMeshProUGUI>()[0].text;
            slot.GetComponentsInChildren<TextMeshProUGUI>()[1].text = deck[i].GetComponentsInChildren<TextMeshProUGUI>()[1].text;
            slot.GetComponent<CardSlot>().SetCardNum(i);
        }
    }

    // cardNum is the card's index in the deck; only one card is removed per panel
    public void Remove(int cardNum)
    {
        playerManager.RemoveFromDeck(playerManager.GetDeck()[cardNum]);
        Destroy(gameObject);
    }
}
