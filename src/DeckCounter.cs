using UnityEngine;
using TMPro;

public class DeckCounter : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI deckCount;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetDeckCount(int count)
    {
        // Line breaks stack the label vertically above the number.
        deckCount.text = "Cards\nin\ndeck:" + count;
    }
}
