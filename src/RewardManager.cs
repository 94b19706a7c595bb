/*
 * Shows the XP result after a battle and applies at most one level-up. If the player has reached
 * the needed XP, it reveals the card and perk buttons; otherwise those controls stay hidden.
 * Button handlers hide each choice once it is used and return to Navigation.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RewardManager : MonoBehaviour
{
    private PlayerManager playerManager;
    private MusicManager musicManager;
    [SerializeField] private TextMeshProUGUI expToNext;
    [SerializeField] private TextMeshProUGUI expText;
    [SerializeField] private GameObject levelUptext;
    [SerializeField] private GameObject getCardButton;
    [SerializeField] private GameObject getPerkButton;

    private int gainedXP;
    private int newXP;
    private int neededXP;

    /// <summary>
    /// Hiding these in Awake means they are already off when Start decides whether to show them.
    /// </summary>
    private void Awake() 
    {
        levelUptext.SetActive(false);
        getCardButton.SetActive(false);
        getPerkButton.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        musicManager = MusicManager.Instance;
        playerManager = PlayerManager.Instance;
        musicManager.PlayIdleMusic();

        // These are cached before LevelUp runs. The texts therefore show the values before
        // leveling, for example "6/5", even though LevelUp then resets the XP to 0 and doubles the
        // requirement.
        gainedXP = playerManager.GetGainedXP();
        newXP = playerManager.GetPlayerXP();
        neededXP = playerManager.GetNeededXP();

        this.expText.text = "Exp gained:" + gainedXP;
        this.expToNext.text = newXP + "/" + neededXP;
        // Checked once, so a single reward screen grants at most one level.
        if(newXP >= neededXP)
        {
            playerManager.LevelUp();
            levelUptext.SetActive(true);
            getCardButton.SetActive(true);
            getPerkButton.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void EndRewards()
    {
        SceneManager.LoadScene("Navigation");
    }

    public void HideCardSelection()
    {
        getCardButton.SetActive(false);
    }

    public void HidePerkSelection()
    {
        getPerkButton.SetActive(false);
    }
}
