using UnityEngine;

public class NavManager : MonoBehaviour
{
    // Destination images by type: 0 = battle, 1 = event, 2 = shop
    [SerializeField] private Sprite[] images;

    public int GetDestType()
    {
        return Random.Range(0, 3);
    }

    public Sprite GetImage(int destType)
    {
        return images[destType];
    }
}
