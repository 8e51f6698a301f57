/*
 * Hides this title object together with the linked bonus panel.
 */
using UnityEngine;

public class CBonusStageTitle : MonoBehaviour
{

    public GameObject BunusPanel;

    public void Close()
    {
        gameObject.SetActive(false);
        BunusPanel.SetActive(false);

    }
}
