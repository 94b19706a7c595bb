using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Destination : MonoBehaviour
{
    // 0 = battle, 1 = event, 2 = shop
    [SerializeField] private int destType;
    [SerializeField] private Sprite image;
    [SerializeField] private NavManager navManager;

    // Start is called before the first frame update
    void Start()
    {
        // Gets its destination type and sprite from the nav manager
        destType = navManager.GetDestType();
        // The sprite is looked up by type, so the NavManager image order must follow 0 battle, 1
        // event, 2 shop.
        image = navManager.GetImage(destType);
        GetComponent<Image>().overrideSprite = image;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Behaves like a button - if clicked, loads corresponding scene
    public void Progging()
    {
        // Unknown types do nothing when clicked.
        switch (destType)
        {
            case 0:
                SceneManager.LoadScene("Battle");
                break;
            case 1:
                SceneManager.LoadScene("Event");
                break;
            case 2:
                SceneManager.LoadScene("Shop");
                break;
            default:
                break;
        }
    }
}
