using System.Collections.Generic;
using UnityEngine;

public class HandManager : MonoBehaviour
{
    // Card prefabs: hand[i] is the card in slot i, discard the cards played or discarded this battle
    public List<GameObject> hand;
    public List<GameObject> discard;
    // 1 where a card sits; Card.Update shifts cards left into the empty slots
    public int[] slots = new int[7];
    public int cardsInHand;
    [SerializeField] private Canvas canvas;
    [SerializeField] private DeckCounter deckCounter;

    /// <summary>
    /// Draws random cards out of the player's deck into the first free slots. An empty deck takes the
    /// discard pile back first, and a full hand of 7 draws nothing.
    /// </summary>
    public void DrawCard(int num)
    {
        List<GameObject> deck = PlayerManager.Instance.GetDeck();
        for (int i = 0; i < num && cardsInHand < 7; i++)
        {
            if (deck.Count == 0)
            {
                deck.AddRange(discard);
                discard.Clear();
            }
            if (deck.Count == 0)
            {
                break;
            }
            int pick = Random.Range(0, deck.Count);
            int slot = System.Array.IndexOf(slots, 0);
            hand.Insert(slot, deck[pick]);
            GameObject card = Instantiate(deck[pick], canvas.transform);
            card.transform.localPosition = new Vector3(-540 + 216 * slot, -380, 0);
            deck.RemoveAt(pick);
            slots[slot] = 1;
            cardsInHand += 1;
        }
        deckCounter.SetDeckCount(deck.Count);
    }

    // At the end of a battle the hand and the discard pile go back into the player's deck
    public void ResetDeck()
    {
        PlayerManager.Instance.GetDeck().AddRange(hand);
        PlayerManager.Instance.GetDeck().AddRange(discard);
        hand.Clear();
        discard.Clear();
    }
}
