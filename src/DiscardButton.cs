using UnityEngine;

public class DiscardButton : MonoBehaviour
{
    [SerializeField] private GameObject discardPanel;
    [SerializeField] private Canvas canvas;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named exactly "Canvas" in the scene.
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void RemoveCardButton()
    {
        // Each click creates another panel, so repeated clicks stack panels.
        Instantiate(discardPanel, canvas.transform);
    }
}
