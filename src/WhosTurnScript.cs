using UnityEngine;

public class WhosTurnScript : MonoBehaviour
{

    public UnityEngine.UI.Text textObj; //The text we would like to display, can change at compiled time to whatever is needed

    void Start()
    {
        // Only checks that the campaign organizer exists on the main camera; nothing follows.
        if (Camera.main.GetComponent<CampaignGameOrganizer>() != null)
        {
        }
    }

    void DisableThisObject()
    {
        gameObject.SetActive(false);
    }
}
