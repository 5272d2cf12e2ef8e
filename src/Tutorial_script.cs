/*
 * Send_Mission puts the text on message and shows message_panel; finished hides the panel again,
 * leaving the text in place.
 */
using UnityEngine;

public class Tutorial_script : MonoBehaviour {

    public GameObject message_panel;
    public UILabel message;

    public void Send_Mission(string text, Mission_Trigger trigger)
    {//show the mission's description
        message.text = text;
        message_panel.SetActive(true);
    }

    public void finished()
    {
        message_panel.SetActive(false);
    }
}
