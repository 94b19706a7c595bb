using UnityEngine;
using TMPro;

public class Card : MonoBehaviour
{
    [SerializeField] private GameObject attackAnim;
    [SerializeField] private HandManager handManager;
    [SerializeField] private BattleManager battleManager;
    [SerializeField] private GameObject manaText;
    [SerializeField] private int cardType;
    [SerializeField] private int cardNum;
    [SerializeField] private int mana;
    private PlayerManager playerManager;
    private int cardPos; // holds position in the hand

    // Start is called before the first frame update
    void Start()
    {
        playerManager = PlayerManager.Instance;
        handManager = GameObject.Find("HandManager").GetComponent<HandManager>();
        battleManager = GameObject.Find("BattleManager").GetComponent<BattleManager>();
        // Slot index from x: cards sit 216 apart starting at x -540, so x -540 maps to slot 0 and
        // x 324 maps to slot 4.
        cardPos = (int)(transform.localPosition.x + 540) / 216;
    }

    // Update is called once per frame
    // Keeps card organized in hand, progressively shifts cards down the line to the empty slot(s)
    void Update()
    {
        if (cardPos != 0)
        {
            // Moves at most one slot per frame, so a gap of several slots closes over several
            // frames.
            if (handManager.slots[cardPos - 1] == 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x - 216, transform.localPosition.y, transform.localPosition.z);
                handManager.slots[cardPos - 1] = 1;
                handManager.slots[cardPos] = 0;
                cardPos--;
            }
        }
    }

    // Sets this object as  the currently used card in battle manager and 
    // makes it float - this allows targetting (choosing an enemy) if needed
    public void UseCard()
    {
        if (battleManager.state == BattleState.PlayerTurn)
        {
            // The 50-unit lift is undone by BattleManager on cancel, failure or reselect.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 50, transform.localPosition.z);
            battleManager.SetCard(this.gameObject);
            battleManager.SetActivateStatus();
        }
    }

    public int GetCardNum()
    {
        return cardNum;
    }

    public int GetCardPos()
    {
        return cardPos;
    }

    public int GetManaCost()
    {
        return mana;
    }

    public void SetManaCost(int newMana)
    {
        mana = newMana;
        manaText.GetComponent<TextMeshProUGUI>().text = "" + mana;
    }

    // Used to play card animation when using card on enemy
    public GameObject GetAttackAnim()
    {
        return attackAnim;
    }

    public int GetCardType()
    {
        return cardType;
    }
}
