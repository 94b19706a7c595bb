using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnButton : MonoBehaviour
{
    PlayerManager playerManager;
    // Start is called before the first frame update
    void Start()
    {
        playerManager = PlayerManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Because PlayerManager persists, the battle effects, run stats and deck must all be reset
    /// before going back to the menu.
    /// </summary>
    public void ReturnToMenu()
    {
        playerManager.ResetBattleStats();
        playerManager.ResetRun();
        playerManager.SetDefaultDeck();
        SceneManager.LoadScene("MainMenu");
    }
}
