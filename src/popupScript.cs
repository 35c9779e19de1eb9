using UnityEngine;

public class popupScript : MonoBehaviour
{
    public GameObject popupPanel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void exitButton()
    {
        popupPanel.SetActive(false);
    }
    public void adButton()
    {
        popupPanel.SetActive(true);
    }
}
