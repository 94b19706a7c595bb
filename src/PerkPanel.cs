using UnityEngine;

public class PerkPanel : MonoBehaviour
{
    private PlayerManager playerManager;
    private RewardManager rewardManager;

    void Start()
    {
        playerManager = PlayerManager.Instance;
        rewardManager = GameObject.Find("RewardManager").GetComponent<RewardManager>();
    }

    // perkNum as PlayerManager.AddPerkNum takes it. Destroys the panel, so only one perk can be taken.
    public void AddPerk(int perkNum)
    {
        playerManager.AddPerkNum(perkNum);
        rewardManager.HidePerkSelection();
        Destroy(gameObject);
    }
}
