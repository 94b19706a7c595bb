using UnityEngine;

public class SaveButton : MonoBehaviour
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
    /// Saves the run held by the persistent PlayerManager.
    /// </summary>
    public void SaveGameButton()
    {
        playerManager.SaveGame();
    }
}
