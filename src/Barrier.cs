using UnityEngine;
using TMPro;

public class Barrier : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI barrierText;

    private void Awake()
    {
        // Starts hidden so the barrier bar only shows once the player gains barrier; BattleManager
        // reactivates it.
        gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateBarrierText(int newBarrier)
    {
        barrierText.text = newBarrier.ToString();
    }
}
