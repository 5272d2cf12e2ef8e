/*
 * Shows the shared saves.Money as money_label's text on update_interface.
 */
using UnityEngine;

public class Main_structor_GUI : MonoBehaviour {

    public Save_score saves;
    public UILabel money_label;

    public void update_interface()
    {//show the saved money
        money_label.text = saves.Money.ToString();
    }
}
