using UnityEngine;
using UnityEngine.SceneManagement;

public class BattleButton : MonoBehaviour
{
    [SerializeField] private int battleID;
    private PlayerManager playerManager;

    // Start is called before the first frame update
    void Start()
    {
        playerManager = PlayerManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartBattle()
    {
        // A zero battleID leaves the battle already stored in PlayerManager unchanged, so this
        // button does not overwrite it.
        if (battleID != 0)
        {
            playerManager.SetBattle(battleID);
        }
        SceneManager.LoadScene("Battle");
    }
}
